using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using ZaldeRex;
using LordeRel.Utilities;
using IreneTransformations;

namespace LordeRel.Themes
{
    /// <summary>
    ///     The theme for drawing several subgrids in different colors.
    /// </summary>
    public class PipelineNoneTheme : FixedTheme
    {
        /// <summary>
        /// These are all subgrids drawn together; theme color i matches the i-th subgrid by nominal pressure.
        /// </summary>
        private readonly IList<ISubGrid> _subGrids;
        public SolidColorBrush Brush { get; set; }

        /// <summary>
        ///     Constructor which also resets the limits and sets the color scaling.
        /// </summary>
        /// <param name="subGrid">The subgrid.</param>
        /// <param name="subgrids">The list of subgrdis.</param>
        /// <remarks></remarks>
        public PipelineNoneTheme(ISubGrid subGrid, IList<ISubGrid> subgrids) : base(subGrid, Properties.Resources.TH_NameNone,
            true, subgrids.Any() ? subgrids.Count : 1, false)
        {
            _subGrids = subgrids;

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
            MaximumScalingGeometry = 8;
            StatisticsUtils.Average(Items.Select(p => p.Material.Diameter_m).ToList(), out _, out var min, out var max);

            MinScaleValue = Math.Max(min, .01 * max);
            MaxScaleValue = max;

            // Theme colors follow the nominal pressure order, the same order as the legend labels.
            var orderedSubGrids = _subGrids.OrderBy(subgrid => subgrid.NominalPressure_Pa).ToList();
            for (var i = 0; i < orderedSubGrids.Count; i++)
            {
                ThemeColors[i] = new SolidColorBrush(DrawUtils.IreneColorToMediaColor(orderedSubGrids[i].Color));
            }

            Brush = new SolidColorBrush(DrawUtils.IreneColorToMediaColor(SubGrid.Color));
            // The brush is frozen so it cannot be changed afterwards and WPF can share it across
            // threads.
            Brush.Freeze();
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
            // Each pipe is colored by its parent subgrid's own color, not by the theme palette.
            var br = new SolidColorBrush(DrawUtils.IreneColorToMediaColor(pipelineVisual.Pipeline.Calc.Parent.Color));
            pipelineVisual.DrawOnBitmap(dc, bitmapLocation, br, GetScalingPen(pipelineVisual.Pipeline.Material.Diameter_m, scale));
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

        protected override void FillLabelsForLegenda()
        {
            // Legend labels are the nominal pressure identifiers, ordered from low to high nominal
            // pressure.
            var labels = _subGrids.OrderBy(subgrid => subgrid.NominalPressure_Pa).Select(subgrid => subgrid.NomPresId);

            LegendaLabels.Clear();
            if (labels is not null)
            {
                foreach (var lab in labels)
                {
                    LegendaLabels.Add(lab);
                }
            }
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
