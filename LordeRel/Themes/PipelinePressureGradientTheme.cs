using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using ZaldeRex;
using LordeRel.Properties;
using LordeRel.Utilities;
using IreneTransformations;
using UnitsConversion;

namespace LordeRel.Themes
{
    /// <summary>
    ///     The theme for drawing the pressuregradients of the pipelines of a subgrid.
    /// </summary>
    public class PipelinePressureGradientTheme : ContiniousTheme
    {
        /// <summary>
        ///     The rounding of the values of the theme.
        /// </summary>
        public override int ThemeRounding => DecimalPlacesPressureGradient;

        /// <summary>
        ///     Constructor which also resets the limits and sets the color scaling.
        /// </summary>
        /// <param name="subGrid">The subgrid.</param>
        /// <param name="numberOfColors">The number of colors.</param>
        /// <remarks></remarks>
        public PipelinePressureGradientTheme(ISubGrid subGrid, int numberOfColors) : base(subGrid,
            Resources.TH_NamePressureGradient, true, numberOfColors, ThemeType.Continous)
        {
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
            // The gradient is the pressure drop divided by length; pipes with zero length count as
            // 0 to avoid division by zero. Example: 1000 Pa over 50 m gives 20 Pa/m.
            StatisticsUtils.Average(
                Items.Select(p => p.Length_m > 0 ? Math.Abs(p.Calc.P1_Pa - p.Calc.P2_Pa) / p.Length_m : 0)
                    .ToList(), out _, out var min, out var max);

            // Because absolute values are used, the clamp to zero only matters for a list with no
            // entries.
            MinValue = Math.Max(min, 0);
            MaxValue = max;
            MinScaleValue = MinValue;
            MaxScaleValue = MaxValue;
        }

        /// <summary>
        ///     The minimal value to be shown.
        /// </summary>
        /// <remarks></remarks>
        public override string MinValueLegenda
        {
            // Bounds are stored in Pa/m and converted only for display and input.
            get => GetFormattedValue(
                Units.Convert(_converter.PascalPerMeter, _converter.PressureGradientUserUnit, MinValue),
                ThemeRounding);
            set
            {
                if (double.TryParse(value, out var d))
                {
                    MinValue = Units.Convert(_converter.PressureGradientUserUnit, _converter.PascalPerMeter, d);
                }
            }
        }

        /// <summary>
        ///     The maximal value to be shown.
        /// </summary>
        /// <remarks></remarks>
        public override string MaxValueLegenda
        {
            get => GetFormattedValue(
                Units.Convert(_converter.PascalPerMeter, _converter.PressureGradientUserUnit, MaxValue),
                ThemeRounding);
            set
            {
                if (double.TryParse(value, out var d))
                {
                    MaxValue = Units.Convert(_converter.PressureGradientUserUnit, _converter.PascalPerMeter, d);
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
            var pipeline = pipelineVisual.Pipeline;
            var val = pipeline.Length_m > 0 ? Math.Abs(pipeline.Calc.P1_Pa - pipeline.Calc.P2_Pa) / pipeline.Length_m : 0;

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
        public override string LegendaUnit => _converter.PressureGradientUserUnit.Abbreviation;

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
        private ValueItem GetValueItem(IPipeline pipe)
        {
            (double angle, var centerLoc, var dir) = DrawUtils.AngleAndCenterOfPipeline(pipe);

            return new ValueItem(pipe)
            {
                Text = (Math.Min(pipe.Calc.P1_Pa, pipe.Calc.P2_Pa) == -1e7
                    ? Resources.Invalid
                    : pipe.Length_m > 0
                        ? GetFormattedValue(
                              Units.Convert(_converter.PascalPerMeter, _converter.PressureGradientUserUnit,
                                  Math.Abs(pipe.Calc.P1_Pa - pipe.Calc.P2_Pa)) / pipe.Length_m,
                              ThemeRounding)
                        : GetFormattedValue(0, ThemeRounding)) ??
                       "",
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
