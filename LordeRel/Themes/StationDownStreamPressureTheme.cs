/*
 * Colours and sizes station, consumer and profile-consumer symbols by their calculated pressure in
 * pascals, against a band fixed around the subgrid's nominal pressure. Values are kept in pascals
 * internally and converted to the user's pressure unit only for legend text and labels. The legend
 * setters parse user input back into pascals, so limits edited in the legend feed straight into
 * the colour brush and symbol-size lookups used by the draw methods.
 */
using LordeRel.Themes.Station;
using LordeRel.Visuals;
using ZaldeRex;
using System.Windows.Media;
using UnitsConversion;

namespace LordeRel.Themes
{
    public class StationDownStreamPressureTheme : StationContiniousTheme
    {
        public StationDownStreamPressureTheme(ISubGrid subGrid, int numberOfColors) 
        : base(subGrid, LordeRel.Properties.Resources.TH_NameDownStreamPressure, true, numberOfColors, false)
        {
            // Limits are only derived when a subgrid exists, because the nominal pressure comes
            // from it.
            if (this.SubGrid != null)
            {
                this.ResetLimits();
            }
        }

        /// <summary>
        /// Fixes the colour band at ±10 % of nominal pressure. For example, a nominal pressure of
        /// 100000 Pa gives MinValue 90000 and MaxValue 110000, and the scale limits copy these.
        /// </summary>
        protected sealed override void ResetColorScaling()
        {
            this.MinValue = 0.9 * this.SubGrid.NominalPressure_Pa;
            this.MaxValue = 1.1 * this.SubGrid.NominalPressure_Pa;
            this.MinScaleValue = this.MinValue;
            this.MaxScaleValue = this.MaxValue;
        }

        public override int ThemeRounding => Theme.DecimalPlacesPressure;

        public override string MinValueLegenda
        {
            // Stored limits are in pascals, so they are converted to the user unit and rounded to
            // the pressure precision for display.
            get => Theme.GetFormattedValue(Units.Convert(_converter.Pascal, _converter.PressureUserUnit, MinValue), ThemeRounding);
            set
            {
                // Text that does not parse as a number is ignored and leaves the current limit
                // unchanged. Parsed input is taken as being in the user unit and stored back in
                // pascals.
                if (double.TryParse(value, out var val))
                {
                    this.MinValue = Units.Convert(_converter.PressureUserUnit, _converter.Pascal, val);
                }
            }
        }

        public override string MaxValueLegenda
        {
            get => Theme.GetFormattedValue(Units.Convert(_converter.Pascal, _converter.PressureUserUnit, MaxValue), ThemeRounding);
            set
            {
                if (double.TryParse(value, out var val))
                {
                    this.MaxValue = Units.Convert(_converter.PressureUserUnit, _converter.Pascal, val);
                }
            }
        }

        public override double GetSizeScale(IIreneObject iobj)
        {
            // Each supported type is sized from its own calculated pressure.
            switch (iobj)
            {
                case IStation s:
                    var value = s.Calc.P_Pa;
                    return GetScalingGeometry(value, 1);
                case IProfileConsumer pc:
                    var piksValue = pc.Calc.P_Pa;
                    return GetScalingGeometry(piksValue, 1);
                case INodeConsumer indc:
                    var value1 = indc.Calc.P_Pa;
                    return GetScalingGeometry(value1, 1);
            }
            // Objects of any other type get the scale at the centre of the range rather than a
            // value-based one.
            return this.GetScalingCentre(1);
        }

        public override string LegendaUnit => _converter.PressureUserUnit.Abbreviation;

        protected sealed override void DrawStation(DrawingContext dc, GeoPointD bitmapLocation, StationVisual stationVisual, double scale)
        {
            var value = stationVisual.Station.Calc.P_Pa;
            // The same pressure value picks both the brush colour and the symbol size, and the
            // size is multiplied by the caller's zoom scale.
            stationVisual.DrawOnBitmap(dc, bitmapLocation, this.GetColorBrush(value), this.GetScalingGeometry(value, 1) * scale);
        }

        protected sealed override void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation, ConsumerVisual consumerVisual, double scale)
        {
            var value = consumerVisual.Consumer.Calc.P_Pa;
            consumerVisual.DrawOnBitmap(dc, bitmapLocation, this.GetColorBrush(value), this.GetScalingGeometry(value, 1) * scale);
        }

        protected sealed override void DrawProfileConsumer(DrawingContext dc, GeoPointD bitmapLocation, ProfileConsumerVisual profileConsumerVisual, double scale)
        {
            var value = profileConsumerVisual.ProfileConsumer.Calc.P_Pa;
            profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, this.GetColorBrush(value), this.GetScalingGeometry(value, 1) * scale);
        }

        protected sealed override ValueItem GetValueItem(IStation station)
        {
            // The label shows the pressure in the user unit, using the same rounding as the
            // legend.
            return StationLabel.GetValueItem(station, Theme.GetFormattedValue(Units.Convert(_converter.Pascal, _converter.PressureUserUnit, station.Calc.P_Pa), ThemeRounding));
        }

        protected sealed override ValueItem GetValueItem(INodeConsumer supplier)
        {
            return StationLabel.GetValueItem(supplier, Theme.GetFormattedValue(Units.Convert(_converter.Pascal, _converter.PressureUserUnit, supplier.Calc.P_Pa), ThemeRounding));
        }

        protected sealed override ValueItem GetValueItem(IProfileConsumer profileSupplier)
        {
            return StationLabel.GetValueItem(profileSupplier, Theme.GetFormattedValue(Units.Convert(_converter.Pascal, _converter.PressureUserUnit, profileSupplier.Calc.P_Pa), ThemeRounding));
        }
    }
}
