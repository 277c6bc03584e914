/*
 * Colors and sizes profile consumers by their yearly flow Qsyc_m3y, keeping the limits in m3/y
 * while showing and editing them in the user's flow unit. ResetColorScaling takes the color limits
 * from the minimum and maximum flow over profile consumers flagged IsConsumer. The legend
 * properties convert those limits to and from the user unit, refreshing the converter's density
 * from the subgrid gas before each conversion. Draw dispatches on the visual type, coloring plain
 * consumers by their hourly flow converted to m3/y and profile consumers by Qsyc_m3y, each drawn
 * only when flagged IsConsumer and sized through GetSizeScale. GetValues builds one formatted flow
 * label per consuming profile consumer.
 */
using ZaldeRex;
using LordeRel.Utilities;
using System;
using System.Linq;
using System.Windows.Media;
using UnitsConversion;

namespace LordeRel.Themes
{
    public class ProfileConsumperSYCTheme : ContiniousTheme
    {
        public override int ThemeRounding => Theme.DecimalPlacesFlow;

        public ProfileConsumperSYCTheme(ISubGrid subGrid, int numberOfColors) : base(subGrid, Properties.Resources.TH_NameProfileConsumerSYC, 
                                                                                    true, numberOfColors)
        {
            // Without a subgrid the converter's GCV and density are left unchanged and ResetLimits
            // is skipped.
            if (subGrid is not null)
            {
                _converter.GCV = subGrid.Gas.Hi;
                _converter.Density = subGrid.Gas.Dens;
                ResetLimits();
            }
        }

        /// <summary>
        /// Runs from the ContiniousTheme constructor, before this class's constructor body, so it
        /// relies only on Items and not on the converter settings. The average is discarded; min
        /// and max become both the color limits and the scale limits.
        /// </summary>
        protected override sealed void ResetColorScaling()
        {
            StatisticsUtils.Average(Items.Select(pc => ((ProfileConsumer)pc).Qsyc_m3y).ToList(), out _, out var min, out var max);

            //limitiamo a zero il minimo
            MinValue = Math.Max(min, 0);
            MaxValue = max;
            MinScaleValue = MinValue;
            MaxScaleValue = MaxValue;
        }

        public override string MinValueLegenda
        {
            get
            {
                _converter.Density = SubGrid is null ? _converter.Density : SubGrid.Gas.Dens;
                // MinValue is held in m3/y; the text shows it in the user flow unit, rounded to
                // DecimalPlacesFlow.
                return Theme.GetFormattedValue(Units.Convert(_converter.CubicMetersPerYear, _converter.FlowUserUnit, MinValue), ThemeRounding);
            }
            set
            {
                if (double.TryParse(value, out double doubleValue))
                {
                    _converter.Density = SubGrid is null ? _converter.Density : SubGrid.Gas.Dens;
                    // The entered text is read as user units and stored back in m3/y, so the color
                    // scale keeps comparing against m3/y flows; text that does not parse is
                    // ignored.
                    MinValue = Units.Convert(_converter.FlowUserUnit, _converter.CubicMetersPerYear, doubleValue);
                }
            }
        }

        public override string MaxValueLegenda
        {
            get
            {
                _converter.Density = SubGrid is null ? _converter.Density : SubGrid.Gas.Dens;
                return Theme.GetFormattedValue(Units.Convert(_converter.CubicMetersPerYear, _converter.FlowUserUnit, MaxValue), ThemeRounding);
            }
            set
            {
                if (double.TryParse(value, out double doubleValue))
                {
                    _converter.Density = SubGrid is null ? _converter.Density : SubGrid.Gas.Dens;
                    // Same conversion as the minimum: user-unit text is stored as m3/y.
                    MaxValue = Units.Convert(_converter.FlowUserUnit, _converter.CubicMetersPerYear, doubleValue);
                }
            }
        }

        public override double GetSizeScale(IIreneObject iobj)
        {
            // Case order matters: an object that is both an INodeConsumer and an IProfileConsumer
            // takes the first case and gets scale 1. Profile consumers are sized by the absolute
            // yearly flow, so a negative flow sizes like its positive value.
            switch (iobj)
            {
                case INodeConsumer nc:
                    return 1;
                case IProfileConsumer pc:
                    return GetScalingGeometry(Math.Abs(pc.Qsyc_m3y), 1);
                default:
                    return 1;
            }
        }

        protected override void Draw<T>(DrawingContext dc, GeoPointD bitmapLocation, T visual, double scale = 1d)
        {
            // Visuals of any other type are not drawn.
            switch (visual)
            {
                case ConsumerVisual consumerVisual:
                    DrawConsumer(dc, bitmapLocation, consumerVisual, scale);
                    break;
                case ProfileConsumerVisual profileConsumerVisual:
                    DrawProfileConsumer(dc, bitmapLocation, profileConsumerVisual, scale);
                    break;
                default:
                    break;
            }
        }

        public override System.Collections.Generic.IList<ValueItem> GetValues()
        {
            System.Collections.Generic.List<ValueItem> vis = new();
            // With no subgrid Items is null and an empty list is returned; items whose label comes
            // back null are left out.
            if (Items is not null)
            {
                vis.AddRange(Items.Select(profileConsumer => new { profileConsumer, vi = GetValueItem(profileConsumer) })
                            .Where(a => a.vi is not null)
                            .Select(a => a.vi));
            }
            return vis;
        }

        public override ValueItem GetValueItem<T>(T item)
        {
            switch (item)
            {
                case IProfileConsumer profileConsumer:
                    // Goes to the private overload, which formats the flow label; any other item
                    // type gets null.
                    return GetValueItem(profileConsumer);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The same user flow unit the legend limits are converted into.
        /// </summary>
        public override string LegendaUnit => _converter.FlowUserUnit.Abbreviation;

        private void DrawConsumer(DrawingContext dc, GeoPointD bitmapLocation, ConsumerVisual consumerVisual, double scale)
        {
            if (consumerVisual.Consumer.IsConsumer)
            {
                // Q_m3h is taken to m3/y, the unit of the scale's limits.
                double value = Units.Convert(_converter.CubicMetersPerHour, _converter.CubicMetersPerYear, ((Consumer)consumerVisual.Consumer).Q_m3h);
                // The consumer's own size scale multiplies the scale passed in by the caller.
                scale = GetSizeScale(consumerVisual.Consumer) * scale;
                consumerVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(value), scale);
            }
        }

        private void DrawProfileConsumer(DrawingContext dc, GeoPointD bitmapLocation, ProfileConsumerVisual profileConsumerVisual, double scale)
        {
            if (profileConsumerVisual.ProfileConsumer.IsConsumer)
            {
                // Qsyc_m3y is already in m3/y, so it reaches the color scale unconverted.
                double value = ((ProfileConsumer)profileConsumerVisual.ProfileConsumer).Qsyc_m3y;
                scale = GetSizeScale(profileConsumerVisual.ProfileConsumer) * scale;
                profileConsumerVisual.DrawOnBitmap(dc, bitmapLocation, GetColorBrush(value), scale);
            }
        }

        private System.Collections.Generic.IEnumerable<IProfileConsumer> Items
        {
            // Only profile consumers flagged IsConsumer take part in limits, labels and values;
            // null when there is no subgrid.
            get => SubGrid?.ProfileConsumers.Where(p => p.IsConsumer);
        }

        private ValueItem GetValueItem(IProfileConsumer profileConsumer)
        {
            // The flow is converted from m3/y to the user unit, formatted with the theme's
            // rounding and handed to the ConsumerTheme.ConsumerLabel builder.
            _converter.Density = SubGrid is null ? _converter.Density : SubGrid.Gas.Dens;
            return Themes.ConsumerTheme.ConsumerLabel.GetValueItem(profileConsumer,
                                                                   Theme.GetFormattedValue(Units.Convert(_converter.CubicMetersPerYear,
                                                                    _converter.FlowUserUnit, ((ProfileConsumer)profileConsumer).Qsyc_m3y), ThemeRounding));
        }
    }
}
