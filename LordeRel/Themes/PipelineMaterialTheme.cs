using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using ZaldeRex;
using LordeRel.Properties;
using LordeRel.Utilities;
using IreneTransformations;

namespace LordeRel.Themes
{
    /// <summary>
    ///     The theme for drawing the materials of a subgrid.
    /// </summary>
    public class PipelineMaterialTheme : FixedTheme
    {
        /// <summary>
        ///     Constructor which also resets the limits and sets the color scaling.
        /// </summary>
        /// <param name="subGrid">The subgrid.</param>
        /// <remarks></remarks>
        public PipelineMaterialTheme(ISubGrid subGrid) : base(subGrid, Resources.TH_NameMaterial, true, 17, false)
        {
            // Seventeen colors are the starting count, which ResetLimits replaces by the number of
            // material families.
            if (subGrid is not null)
            {
                ResetLimits();
            }
        }

        /// <summary>
        ///     Resets the color scaling.
        /// </summary>
        protected sealed override void ResetColorScaling()
        {
            // Width scales with diameter, while color comes from the material family.
            StatisticsUtils.Average(Items.Select(p => p.Material.Diameter_m).ToList(), out _, out var min,
                out var max);

            // The minimum is raised to at least one percent of the maximum, so very thin pipes
            // remain visible; example: max 0.4 m gives a floor of 0.004 m.
            MinScaleValue = Math.Max(min, .01 * max);
            MaxScaleValue = max;
        }

        /// <summary>
        ///     Draws the specified visual.
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="bitmapLocation"></param>
        /// <param name="visual">The visual.</param>
        /// <param name="scale"></param>
        /// <remarks></remarks>
        protected override void Draw<T>(DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale = 1)
        {
            if (visual is PipelineVisual pipelineVisual)
            {
                DrawPipeline(dc, bitmapLocation, pipelineVisual, scale);
            }
        }

        /// <summary>
        ///     Draws the pipeline.
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="bitmapLocation"></param>
        /// <param name="pipelineVisual">The pipeline.</param>
        /// <param name="scale"></param>
        /// <remarks></remarks>
        private void DrawPipeline(DrawingContext dc, GeoPointD bitmapLocation, PipelineVisual pipelineVisual,
            double scale)
        {
            var mat = pipelineVisual.Pipeline.Material.Family.Name;

            pipelineVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(mat),
                GetScalingPen(pipelineVisual.Pipeline.Material.Diameter_m, scale));
        }

        /// <summary>
        ///     Gets the values.
        /// </summary>
        public override IList<ValueItem> GetValues()
        {
            var vis = new List<ValueItem>();

            if (Items is not null)
            {
                vis.AddRange(Items.Select(pipe => new {pipe, vi = GetValueItem(pipe)}).Where(a => a.vi is not null)
                    .Select(a => a.vi));
            }

            return vis;
        }

        public override ValueItem GetValueItem<T>(T item)
        {
            return item is IPipeline pipe ? GetValueItem(pipe) : null;
        }

        /// <summary>
        ///     Fills the labels for legenda.
        /// </summary>
        protected override void FillLabelsForLegenda()
        {
            // Family names are sorted and then made distinct, so legend entries come in
            // alphabetical order and each appears once.
            var lables =
                Items.OrderBy(mat => mat.Material.Family.Name).Select(mat => mat.Material.Family.Name).Distinct();

            LegendaLabels.Clear();
            if (lables is not null)
            {
                foreach (var lab in lables)
                {
                    LegendaLabels.Add(lab);
                }
            }
        }

        /// <summary>
        ///     Reset the limits of the ranges for the colors.
        /// </summary>
        public override void ResetLimits()
        {
            base.ResetLimits();
            // After the base reset fills the labels, the color count is set to match them, with a
            // minimum of one when there are no pipes.
            ThemeColors.NumberOfColors = LegendaLabels.Count > 0 ? LegendaLabels.Count : 1;
        }

        /// <summary>
        ///     Gets the items.
        /// </summary>
        /// <returns></returns>
        private IList<IPipeline> Items => SubGrid?.Pipelines;

        /// <summary>
        ///     Gets the drawvisual for the valueitem.
        /// </summary>
        /// <param name="pipe">The pipe.</param>
        /// <returns>The value item with the text and its placement.</returns>
        private static ValueItem GetValueItem(IPipeline pipe)
        {
            (double angle, var centerLoc, var dir) = DrawUtils.AngleAndCenterOfPipeline(pipe);

            return new ValueItem(pipe)
            {
                Text = pipe.Material.Name,
                Angle = angle,
                Location = centerLoc.ToCS(Transformations.CSdisplay),
                Direction = dir,
                Above = true,
                MaxWidth = Conversion.Distance_mm(pipe.Coordinates) / 1000d,
                Centered = true
            };
        }
    }
}
