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
    ///     The theme for drawing the volumetric flow of a subgrid.
    /// </summary>
    public class PipelineFlowTheme : ContiniousTheme
    {
        /// <summary>
        ///     The rounding of the values of the theme.
        /// </summary>
        public override int ThemeRounding => DecimalPlacesFlow;

        /// <summary>
        ///     Constructor which also resets the limits and sets the color scaling.
        /// </summary>
        /// <param name="subGrid">The subgrid.</param>
        /// <param name="numberOfColors">The number of colors.</param>
        /// <remarks></remarks>
        public PipelineFlowTheme(ISubGrid subGrid, int numberOfColors) : base(subGrid,
            Resources.TH_NameFlow, true, numberOfColors, ThemeType.Continous)
        {
            // The gas heating value and density are loaded into the converter before ResetLimits,
            // because flow unit conversions can depend on them.
            if (subGrid is not null)
            {
                _converter.GCV = subGrid.Gas.Hi;
                _converter.Density = subGrid.Gas.Dens;
                ResetLimits();
            }
        }

        /// <summary>
        ///     Resets the color scaling.
        /// </summary>
        protected sealed override void ResetColorScaling()
        {
            // Pipe widths for this theme are capped at a scaling geometry of 8.
            MaximumScalingGeometry = 8;
            // The absolute flow is used so that pipes with reversed direction (negative Q) are
            // scaled by magnitude; example: -120 and 80 m3/h give min 80 and max 120.
            StatisticsUtils.Average(Items.Select(p => Math.Abs(p.Calc.Q_m3h)).ToList(), out _, out var min,
                out var max);

            // Values below zero are clamped to zero, so the lower bound is never negative.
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
            get
            {
                // Density is refreshed from the subgrid's gas on every read, so the legend follows
                // gas changes made after construction; with no subgrid the last density is kept.
                _converter.Density = SubGrid is not null ? SubGrid.Gas.Dens : _converter.Density;
                // MinValue is stored in m3/h and is only converted to the user's unit for display.
                return GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, MinValue),
                    ThemeRounding);
            }
            set
            {
#pragma warning disable IDE0059 //Disable suggestion of unnecessary asignment. It is necessary for out variable.
                // Text that does not parse is ignored and leaves the bound unchanged.
                if (double.TryParse(value, out var d))
#pragma warning restore IDE0059
                {
                    _converter.Density = SubGrid is not null ? SubGrid.Gas.Dens : _converter.Density;
                    // User input is converted back to m3/h so that the stored bound keeps one unit
                    // whatever unit is shown.
                    MinValue = Units.Convert(_converter.FlowUserUnit, _converter.CubicMetersPerHour, d);
                }
            }
        }

        /// <summary>
        ///     The maximal value to be shown.
        /// </summary>
        /// <remarks></remarks>
        public override string MaxValueLegenda
        {
            get
            {
                _converter.Density = SubGrid is not null ? SubGrid.Gas.Dens : _converter.Density;
                return GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, MaxValue),
                    ThemeRounding);
            }
            set
            {
#pragma warning disable IDE0059 //Disable suggestion of unnecessary asignment. It is necessary for out variable.
                if (double.TryParse(value, out var d))
#pragma warning restore IDE0059
                {
                    // The density is set before converting, since the conversion back to m3/h may
                    // depend on it.
                    _converter.Density = SubGrid is not null ? SubGrid.Gas.Dens : _converter.Density;
                    MaxValue = Units.Convert(_converter.FlowUserUnit, _converter.CubicMetersPerHour, d);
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
            // Color and width both come from the flow magnitude, which matches the absolute values
            // used when the scale was built.
            var val = Math.Abs(pipelineVisual.Pipeline.Calc.Q_m3h);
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
                // Pipes whose value item comes back null are left out of the label list.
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
        public override string LegendaUnit => _converter.FlowUserUnit.Abbreviation;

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
            // Density is refreshed here as well, because labels can be built without the legend
            // having been read first.
            _converter.Density = SubGrid is not null ? SubGrid.Gas.Dens : _converter.Density;
            (double angle, var centerLoc, var dir) = DrawUtils.AngleAndCenterOfPipeline(pipe);

            return new ValueItem(pipe)
            {
                Text = GetFormattedValue(
                    Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, Math.Abs(pipe.Calc.Q_m3h)),
                    ThemeRounding),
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
