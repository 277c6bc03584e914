/*
 * Provides a base for fixed, category-style themes whose colours are looked up by legend label.
 * The minimum and maximum legend values are formatted with DecimalPlaces, and text that does not
 * parse is ignored. RefreshLegend only resets the limits and does not call the base refresh.
 */
using System.Windows.Media;
using ZaldeRex;

namespace LordeRel.Themes
{
    public abstract class FixedTheme : Theme
    {
        protected FixedTheme(ISubGrid subGrid, string name, bool calculatedTheme, int numberOfColors = 17, bool reverseColors = false)
            : base(subGrid, name, calculatedTheme, ThemeType.Fixed, numberOfColors, reverseColors)
        {
        }

        public override string LegendaUnit => @"";

        public override string MinValueLegenda {
            get => GetFormattedValue(MinValue, DecimalPlaces);
            set {
                if (double.TryParse(value, out double v))
                    MinValue = v;
            }
        }

        public override string MaxValueLegenda
        {
            get => GetFormattedValue(MaxValue, DecimalPlaces);
            set
            {
                if (double.TryParse(value, out double v))
                    MaxValue = v;
            }
        }

        public override void RefreshLegend()
        {
            ResetLimits();
        }

        public SolidColorBrush GetColorBrush(string label)
        {
            // A label not in LegendaLabels gives index -1, which is passed on unchanged.
            int index = LegendaLabels.IndexOf(label);
            return GetColorBrushFromIndex(index);
        }
    }
}
