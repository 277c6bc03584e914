/*
 * Colours and sizes station and supplier symbols by energy flow in kilowatts, obtained by
 * converting the absolute calculated volume flow with the subgrid gas's calorific value and
 * density. ResetLimits loads those gas values into the shared converter before the base reset, so
 * every later kilowatt conversion uses the current gas. Limits are stored in kilowatts and shown
 * in the user's energy unit in the legend and labels.
 */
using LordeRel.Themes.Station;
using LordeRel.Visuals;
using ZaldeRex;
using System;
using System.Linq;
using System.Windows.Media;
using LordeRel.Utilities;
using UnitsConversion;

namespace LordeRel.Themes
{
    public class StationEnergyTheme : StationContiniousTheme
    {
        public StationEnergyTheme(ISubGrid subGrid, int numberOfColors) 
        : base(subGrid, LordeRel.Properties.Resources.TH_NameEnergy, true, numberOfColors, false)
        {
            // ResetLimits checks for a missing subgrid itself, so it is called here without a
            // guard.
            this.ResetLimits();
        }

        protected sealed override void ResetColorScaling()
        {
            // The range is taken from the absolute flows of every station, every consumer with
            // negative flow, and every profile consumer marked as a supplier. For example, flows
            // of -120 and 80 m³/h become 120 and 80, giving min 80 and max 120 m³/h before
            // conversion to kilowatts.
            if (this.SubGrid != null)
            {
                var qsIn = this.SubGrid.Stations.Select(x => Math.Abs(x.Calc.Q_m3h));
                var qsInd = this.SubGrid.Consumers.Where(x => x.Calc.Q_m3h < 0).Select(x => Math.Abs(x.Calc.Q_m3h));
                var qsInPik = this.SubGrid.ProfileConsumers.Where(x => x.IsSupplier).Select(x => Math.Abs(x.Calc.Q_m3h));

                var lst = qsIn.ToList();
                lst.AddRange(qsInd);
                lst.AddRange(qsInPik);

                // Only the minimum and maximum outputs are used; the average is discarded.
                StatisticsUtils.Average(lst, out _, out double min, out double max);
                // The lower limit is clamped to be non-negative before conversion.
                this.MinValue = GetKilowatts(Math.Max(min, 0));
                this.MaxValue = GetKilowatts(max);
                this.MinScaleValue = this.MinValue;
                this.MaxScaleValue = this.MaxValue;
            }
        }

        public override int ThemeRounding => Theme.DecimalPlacesEnergy;

        public override string MinValueLegenda
        {
            get => Theme.GetFormattedValue(Units.Convert(_converter.EKiloWatt, _converter.EnergyUserUnit, MinValue), ThemeRounding);
            set
            {
                if (double.TryParse(value, out var val))
                {
                    // Unparsable text leaves the limit as it was. Valid input is converted from
                    // the user energy unit back to kilowatts.
                    this.MinValue = Units.Convert(_converter.EnergyUserUnit, _converter.EKiloWatt, val);
                }
            }
        }

        public override string MaxValueLegenda
        {
            get => Theme.GetFormattedValue(Units.Convert(_converter.EKiloWatt, _converter.EnergyUserUnit, MaxValue), ThemeRounding);
            set
            {
                if (double.TryParse(value, out var val))
                {
                    this.MaxValue = Units.Convert(_converter.EnergyUserUnit, _converter.EKiloWatt, val);
                }
            }
        }

        /// <summary>
        /// Converts a volume flow in m³/h to kilowatts through the shared converter. When the
        /// converter's calorific value is zero it returns 0 instead of converting, so every
        /// energy-based colour, size and label then reads as zero.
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
            switch (iobj)
            {
                case IStation s:
                    var value = GetKilowatts(Math.Abs(s.Calc.Q_m3h));
                    return GetScalingGeometry(value, 1);
                case INodeConsumer indc:
                    var value1 = GetKilowatts(Math.Abs(indc.Calc.Q_m3h));
                    return GetScalingGeometry(value1, 1);
                case IProfileConsumer pc:
                    var profValue = GetKilowatts(Math.Abs(pc.Calc.Q_m3h));
                    return GetScalingGeometry(profValue, 1);
            }
            // Objects of other types keep a neutral size factor of 1.
            return 1;
        }

        protected sealed override void DrawStation(DrawingContext dc, GeoPointD bitmapLocation, StationVisual stationVisual, double scale)
        {
            // Flow direction is dropped with Math.Abs, so supply and take-off of equal size get
            // the same colour and size.
            var value = GetKilowatts(Math.Abs(stationVisual.Station.Calc.Q_m3h));
            stationVisual.DrawOnBitmap(dc, bitmapLocation, this.GetColorBrush(value), this.GetScalingGeometry(value, 1) * scale);
        }

        protected sealed override void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation, ConsumerVisual consumerVisual, double scale)
        {
            var value = GetKilowatts(Math.Abs(consumerVisual.Consumer.Calc.Q_m3h));
            consumerVisual.DrawOnBitmap(dc, bitmapLocation, this.GetColorBrush(value), this.GetScalingGeometry(value, 1) * scale);
        }

        protected sealed override void DrawProfileConsumer(DrawingContext dc, GeoPointD bitmapLocation, ProfileConsumerVisual profileConsumerVisual, double scale)
        {
            var value = GetKilowatts(Math.Abs(profileConsumerVisual.ProfileConsumer.Calc.Q_m3h));
            profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, this.GetColorBrush(value), this.GetScalingGeometry(value, 1) * scale);
        }

        public override void ResetLimits()
        {
            if (this.SubGrid != null)
            {
                // The calorific value and density must be set before the base reset, because the
                // limits it produces rely on GetKilowatts and therefore on these converter values.
                _converter.GCV = this.SubGrid.Gas.Hi;
                _converter.Density = this.SubGrid.Gas.Dens;
    
                base.ResetLimits();
            }
        }

        public override string LegendaUnit => _converter.EnergyUserUnit.Abbreviation;

        protected sealed override ValueItem GetValueItem(IStation station)
        {
            // Takes the absolute flow, converts it to kilowatts and then to the user energy unit,
            // so the label matches the legend.
            return StationLabel.GetValueItem(station, Theme.GetFormattedValue(Units.Convert(_converter.EKiloWatt, _converter.EnergyUserUnit, GetKilowatts(Math.Abs(station.Calc.Q_m3h))), ThemeRounding));
        }

        protected sealed override ValueItem GetValueItem(INodeConsumer supplier)
        {
            return StationLabel.GetValueItem(supplier, Theme.GetFormattedValue(Units.Convert(_converter.EKiloWatt, _converter.EnergyUserUnit, GetKilowatts(Math.Abs(supplier.Calc.Q_m3h))), ThemeRounding));
        }

        protected sealed override ValueItem GetValueItem(IProfileConsumer profileSupplier)
        {
            return StationLabel.GetValueItem(profileSupplier, Theme.GetFormattedValue(Units.Convert(_converter.EKiloWatt, _converter.EnergyUserUnit, GetKilowatts(Math.Abs(profileSupplier.Calc.Q_m3h))), ThemeRounding));
        }
    }
}
