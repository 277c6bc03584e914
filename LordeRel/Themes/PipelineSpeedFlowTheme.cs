/*
 * Colours pipelines by absolute gas velocity and labels each pipe mid-span with its speed,
 * followed by its flow in brackets. The constructor loads the sub-grid gas's Hi and Dens into the
 * shared converter before calling ResetLimits. GetValueItem re-reads the density on every call.
 * Colour limits span the observed speed range, and the legend bounds are stored in metres per
 * second but edited in the user's velocity unit.
 */
using ZaldeRex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using LordeRel.Properties;
using LordeRel.Utilities;
using IreneTransformations;
using UnitsConversion;

namespace LordeRel.Themes
{
    public class PipelineSpeedFlowTheme : ContiniousTheme
    {
        public override int ThemeRounding => Theme.DecimalPlacesVelocity;

        public PipelineSpeedFlowTheme(ISubGrid subGrid, int numberOfColors)
            : base(subGrid, Resources.TH_NameSpeedFlow, true, numberOfColors, ThemeType.Continous, false)
        {
            // With a null sub-grid, neither the converter values nor the limits are set.
            if (subGrid != null)
            {
                _converter.GCV = subGrid.Gas.Hi;
                _converter.Density = subGrid.Gas.Dens;
                ResetLimits();
            }
        }

        protected sealed override void ResetColorScaling()
        {
            // Items and each p.Calc are dereferenced unchecked, so this needs a sub-grid, which is
            // why the constructor calls ResetLimits only then. Math.Abs folds reverse flow into
            // the same range, and the scale equals the value range.
            StatisticsUtils.Average(Items.Select(p => Math.Abs(p.Calc.Speed_ms)).ToList(), out _, out var minimum, out var maximum);
            MinValue = Math.Max(minimum, 0.0);
            MaxValue = maximum;
            MinScaleValue = MinValue;
            MaxScaleValue = MaxValue;
        }

        public override string MinValueLegenda
        {
            get { return GetFormattedValue(Units.Convert(_converter.VMetersPerSecond, _converter.VelocityUserUnit, MinValue), ThemeRounding); }
            set
            {
                double v;
                // The text is parsed with the current culture; on failure MinValue keeps its
                // value.
                if (double.TryParse(value, out v))
                    MinValue = Units.Convert(_converter.VelocityUserUnit, _converter.VMetersPerSecond, v);
            }
        }

        public override string MaxValueLegenda
        {
            get { return GetFormattedValue(Units.Convert(_converter.VMetersPerSecond, _converter.VelocityUserUnit, MaxValue), ThemeRounding); }
            set
            {
                double v;
                if (double.TryParse(value, out v))
                    MaxValue = Units.Convert(_converter.VelocityUserUnit, _converter.VMetersPerSecond, v);
            }
        }

        protected override void Draw<T>(DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale = 1.0)
        {
            if (visual is PipelineVisual pipelineVisual)
            {
                DrawPipeline(dc, bitmapLocation, pipelineVisual, scale);
            }
        }

        private void DrawPipeline(DrawingContext dc, GeoPointD bitmapLocation, PipelineVisual pipelineVisual, double scale)
        {
            // Direction is ignored: colour and pen width both use the absolute speed, so -2 m/s
            // and 2 m/s draw alike.
            var value = Math.Abs(pipelineVisual.Pipeline.Calc.Speed_ms);
            pipelineVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(value), GetScalingPen(value, scale));
        }

        public override IList<ValueItem> GetValues()
        {
            // value labels
            var valueItems = new List<ValueItem>();

            if (Items != null)
            {
                valueItems.AddRange(Items.Select(pipe => new { pipe, vi = GetValueItem(pipe) })
                    .Where(a => a.vi != null)
                    .Select(a => a.vi));
            }
            return valueItems;
        }

        public override ValueItem GetValueItem<T>(T item)
        {
            if (item is IPipeline pipe)
            {
                return GetValueItem(pipe);
            }
            return null;
        }

        public override string LegendaUnit => _converter.VelocityUserUnit.Abbreviation;

        private IList<IPipeline> Items => SubGrid?.Pipelines;

        private ValueItem GetValueItem(IPipeline pipe)
        {
            // Refreshes the converter density from the current sub-grid gas for each label;
            // without a sub-grid the previous density stays.
            _converter.Density = SubGrid != null ? SubGrid.Gas.Dens : _converter.Density;

            var (angle, center, direction) = DrawUtils.AngleAndCenterOfPipeline(pipe);
            // The text is speed in the velocity unit with ThemeRounding, then flow in the flow
            // unit with DecimalPlacesFlow, both absolute, giving for example "1.25 (340.0)". The
            // label sits centred above the pipe, with MaxWidth set to the full Distance_mm / 1000.
            return new ValueItem(pipe)
            {
                Text = GetFormattedValue(Units.Convert(_converter.VMetersPerSecond, _converter.VelocityUserUnit, Math.Abs(pipe.Calc.Speed_ms)), ThemeRounding)
                       + " (" + GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, Math.Abs(pipe.Calc.Q_m3h)),
                           Theme.DecimalPlacesFlow) + ")",
                Angle = angle,
                Location = center.ToCS(Transformations.CSdisplay),
                Direction = direction,
                Above = true,
                MaxWidth = Conversion.Distance_mm(pipe.Coordinates) / 1000.0,
                Centered = true
            };
        }
    }
}
