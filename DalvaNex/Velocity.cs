/*
 * Stores a speed internally in metres per second and shows it in either m/s or km/h using the
 * factor 3.6. ToString turns format codes into text. "ms" and "kmh" give the number only, the same
 * codes with a trailing "u" add the unit label, and "G" or any other code uses the static
 * defaultUnit. The number of decimals comes from ViewOptions. Equality, hashing and ordering all
 * compare the stored m/s value. Setting the speed in either unit raises one change notification
 * named "Velocity".
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace DalvaNex
{
    public class Velocity : IComparable, IFormattable, INotifyPropertyChanged
    {
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public enum eVelocityUnit { ms, kmh };

        /// <summary>
        /// Multiply m/s by this value to get km/h: 10 m/s * 3.6 = 36 km/h.
        /// </summary>
        private const double ms_kmh = 3.6;
        private const string msUnit = "m/s";
        private const string kmhUnit = "km/h";

        /// <summary>
        /// Returns the label that ToString places after the number. Any value outside the enum
        /// throws ArgumentException.
        /// </summary>
        public static string UnitString(eVelocityUnit unit)
        {
            switch (unit)
            {
                case eVelocityUnit.ms:
                    return msUnit;
                case eVelocityUnit.kmh:
                    return kmhUnit;
                default:
                    throw new ArgumentException(DalvaNex.Properties.Messages.Velocity3);
            }
        }

        /// <summary>
        /// Returns the ToString format code that prints only the number in the given unit.
        /// </summary>
        public static string Format(eVelocityUnit unit)
        {
            switch (unit)
            {
                case eVelocityUnit.ms:
                    return "ms";
                case eVelocityUnit.kmh:
                    return "kmh";
                default:
                    throw new ArgumentException(DalvaNex.Properties.Messages.Velocity4);
            }
        }

        /// <summary>
        /// Returns the ToString format code that prints the number followed by its unit label, for
        /// example "kmhu" gives "36.00 km/h" when two decimals are set.
        /// </summary>
        public static string FormatWithUnit(eVelocityUnit unit)
        {
            switch (unit)
            {
                case eVelocityUnit.ms:
                    return "msu";
                case eVelocityUnit.kmh:
                    return "kmhu";
                default:
                    throw new ArgumentException(DalvaNex.Properties.Messages.Velocity5);
            }
        }

        /// <summary>
        /// The only stored value. km/h is calculated on every read, so the two units cannot get out
        /// of step.
        /// </summary>
        protected double _velocityMS;

        /// <summary>
        /// Static, so changing it changes the "G" output of every instance.
        /// </summary>
        private static eVelocityUnit _defaultUnit;
        public static eVelocityUnit defaultUnit
        {
            get
            {
                return _defaultUnit;
            }
            set
            {
                _defaultUnit = value;
            }
        }

        public double GetValueInUnit(eVelocityUnit unit)
        {
            switch (unit)
            {
                case eVelocityUnit.ms:
                    return ms;
                case eVelocityUnit.kmh:
                    return kmh;
                default:
                    throw new ArgumentException(DalvaNex.Properties.Messages.Velocity4);
            }
        }

        /// <summary>
        /// Goes through the unit properties, so a change raises the usual notification.
        /// </summary>
        public void SetValueInUnit(double value, eVelocityUnit unit)
        {
            switch (unit)
            {
                case eVelocityUnit.ms:
                    ms = value;
                    break;
                case eVelocityUnit.kmh:
                    kmh = value;
                    break;
                default:
                    throw new ArgumentException(DalvaNex.Properties.Messages.Velocity4);
            }
        }

        public double ms
        {
            get
            {
                return _velocityMS;
            }
            set
            {
                // An exactly equal double makes no change and raises no notification.
                if (_velocityMS == value) return;
                _velocityMS = value;
                // The notification name is "Velocity" and not "ms". Setting kmh also ends up here,
                // so it raises this same name.
                OnPropertyChanged("Velocity");
            }
        }

        public double kmh
        {
            get
            {
                return _velocityMS * ms_kmh;
            }
            set
            {
                // Converts back before storing: 36 km/h / 3.6 = 10 m/s, set through ms so the
                // equality check and notification still apply.
                ms = value / ms_kmh;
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
            // A null or empty format counts as "G", and a null provider counts as the current
            // culture.
            if (string.IsNullOrEmpty(format)) format = "G";
            if (provider == null) provider = CultureInfo.CurrentCulture;

            // With Decimals = 2 this builds "F2", so 10 m/s with "msu" prints "10.00 m/s" in a
            // culture that uses a dot.
            string strFormat = string.Format("F{0}", ViewOptions.Instance.Decimals);

            switch (format)
            {
                case "ms":
                    return ms.ToString(strFormat, provider);
                case "kmh":
                    return kmh.ToString(strFormat, provider);
                case "msu":
                    return string.Format("{0} {1}", ms.ToString(strFormat, provider), msUnit);
                case "kmhu":
                    return string.Format("{0} {1}", kmh.ToString(strFormat, provider), kmhUnit);
                // "G" and every code not listed above print in defaultUnit with its label.
                case "G":
                default:
                    switch (defaultUnit)
                    {
                        case eVelocityUnit.ms:
                            return string.Format("{0} {1}", ms.ToString(strFormat, provider), msUnit);
                        case eVelocityUnit.kmh:
                            return string.Format("{0} {1}", kmh.ToString(strFormat, provider), kmhUnit);
                    }
                    break;
            }

            // Reached only when defaultUnit holds a value outside the enum. The text then falls
            // back to km/h with its label.
            return string.Format("{0} {1}", kmh.ToString(strFormat, provider), kmhUnit);
        }

        #region IComparable Members

        /// <summary>
        /// Orders by the m/s value. A null or a non-Velocity argument throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            Velocity val = obj as Velocity;
            if (val != null)
                return this._velocityMS.CompareTo(val._velocityMS);
            else
                throw new ArgumentException(DalvaNex.Properties.Messages.Velocity8);

        }

        #endregion

        #region Cloning

        /// <summary>
        /// The clone also copies the current delegate list, so handlers attached to the original
        /// also receive notifications from the clone. Handlers added to either object later are not
        /// shared.
        /// </summary>
        public Velocity Clone()
        {
            return new Velocity()
            {
                _velocityMS = _velocityMS,
                PropertyChanged = this.PropertyChanged
            };
        }

        /// <summary>
        /// Unlike a direct field write, this goes through the ms setter, so the destination raises
        /// a notification when its value changes.
        /// </summary>
        public void CopyTo(Velocity destination)
        {
            destination.ms = this._velocityMS;
        }
        #endregion

        #region Equals, comparing, arithmetic

        public override bool Equals(object obj)
        {
            return Equals(obj as Velocity);
        }

        /// <summary>
        /// Compares the m/s values exactly. The exact-type check means an instance of a derived
        /// type never equals a plain Velocity with the same value.
        /// </summary>
        public bool Equals(Velocity val)
        {
            // If parameter is null, return false.
            if (Object.ReferenceEquals(val, null))
            {
                return false;
            }

            // Optimization for a common success case.
            if (Object.ReferenceEquals(this, val))
            {
                return true;
            }

            // If run-time types are not exactly the same, return false.
            if (this.GetType() != val.GetType())
                return false;

            // Finally, check for equality.
            return this.ms == val.ms;
        }

        /// <summary>
        /// Uses the same m/s value as Equals, so equal instances get equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ms.GetHashCode();
        }

        /// <summary>
        /// Two nulls are equal. A null on only one side gives false.
        /// </summary>
        public static bool operator ==(Velocity lhs, Velocity rhs)
        {
            // If left-hand side is null...
            if (Object.ReferenceEquals(lhs, null))
            {
                // ...and right-hand side is null, return true.
                if (Object.ReferenceEquals(rhs, null))
                {
                    return true;
                }

                // ...otherwise, return false.
                return false;
            }

            // If we got here, lhs is not null.
            return lhs.Equals(rhs);
        }

        public static bool operator !=(Velocity lhs, Velocity rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Unlike ==, the ordering operators read ms from both operands directly, so a null operand
        /// throws NullReferenceException.
        /// </summary>
        public static bool operator <=(Velocity lhs, Velocity rhs)
        {
            return lhs.ms <= rhs.ms;
        }

        public static bool operator >=(Velocity lhs, Velocity rhs)
        {
            return lhs.ms >= rhs.ms;
        }

        public static bool operator >(Velocity lhs, Velocity rhs)
        {
            return lhs.ms > rhs.ms;
        }

        public static bool operator <(Velocity lhs, Velocity rhs)
        {
            return lhs.ms < rhs.ms;
        }

        #endregion


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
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
