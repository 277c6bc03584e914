using System;
using System.Collections.Generic;
using System.Linq;
using ZaldeRex;
using LordeRel.Properties;
using LordeRel.Utilities;
using IreneTransformations;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.Themes
{
    /// <summary>
    /// Discrete theme that colours pipes by construction year and sets line width by diameter.
    /// </summary>
    public class PipelineYearTheme : DiscreteTheme
    {
        // Eenheid tonen in legenda
        public override string LegendaUnit => Resources.TH_UnitYear;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="subGrid"></param>
        public PipelineYearTheme(ISubGrid subGrid)
         : base(subGrid, Resources.TH_NameYear, false, true)
        {
            if(subGrid != null)  
            // Als het onderdeel voor het huidige tekenvenster is, dan de limieten resetten
            ResetLimits();
        }

        /// <summary>
        /// Limieten instellen n.a.v. topologische wijziging (áls het huidige tekenvenster / subnet getoond wordt)
        /// </summary>
        protected sealed override void ResetColorScaling()
        {
            // Throws if the subgrid is null, because Items is then null and Select needs a list.
            StatisticsUtils.Average(Items.Select(p => p.Year).ToList(), out var _, out var minYear, out var maxYear);
            // The lower year limit stays at least one below the highest year and is never more
            // than 50 years before the current year; for example with years 1950 to 2020 in 2025
            // this gives 1975 to 2020.
            MinValue = Math.Max(Math.Min(Math.Round(minYear), Math.Round(maxYear - 1)), DateTime.Now.Year - 50);
            // The upper year limit is never later than the current year.
            MaxValue = Math.Min(Math.Round(maxYear), DateTime.Now.Year);

            StatisticsUtils.Average(Items.Select(p => p.Material.Diameter_m).ToList(), out var _, out var minDia, out var maxDia);
            // The minimum width is at least 1% of the largest diameter; for example a maximum of
            // 0.5 m gives a floor of 0.005 m.
            MinScaleValue = Math.Max(minDia, 0.01 * maxDia);
            MaxScaleValue = maxDia;
        }

        
        /// <summary>
        /// Teken een net-object met kleur volgens aanlegjaar op de DrawingContext.
        /// </summary>
        /// <typeparam name="T">Type object waarvan het Visual object moet worden getekend</typeparam>
        /// <param name="dc">DrewingContext om op te tekenen</param>
        /// <param name="bitmapLocation">Offset op basis van Tilecache locatie en grootte</param>
        /// <param name="visual">Te tekenen Visual (op basis van net-object)</param>
        /// <param name="scale">Schaal van de weer te geven tekening</param>
        protected override void Draw<T>(DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale = 1.0)
        {
            if (visual is PipelineVisual pipelineVisual)
                DrawPipeline(dc, bitmapLocation, pipelineVisual, scale);

        }

        /// <summary>
        /// Teken pipeline object op de DrawingContext.
        /// </summary>
        /// <param name="dc">DrewingContext om op te tekenen</param>
        /// <param name="bitmapLocation">Offset op basis van Tilecache locatie en grootte</param>
        /// <param name="pipelineVisual">Te tekenen Visual (op basis van net-object)</param>
        /// <param name="scale">Schaal van de weer te geven tekening</param>
        private  void DrawPipeline(DrawingContext dc, GeoPointD bitmapLocation, PipelineVisual pipelineVisual, double scale)
        {
            // The colour comes from the year and the pen width from the diameter, which matches
            // the two scales set in ResetColorScaling.
            var highestYear = pipelineVisual.Pipeline.Year;
            pipelineVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(highestYear), GetScalingPen(pipelineVisual.Pipeline.Material.Diameter_m, scale));
        }

        /// <summary>
        /// Verkrijg de ValueItems voor applicatie  
        /// </summary>
        /// <returns></returns>
        public override IList<ValueItem> GetValues()
        {
            var valueItems = new List<ValueItem>();
            if (Items != null) valueItems.AddRange(Items.Select(pipe => new { pipe, vi = GetValueItem(pipe) }).Where(a => a.vi != null).Select(a => a.vi));

            return valueItems;
        }

        /// <summary>
        /// Verkrijg de labelwaarden voor het opgegeven item.
        /// </summary>
        /// <typeparam name="T">Gewenst type (interface) net-object</typeparam>
        /// <param name="item">Net-object onderdeel van het subnet</param>
        /// <returns>Een ValueItem met de juiste waarden</returns>
        public override ValueItem GetValueItem<T>(T item)
        {
            // Controleer of het object een IPipeline object is
            return item is IPipeline pipeItem ? GetValueItem(pipeItem) : null;
        }
        #region Legenda en maplabel text

        // Juiste lijst van objekten ophalen
        private IList<IPipeline> Items => SubGrid?.Pipelines;

        private static ValueItem GetValueItem(IPipeline pipe)
        {
            var (angleAlongPipe, labelLocation, direction) = DrawUtils.AngleAndCenterOfPipeline(pipe);
            // Parameters instellen van tekst
            return new ValueItem(pipe)
            {
               Text      = $"{pipe.Year}",
               Angle     = angleAlongPipe,
               Location  = labelLocation.ToCS(Transformations.CSdisplay),
               Direction = direction,
               Above     = true,
               MaxWidth  = Conversion.Distance_mm(pipe.Coordinates) / 1000.0, // in meters 
               Centered  = true,
            };
        }
        #endregion
    }
}
