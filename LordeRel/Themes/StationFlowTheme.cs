/*
 * Colours and sizes stations and supplying consumers by the absolute value of their calculated
 * volume flow in m³/h, with limits taken from the spread of those flows in the subgrid. Before
 * converting to the user's flow unit, the legend accessors and labels copy the gas calorific value
 * and density into the shared converter, so a user unit that depends on gas properties converts
 * with the current gas. Consumers and profile consumers that are not suppliers are not drawn by
 * this theme.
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
    public class StationFlowTheme : StationContiniousTheme
    {
        public StationFlowTheme(ISubGrid subGrid, int numberOfColors) 
        : base(subGrid, LordeRel.Properties.Resources.TH_NameFlow, true, numberOfColors, false)
        {
            // Gas properties are loaded before ResetLimits, so conversions that follow use this
            // subgrid's gas.
            if (subGrid != null)
            {
                _converter.GCV = subGrid.Gas.Hi;
                _converter.Density = subGrid.Gas.Dens;
                this.ResetLimits();
            }

        }

        protected sealed override void ResetColorScaling()
        {
            if (this.SubGrid != null)
            {
                // Collects the absolute flows of every station and of supplier-flagged consumers
                // and profile consumers. For example, -50 and 30 m³/h give min 30 and max 50.
                var qsIn = this.SubGrid.Stations.Select(x => Math.Abs(x.Calc.Q_m3h));
                var qsInd = this.SubGrid.Consumers.Where(x => x.IsSupplier).Select(x => Math.Abs(x.Calc.Q_m3h));
                var qsInPik = this.SubGrid.ProfileConsumers.Where(x => x.IsSupplier).Select(x => Math.Abs(x.Calc.Q_m3h));

                var lst = qsIn.ToList();
                lst.AddRange(qsInd);
                lst.AddRange(qsInPik);

                StatisticsUtils.Average(lst, out _, out double min, out double max);
                // Limits stay in m³/h with no conversion, and the minimum is clamped to be
                // non-negative.
                this.MinValue = Math.Max(min, 0);
                this.MaxValue = max;
                this.MinScaleValue = this.MinValue;
                this.MaxScaleValue = this.MaxValue;
            }
        }

        public override int ThemeRounding => Theme.DecimalPlacesFlow;

        public override string MinValueLegenda
        {
            get {
                // When there is no subgrid, the converter keeps the gas values it already held.
                _converter.GCV = (SubGrid != null) ? SubGrid.Gas.Hi : _converter.GCV;
                _converter.Density = (SubGrid != null) ? SubGrid.Gas.Dens : _converter.Density;
                return Theme.GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, MinValue), ThemeRounding);
            }
            set
            {
                // Unparsable input is ignored. Valid input is read in the user flow unit and
                // stored in m³/h.
                if (double.TryParse(value, out var val))
                {
                    _converter.GCV = (SubGrid != null) ? SubGrid.Gas.Hi : _converter.GCV;
                    _converter.Density = (SubGrid != null) ? SubGrid.Gas.Dens : _converter.Density;
                    this.MinValue = Units.Convert(_converter.FlowUserUnit, _converter.CubicMetersPerHour, val);
                }
            }
        }

        public override string MaxValueLegenda
        {
            get
            {
                _converter.GCV = (SubGrid != null) ? SubGrid.Gas.Hi : _converter.GCV;
                _converter.Density = (SubGrid != null) ? SubGrid.Gas.Dens : _converter.Density;
                return Theme.GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, MaxValue), ThemeRounding);
            }
            set
            {
                if (double.TryParse(value, out var val))
                {
                    _converter.GCV = (SubGrid != null) ? SubGrid.Gas.Hi : _converter.GCV;
                    _converter.Density = (SubGrid != null) ? SubGrid.Gas.Dens : _converter.Density;
                    this.MaxValue = Units.Convert(_converter.FlowUserUnit, _converter.CubicMetersPerHour, val);
                }
            }
        }

        public override double GetSizeScale(IIreneObject iobj)
        {
            // Unlike the draw methods, sizing here does not check IsSupplier, so any consumer
            // passed in is sized by its absolute flow.
            switch (iobj)
            {
                case IStation s:
                    var value = Math.Abs(s.Calc.Q_m3h);
                    return GetScalingGeometry(value, 1);
                case INodeConsumer indConsumer:
                    var value1 = Math.Abs(indConsumer.Calc.Q_m3h);
                    return GetScalingGeometry(value1, 1);
                case IProfileConsumer pikes:
                    var piks = Math.Abs(pikes.Calc.Q_m3h);
                    return GetScalingGeometry(piks, 1);
            }
            // Unsupported objects get a size factor of 1.
            return 1;
        }

        protected sealed override void DrawStation(DrawingContext dc, GeoPointD bitmapLocation, StationVisual stationVisual, double scale)
        {
            var value = Math.Abs(stationVisual.Station.Calc.Q_m3h);
            stationVisual.DrawOnBitmap(dc, bitmapLocation, this.GetColorBrush(value), this.GetScalingGeometry(value, 1) * scale);
        }

        protected sealed override void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation, ConsumerVisual consumerVisual, double scale)
        {
            var value = consumerVisual.Consumer.Calc.Q_m3h;
            // Non-supplier consumers are skipped, so nothing is drawn for them. Suppliers are
            // coloured and sized by the magnitude of their flow.
            if (consumerVisual.Consumer.IsSupplier)
            {
                value = Math.Abs(value);
                consumerVisual.DrawOnBitmap(dc, bitmapLocation, this.GetColorBrush(value), this.GetScalingGeometry(value, 1) * scale);
            }
        }

        protected sealed override void DrawProfileConsumer(DrawingContext dc, GeoPointD bitmapLocation, ProfileConsumerVisual profileConsumerVisual, double scale)
        {
            var value = Math.Abs(profileConsumerVisual.ProfileConsumer.Calc.Q_m3h);
            // Only profile consumers flagged as suppliers are drawn.
            if (profileConsumerVisual.ProfileConsumer.IsSupplier)
            {
                profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, this.GetColorBrush(value), this.GetScalingGeometry(value, 1) * scale);
            }
        }

        public override string LegendaUnit => _converter.FlowUserUnit.Abbreviation;

        protected sealed override ValueItem GetValueItem(IStation station)
        {
            // Only the density is refreshed here; the calorific value is whatever the converter
            // last held.
            _converter.Density = (SubGrid != null) ? SubGrid.Gas.Dens : _converter.Density;
            return StationLabel.GetValueItem(station, Theme.GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, Math.Abs(station.Calc.Q_m3h)), ThemeRounding));
        }

        protected sealed override ValueItem GetValueItem(INodeConsumer supplier)
        {
            _converter.Density = (SubGrid != null) ? SubGrid.Gas.Dens : _converter.Density;
            return StationLabel.GetValueItem(supplier, Theme.GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, Math.Abs(supplier.Calc.Q_m3h)), ThemeRounding));
        }

        protected sealed override ValueItem GetValueItem(IProfileConsumer profileSupplier)
        {
            _converter.Density = (SubGrid != null) ? SubGrid.Gas.Dens : _converter.Density;
            return StationLabel.GetValueItem(profileSupplier, Theme.GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, Math.Abs(profileSupplier.Calc.Q_m3h)), ThemeRounding));
        }
    }
}
