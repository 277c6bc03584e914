/*
 * Colours and sizes gas consumers on a map by their calculated demand, expressed as energy. Flows
 * in m3/h from each consumer's Calc.Q_m3h are turned into kilowatts by GetKilowatts, and the
 * colour limits, the drawing and the value labels all go through it. Legend text is converted
 * between kilowatts and the user's energy unit. GetKilowatts gives zero until the shared
 * converter's GCV is non-zero, and ResetLimits sets that value from the sub-grid's gas.
 */
using ZaldeRex;
using LordeRel.Themes.ConsumerTheme;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using UnitsConversion;
using LordeRel.Properties;

namespace LordeRel.Themes
{
    public class ConsumerCalculatedDemandEnergy : ContiniousTheme
    {
        /// <summary>
        /// With a null sub-grid the ResetLimits call changes nothing, so the converter and limits
        /// stay as the base constructor left them.
        /// </summary>
        public ConsumerCalculatedDemandEnergy(ISubGrid subGrid, int numberOfColors)
            : base(subGrid, Resources.TH_NameCalculatedEnergy, true, numberOfColors)
        {
            ResetLimits();
        }

        protected sealed override void ResetColorScaling()
        {
            // The demand limits come back as flows in m3/h. They are converted to kW so they sit
            // on the same scale as the values passed to GetColorBrush. The scale bounds start
            // equal to the value bounds.
            ConsumerScale.GetCalcDemandLimits(SubGrid, out double min, out double max);
            MinValue = GetKilowatts(min);
            MaxValue = GetKilowatts(max);
            MinScaleValue = MinValue;
            MaxScaleValue = MaxValue;
        }
        public override int ThemeRounding => DecimalPlacesEnergy;

        public override string MinValueLegenda
        {
            // Reads the stored kW limit, converts it to the user's energy unit and formats it with
            // ThemeRounding decimals.
            get
            {
                return GetFormattedValue(Units.Convert(_converter.EKiloWatt, _converter.EnergyUserUnit,
                    MinValue), ThemeRounding);
            }
            set
            {
                // Text that does not parse under the current culture is ignored, and the limit
                // stays as it was. A parsed number is taken to be in the user's energy unit and
                // stored back as kW.
                if (double.TryParse(value, out double val))
                {
                    MinValue = Units.Convert(_converter.EnergyUserUnit, _converter.EKiloWatt, val);
                }
            }
        }
        public override string MaxValueLegenda
        {
            get
            {
                return GetFormattedValue(Units.Convert(_converter.EKiloWatt, _converter.EnergyUserUnit,
                    MaxValue), ThemeRounding);
            }
            set
            {
                if (double.TryParse(value, out double val))
                {
                    MaxValue = Units.Convert(_converter.EnergyUserUnit, _converter.EKiloWatt, val);
                }
            }
        }

        /// <summary>
        /// Converts a flow in m3/h to kW. A GCV of zero short-circuits to 0, so before the gas is
        /// known every consumer maps to 0 kW and both colour limits become 0.
        /// </summary>
        public double GetKilowatts(double flowvalue)
        {
            if (_converter.GCV == 0)
            {
                return 0;
            }

            return Units.Convert(_converter.ECubicMetersPerHour, _converter.EKiloWatt, flowvalue);
        }

        public override double GetSizeScale(IIreneObject iobj)
        {
            // Size uses the absolute flow, so a flow of -20 m3/h sizes a symbol like +20. Objects
            // that are neither kind of consumer keep scale 1.0.
            return iobj is INodeConsumer consumer ?
                GetScalingGeometry(GetKilowatts(Math.Abs(consumer.Calc.Q_m3h)), 1.0) :
                iobj is IProfileConsumer profileConsumer ?
                GetScalingGeometry(GetKilowatts(Math.Abs(profileConsumer.Calc.Q_m3h)), 1.0) : 1.0;
        }

        protected override void Draw<T>(DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale = 1)
        {
            // Visuals of any other type are not drawn.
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


            if(NodeConsumers != null)
            {
                // Null value items are dropped, and node consumers come before profile consumers
                // in the result.
                result.AddRange(NodeConsumers.Where(c=> c.IsConsumer).Select
                    (consumer => new {consumer, vi = GetValueItem(consumer)}).Where(a=>a.vi != null).Select(a=>a.vi!));
 
            }

            if (ProfileConsumers != null)
            {
                result.AddRange(ProfileConsumers.Where(p=> p.IsConsumer).Select
                    (profileConsumer => new { profileConsumer, vi = GetValueItem(profileConsumer) })
                    .Where(a=> a.vi != null)
                    .Select(a=> a.vi!));

            }

            return result;
        }

        public override ValueItem? GetValueItem<T>(T item)
        {
            // Routes to the typed overloads below; any other item yields null.
            return item is INodeConsumer consumer ? GetValueItem(consumer) :
                item is IProfileConsumer profileConsumer ? GetValueItem(profileConsumer) : null;
        }

        private void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation, ConsumerVisual consumerVisual, double scale)
        {
            if (!consumerVisual.Consumer.IsConsumer) return;

            // The colour comes from the demand in kW. The symbol size is the consumer's own scale
            // multiplied by the scale passed in.
            double demandKilowatt = GetKilowatts(consumerVisual.Consumer.Calc.Q_m3h);

            scale = GetSizeScale(consumerVisual.Consumer) * scale;

            consumerVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(demandKilowatt), scale);
        }

        private void DrawProfileConsumer(DrawingContext dc, GeoPointD bitmapLocation, ProfileConsumerVisual profileConsumerVisual, double scale)
        {
            if (!profileConsumerVisual.ProfileConsumer.IsConsumer) return;

            double demandKilowatt = GetKilowatts(profileConsumerVisual.ProfileConsumer.Calc.Q_m3h);

            scale = GetSizeScale(profileConsumerVisual.ProfileConsumer) * scale;

            profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(demandKilowatt), scale);
        }

        /// <summary>
        /// Re-reads SubGrid on every access and returns null when there is none. The query is lazy,
        /// so each enumeration sees the sub-grid's current consumers.
        /// </summary>
        private IEnumerable<IProfileConsumer>? ProfileConsumers
        {
            get
            {
                ISubGrid? subgrid = SubGrid;
                return subgrid?.ProfileConsumers.Where(p => p.IsConsumer);
            }
        }
        private IEnumerable<INodeConsumer>? NodeConsumers
        {
            get
            {
                ISubGrid? subgrid = SubGrid;
                return subgrid?.Consumers.Where(c => c.IsConsumer);
            }
        }

        public override void ResetLimits()
        {
            if (SubGrid != null)
            {
                // The gas values go into the shared converter before the base reset, so later
                // conversions use this sub-grid's gas. With no sub-grid, neither the converter nor
                // the base limits are touched.
                _converter.GCV = SubGrid.Gas.Hi;
                _converter.Density = SubGrid.Gas.Dens;
                base.ResetLimits();
            }
        }

        /// <summary>
        /// This is the unit the legend strings are converted to.
        /// </summary>
        public override string LegendaUnit { get => _converter.EnergyUserUnit.Abbreviation; }

        private ValueItem? GetValueItem(IProfileConsumer? profileConsumer)
        {
            // Label text is the absolute flow converted to kW, then to the user's energy unit, and
            // rounded to ThemeRounding decimals.
            return ConsumerLabel.GetValueItem(profileConsumer,
                Theme.GetFormattedValue(
                    Units.Convert(_converter.EKiloWatt, _converter.EnergyUserUnit, GetKilowatts(Math.Abs(profileConsumer.Calc.Q_m3h))), ThemeRounding));
        }
        private ValueItem? GetValueItem(INodeConsumer? consumer)
        {
            return ConsumerLabel.GetValueItem(consumer,
                Theme.GetFormattedValue(
                    Units.Convert(_converter.EKiloWatt, _converter.EnergyUserUnit,
                    GetKilowatts(Math.Abs(consumer.Calc.Q_m3h))), ThemeRounding));
        }
    }
}
