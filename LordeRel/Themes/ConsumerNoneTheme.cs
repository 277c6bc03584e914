/*
 * Draws consumers without any value-based colouring: each visual is painted with its own brush,
 * and only the symbol size follows the absolute demand flow Q_m3h. The legend is kept empty, so
 * the colour count falls back to one after construction and after every limit reset. Value labels
 * are built for each consumer with an empty value text.
 */
using ZaldeRex;
using LordeRel.Themes.ConsumerTheme;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using LordeRel.Properties;

namespace LordeRel.Themes
{
    public class ConsumerNoneTheme : FixedTheme
    {
        /// <summary>
        /// All set-up is skipped without a sub-grid. Clearing the legend makes LegendaLabels.Count
        /// 0, so NumberOfColors is set to 1.
        /// </summary>
        public ConsumerNoneTheme(ISubGrid subGrid)
            : base(subGrid, Resources.TH_NameNone, false)
        {
            if (subGrid != null)
            {
                ResetColorScaling();

                FillLabelsForLegenda();

                ThemeColors.NumberOfColors = LegendaLabels.Count > 0 ? LegendaLabels.Count : 1;
            }
        }

        protected sealed override void ResetColorScaling()
        {
            // Uses the demand limits rather than the calculated ones. Only the scale bounds are
            // set here; MinValue and MaxValue are left as they are.
            ConsumerScale.GetDemandLimits(SubGrid, out double min, out double max);

            MinScaleValue = min;
            MaxScaleValue = max;
        }

        public override double GetSizeScale(IIreneObject iobj)
        {
            // Size follows the consumer's absolute Q_m3h, not the calculated Calc.Q_m3h. Other
            // object kinds keep 1.0.
            return iobj is INodeConsumer consumer ? GetScalingGeometry(Math.Abs(consumer.Q_m3h), 1.0) :
                iobj is IProfileConsumer profileConsumer ? GetScalingGeometry(Math.Abs(profileConsumer.Q_m3h), 1.0) : 1.0;
        }

        protected override void Draw<T>(DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale = 1)
        {
            // Other visual types draw nothing.
            if (visual is ConsumerVisual consumerVisual)
            {
                DrawConsumer(dc, bitmapLocation, consumerVisual, scale);
            }
            else if (visual is ProfileConsumerVisual profileConsumerVisual)
            {
                DrawProfileConsumer(dc, bitmapLocation, profileConsumerVisual, scale);
            }
        }
        public override IList<ValueItem> GetValues()
        {
            List<ValueItem> result = [];


            if (Consumers != null)
            {
                // Null items are dropped, with node consumers first and profile consumers after
                // them.
                result.AddRange(
                    Consumers.Where(c => c.IsConsumer).Select(citem => new { citem, vi = GetValueItem(citem) })
                        .Where(a => a.vi != null).Select(a => a.vi!));
            }

            if (Profileconsumers != null)
            {
                result.AddRange(Profileconsumers.Where(p => p.IsConsumer)
                    .Select(pitem => new { pitem, vi = GetValueItem(pitem) })
                    .Where(a => a.vi != null)
                    .Select(a => a.vi!));
            }

            return result;
        }
        public override ValueItem? GetValueItem<T>(T item)
        {
            // A node consumer is checked first; anything that is neither kind gives null.
            if (item is INodeConsumer consumer) return GetValueItem(consumer);
            return item is IProfileConsumer profileConsumer ? GetValueItem(profileConsumer) : null;
        }
        protected override void FillLabelsForLegenda()
        {
            // No labels are added, which keeps the legend empty.
            LegendaLabels.Clear();
        }

        private void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation, ConsumerVisual consumerVisual, double scale)
        {
            if (!consumerVisual.Consumer.IsConsumer) return;

            var _ = consumerVisual.Consumer.Q_m3h;

            scale = GetSizeScale(consumerVisual.Consumer) * scale;

            // The visual's own brush is used, so the colour never depends on demand.
            consumerVisual.DrawOnBitmap(dc, bitmapLocation, consumerVisual.GetBrush(), scale);
        }

        private void DrawProfileConsumer(DrawingContext dc, GeoPointD bitmapLocation, ProfileConsumerVisual profileConsumerVisual, double scale)
        {
            if (!profileConsumerVisual.ProfileConsumer.IsConsumer) return;

            var _ = profileConsumerVisual.ProfileConsumer.Q_m3h;

            scale = GetSizeScale(profileConsumerVisual.ProfileConsumer) * scale;

            profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, profileConsumerVisual.GetBrush(), scale);
        }

        /// <summary>
        /// Null without a sub-grid; otherwise the filter runs lazily on each enumeration.
        /// </summary>
        private IEnumerable<IProfileConsumer>? Profileconsumers
        {
            get
            {
                ISubGrid? subgrid = SubGrid;
                return subgrid?.ProfileConsumers.Where(p => p.IsConsumer);
            }
        }
        private IEnumerable<INodeConsumer>? Consumers
        {
            get
            {
                ISubGrid? subgrid = SubGrid;
                return subgrid?.Consumers.Where(c => c.IsConsumer);
            }
        }
        public override void ResetLimits()
        {
            base.ResetLimits();
            // Same rule as the constructor: the label count, or 1 when the legend is empty.
            ThemeColors.NumberOfColors = LegendaLabels.Count > 0 ? LegendaLabels.Count : 1;
        }

        private static ValueItem? GetValueItem(INodeConsumer? nodeConsumer)
        {
            // Passes an empty value text, so no demand figure is supplied for the label.
            return ConsumerLabel.GetValueItem(nodeConsumer, "");
        }


        private static ValueItem? GetValueItem(IProfileConsumer? profileConsumer)
        {
            return ConsumerLabel.GetValueItem(profileConsumer, "");
        }
    }
}
