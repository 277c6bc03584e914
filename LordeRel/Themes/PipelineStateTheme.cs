/*
 * Colours pipelines by their state, draws them with widths scaled by diameter and labels each pipe
 * with its state description. Colour is chosen from the state's description string, while the
 * numeric scale comes from the pipe diameters. The legend lists every ePipelineState value, and
 * ResetLimits then sets the colour count to the number of legend labels.
 */
using ZaldeRex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using ZaldeRex.Enums;
using LordeRel.Extensions;
using LordeRel.Properties;
using LordeRel.Utilities;
using IreneTransformations;

namespace LordeRel.Themes
{
    public class PipelineStateTheme : FixedTheme
    {
        public PipelineStateTheme(ISubGrid subGrid) 
            : base(subGrid, Resources.TH_NameState, true, 17, false)
        {
            if (subGrid != null)
            {
                ResetLimits();
            }
        }

        protected sealed override void ResetColorScaling()
        {
            // The scale follows pipe diameters, so this needs a sub-grid and a Material on each
            // pipeline. The lower bound is at least 1% of the largest diameter; for example,
            // diameters from 0.002 to 0.5 give a scale of 0.005 to 0.5.
            StatisticsUtils.Average(Items.Select(p => p.Material.Diameter_m).ToList(), out _, out var minimum, out var maximum);
            MinScaleValue = Math.Max(minimum, 0.01 * maximum);
            MaxScaleValue = maximum;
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
            // The brush is looked up by the state's description text, while the pen width follows
            // the diameter scale.
            var label = pipelineVisual.Pipeline.State.GetDisplayDescription();
            pipelineVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(label), GetScalingPen(pipelineVisual.Pipeline.Material.Diameter_m, scale));
        }

        public override IList<ValueItem> GetValues()
        {
            // state labels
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

        protected override void FillLabelsForLegenda()
        {
            // Adds one legend label per enum member, in the order Enum.GetValues returns (sorted
            // by underlying value). Clearing the list first keeps repeated calls from duplicating
            // labels.
            var values = (ePipelineState[])Enum.GetValues(typeof(ePipelineState));
            LegendaLabels.Clear();
            if (values != null)
            {
                foreach (var value in values)
                {
                    LegendaLabels.Add(value.GetDisplayDescription());
                }
            }
        }

        public override void ResetLimits()
        {
            base.ResetLimits();
            // Keeps at least one colour: zero labels give 1, and otherwise there is one colour per
            // label.
            ThemeColors.NumberOfColors = LegendaLabels.Count > 0 ? LegendaLabels.Count : 1;
        }

        private IList<IPipeline> Items => SubGrid?.Pipelines;

        /// <summary>
        /// Every pipe gets a label; a null description becomes empty text.
        /// </summary>
        private static ValueItem GetValueItem(IPipeline pipe)
        {
            var (angle, center, direction) = DrawUtils.AngleAndCenterOfPipeline(pipe);
            return new ValueItem(pipe)
            {
                Text = (pipe.State.GetDisplayDescription() ?? ""),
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
