/*
 * Colours pipelines by absolute gas velocity and labels each pipe at its midpoint with that speed.
 * The colour limits come from the range of absolute speeds across the sub-grid's pipelines. Legend
 * bounds are stored in metres per second and shown or edited in the user's velocity unit. Drawing
 * and labelling both ignore flow direction.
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
    public class PipelineSpeedTheme : ContiniousTheme
    {
        public override int ThemeRounding => Theme.DecimalPlacesVelocity;

        public PipelineSpeedTheme(ISubGrid subGrid, int numberOfColors)
            : base(subGrid, Resources.TH_NameSpeed, true, numberOfColors, ThemeType.Continous, false)
        {
            // With a null sub-grid the limits are left unset.
            if (subGrid != null)
            {
                ResetLimits();
            }
        }

        protected sealed override void ResetColorScaling()
        {
            // Items and each p.Calc are dereferenced without checks, so a sub-grid with calculated
            // pipelines is required. The scale bounds equal the value bounds.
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
                // The text is parsed with the current culture; unparseable text leaves MinValue as
                // it was.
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
            // Colour and pen width both use the absolute speed, so -1.5 and 1.5 m/s look the same.
            var value = Math.Abs(pipelineVisual.Pipeline.Calc.Speed_ms);
            pipelineVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(value), GetScalingPen(value, scale));
        }

        public override IList<ValueItem> GetValues()
        {
            // value labels
            var valueItems = new List<ValueItem>();

            // Produces one label per pipeline; a null SubGrid yields an empty list.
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

            // DrawUtils gives the angle, centre and reading direction for the whole pipeline. The
            // label sits centred above it, limited in width to Distance_mm / 1000.
            var (angle, center, direction) = DrawUtils.AngleAndCenterOfPipeline(pipe);
            return new ValueItem(pipe)
            {
                Text = GetFormattedValue(Units.Convert(_converter.VMetersPerSecond, _converter.VelocityUserUnit, Math.Abs(pipe.Calc.Speed_ms)), ThemeRounding),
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
