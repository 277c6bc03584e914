/*
 * Colors profile consumers by the name of their flow profile, with one legend entry for each
 * distinct name, and sizes every consumer symbol by its absolute Q_m3h. ResetLimits lets the base
 * class rebuild the limits and then sets the number of colors to the number of legend labels. Node
 * consumers are drawn with their visual's own brush and get no value items, while profile
 * consumers get their brush and label from their profile name.
 */
using ZaldeRex;
using LordeRel.Properties;
using LordeRel.Themes.ConsumerTheme;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.Themes
{
    public class ProfileConsumerDefinitionTheme : FixedTheme
    {
        public ProfileConsumerDefinitionTheme(ISubGrid subGrid)
            : base(subGrid, Resources.TH_NameProfileConsumerDefinition, false, 17, false)
        {
            ResetLimits();
        }

        protected sealed override void ResetColorScaling()
        {
            // Only the scale range is set here, from the m3/h demand limits; MinValue and MaxValue
            // are left untouched because colors come from profile names.
            ConsumerScale.GetDemandLimits(SubGrid, out double min, out double max);

            MinScaleValue = min;
            MaxScaleValue = max;
        }

        public override double GetSizeScale(IIreneObject iobj)
        {
            // Node and profile consumers are sized by the magnitude of their flow; objects of any
            // other type get 1.
            return iobj is INodeConsumer consumer ? 
                GetScalingGeometry(Math.Abs(consumer.Q_m3h), 1) : 
                iobj is IProfileConsumer pConsumer ? 
                    GetScalingGeometry(Math.Abs(pConsumer.Q_m3h), 1) : 1;
        }

        protected override void Draw<T>(DrawingContext dc,
            GeoPointD bitmapLocation,
            T visual,
            double scale = 1)
        {
            if (visual is ConsumerVisual consumerVisual)
            {
                DrawConsumer(dc, bitmapLocation, consumerVisual, scale);
            }
            else if (visual is ProfileConsumerVisual profileConsumerVisual)
            {
                // The caller's scale is applied on top of the flow-based size, as for plain consumers.
                DrawProfileConsumer(dc, bitmapLocation, profileConsumerVisual, scale);
            }
        }


        public override IList<ValueItem> GetValues()
        {
            var items = new List<ValueItem>();

            // Items come only from profile consumers marked as consumers, so node consumers are
            // never listed.
            if (Items != null)
            {
                items.AddRange(Items
                    .Select(profileConsumer => new
                       { profileConsumer, vi = GetValueItem(profileConsumer) })
                    .Where(a => a.vi != null)
                    .Select(a => a.vi));
            }

            return items;
        }

        public override ValueItem GetValueItem<T>(T item)
        {
            // Node consumers and any other objects get null.
            if (item is IProfileConsumer pConsumer)
            {
                return GetValueItem(pConsumer);
            }

            return null;
        }

        #region Privates

        protected override void FillLabelsForLegenda()
        {
            // Names are sorted and then deduplicated, so profiles named A, B, A give the legend
            // labels A and B.
            var items = Items.OrderBy(pc => pc.FlowProfile.Name)
                .Select(pc => pc.FlowProfile.Name)
                .Distinct();

            // Old labels are cleared before refilling, so a rerun does not add duplicates.
            LegendaLabels.Clear();

            if (items != null)
            {
                foreach (var item in items)
                {
                    LegendaLabels.Add(item);
                }
            }
        }

        public override void ResetLimits()
        {
            if (SubGrid != null)
            {
                base.ResetLimits();
                // The count is read after base.ResetLimits so it reflects the labels left by that
                // call; an empty label list still gets one color.
                ThemeColors.NumberOfColors = LegendaLabels.Count > 0 ? LegendaLabels.Count : 1;
            }
        }

        private void DrawConsumer(DrawingContext dc, 
            GeoPointD bitmapLocation,
            ConsumerVisual consumerVisual, 
            double scale)
        {
            if (consumerVisual.Consumer.IsConsumer)
            {
                scale = GetSizeScale(consumerVisual.Consumer) * scale;

                // Node consumers have no flow profile, so they keep the brush of their own visual.
                consumerVisual.DrawOnBitmap(dc, bitmapLocation, consumerVisual.GetBrush(), scale);
            }
        }

        private void DrawProfileConsumer(DrawingContext dc,
            GeoPointD bitmapLocation,
            ProfileConsumerVisual profileConsumerVisual,
            double drawScale)
        {

            if (profileConsumerVisual.ProfileConsumer.IsConsumer)
            {

                var profilename = profileConsumerVisual.ProfileConsumer.FlowProfile.Name;
                var scale = GetSizeScale(profileConsumerVisual.ProfileConsumer) * drawScale;

                // The brush is looked up by profile name, the same key the legend labels use.
                profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(profilename), scale);
            }
        }

        /// <summary>
        /// Null when the subgrid or its profile consumer list is null, which GetValues checks.
        /// </summary>
        private IEnumerable<IProfileConsumer> Items => SubGrid?.ProfileConsumers?.Where(p => p.IsConsumer);

        private static ValueItem GetValueItem(IProfileConsumer profileConsumer)
        {
            // A profile without a name is labeled with an empty string.
            return ConsumerLabel.GetValueItem(profileConsumer, 
                profileConsumer.FlowProfile.Name ?? "");
        }
        #endregion
    }
}
