/*
 * Colors and sizes consumer and profile-consumer symbols by their peak flow, using each consumer's
 * Q_m3h as it is. Values and the color range stay in m3/h internally; the legend strings and value
 * labels convert to and from the user's flow unit through _converter. Before each such conversion
 * the converter's density is refreshed from the subgrid's gas, and the last density is kept when
 * there is no subgrid. Drawing, sizing and value items branch on node consumer versus profile
 * consumer, and any other object is not drawn, gets size 1 or gets null.
 */
using ZaldeRex;
using LordeRel.Properties;
using LordeRel.Themes.ConsumerTheme;
using LordeRel.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using UnitsConversion;

namespace LordeRel.Themes
{
    public class ConsumerPeakFlowTheme: ContiniousTheme
    {
        /// <summary>
        /// Legend and label values are rounded to the flow decimal places.
        /// </summary>
        public override int ThemeRounding => Theme.DecimalPlacesFlow;
        
        public ConsumerPeakFlowTheme(ISubGrid subGrid, 
            int numberOfColors) 
            : base(subGrid,
                  Resources.TH_NamePeakFlow,
                  false,
                  numberOfColors,
                  ThemeType.Continous,
                  false)
        {
            // With a null subgrid neither the gas properties nor the limits are set; ResetLimits
            // is not overridden here, so the base version runs.
            if (subGrid != null)
            {
                _converter.GCV = subGrid.Gas.Hi;
                _converter.Density = subGrid.Gas.Dens; 
                ResetLimits();
            }
        }

        protected sealed override void ResetColorScaling()
        {
            // The limits are absolute m3/h flows with the minimum clamped at zero, already in this
            // theme's internal unit, so they are used without conversion and the average is
            // dropped.
            ConsumerScale.GetDemandLimits(SubGrid, out double min, out double max);
            

            MinValue = min;
            MaxValue = max;
            MinScaleValue = MinValue;
            MaxScaleValue = MaxValue;

        }

        public override string MinValueLegenda
        {
            get
            {
                // Density is refreshed before converting so the shown value follows the current
                // gas; with no subgrid the previous density is kept.
                _converter.Density = SubGrid?.Gas.Dens ?? _converter.Density;
                return Theme.GetFormattedValue(Units.Convert(
                _converter.CubicMetersPerHour, 
                _converter.FlowUserUnit, 
                MinValue),
                ThemeRounding);
            }
            set
            {
                // Unparseable text leaves MinValue unchanged; parsed text is read in the user's
                // flow unit and stored as m3/h using the refreshed density.
                if (double.TryParse(value, out var min))
                {
                    _converter.Density = SubGrid?.Gas.Dens ?? _converter.Density;
                    MinValue = Units.Convert(
                        _converter.FlowUserUnit,
                        _converter.CubicMetersPerHour,
                        min);
                }
            }
        }

        public override string MaxValueLegenda
        {
            get
            {
                _converter.Density = SubGrid?.Gas.Dens ?? _converter.Density;
                return Theme.GetFormattedValue(Units.Convert(
                    _converter.CubicMetersPerHour,
                    _converter.FlowUserUnit,
                    MaxValue),
                    ThemeRounding);
            }
            
            set
            {
                // As for the minimum, unparseable text is ignored and parsed text is converted
                // from the user's flow unit back to m3/h.
                if (double.TryParse(value, out var max))
                {
                    _converter.Density = SubGrid?.Gas.Dens ?? _converter.Density;
                    MaxValue = Units.Convert(
                        _converter.FlowUserUnit,
                        _converter.CubicMetersPerHour,
                        max);
                }
            }
        }

        public override double GetSizeScale(IIreneObject iobj)
        {
            // Size follows the magnitude of Q_m3h, so negative flows are sized like positive ones;
            // objects of any other type get 1.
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
            // Only the two consumer visual types are drawn; other visuals produce nothing.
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
            var items = new List<ValueItem>();
            if (Consumers != null)
            {
                // Node consumer items come first and profile consumer items follow; items for
                // which no label was built are dropped.
                items.AddRange(Consumers
                        .Where(c => c.IsConsumer)
                        .Select(citem => new { citem, vi = GetValueItem(citem) })
                        .Where(a => a.vi != null)
                        .Select(a => a.vi));
            }

            if (ProfileConsumers != null)
            {
                items.AddRange(ProfileConsumers
                         .Where(p => p.IsConsumer)
                         .Select(pitem => new { pitem, vi = GetValueItem(pitem) })
                         .Where(a => a.vi != null)
                         .Select(a => a.vi));

            }

            return items;
        }

        public override ValueItem GetValueItem<T>(T item)
        {
            // An object implementing both interfaces takes the node consumer path; other types get
            // null.
            if (item is INodeConsumer consumer)
            {
                return GetValueItem(consumer);
            }

            if (item is IProfileConsumer pConsumer)
            {
                return GetValueItem(pConsumer);
            }

            return null;
        }

        /// <summary>
        /// Same unit the legend strings read and write.
        /// </summary>
        public override string LegendaUnit => _converter.FlowUserUnit.Abbreviation;
        
        #region Privates

        private void DrawConsumer(DrawingContext dc,
            GeoPointD bitmapLocation,
            ConsumerVisual consumerVisual,
            double scale)
        {
            if (consumerVisual.Consumer.IsConsumer)
            {
                // The raw m3/h flow is used, and its magnitude picks the color from the m3/h range
                // set in ResetColorScaling.
                var consumerFlowm3h = consumerVisual.Consumer.Q_m3h;

                var currentFlow = Math.Abs(consumerFlowm3h);

                // The caller's scale multiplies the flow-based size.
                scale = GetSizeScale(consumerVisual.Consumer) * scale;

                consumerVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(currentFlow), scale);
            }
        }

        private void DrawProfileConsumer(DrawingContext dc,
            GeoPointD bitmapLocation, 
            ProfileConsumerVisual profileConsumerVisual, 
            double scale)
        {

            if (profileConsumerVisual.ProfileConsumer.IsConsumer)
            {

                // Same steps as DrawConsumer: raw flow, its magnitude for the color, and the
                // flow-based size times the caller's scale.
                var consumerFlowm3h = profileConsumerVisual.ProfileConsumer.Q_m3h;
                var currentFlow = Math.Abs(consumerFlowm3h);
                scale = GetSizeScale(profileConsumerVisual.ProfileConsumer) * scale;

                profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(currentFlow), scale);
            }
        }

        /// <summary>
        /// Both collections are null when the subgrid or its list is null, which GetValues checks
        /// before use.
        /// </summary>
        private IEnumerable<IProfileConsumer> ProfileConsumers => SubGrid?.ProfileConsumers?.Where(p => p.IsConsumer);

        private IEnumerable<INodeConsumer> Consumers => SubGrid?.Consumers?.Where(c => c.IsConsumer);

        private ValueItem GetValueItem(INodeConsumer nodeConsumer)
        {
            // Density is refreshed as in the legend getters; nodeConsumer must be a Consumer
            // instance or the cast throws.
            _converter.Density = SubGrid?.Gas.Dens ?? _converter.Density;
            return ConsumerLabel.GetValueItem(nodeConsumer, Theme.GetFormattedValue(
                Units.Convert(_converter.CubicMetersPerHour, 
                _converter.FlowUserUnit, 
                ((Consumer)nodeConsumer).Q_m3h), 
                ThemeRounding));
        }

        private ValueItem GetValueItem(IProfileConsumer profileConsumer)
        {
             // Same refresh and conversion for profile consumers, which must be ProfileConsumer
             // instances for the cast.
             _converter.Density = SubGrid?.Gas.Dens ?? _converter.Density;
            return ConsumerLabel.GetValueItem(profileConsumer, Theme.GetFormattedValue(
                Units.Convert(_converter.CubicMetersPerHour,
                _converter.FlowUserUnit,
                ((ProfileConsumer)profileConsumer).Q_m3h),
                ThemeRounding));
        }
        #endregion
    }
}
