/*
 * Colors and sizes consumer and profile-consumer symbols by their peak energy demand, which is
 * derived from each consumer's Q_m3h flow. ResetLimits copies the subgrid's gas calorific value
 * and density into _converter, and every flow-to-energy conversion goes through GetKilowatts,
 * which depends on that calorific value. The color range is held in kilowatts in MinValue and
 * MaxValue, while the legend strings read and write it in the user's energy unit. Draw,
 * GetSizeScale and GetValueItem each branch on node consumer versus profile consumer, and any
 * other object is not drawn, gets size 1 or gets no value item.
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
using LordeRel;
using UnitsConversion;

namespace LordeRel.Themes
{
    public class ConsumerPeakEnergyTheme: ContiniousTheme
    {
        /// <summary>
        /// Legend and label values are rounded to the energy decimal places.
        /// </summary>
        public override int ThemeRounding => Theme.DecimalPlacesEnergy;
        
        public ConsumerPeakEnergyTheme(ISubGrid subGrid, 
            int numberOfColors) 
            : base(subGrid,
                  Resources.TH_NamePeakEnergy,
                  false,
                  numberOfColors,
                  ThemeType.Continous,
                  false)
        {
            // Loads the gas properties before the limits are computed; with a null subgrid
            // ResetLimits does nothing, so GCV keeps whatever value _converter already had.
            ResetLimits();
        }

        protected sealed override void ResetColorScaling()
        {
            // The limits come back as absolute flows in m3/h with the minimum clamped at zero;
            // only min and max are used and the returned average is dropped.
            ConsumerScale.GetDemandLimits(SubGrid, out double min, out double max);


            // Converting both ends to kilowatts puts the color range in the same unit as the
            // values the draw methods pass to GetColorBrush.
            MinValue = GetKilowatts(min);
            MaxValue = GetKilowatts(max);
            // The scale range starts out equal to the value range.
            MinScaleValue = MinValue;
            MaxScaleValue = MaxValue;

        }

        public override string MinValueLegenda
        {
            // MinValue is stored in kilowatts and shown in the user's energy unit at ThemeRounding
            // decimals.
            get => Theme.GetFormattedValue(Units.Convert(
                _converter.EKiloWatt, 
                _converter.EnergyUserUnit, 
                MinValue),
                ThemeRounding);
            set
            {
                // Text that does not parse under the current culture is ignored and MinValue is
                // kept; parsed text is read as the user's energy unit and stored back as
                // kilowatts.
                if (double.TryParse(value, out var min))
                {
                    MinValue = Units.Convert(
                        _converter.EnergyUserUnit,
                        _converter.EKiloWatt,
                        min);
                }
            }
        }

        public override string MaxValueLegenda
        {
            get => Theme.GetFormattedValue(Units.Convert(
                _converter.EKiloWatt,
                _converter.EnergyUserUnit,
                MaxValue),
                ThemeRounding);
            set
            {
                // As for the minimum, unparseable text leaves MaxValue unchanged and parsed text
                // is converted from the user's energy unit to kilowatts.
                if (double.TryParse(value, out var max))
                {
                    MaxValue = Units.Convert(
                        _converter.EnergyUserUnit,
                        _converter.EKiloWatt,
                        max);
                }
            }
        }

        public double GetKilowatts(double flowvalue)
        {
            // A zero calorific value gives 0 kW for any flow instead of a conversion, for example
            // when the subgrid's gas has Hi set to 0.
            if (_converter.GCV == 0)
            {
                return 0;
            }

            return Units.Convert(_converter.ECubicMetersPerHour, 
                _converter.EKiloWatt, 
                flowvalue);
        }

        public override double GetSizeScale(IIreneObject iobj)
        {
            // The sign of the flow is dropped before conversion, so a negative Q_m3h gets the same
            // size as a positive one.
            return iobj is INodeConsumer consumer ? 
                GetScalingGeometry(GetKilowatts(Math.Abs(consumer.Q_m3h)), 1) : 
                iobj is IProfileConsumer pConsumer ? 
                    GetScalingGeometry(GetKilowatts(Math.Abs(pConsumer.Q_m3h)), 1) : 1;
        }

       
        protected override void Draw<T>(DrawingContext dc, 
            GeoPointD bitmapLocation, 
            T visual, 
            double scale = 1)
        {
            // Only the two consumer visual types are drawn; any other visual produces nothing.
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
                // The query result replaces the empty list; node consumer items come first,
                // profile consumer items are appended after them, and items for which no label was
                // built are dropped.
                items = Consumers
                        .Where(c => c.IsConsumer)
                        .Select(citem => new { citem, vi = GetValueItem(citem) })
                        .Where(a => a.vi != null)
                        .Select(a => a.vi)
                        .ToList();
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

        /// <summary>
        /// An object that implements both interfaces takes the node consumer path because that test
        /// comes first; other types get null.
        /// </summary>
        public override ValueItem GetValueItem<T>(T item)
        {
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

        public override void ResetLimits()
        {
            // With no subgrid neither the gas properties nor the limits are refreshed.
            if (SubGrid != null)
            {
                _converter.GCV = SubGrid.Gas.Hi;
                _converter.Density = SubGrid.Gas.Dens; 
                // The gas values are set before base.ResetLimits so that any conversion it leads
                // to uses this subgrid's gas.
                base.ResetLimits();
            }
        }

        /// <summary>
        /// Matches the unit that MinValueLegenda and MaxValueLegenda read and write.
        /// </summary>
        public override string LegendaUnit => _converter.EnergyUserUnit.Abbreviation;

        #region Privates

        private void DrawConsumer(DrawingContext dc,
            GeoPointD bitmapLocation, ConsumerVisual consumerVisual, double scale)
        {
            if (consumerVisual.Consumer.IsConsumer)
            {
                // Despite the name this value is already in kilowatts; its magnitude on the next
                // line is what GetColorBrush compares against the kilowatt range.
                var consumerFlowm3h = GetKilowatts(consumerVisual.Consumer.Q_m3h);

                var currentFlow = Math.Abs(consumerFlowm3h);

                // The caller's scale multiplies the size derived from the consumer's absolute
                // demand.
                scale = GetSizeScale(consumerVisual.Consumer) * scale;

                consumerVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(currentFlow), scale);
            }
        }

        private void DrawProfileConsumer(DrawingContext dc,
            GeoPointD bitmapLocation, ProfileConsumerVisual profileConsumerVisual, double scale)
        {

            if (profileConsumerVisual.ProfileConsumer.IsConsumer)
            {

                // Same steps as DrawConsumer: convert to kilowatts, take the magnitude, then
                // multiply the demand-based size by the caller's scale.
                var consumerFlowm3h = GetKilowatts(profileConsumerVisual.ProfileConsumer.Q_m3h);
                var currentFlow = Math.Abs(consumerFlowm3h);
                scale = GetSizeScale(profileConsumerVisual.ProfileConsumer) * scale;

                profileConsumerVisual.DrawOnBitmap(dc, 
                    bitmapLocation, 
                    GetColorBrush(currentFlow), 
                    scale);
            }
        }

        /// <summary>
        /// Both collections are null when the subgrid or its list is null, which GetValues checks
        /// before use.
        /// </summary>
        private IEnumerable<IProfileConsumer> ProfileConsumers => SubGrid?.ProfileConsumers?.Where(p => p.IsConsumer);

        private IEnumerable<INodeConsumer> Consumers => SubGrid?.Consumers?.Where(c => c.IsConsumer);

        /// <summary>
        /// nodeConsumer must be a Consumer instance or the cast throws; its flow goes from m3/h to
        /// kW to the user's energy unit and is formatted before ConsumerLabel builds the item.
        /// </summary>
        private ValueItem GetValueItem(INodeConsumer nodeConsumer)
        {
            return ConsumerLabel.GetValueItem(nodeConsumer, Theme.GetFormattedValue(
                Units.Convert(_converter.EKiloWatt,
                _converter.EnergyUserUnit,
                GetKilowatts(((Consumer)nodeConsumer).Q_m3h)),
                ThemeRounding));
        }

        /// <summary>
        /// Same conversion chain for profile consumers, which must be ProfileConsumer instances for
        /// the cast to succeed.
        /// </summary>
        private ValueItem GetValueItem(IProfileConsumer profileConsumer)
        {
            return ConsumerLabel.GetValueItem(profileConsumer, Theme.GetFormattedValue(
                Units.Convert(_converter.EKiloWatt,
                _converter.EnergyUserUnit,
                GetKilowatts(((ProfileConsumer)profileConsumer).Q_m3h)),
                ThemeRounding));
        }
        #endregion

    }
}
