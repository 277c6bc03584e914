/*
 * Colours each pipeline by pressure and builds pressure labels at its two ends. The colour limits
 * come from the sub-grid's minimal and nominal pressures. Legend bounds are stored in pascals but
 * shown and edited in the user's pressure unit. Drawing uses the lower end pressure, switching to
 * a gradient when NumberOfGradientColors reports more than one colour. GetValues asks GetValueItem
 * for each pipe's lower-pressure end and then its other end, and drops a label when a longer pipe
 * shows the same pressure at that node.
 */
using ZaldeRex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using LordeRel.Properties;
using IreneTransformations;
using UnitsConversion;

namespace LordeRel.Themes
{
    public class PipelinePressureTheme : GradedTheme
    {
        public override int ThemeRounding => Theme.DecimalPlacesPressure;

        public PipelinePressureTheme(ISubGrid subGrid, int numberOfColors)
            : base(subGrid, Resources.TH_NamePressure, true, numberOfColors, true)
        {
            // With a null sub-grid the limits are left unset; ResetColorScaling also returns early
            // in that case.
            if (subGrid != null)
            {
                ResetLimits();
            }
        }

        protected sealed override void ResetColorScaling()
        {
            if (SubGrid == null)
            {
                return;
            }
            MinValue = SubGrid.MinimalPressure_Pa;
            MaxValue = SubGrid.NominalPressure_Pa;
            // The scale bounds are swapped relative to the value bounds: MinScaleValue takes the
            // nominal pressure and MaxScaleValue the minimal pressure.
            MinScaleValue = MaxValue;
            MaxScaleValue = MinValue;
        }

        public override string MinValueLegenda
        {
            get { return GetFormattedValue(Units.Convert(_converter.Pascal, _converter.PressureUserUnit, MinValue), ThemeRounding); }
            // The text is parsed with the current culture. Unparseable input leaves MinValue
            // unchanged, and parsed input is converted from the user unit back to pascals.
            set
            {
                double v;
                if (double.TryParse(value, out v))
                    MinValue = Units.Convert(_converter.PressureUserUnit, _converter.Pascal, v);
            }
        }

        public override string MaxValueLegenda
        {
            get { return GetFormattedValue(Units.Convert(_converter.Pascal, _converter.PressureUserUnit, MaxValue), ThemeRounding); }
            // Same parsing and conversion rule as MinValueLegenda.
            set
            {
                double v;
                if (double.TryParse(value, out v))
                    MaxValue = Units.Convert(_converter.PressureUserUnit, _converter.Pascal, v);
            }
        }

        protected override void Draw<T>(DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale = 1.0)
        {
            // Visuals other than PipelineVisual are not drawn by this theme.
            if (visual is PipelineVisual pipelineVisual)
            {
                DrawPipeline(dc, bitmapLocation, pipelineVisual, scale);
            }
        }

        private void DrawPipeline(DrawingContext dc, GeoPointD bitmapLocation, PipelineVisual pipelineVisual, double scale)
        {
            var pressure1 = pipelineVisual.Pipeline.Calc.P1_Pa;
            var pressure2 = pipelineVisual.Pipeline.Calc.P2_Pa;
            // Pen width and flat colour both follow the lower end pressure; for example, ends at
            // 300000 Pa and 280000 Pa give 280000 Pa.
            var pressure = Math.Min(pressure1, pressure2);
            var numberOfGradientColors = NumberOfGradientColors(pressure1, pressure2);
            var points = Transformations.WorldToDevicePoints(pipelineVisual.Pipeline.Coordinates, bitmapLocation);
            if (numberOfGradientColors > 1)
            {
                var brushes = GetLinearGradientBrush(pressure1, pressure2, points).ToList();
                pipelineVisual.DrawOnBitmapGradient(dc, bitmapLocation, brushes, GetScalingPen(pressure, scale));
            }
            else
                pipelineVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(pressure), GetScalingPen(pressure, scale));
        }

        public override IList<ValueItem> GetValues()
        {
            // value labels
            var valueItems = new List<ValueItem>();

            if (Items != null)
            {
                // The first pass labels each pipe's lower-pressure end, and the second pass
                // (firstLabel false) labels the other end. Nulls from a missing Calc or from the
                // longer-pipe rule are dropped.
                valueItems.AddRange(Items.Select(pipe => new { pipe, valueItem = GetValueItem(pipe) })
                    .Where(a => a.valueItem != null)
                    .Select(a => a.valueItem));
                valueItems.AddRange(Items.Select(pipe => new { pipe, valueItem = GetValueItem(pipe, false) })
                    .Where(a => a.valueItem != null)
                    .Select(a => a.valueItem));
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

        public override string LegendaUnit => _converter.PressureUserUnit.Abbreviation;

        private IList<IPipeline> Items => SubGrid?.Pipelines;

        /// <summary>
        /// Since &amp; binds tighter than ||, the test reads (P1 &lt; P2 and firstLabel) or (P1
        /// &gt;= P2 and not firstLabel). So firstLabel true picks node 1 only when it is the lower
        /// end, and false picks node 1 when it is the higher or equal end.
        /// </summary>
        private ValueItem GetValueItem(IPipeline pipe, bool firstLabel = true)
        {
            if (pipe.Calc == null)
                return null;

            if (pipe.Calc.P1_Pa < pipe.Calc.P2_Pa & firstLabel || pipe.Calc.P1_Pa >= pipe.Calc.P2_Pa & !firstLabel)
            {
                // Gathers the node's pipes with a Calc whose end at this node has the same
                // pressure within 1e-5 Pa. If any of them is longer, this pipe returns null. For
                // example, 10 m and 25 m pipes meeting at equal pressure give a label only on the
                // 25 m pipe; pipes of equal length are both labelled.
                if (pipe.Calc.Node1 != null && pipe.Calc.Node1.lp.Count > 1)
                {
                    var pipes = pipe.Calc.Node1.lp.Where(p => p.Calc != null && ((pipe.Calc.Node1.Equals(p.Calc.Node1) && Math.Abs(pipe.Calc.P1_Pa - p.Calc.P1_Pa) < 0.00001) || (pipe.Calc.Node1.Equals(p.Calc.Node2) && Math.Abs(pipe.Calc.P1_Pa - p.Calc.P2_Pa) < 0.00001)));
                    // Any() guards Max, which throws on an empty sequence.
                    if (pipes.Any())
                    {
                        if (pipe.Length_m < pipes.Max(p => p.Length_m))
                        {
                            return null;
                        }
                    }
                }
                // The label is anchored at the first coordinate and angled along the first
                // segment, so the pipe needs at least two coordinates. The text is
                // Resources.Invalid when P1_Pa is exactly -1e7. MaxWidth is Distance_mm / 2000 ×
                // 0.9; for example, 40000 gives 18.
                return new ValueItem(pipe)
                {
                    Text = pipe.Calc.P1_Pa == -1e7 ? Resources.Invalid : GetFormattedValue(Units.Convert(_converter.Pascal, _converter.PressureUserUnit, pipe.Calc.P1_Pa), ThemeRounding),
                    Angle = DrawUtils.CalculateAngle(pipe.Coordinates[0], pipe.Coordinates[1]),
                    Location = pipe.Coordinates[0].ToCS(Transformations.CSdisplay),
                    Direction = DrawUtils.DetermineHorizontalDirection(pipe.Coordinates[0], pipe.Coordinates[1]),
                    Centered = false,
                    MaxWidth = Conversion.Distance_mm(pipe.Coordinates) / 2.0 / 1000.0 * 0.9
                };
            }
            // This is reached only when the first test fails, so with firstLabel false it means P1
            // < P2. If a pressure is NaN, every comparison is false and the second pass ends in
            // the final null.
            if (firstLabel || pipe.Calc.P1_Pa <= pipe.Calc.P2_Pa & !firstLabel)
            {
                if (pipe.Calc.Node2 != null && pipe.Calc.Node2.lp.Count > 1)
                {
                    var pipes = pipe.Calc.Node2.lp.Where(p => p.Calc != null && ((pipe.Calc.Node2.Equals(p.Calc.Node2) && Math.Abs(pipe.Calc.P2_Pa - p.Calc.P2_Pa) < 0.00001) || (pipe.Calc.Node2.Equals(p.Calc.Node1) && Math.Abs(pipe.Calc.P2_Pa - p.Calc.P1_Pa) < 0.00001)));
                    if (pipes.Any())
                    {
                        if (pipe.Length_m < pipes.Max(p => p.Length_m))
                        {
                            return null;
                        }
                    }
                }
                // Mirrors the node-1 label at the last coordinate, angled from the last point back
                // toward the one before it.
                return new ValueItem(pipe)
                {
                    Text = pipe.Calc.P1_Pa == -1e7 ? Resources.Invalid : GetFormattedValue(Units.Convert(_converter.Pascal, _converter.PressureUserUnit, pipe.Calc.P2_Pa), ThemeRounding),
                    Angle = DrawUtils.CalculateAngle(pipe.Coordinates[pipe.Coordinates.Count - 1], pipe.Coordinates[pipe.Coordinates.Count - 2]),
                    Location = pipe.Coordinates[pipe.Coordinates.Count - 1].ToCS(Transformations.CSdisplay),
                    Direction = DrawUtils.DetermineHorizontalDirection(pipe.Coordinates[pipe.Coordinates.Count - 1], pipe.Coordinates[pipe.Coordinates.Count - 2]),
                    Centered = false,
                    MaxWidth = Conversion.Distance_mm(pipe.Coordinates) / 2.0 / 1000.0 * 0.9
                };
            }
            return null;
        }
    }
}
