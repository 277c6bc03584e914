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
    ///     The theme for drawing the delay time of a subgrid.
    /// </summary>
    public class PipelineLooptijdTheme : ContiniousTheme
    {
        /// <summary>
        ///     The rounding of the values of the theme.
        /// </summary>
        public override int ThemeRounding => DecimalPlacesDelayTime;

        /// <summary>
        ///     Constructor which also resets the limits and sets the color scaling.
        /// </summary>
        /// <param name="subGrid">The subgrid.</param>
        /// <param name="numberOfColors">The number of colors.</param>
        /// <remarks></remarks>
        public PipelineLooptijdTheme(ISubGrid subGrid, int numberOfColors) : base(subGrid,
            Resources.TH_NameDelayTime,
            true, numberOfColors, ThemeType.Continous, true)
        {
            // Limits are only reset when there is a subgrid, because ResetColorScaling reads its
            // pipelines.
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
            // Delay times are taken in hours, and this unit must match LegendaUnit "h".
            StatisticsUtils.Average(Items.Select(p => p.Calc.DelayTime.TotalHours).ToList(), out _, out var min,
                out var max);

            // A negative minimum is replaced by one percent of the maximum; example: min -3 and
            // max 50 give 0.5.
            MinValue = min < 0 ? .01 * max : min;
            MaxValue = max;

            // The scale bounds are swapped on purpose, so the color and width order run reversed
            // compared with the value order.
            MinScaleValue = MaxValue;
            MaxScaleValue = MinValue;
        }

        /// <summary>
        ///     The minimal value to be shown.
        /// </summary>
        /// <remarks></remarks>
        public override string MinValueLegenda
        {
            // Delay time has no user unit, so legend text is read and written in hours directly.
            get => GetFormattedValue(MinValue, ThemeRounding);
            set
            {
                if (double.TryParse(value, out var d))
                {
                    MinValue = d;
                }
            }
        }

        /// <summary>
        ///     The maximal value to be shown.
        /// </summary>
        /// <remarks></remarks>
        public override string MaxValueLegenda
        {
            get => GetFormattedValue(MaxValue, ThemeRounding);
            set
            {
                if (double.TryParse(value, out var d))
                {
                    MaxValue = d;
                }
            }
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
            // The signed delay time is used, unlike the absolute values in the flow theme.
            var val = pipelineVisual.Pipeline.Calc.DelayTime.TotalHours;

            pipelineVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(val), GetScalingPen(val, scale));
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
        ///     The unit to be shown in the legenda.
        /// </summary>
        /// <remarks></remarks>
        public override string LegendaUnit => "h";

        /// <summary>
        ///     Gets the items.
        /// </summary>
        /// <returns></returns>
        private IList<IPipeline> Items => SubGrid?.Pipelines;

        /// <summary>
        ///     Gets the drawvisual for the valueitem.
        /// </summary>
        /// <param name="pipe">The pipe.</param>
        /// <returns>DrawVisual.</returns>
        private static ValueItem GetValueItem(IPipeline pipe)
        {
            double angle;
            GeoPointD centerLoc;
            TextDirection dir;

            // The label goes next to the node with the lower pressure when both end nodes exist;
            // otherwise it is centered with empty text.
            if (pipe.Calc.Node1 is not null && pipe.Calc.Node2 is not null)
            {
                // When P1 is below P2 the label is anchored at Node1 and its angle follows the
                // first segment; on equal pressures it goes to Node2.
                if (pipe.Calc.P1_Pa < pipe.Calc.P2_Pa)
                {
                    return new ValueItem(pipe)
                    {
                        Text = GetFormattedValue(pipe.Calc.DelayTime.TotalHours,
                                   DecimalPlacesDelayTime) ??
                               "",
                        Angle = DrawUtils.CalculateAngle(pipe.Coordinates[0],
                            pipe.Coordinates[1]),
                        Location = pipe.Calc.Node1.pt.ToCS(Transformations.CSdisplay),
                        Direction = DrawUtils.DetermineHorizontalDirection(
                            pipe.Coordinates[0],
                            pipe.Coordinates[1]),
                        Centered = false,
                        MaxWidth = Conversion.Distance_mm(pipe.Coordinates) / 1000d
                    };
                }

                return new ValueItem(pipe)
                {
                    Text = GetFormattedValue(pipe.Calc.DelayTime.TotalHours,
                               DecimalPlacesDelayTime) ??
                           "",
                    Angle = DrawUtils.CalculateAngle(
                        pipe.Coordinates[^1],
                        pipe.Coordinates[^2]),
                    Location = pipe.Calc.Node2.pt.ToCS(Transformations.CSdisplay),
                    Direction = DrawUtils.DetermineHorizontalDirection(
                        pipe.Coordinates[^1],
                        pipe.Coordinates[^2]),
                    Centered = false,
                    MaxWidth = Conversion.Distance_mm(pipe.Coordinates) / 1000d
                };
            }

            (angle, centerLoc, dir) = DrawUtils.AngleAndCenterOfPipeline(pipe);

            // Without both nodes no delay time is shown, but an empty item is still returned so
            // every pipe has an entry.
            return new ValueItem(pipe)
            {
                Text = "",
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
