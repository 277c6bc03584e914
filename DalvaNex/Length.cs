/*
 * Represents a length stored as a single value in metres, with properties that read and write it
 * in micrometres, millimetres, centimetres, hectometres, kilometres or inches. Every unit setter
 * converts its input and goes through the m setter, so PropertyChanged("Length") fires only when
 * the stored metre value really changes. Static helpers map each eLengthUnit to a unit symbol or
 * to one of the format codes that ToString understands. ToString formats using the decimals count
 * from ViewOptions.Instance and the static default unit, and equality, hashing and comparison all
 * work on the metre value.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace DalvaNex
{
    public class Length : IComparable, IFormattable, INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// The um, mm and cm factors multiply the metre value to get smaller units, while the hm,
        /// km and inch factors divide it.
        /// </summary>
        private const double m_um = 1000000.0;
        private const double m_mm = 1000.0;
        private const double m_cm = 100.0;
        private const double m_hm = 100.0;
        private const double m_km = 1000.0;
        private const double m_inch = 0.0254; // aantal meter per inch = 0.0254, in meter omgezet 

        public const string umUnit = "µm";
        public const string mmUnit = "mm";
        public const string cmUnit = "cm";
        public const string mUnit = "m";
        public const string hmUnit = "hm";
        public const string kmUnit = "km";
        public const string inchUnit = "''";

        [TypeConverterAttribute(typeof(LocalizedEnumConverter))]
        public enum eLengthUnit : int
        {
            um,
            mm,
            cm,
            m,
            hm,
            km,
            inch
        }

        /// <summary>
        /// Shared by all instances, so changing it changes the output of every "G" or
        /// unrecognised-format ToString call.
        /// </summary>
        static Length.eLengthUnit _defaultUnit = eLengthUnit.m;

        /// <summary>
        /// The only stored quantity; every unit is derived from it on each read, so no unit values
        /// can drift apart.
        /// </summary>
        protected double _lengthM = 0.0; // lengte in meter 
        #endregion

        #region Static

        /// <summary>
        /// Any value outside the seven enum members, such as an integer cast to eLengthUnit,
        /// reaches the throw after the switch.
        /// </summary>
        public static string UnitString(eLengthUnit unit)
        {
            switch (unit)
            {
                case eLengthUnit.um:
                    return umUnit;
                case eLengthUnit.mm:
                    return mmUnit;
                case eLengthUnit.cm:
                    return cmUnit;
                case eLengthUnit.m:
                    return mUnit;
                case eLengthUnit.hm:
                    return hmUnit;
                case eLengthUnit.km:
                    return kmUnit;
                case eLengthUnit.inch:
                    return inchUnit;
            }
            throw new ArgumentException(Properties.Messages.Length7);
        }

        /// <summary>
        /// Returns the bare-number format code that ToString accepts for the unit, e.g. km gives
        /// "KM".
        /// </summary>
        public static string Format(eLengthUnit unit)
        {
            switch (unit)
            {
                case eLengthUnit.um:
                    return "UM";
                case eLengthUnit.mm:
                    return "MM";
                case eLengthUnit.cm:
                    return "CM";
                case eLengthUnit.m:
                    return "M";
                case eLengthUnit.hm:
                    return "HM";
                case eLengthUnit.km:
                    return "KM";
                case eLengthUnit.inch:
                    return "INCH";
                default:
                    throw new ArgumentException(Properties.Messages.Length8);
            }
        }

        /// <summary>
        /// Same mapping as Format but with a trailing "U", which makes ToString append the unit
        /// symbol, e.g. km gives "KMU".
        /// </summary>
        public static string FormatWithUnit(eLengthUnit unit)
        {
            switch (unit)
            {
                case eLengthUnit.um:
                    return "UMU";
                case eLengthUnit.mm:
                    return "MMU";
                case eLengthUnit.cm:
                    return "CMU";
                case eLengthUnit.m:
                    return "MU";
                case eLengthUnit.hm:
                    return "HMU";
                case eLengthUnit.km:
                    return "KMU";
                case eLengthUnit.inch:
                    return "INCHU";
                default:
                    throw new ArgumentException(Properties.Messages.Length9);
            }
        }

        /// <summary>
        /// Reads the value through the matching unit property, e.g. 2.5 m asked in mm gives 2500.
        /// </summary>
        public double GetValueInUnit(eLengthUnit unit)
        {
            switch (unit)
            {
                case eLengthUnit.um:
                    return this.um;
                case eLengthUnit.mm:
                    return this.mm;
                case eLengthUnit.cm:
                    return this.cm;
                case eLengthUnit.m:
                    return this.m;
                case eLengthUnit.hm:
                    return this.hm;
                case eLengthUnit.km:
                    return this.km;
                case eLengthUnit.inch:
                    return this.inch;
                default:
                    throw new ArgumentException(Properties.Messages.Length8);
            }
        }
        /// <summary>
        /// Writes through the unit setter, so SetValueInUnit(2.5, km) stores 2500 m and may raise
        /// PropertyChanged once.
        /// </summary>
        public void SetValueInUnit(double value, eLengthUnit unit)
        {
            switch (unit)
            {
                case eLengthUnit.um:
                    this.um = value;
                    break;
                case eLengthUnit.mm:
                    this.mm = value;
                    break;
                case eLengthUnit.cm:
                    this.cm = value;
                    break;
                case eLengthUnit.m:
                    this.m = value;
                    break;
                case eLengthUnit.hm:
                    this.hm = value;
                    break;
                case eLengthUnit.km:
                    this.km = value;
                    break;
                case eLengthUnit.inch:
                    this.inch = value;
                    break;
                default:
                    throw new ArgumentException(Properties.Messages.Length8);
            }
        }

        #endregion

        #region Properties
        public static Length.eLengthUnit defaultUnit
        {
            get { return _defaultUnit; }
            set { _defaultUnit = value; }
        }
        /// <summary>
        /// The getter multiplies by 1,000,000 and the setter divides, e.g. 3 m reads as 3,000,000
        /// µm.
        /// </summary>
        public double um
        {
            get
            {
                return this._lengthM * m_um;
            }
            set
            {
                this.m = value / m_um;
            }
        }
        public double mm
        {
            get
            {
                return this._lengthM * m_mm;
            }
            set
            {
                this.m = value / m_mm;
            }
        }
        public double cm
        {
            get
            {
                return this._lengthM * m_cm;
            }
            set
            {
                this.m = value / m_cm;
            }
        }
        public double m
        {
            get
            {
                return this._lengthM;
            }
            // The inequality check keeps repeated assignments of the same value from raising
            // events, and all other unit setters depend on it.
            set
            {
                if (this._lengthM != value)
                {
                    this._lengthM = value;
                    OnPropertyChanged("Length");
                }
            }
        }
        /// <summary>
        /// m_hm is 100, so 250 m reads as 2.5 hm and setting 2.5 hm stores 250 m.
        /// </summary>
        public double hm
        {
            get
            {
                return this._lengthM / m_hm;
            }
            set
            {
                this.m = value * m_hm;
            }
        }
        public double km
        {
            get
            {
                return this._lengthM / m_km;
            }
            set
            {
                this.m = value * m_km;
            }
        }
        /// <summary>
        /// Divides by 0.0254 metres per inch, e.g. 0.0508 m reads as 2 inches.
        /// </summary>
        public double inch
        {
            get
            {
                return this._lengthM / m_inch;
            }
            set
            {
                this.m = value * m_inch;
            }
        }

        #endregion
        public override string ToString()
        {
            return this.ToString("G", CultureInfo.CurrentCulture);
        }
        public string ToString(string format)
        {
            return this.ToString(format, CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// A null or empty format becomes "G", and a null provider becomes the current culture, so
        /// both can be omitted safely.
        /// </summary>
        public string ToString(string format, IFormatProvider provider)
        {
            if (String.IsNullOrEmpty(format))
                format = "G";
            if (provider == null)
                provider = CultureInfo.CurrentCulture;

            // Builds a fixed-point pattern from the global decimals setting, e.g. Decimals 2 gives
            // "F2", so 1.5 m in "CMU" prints as "150.00 cm" with the culture's decimal separator.
            var ndecimalformat = string.Format("F{0}",ViewOptions.Instance.Decimals);

            // Matching is case-insensitive, so "mmu" and "MMU" behave the same.
            switch (format.ToUpperInvariant())
            {
                case "UM":
                    return this.um.ToString(ndecimalformat, provider);
                case "MM":
                    return this.mm.ToString(ndecimalformat, provider);
                case "CM":
                    return this.cm.ToString(ndecimalformat, provider);
                case "M":
                    return this.m.ToString(ndecimalformat, provider);
                case "HM":
                    return this.hm.ToString(ndecimalformat, provider);
                case "KM":
                    return this.km.ToString(ndecimalformat, provider);
                case "INCH":
                    return this.inch.ToString(ndecimalformat, provider);

                case "UMU":
                    return this.um.ToString(ndecimalformat, provider) + " µm";
                case "MMU":
                    return this.mm.ToString(ndecimalformat, provider) + " mm";
                case "CMU":
                    return this.cm.ToString(ndecimalformat, provider) + " cm";
                case "MU":
                    return this.m.ToString(ndecimalformat, provider) + " m";
                case "HMU":
                    return this.hm.ToString(ndecimalformat, provider) + " hm";
                case "KMU":
                    return this.km.ToString(ndecimalformat, provider) + " km";
                case "INCHU":
                    return this.inch.ToString(ndecimalformat, provider) + " ''";

                // Returns millimetres with the default double formatting, ignoring both the
                // decimals setting and the provider.
                case "KWAARDE":
                    return this.mm.ToString();

                // Unknown codes fall into this branch too, so they print in the default unit with
                // its symbol instead of throwing.
                case "G":
                default:
                    {
                        switch (defaultUnit)
                        {
                            case eLengthUnit.um:
                                return this.um.ToString(ndecimalformat, provider) + " µm";
                            case eLengthUnit.mm:
                                return this.mm.ToString(ndecimalformat, provider) + " mm";
                            case eLengthUnit.cm:
                                return this.cm.ToString(ndecimalformat, provider) + " cm";
                            case eLengthUnit.hm:
                                return this.hm.ToString(ndecimalformat, provider) + " hm";
                            case eLengthUnit.km:
                                return this.km.ToString(ndecimalformat, provider) + " km";
                            case eLengthUnit.inch:
                                return this.inch.ToString(ndecimalformat, provider) + " ''";
                        }
                        // Reached when defaultUnit is m, since the inner switch has no case for
                        // it.
                        return this.m.ToString(ndecimalformat, provider) + " m";
                    }
            }
        }
        /// <summary>
        /// Copies the field directly, so the copy raises no event, and it gets the current
        /// PropertyChanged subscribers of the original.
        /// </summary>
        public Length Clone()
        {
            Length cloned = new Length();
            cloned._lengthM = this._lengthM;
            cloned.PropertyChanged = this.PropertyChanged;
            return cloned;
        }
        /// <summary>
        /// Assigns through the destination's m setter, so the destination raises its own
        /// PropertyChanged only if its value changes.
        /// </summary>
        public void CopyTo(Length destination)
        {
            destination.m = this.m;
        }
        /// <summary>
        /// A null or non-Length argument throws instead of being sorted, because the cast yields
        /// null in both cases.
        /// </summary>
        public int CompareTo(Object obj)
        {
            Length cmp = obj as Length;
            if (cmp != null)
            {
                return this._lengthM.CompareTo(cmp._lengthM);
            }
            throw new ArgumentException(Properties.Messages.Length12);
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as Length);
        }
        /// <summary>
        /// Values of different runtime types never compare equal, even with the same metre value;
        /// otherwise the comparison is exact floating-point equality on metres.
        /// </summary>
        public bool Equals(Length val)
        {
            if ((Object)val == null)
                return false;
            if (System.Object.ReferenceEquals(this, val))
                return true;
            if (this.GetType() != val.GetType())
                return false;
            return this.m == val.m;
        }
        /// <summary>
        /// Hashes the same metre value that Equals compares, so equal lengths get equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return this.m.GetHashCode();
        }
        /// <summary>
        /// Two nulls are equal and a null left side is unequal to anything else; otherwise Equals
        /// handles a null right side.
        /// </summary>
        public static bool operator ==(Length lhs, Length rhs)
        {
            if ((Object)lhs == null)
            {
                if ((Object)rhs == null)
                    return true;
                return false;
            }
            return lhs.Equals(rhs);
        }
        public static bool operator !=(Length lhs, Length rhs)
        {
            return (!(lhs == rhs));
        }
        /// <summary>
        /// These operators compare metre values directly and read m from both operands without
        /// checking for null.
        /// </summary>
        public static bool operator <=(Length lhs, Length rhs)
        {
            return (lhs.m <= rhs.m);
        }
        public static bool operator >=(Length lhs, Length rhs)
        {
            return (lhs.m >= rhs.m);
        }

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised by the m setter with the name "Length" for changes made in any unit.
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
