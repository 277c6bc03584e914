/*
 * Maps a numeric value linearly onto a palette of theme colors between MinValue and MaxValue, for
 * themes whose data varies continuously. The constructor runs ResetColorScaling, so a subclass
 * override sets the limits during construction and before the subclass constructor body runs.
 * GetColorBrush then turns a value into a palette index through CalculateColorIndex, and the
 * legend labels are spread over that same index range.
 */
using ZaldeRex;
using System;
using System.Windows.Media;
using UnitsConversion;

namespace LordeRel.Themes
{
    public abstract class ContiniousTheme : Theme
    {
        #region Public Abstract Properties
        public abstract int ThemeRounding { get; }
        #endregion Public Abstract Properties


        #region Protected Fields
        protected readonly Units _converter = Units.Instance;
        #endregion Protected Fields


        #region Public Constructors
        public ContiniousTheme(ISubGrid subGrid, string name, bool calculatedTheme, int numberOfColors,
                               ThemeType themeType = ThemeType.Continous, bool reverseColors = false) : base(subGrid, name, calculatedTheme,
                                                                                                            themeType, numberOfColors, reverseColors)
        {
            ResetColorScaling();
        }
        #endregion Public Constructors


        #region Public Methods
        public SolidColorBrush GetColorBrush(double v)
        {
            int index = CalculateColorIndex(v);
            return ThemeColors[index];
        }
        #endregion Public Methods


        #region Protected Methods
        protected int CalculateColorIndex(double value)
        {
            // NaN becomes double.MinValue, so it falls into the lowest color instead of reaching
            // the ceiling formula.
            if (double.IsNaN(value)) value = double.MinValue;
            // Values at or below MinValue, or a zero-width range (which would divide by zero),
            // give MinIndex; values at or above MaxValue give MaxIndex; values strictly between
            // get MinIndex plus 1 to NumberOfColors - 2 through the ceiling, e.g. Min 0, Max 100,
            // 10 colors: 50 gives 0.5 × 8 = 4 and 1 gives ceil(0.08) = 1.
            if (value <= MinValue || MaxValue == MinValue)
                return ThemeColors.MinIndex;
            else if (value >= MaxValue)
                return ThemeColors.MaxIndex;
            else
                return ThemeColors.MinIndex + (int)Math.Ceiling((value - MinValue) / (MaxValue - MinValue) * (ThemeColors.NumberOfColors - 2));
        }

        protected override void FillLabelsForLegenda()
        {
            LegendaLabels.Clear();
            double minl, maxl;
            // Legend text that does not parse falls back to 0 for the minimum and 1 for the
            // maximum.
            minl = double.TryParse(MinValueLegenda, out double doubleMin) ? doubleMin : 0;
            maxl = double.TryParse(MaxValueLegenda, out double doubleMax) ? doubleMax : 1;
            for (int i = ThemeColors.MinIndex; i < ThemeColors.MaxIndex; i++)
            {
                // Uses the same NumberOfColors - 2 divisor as the color index, e.g. limits 0 and
                // 100 with 10 colors give the label 50 at i = 4.
                double v = minl + (maxl - minl) * i / (ThemeColors.NumberOfColors - 2);
                LegendaLabels.Add(Theme.GetFormattedValue(v, ThemeRounding));
            }
        }
        #endregion Protected Methods
    }
}
