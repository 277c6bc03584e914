/*
 * Colours and sizes gas consumers on a map by their calculated demand, expressed as a flow. Values
 * stay in m3/h internally: they are taken from Calc.Q_m3h and used directly for colour limits,
 * colour and symbol size. Only legend text and value labels are converted to the user's flow unit.
 * Before each of those conversions the shared converter's density is refreshed from the sub-grid's
 * gas. As a result, legend getters, legend setters and label builders all write to that shared
 * state as a side effect.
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
    public class ConsumerCalculatedDemandFlow : ContiniousTheme
    {
        /// <summary>
        /// Gas values are copied and the limits reset only when a sub-grid is given; otherwise the
        /// base constructor's state is kept.
        /// </summary>
        public ConsumerCalculatedDemandFlow(ISubGrid subGrid, int numberOfColors)
            : base(subGrid, Resources.TH_NameCalculatedFlow, true, numberOfColors)
        {
            if (subGrid != null)
            {
                _converter.GCV = subGrid.Gas.Hi;
                _converter.Density = subGrid.Gas.Dens;
                ResetLimits();
            }
        }

        protected sealed override void ResetColorScaling()
        {
            // Limits are used as returned, in m3/h, which is the unit GetColorBrush receives in
            // the draw methods.
            ConsumerScale.GetCalcDemandLimits(SubGrid, out double min, out double max);
            MinValue = min;
            MaxValue = max;
            MinScaleValue = MinValue;
            MaxScaleValue = MaxValue;
        }
        public override int ThemeRounding => Theme.DecimalPlacesFlow;

        public override string MinValueLegenda
        {
            get
            {
                // Reading the legend first refreshes the converter's density from the sub-grid,
                // keeping the old density when there is no sub-grid. It then converts the stored
                // m3/h limit to the user unit.
                _converter.Density =  SubGrid?.Gas.Dens ?? _converter.Density;

                return GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit,
                    MinValue), ThemeRounding);
            }
            set
            {
                // Unparsable text leaves the limit unchanged. A parsed number is read as the
                // user's flow unit, converted with the refreshed density, and stored in m3/h.
                if (double.TryParse(value, out double val))
                {
                    _converter.Density = SubGrid?.Gas.Dens ?? _converter.Density;

                    MinValue = Units.Convert(_converter.FlowUserUnit, _converter.CubicMetersPerHour, val);
                }
            }
        }
        public override string MaxValueLegenda
        {
            get
            {
                _converter.Density = SubGrid?.Gas.Dens ?? _converter.Density;

                return GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit,
                    MaxValue), ThemeRounding);
            }
            set
            {
                if (double.TryParse(value, out double val))
                {
                    _converter.Density = SubGrid?.Gas.Dens ?? _converter.Density;

                    MaxValue = Units.Convert(_converter.FlowUserUnit, _converter.CubicMetersPerHour, val);
                }
            }
        }



        public override double GetSizeScale(IIreneObject iobj)
        {
            // The absolute flow sets the size, so -5 and 5 m3/h give the same symbol. Other object
            // kinds keep 1.0.
            return iobj is INodeConsumer consumer ?
                GetScalingGeometry(Math.Abs(consumer.Calc.Q_m3h), 1.0) :
                iobj is IProfileConsumer profileConsumer ?
                GetScalingGeometry(Math.Abs(profileConsumer.Calc.Q_m3h), 1.0) : 1.0;
        }

        protected override void Draw<T>(DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale = 1)
        {
            // Visuals of other types draw nothing.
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


            if (NodeConsumers != null)
            {
                // Value items that come back null are skipped, and node consumers are listed
                // before profile consumers.
                result.AddRange(NodeConsumers.Where(c => c.IsConsumer)
                    .Select(consumer => new { consumer, vi = GetValueItem(consumer) })
                    .Where(a => a.vi != null)
                    .Select(a => a.vi!));
            }

            if (ProfileConsumers != null)
            {
                result.AddRange(ProfileConsumers.Where(p => p.IsConsumer)
                    .Select(profileConsumer => new {profileConsumer, vi = GetValueItem(profileConsumer)})
                    .Where(a => a.vi != null)
                    .Select(a => a.vi!));
            }

            return result;
        }

        public override ValueItem? GetValueItem<T>(T item)
        {
            // Dispatches to the typed overloads; other items give null.
            return item is INodeConsumer consumer ? GetValueItem(consumer) :
                item is IProfileConsumer profileConsumer ? GetValueItem(profileConsumer) : null;
        }
        private void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation, ConsumerVisual consumerVisual, double scale)
        {
            if (!consumerVisual.Consumer.IsConsumer) return;

            // Both colour and size use the absolute flow, so a negative calculated demand is
            // coloured like its magnitude.
            var demandFlow = Math.Abs(consumerVisual.Consumer.Calc.Q_m3h);

            scale = GetSizeScale(consumerVisual.Consumer) * scale;

            consumerVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(demandFlow), scale);
        }
        private void DrawProfileConsumer(DrawingContext dc, GeoPointD bitmapLocation, ProfileConsumerVisual profileConsumerVisual, double scale)
        {
            if (!profileConsumerVisual.ProfileConsumer.IsConsumer) return;

            var demandFlow = Math.Abs(profileConsumerVisual.ProfileConsumer.Calc.Q_m3h);

            scale = GetSizeScale(profileConsumerVisual.ProfileConsumer) * scale;

            profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(demandFlow), scale);
        }

        /// <summary>
        /// Returns null without a sub-grid. The query is lazy and reads the sub-grid's collection
        /// each time it is enumerated.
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

        /// <summary>
        /// Abbreviation of the same user unit used in the legend and the labels.
        /// </summary>
        public override string LegendaUnit { get => _converter.FlowUserUnit.Abbreviation; }
        private ValueItem? GetValueItem(IProfileConsumer? profileConsumer)
        {
            // Density is refreshed for each label, so every label converts with the sub-grid's
            // current gas.
            _converter.Density = SubGrid?.Gas.Dens ?? _converter.Density;

            return ConsumerLabel.GetValueItem(profileConsumer,
                Theme.GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit, Math.Abs(profileConsumer.Calc.Q_m3h)), ThemeRounding));
        }
        private ValueItem? GetValueItem(INodeConsumer? consumer)
        {
            _converter.Density = SubGrid?.Gas.Dens ?? _converter.Density;

            // Label text is the absolute flow converted to the user's flow unit and rounded to
            // ThemeRounding decimals.
            return ConsumerLabel.GetValueItem(consumer,
                Theme.GetFormattedValue(Units.Convert(_converter.CubicMetersPerHour, _converter.FlowUserUnit,
                    Math.Abs(consumer.Calc.Q_m3h)), ThemeRounding));
        }
    }
}
