/*
 * Colors integer values by splitting the MinValue to MaxValue range into fixed-width steps, one
 * palette color per step, starting from a 17-color theme. Setting either legend limit truncates it
 * to an integer and calls SetStepSize, which picks a step wide enough that the range fits within
 * ThemeColors.MaxNumberOfColors. Assigning StepSize then recomputes NumberOfColors from the range
 * and the step. GetColorBrush maps a value through CalculateColorIndex, and FillLabelsForLegenda
 * re-derives the step before writing one label per step.
 */
using ZaldeRex;
using System;
using System.Windows.Media;

namespace LordeRel.Themes
{
    public abstract class DiscreteTheme : Theme
    {
        #region Private Fields
        private int _stepSize = 1;
        #endregion Private Fields


        #region Public Constructors
        public DiscreteTheme(ISubGrid subGrid, string name, bool calculatedTheme, bool reverseColors) : base(subGrid, name, calculatedTheme, ThemeType.Discrete, 17, reverseColors)
        {
        }
        #endregion Public Constructors


        #region Public Properties
        public override string MinValueLegenda
        {
            get => $"{MinValue}";
            set
            {
                if (double.TryParse(value, out double doubleValue))
                {
                    if (MinValue != doubleValue) 
                    {
                        // The limit is stored truncated toward zero, e.g. "5.9" becomes 5, while
                        // the change test above compares against the untruncated value.
                        MinValue = (int)doubleValue;
                        //impostiamo il numero di step in relazione ai colori disponibili
                        SetStepSize();
                    } 
                }
            }
        }

        public override string MaxValueLegenda
        {
            get => $"{MaxValue}";
            set
            {
                if (double.TryParse(value, out double doubleValue))
                {
                    if (MaxValue != doubleValue)
                    {
                        MaxValue = (int)doubleValue;
                        SetStepSize();
                    }
                }
            }
        }

        public int StepSize
        {
            get => _stepSize;
            set
            {
                if (_stepSize != value)
                {
                    // Values below 1 are raised to 1, so the division below never divides by zero.
                    _stepSize = Math.Max(value, 1);
                }
                // Runs even when the step is unchanged, so NumberOfColors always follows the
                // current range, e.g. range 100 with step 5 gives 20 colors, and an empty or
                // inverted range gives 1.
                ThemeColors.NumberOfColors = (int)Math.Max(Math.Ceiling((MaxValue - MinValue) / _stepSize), 1);
            }
        }

        public virtual void SetStepSize()
        {
            var dyn_scale = MaxValue - MinValue;
            // Ranges up to MaxNumberOfColors use step 1; wider ones use the smallest whole step
            // that keeps the step count within the maximum, e.g. range 100 with a maximum of 20
            // gives step 5.
            if (dyn_scale > ThemeColors.MaxNumberOfColors)
            {
                StepSize = (int)Math.Ceiling(dyn_scale / ThemeColors.MaxNumberOfColors);
            }
            else
            {
                StepSize = 1;
            }
        }

        public override string LegendaUnit => "";
        #endregion Public Properties


        #region Public Methods
        public SolidColorBrush GetColorBrush(int v)
        {
            int index = CalculateColorIndex(v);
            return ThemeColors[index];
        }
        #endregion Public Methods


        #region Protected Methods
        protected int CalculateColorIndex(int value)
        {
            // Limit handling matches the continuous case, but interior values use a floor over
            // MaxIndex + 1 slots, e.g. Min 0, Max 10, MaxIndex 9: value 5 gives floor(0.5 × 10) =
            // 5.
            if (value <= MinValue || MaxValue == MinValue)
                return ThemeColors.MinIndex;
            else if (value >= MaxValue)
                return ThemeColors.MaxIndex;
            else
                return ThemeColors.MinIndex + (int)Math.Floor((value - MinValue) / ((double)(MaxValue - MinValue)) * (ThemeColors.MaxIndex + 1));
        }

        protected override void FillLabelsForLegenda()
        {
            LegendaLabels.Clear();
            // Refreshes the step and NumberOfColors first so the labels match the current range;
            // each label is MinValue + i × step.
            SetStepSize();
            for (int i = ThemeColors.MinIndex; i < ThemeColors.NumberOfColors - 1; i++)
            {
                double v = MinValue + _stepSize * i;
                LegendaLabels.Add($"{v}");
            }
        }
        #endregion Protected Methods
    }
}
