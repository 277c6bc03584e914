/*
 * Maps numeric values, label strings and value ranges onto the colors of a ThemeColors scale
 * spanning MinValue to MaxValue. The bounds are kept as plain doubles in the integer Unit.
 * ValueTypeMax and ValueTypeMin wrap and unwrap the bounds as Velocity, Pressure, Flow, TimeSpan
 * (as hours), int or double. The type given to the last setter call is kept in _ty and drives the
 * getters and SyncWithDefaultUnit. GetColor(double) scales a value to an index and hands it to
 * GetColor(int), which applies IsReversed, while GetColors returns the run of colors between two
 * values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace DalvaNex
{
    public class Theme
    {
        public enum eState
        {
            Active,
            Inactive,
            Invisible
        }
        /// <summary>
        /// Values are grouped in blocks starting at 0, 20, 40 and 60, and each block starts with
        /// its own None member.
        /// </summary>
        public enum eThemeCategory
        {
            LNone = 0,
            LMaterial = 1,
            LDiameters = 2,
            LSpeed = 3,
            LSpeedFlow = 4,
            LFlowSpeed = 5,
            LLooptijd = 6,
            LVoeding = 7,
            LPressure = 8,
            LDrukGradient = 9,
            LFlow = 10,
            LState = 11,
            LCML = 12,
            LML = 13,
            LAge = 14,
            LDesignDifference = 15,
            LPT = 16,

            // Nodes
            SNone = 20,
            SFlow = 21,
            SLimited = 22,
            SState = 23,
            SOutletPressure = 24,
            SInletPressure = 25,
            SInletPressureToLow = 26,
            SCML = 27,
            SML = 28,
            // Consumer nodes
            ENone = 40,
            ENodes = 41,
            ETolerance = 42,
            ECML = 43,
            EML = 44,
            ENumberOfConsumers = 45,

            // Connections
            CNone = 60,
            CGVConsumption = 61,
            CProfileConsumerConsumption = 62,
            CProfileConsumer = 63,
            CTotalConsumption = 64,
            CProfileConsumerSYC = 65,
            CProfileConsumerPeak = 66
        }

        internal eThemeCategory ThemeCategory = eThemeCategory.LNone;
        /// <summary>
        /// Created with 17 colors; the constructor then sets the count it was given through
        /// NumberOfColors.
        /// </summary>
        public readonly ThemeColors Colors = new ThemeColors(17);
        /// <summary>
        /// Forwards to Colors, so the scale has a single owner of its size; the index math in
        /// GetColor and CalculateColorIndex multiplies by this count minus one.
        /// </summary>
        public int NumberOfColors { get { return Colors.NumberOfColors; } set { Colors.NumberOfColors = value; } }
        public enum eType
        {
            Continuous,
            Discrete,
            DiscreteFixed,
            Graded
        }
        internal eType Type = eType.Continuous;
        internal eState State = eState.Active;
        public bool IsReversed = false;
        public string Title;
        public string Comment;
        public List<string> Labels = new List<string>();
        /// <summary>
        /// Integer code that is cast to the Velocity, Pressure or Flow unit enum according to _ty;
        /// the ValueType setters overwrite it with the unit ViewOptions currently uses, and for
        /// TimeSpan, int and double it is not read.
        /// </summary>
        public int Unit; // is ook ViewOptions.Instance.XXXUnit;
        public double MaxValue { get; set; }
        public double MinValue { get; set; }
        /// <summary>
        /// Starts as double, so until a ValueType setter runs the getters hand back the raw
        /// doubles; every setter replaces it with the runtime type of its value.
        /// </summary>
        private Type _ty = typeof(double); //_ty = Velocity, Pressure, Flow, TimeSpan, int, double
        
        public Theme(int numberofcolors = 17)
        {
            NumberOfColors = numberofcolors;
        }
        public void SetColor(int i, Color c)
        {
            Colors.SetColor(i, c);
        }

        /// <summary>
        /// Re-expresses both bounds in the unit the view currently uses; only the block matching
        /// _ty can run, and it returns early when the stored Unit already equals the view unit.
        /// </summary>
        public void SyncWithDefaultUnit()
        {
            if (_ty == typeof(Velocity))
            {
                if ((int)ViewOptions.Instance.SpeedUnits == this.Unit) return;
                // Both bounds are wrapped with the old Unit before either is assigned, because the
                // ValueTypeMax setter already changes Unit; wrapping MinValue afterwards would
                // read it in the new unit.
                Velocity vmax = new Velocity();
                vmax.SetValueInUnit(this.MaxValue, (Velocity.eVelocityUnit)this.Unit);
                Velocity vmin = new Velocity();
                vmin.SetValueInUnit(this.MinValue, (Velocity.eVelocityUnit)this.Unit);
                this.ValueTypeMax = vmax;
                this.ValueTypeMin = vmin;
            }
            if (_ty == typeof(Pressure))
            {
                if ((int)ViewOptions.Instance.PressureUnits == this.Unit) return;
                Pressure vmax = new Pressure();
                vmax.SetValueInUnit(this.MaxValue, (Pressure.ePressureUnit)this.Unit);
                Pressure vmin = new Pressure();
                vmin.SetValueInUnit(this.MinValue, (Pressure.ePressureUnit)this.Unit);
                this.ValueTypeMax = vmax;
                this.ValueTypeMin = vmin;
            }
            if (_ty == typeof(Flow))
            {
                if ((int)ViewOptions.Instance.FlowUnits == this.Unit) return;
                Flow vmax = new Flow();
                vmax.SetValueInUnit(this.MaxValue, (Flow.eFlowUnit)this.Unit);
                Flow vmin = new Flow();
                vmin.SetValueInUnit(this.MinValue, (Flow.eFlowUnit)this.Unit);
                this.ValueTypeMax = vmax;
                this.ValueTypeMin = vmin;
            }
        }

        /// <summary>
        /// Wraps MaxValue in the type recorded in _ty: a unit object set in the stored Unit, a
        /// TimeSpan reading the number as hours, an int truncated toward zero (9.7 gives 9), or the
        /// double itself.
        /// </summary>
        public object ValueTypeMax
        {
            get
            {
                if (_ty == typeof(Velocity))
                {
                    Velocity vel = new Velocity();
                    vel.SetValueInUnit(this.MaxValue, (Velocity.eVelocityUnit)this.Unit);
                    return vel;
                }
                if (_ty == typeof(Pressure))
                {
                    Pressure p = new Pressure();
                    p.SetValueInUnit(this.MaxValue, (Pressure.ePressureUnit)this.Unit);
                    return p;
                }
                if (_ty == typeof(Flow))
                {
                    Flow f = new Flow();
                    f.SetValueInUnit(this.MaxValue, (Flow.eFlowUnit)this.Unit);
                    return f;
                }
                if (_ty == typeof(System.TimeSpan))
                {
                    return System.TimeSpan.FromHours(this.MaxValue);
                }
                if (_ty == typeof(int))
                {
                    return (int)this.MaxValue;
                }
                return this.MaxValue;
            }
            set
            {
                // value must not be null, since GetType is called on it; unit objects are stored
                // as a number in the current view unit, and the final branch unboxes, so anything
                // not matched must be a boxed double.
                if (value.GetType() == typeof(Velocity))
                {
                    Unit = (int)ViewOptions.Instance.SpeedUnits;
                    this.MaxValue = ((Velocity)value).GetValueInUnit((Velocity.eVelocityUnit)Unit);
                }
                else if (value.GetType() == typeof(Pressure))
                {
                    Unit = (int)ViewOptions.Instance.PressureUnits;
                    this.MaxValue = ((Pressure)value).GetValueInUnit((Pressure.ePressureUnit)Unit);
                }
                else if (value.GetType() == typeof(Flow))
                {
                    Unit = (int)ViewOptions.Instance.FlowUnits;
                    this.MaxValue = ((Flow)value).GetValueInUnit((Flow.eFlowUnit)Unit);
                }
                else if (value.GetType() == typeof(System.TimeSpan))
                {
                    this.MaxValue = ((System.TimeSpan)value).TotalHours;
                }
                else if (value.GetType() == typeof(int))
                {
                    this.MaxValue = (int)value;
                }
                else
                {
                    this.MaxValue = (double)value;
                }
                // A NaN bound becomes double.MaxValue, leaving the range open upward so the
                // comparisons in GetColor and GetColors still work.
                if (double.IsNaN(this.MaxValue)) this.MaxValue = double.MaxValue;
                // Set after the number is stored so the getter rebuilds the same type; min and max
                // share _ty, so giving them different types leaves both getters on the type set
                // last.
                _ty = value.GetType();
            }
        }

        /// <summary>
        /// Mirrors ValueTypeMax over MinValue with the same type and unit rules.
        /// </summary>
        public object ValueTypeMin
        {
            get
            {
                if (_ty == typeof(Velocity))
                {
                    Velocity vel = new Velocity();
                    vel.SetValueInUnit(this.MinValue, (Velocity.eVelocityUnit)this.Unit);
                    return vel;
                }
                if (_ty == typeof(Pressure))
                {
                    Pressure p = new Pressure();
                    p.SetValueInUnit(this.MinValue, (Pressure.ePressureUnit)this.Unit);
                    return p;
                }
                if (_ty == typeof(Flow))
                {
                    Flow f = new Flow();
                    f.SetValueInUnit(this.MinValue, (Flow.eFlowUnit)this.Unit);
                    return f;
                }
                if (_ty == typeof(System.TimeSpan))
                {
                    return System.TimeSpan.FromHours(this.MinValue);
                }
                if (_ty == typeof(int))
                {
                    return (int)this.MinValue;
                }
                return this.MinValue;
            }
            set
            {
                if (value.GetType() == typeof(Velocity))
                {
                    this.Unit = (int)ViewOptions.Instance.SpeedUnits;
                    this.MinValue = ((Velocity)value).GetValueInUnit((Velocity.eVelocityUnit)Unit);
                }
                else if (value.GetType() == typeof(Pressure))
                {
                    this.Unit = (int)ViewOptions.Instance.PressureUnits;
                    this.MinValue = ((Pressure)value).GetValueInUnit((Pressure.ePressureUnit)Unit);
                }
                else if (value.GetType() == typeof(Flow))
                {
                    this.Unit = (int)ViewOptions.Instance.FlowUnits;
                    this.MinValue = ((Flow)value).GetValueInUnit((Flow.eFlowUnit)Unit);
                }
                else if (value.GetType() == typeof(System.TimeSpan))
                {
                    this.MinValue = ((System.TimeSpan)value).TotalHours;
                }
                else if (value.GetType() == typeof(int))
                {
                    this.MinValue = (int)value;
                }
                else
                {
                    this.MinValue = (double)value;
                }
                // A NaN lower bound becomes double.MinValue, the most negative double, so the
                // range is open downward.
                if (double.IsNaN(this.MinValue)) this.MinValue = double.MinValue;
                _ty = value.GetType();
            }
        }

        private bool _validLimits = false;
        public bool ValidLimits
        {
            get { return _validLimits; }
            set { _validLimits = value; }
        }

        /// <summary>
        /// NaN is treated as 0; values at or beyond a bound, or any value on a zero-width range,
        /// snap to an end color. Inside, the index is MinIndex plus the truncated fraction times
        /// (NumberOfColors - 1): MinValue 0, MaxValue 10, 17 colors and v 5 give MinIndex +
        /// (int)(0.5 * 16) = MinIndex + 8.
        /// </summary>
        public Color GetColor(double v)
        {
            if (double.IsNaN(v)) v = 0;
            int iv;

            // When reversed the end colors swap: a value at or below MinValue gets MaxColor, one
            // at or above MaxValue gets MinColor.
            if (IsReversed)
            {
                if (v <= MinValue || MaxValue == MinValue) return Colors.MaxColor;
                else if (v >= MaxValue) return Colors.MinColor;
                else
                {
                    // The distance is taken from MinValue as usual; GetColor(int) reverses the
                    // index, so low values fall near the top of the scale.
                    iv = Colors.MinIndex + (int)(((v - MinValue) / (MaxValue - MinValue)) * (NumberOfColors - 1));
                    return GetColor(iv);
                }
            }
            if (v <= MinValue || MaxValue == MinValue) return Colors.MinColor;
            else if (v >= MaxValue) return Colors.MaxColor;
            else
            {
                iv = Colors.MinIndex + (int)(((v - MinValue) / (MaxValue - MinValue)) * (NumberOfColors - 1));
                return GetColor(iv);
            }
        }
        /// <summary>
        /// Index 0 and below, including -1 from a missing label, give MinColor; larger numbers are
        /// reduced modulo the color count, so one equal to the count wraps to 0 and reads
        /// Colors[0], and any at or past MaxIndex gives MaxColor. Reversed, the lookup mirrors: if
        /// MaxIndex is 16, index 3 reads Colors[13].
        /// </summary>
        public Color GetColor(int colorNr)
        {
            if (IsReversed)
            {
                if (colorNr <= 0) return Colors.MaxColor;
                colorNr %= Colors.NumberOfColors;
                if (colorNr >= Colors.MaxIndex) return Colors.MinColor;
                else return Colors[Colors.MaxIndex - colorNr];
            }
            if (colorNr <= 0) return Colors.MinColor;
            colorNr %= Colors.NumberOfColors;
            if (colorNr >= Colors.MaxIndex) return Colors.MaxColor;
            return Colors[colorNr];
        }

        /// <summary>
        /// Labels are matched by position; a string not in the list gives -1 and the first label
        /// gives 0, and GetColor(int) maps both to MinColor, or MaxColor when reversed.
        /// </summary>
        public Color GetColor(string s)
        {
            int colorNr = Labels.IndexOf(s);
            return GetColor(colorNr);
        }

        /// <summary>
        /// Returns the colors from the index of v1 to that of v2, both included, in that order; a
        /// zero-width or inverted range returns only MaxColor.
        /// </summary>
        public List<Color> GetColors(double v1, double v2)
        {
            List<Color> colorList;
            if (MaxValue <= MinValue)
            {
                colorList = new List<Color>(){Colors.MaxColor };
                return colorList;
            }
            // Indexes fall as values rise: with MinValue 0, MaxValue 10, 17 colors and MinIndex 0,
            // v1 2 gives (int)12.8 = 12 and v2 8 gives (int)3.2 = 3, so the loop walks 12 down to
            // 3 and returns 10 colors.
            int founded1 = CalculateColorIndex(v1);
            int founded2 = CalculateColorIndex(v2);
            int numberfounded = Math.Abs(founded1 - founded2) + 1;
            colorList = new List<Color>(numberfounded);
            if (founded2 < founded1)
                for (; founded1 >= founded2; founded1--) colorList.Add(this.Colors[founded1]);
            else
                for (; founded1 <= founded2; founded1++) colorList.Add(this.Colors[founded1]);
            return colorList;
        }

        /// <summary>
        /// Ignores IsReversed and measures from MaxValue, so MinValue and below map to MaxIndex and
        /// MaxValue and above to MinIndex; NaN becomes double.MinValue and so lands on MaxIndex.
        /// </summary>
        private int CalculateColorIndex(double value)
        {
            if (double.IsNaN(value)) value = double.MinValue;
            if (value <= MinValue) return Colors.MaxIndex;
            else if (value >= MaxValue) return Colors.MinIndex;
            else
                return ((Colors.MinIndex + (int)(((MaxValue - value) / (MaxValue - MinValue)) * (Colors.NumberOfColors - 1))));
        }

    }
}
