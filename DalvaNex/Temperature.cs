/*
 * Holds one temperature in kelvin and derives celsius and fahrenheit from it. Every unit setter
 * ends in the Kelvin setter, which is the only place that raises PropertyChanged. ToString takes
 * the codes that Format and FormatWithUnit return, so a caller picks a unit through those helpers
 * and passes the code back. Without a code, the unit and the number of decimals come from
 * ViewOptions. Ordering, equality, hashing and the relational operators all work on the kelvin
 * value.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace DalvaNex
{
    /// <summary>
    /// Stores only kelvin; celsius and fahrenheit are derived on each read and write.
    /// </summary>
    public class Temperature : IComparable, IFormattable, INotifyPropertyChanged
    {
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public enum eTemperatureUnit { celsius, fahrenheit, kelvin };

        /// <summary>
        /// 0 °C is 273.15 K; a step of 1 K is a step of 1.8 °F, and 0 °F is 255.372 K.
        /// </summary>
        private const double celsius_kelvin = 273.15;
        private const double fahrenheit_kelvin = 1.8;
        private const double fahrenheit_zero = 32.0;
        private const string celsiusUnit = "°C";
        private const string fahrenheitUnit = "°F";
        private const string kelvinUnit = "K";

        /// <summary>
        /// Returns the symbol that ToString puts after the number. A value outside the three enum
        /// members throws.
        /// </summary>
        public static string UnitString(eTemperatureUnit unit)
        {
            switch (unit)
            {
                case eTemperatureUnit.celsius:
                    return celsiusUnit;
                case eTemperatureUnit.fahrenheit:
                    return fahrenheitUnit;
                case eTemperatureUnit.kelvin:
                    return kelvinUnit;
                default:
                    throw new ArgumentException(DalvaNex.Properties.Messages.Temperature4);
            }
        }

        /// <summary>
        /// These codes make ToString print only the number in that unit.
        /// </summary>
        public static string Format(eTemperatureUnit unit)
        {
            switch (unit)
            {
                case eTemperatureUnit.celsius:
                    return "C";
                case eTemperatureUnit.fahrenheit:
                    return "F";
                case eTemperatureUnit.kelvin:
                    return "K";
                default:
                    throw new ArgumentException(DalvaNex.Properties.Messages.Temperature5);
            }
        }

        /// <summary>
        /// These codes make ToString print the number followed by the unit symbol, for example
        /// "15.00 °C".
        /// </summary>
        public static string FormatWithUnit(eTemperatureUnit unit)
        {
            switch (unit)
            {
                case eTemperatureUnit.celsius:
                    return "CU";
                case eTemperatureUnit.fahrenheit:
                    return "FU";
                case eTemperatureUnit.kelvin:
                    return "KU";
                default:
                    throw new ArgumentException(DalvaNex.Properties.Messages.Temperature6);
            }
        }

        /// <summary>
        /// A new Temperature starts at 273.15 K, which reads as 0 °C.
        /// </summary>
        protected double _temperatureK = celsius_kelvin;

        public double GetValueInUnit(eTemperatureUnit unit)
        {
            switch (unit)
            {
                case eTemperatureUnit.celsius:
                    return Celsius;
                case eTemperatureUnit.fahrenheit:
                    return Fahrenheit;
                case eTemperatureUnit.kelvin:
                    return Kelvin;
                default:
                    throw new ArgumentException(DalvaNex.Properties.Messages.Temperature5);
            }
        }

        public double Kelvin
        {
            get
            {
                return _temperatureK;
            }
            set
            {
                // When the value is unchanged, no change event is raised, so setting the same
                // temperature again does not notify bound controls.
                if (_temperatureK == value) return;
                _temperatureK = value;
                // Every unit reports its change under this one name, since they all write through
                // Kelvin.
                OnPropertyChanged("Temperature");
            }
        }

        public double Celsius
        {
            get
            {
                return _temperatureK - celsius_kelvin;
            }
            set
            {
                // For example, 15 °C is stored as 288.15 K.
                Kelvin = value + celsius_kelvin;
            }
        }

        public double Fahrenheit
        {
            get
            {
                // For example, 288.15 K gives 15 °C, and 15 * 1.8 + 32 gives 59 °F.
                return Celsius * fahrenheit_kelvin + fahrenheit_zero;
            }
            set
            {
                // This is the reverse of the getter: 59 °F gives (59 - 32) / 1.8 = 15 °C, which is
                // stored as 288.15 K.
                Celsius = (value - fahrenheit_zero) / fahrenheit_kelvin;
            }
        }

        public override string ToString()
        {
            return ToString("G", CultureInfo.CurrentCulture);
        }

        public string ToString(string format)
        {
            return ToString(format, CultureInfo.CurrentCulture);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            if (string.IsNullOrEmpty(format)) format = "G";
            if (provider == null) provider = CultureInfo.CurrentCulture;
            // The number of decimals always comes from the view options, for example Decimals 2
            // gives "F2". The format code chooses only the unit and whether the symbol is shown.
            string strFormat = string.Format("F{0}", ViewOptions.Instance.Decimals);
            switch (format)
            {
                case "C":
                    return Celsius.ToString(strFormat, provider);
                case "F":
                    return Fahrenheit.ToString(strFormat, provider);
                case "K":
                    return Kelvin.ToString(strFormat, provider);
                case "CU":
                    return string.Format("{0} {1}", Celsius.ToString(strFormat, provider), celsiusUnit);
                case "FU":
                    return string.Format("{0} {1}", Fahrenheit.ToString(strFormat, provider), fahrenheitUnit);
                case "KU":
                    return string.Format("{0} {1}", Kelvin.ToString(strFormat, provider), kelvinUnit);
                // Unknown format codes also land here and use the unit of the view options.
                case "G":
                default:
                    eTemperatureUnit unit = ViewOptions.Instance.TemperatureUnits;
                    return string.Format("{0} {1}", GetValueInUnit(unit).ToString(strFormat, provider), UnitString(unit));
            }
        }

        #region IComparable Members
        public int CompareTo(object obj)
        {
            // Null or any argument that is not a Temperature throws instead of being ordered.
            Temperature val = obj as Temperature;
            if (val != null)
                return this._temperatureK.CompareTo(val._temperatureK);
            else
                throw new ArgumentException(DalvaNex.Properties.Messages.Temperature9);
        }
        #endregion

        #region Cloning
        /// <summary>
        /// The copy shares the same PropertyChanged handlers, so a change to the clone notifies the
        /// subscribers of the original.
        /// </summary>
        public Temperature Clone()
        {
            return new Temperature()
            {
                _temperatureK = _temperatureK,
                PropertyChanged = this.PropertyChanged
            };
        }
        #endregion

        #region Equals, comparing
        public override bool Equals(object obj)
        {
            return Equals(obj as Temperature);
        }

        public bool Equals(Temperature val)
        {
            if (Object.ReferenceEquals(val, null))
                return false;
            if (Object.ReferenceEquals(this, val))
                return true;
            // An instance of a derived type is never equal to a plain Temperature, even when both
            // hold the same kelvin value.
            if (this.GetType() != val.GetType())
                return false;
            // Kelvin values are compared exactly, so two temperatures that differ only by rounding
            // are not equal.
            return this.Kelvin == val.Kelvin;
        }

        public override int GetHashCode()
        {
            // Equal temperatures have equal Kelvin values, so hashing Kelvin keeps GetHashCode
            // consistent with Equals.
            return this.Kelvin.GetHashCode();
        }

        public static bool operator ==(Temperature lhs, Temperature rhs)
        {
            // Two null operands are equal, and a null operand is never equal to an instance.
            if (Object.ReferenceEquals(lhs, null))
                return Object.ReferenceEquals(rhs, null);
            return lhs.Equals(rhs);
        }

        public static bool operator !=(Temperature lhs, Temperature rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// The difference of two temperatures, as a temperature whose Kelvin is the difference.
        /// </summary>
        public static Temperature operator -(Temperature lhs, Temperature rhs)
        {
            // For example, 300 K minus 290 K gives 10 K, which reads as -263.15 through Celsius.
            // Use Kelvin to read the difference.
            return new Temperature() { Kelvin = lhs.Kelvin - rhs.Kelvin };
        }

        /// <summary>
        /// Unlike ==, the relational operators read Kelvin directly, so both operands must be
        /// non-null.
        /// </summary>
        public static bool operator <=(Temperature lhs, Temperature rhs)
        {
            return lhs.Kelvin <= rhs.Kelvin;
        }

        public static bool operator >=(Temperature lhs, Temperature rhs)
        {
            return lhs.Kelvin >= rhs.Kelvin;
        }

        public static bool operator >(Temperature lhs, Temperature rhs)
        {
            return lhs.Kelvin > rhs.Kelvin;
        }

        public static bool operator <(Temperature lhs, Temperature rhs)
        {
            return lhs.Kelvin < rhs.Kelvin;
        }
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is called with "Temperature" from the Kelvin setter, whichever unit was set.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
