/*
 * Provides the shared base for themes that draw pipe end points. It sets default geometry scaling,
 * gives empty value lists, and builds evenly spaced legend labels from the minimum and maximum
 * legend values. Subclasses supply the visuals through AddEndPointVisuals. RefreshLegend and
 * UpdateColorScaling both rerun ResetColorScaling.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ZaldeRex;
using LordeRel.Visuals;

namespace LordeRel.Themes
{
    public abstract class EndPointTheme : Theme
    {
        protected const double RatioToPipeline = 2;
        public override string LegendaUnit => @"-";

        /// <summary>
        /// Rounding passed to GetFormattedValue for each legend label.
        /// </summary>
        public int ThemeRounding;

        public EndPointTheme(ISubGrid subGrid, string name, bool calculatedTheme, ThemeType themeType = ThemeType.Continous,  int numberOfColors = 17, bool reverseColors = false)
            : base(subGrid, name, calculatedTheme, themeType, numberOfColors, reverseColors)
        {
            // This is a virtual call, so a subclass override runs before that subclass's
            // constructor body has set its own fields.
            ResetColorScaling();
        }

        public abstract void AddEndPointVisuals(ConcurrentDictionary<GeoPointD, EndPointVisual> endpoints, GeoRectangleD bounds);

        public void UpdateColorScaling()
        {
            ResetColorScaling();
        }

        protected override void ResetColorScaling()
        {
            // Default size range for end-point geometry, from a quarter of normal size up to
            // double.
            MinimumScalingGeometry = 0.25;
            MaximumScalingGeometry = 2;
        }

        public override string MinValueLegenda {
            get => MinValue.ToString();
            set {
                if (double.TryParse(value, out double v))
                    MinValue = v;
            }
        }

        public override string MaxValueLegenda
        {
            get => MaxValue.ToString();
            set
            {
                if (double.TryParse(value, out double v))
                    MaxValue = v;
            }
        }

        public override ValueItem GetValueItem<T>(T item)
        {
            return null;
        }

        public override IList<ValueItem> GetValues()
        {
            return Enumerable.Empty<ValueItem>().ToList();
        }

        public override void RefreshLegend()
        {
            // Scaling is reset first so the base refresh sees current limits.
            ResetColorScaling();
            base.RefreshLegend();
        }

        protected override void FillLabelsForLegenda()
        {
            LegendaLabels.Clear();
            // If the legend text does not parse, TryParse leaves the value at 0.
            double.TryParse(MinValueLegenda, out double v1);
            double.TryParse(MaxValueLegenda, out double v2);

            for (int index = ThemeColors.MinIndex; index < ThemeColors.MaxIndex; index++)
            {
                // Labels are spaced evenly across the range. With NumberOfColors 17, minimum 0 and
                // maximum 150, each step is 10, so index 3 gives 30.
                double value = v1 + (v2 - v1) * index / (ThemeColors.NumberOfColors - 2);
                LegendaLabels.Add(GetFormattedValue(value, ThemeRounding));
            }
        }
    }
}
