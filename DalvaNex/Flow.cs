/*
 * Holds a flow rate as one stored value in m³/h and presents it in m³/s, m³/h or m³/y through
 * conversion properties that compute on every read. Every setter, whether direct, through
 * SetValueInUnit, setFlow or CopyTo, ends in the m3h setter, the only place that raises
 * PropertyChanged. The static default unit is shared by every instance and decides both how the
 * string constructor reads its number and what the "G" format prints. The ToString overloads use
 * the format codes returned by Format and FormatWithUnit. The arithmetic operators return new
 * instances and leave their operands unchanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace DalvaNex
{
    public class Flow : IComparable, IFormattable, INotifyPropertyChanged
    {
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public enum eFlowUnit { m3s, m3h, m3y }
        public static string m3hUnit = "m³/h";
        public static string m3sUnit = "m³/s";
        public static string m3yUnit = "m³/y";
        /// <summary>
        /// Process-wide setting: changing it changes how later string-constructed flows are read
        /// and how every instance prints with "G" or an unknown format.
        /// </summary>
        private static eFlowUnit _defaultUnit = eFlowUnit.m3h;
        protected const double h_s = 3600;          // s per hour
        /// <summary>
        /// 365 × 24 = 8760 hours, with no leap day, so 1 m³/h reads as 8760 m³/y.
        /// </summary>
        protected const double h_y = 365 * 24;      // h per year
        /// <summary>
        /// The only stored quantity. Every other unit is derived from it, so there is no separate
        /// state to keep in sync.
        /// </summary>
        protected double _flowM3H;                  // [m³/h]

        // Helpers
        public static string UnitString(eFlowUnit unit)
        {
            switch (unit)
            {
                case eFlowUnit.m3s:
                    return Flow.m3sUnit;
                case eFlowUnit.m3h:
                    return Flow.m3hUnit;
                case eFlowUnit.m3y:
                    return Flow.m3yUnit;
                default:
                    throw new ArgumentException(Properties.Messages.Flow04);
            }
        }
        /// <summary>
        /// Returns the ToString code that prints the number alone in the given unit, for example
        /// Format(m3s) gives "s".
        /// </summary>
        public static string Format(eFlowUnit unit)
        {
            switch (unit)
            {
                case eFlowUnit.m3s:
                    return "s";
                case eFlowUnit.m3h:
                    return "h";
                case eFlowUnit.m3y:
                    return "y";
                default:
                    throw new ArgumentException(Properties.Messages.Flow05);
            }
        }
        /// <summary>
        /// Returns the ToString code that prints the number followed by the unit string, for
        /// example "hu" gives "12.00 m³/h".
        /// </summary>
        public static string FormatWithUnit(eFlowUnit unit)
        {
            switch (unit)
            {
                case eFlowUnit.m3s:
                    return "su";
                case eFlowUnit.m3h:
                    return "hu";
                case eFlowUnit.m3y:
                    return "yu";
                default:
                    throw new ArgumentException(Properties.Messages.Flow06); ;
            }
        }
        /// <summary>
        /// Reads through the unit properties, so the conversion is computed at call time from the
        /// stored m³/h value.
        /// </summary>
        public double GetValueInUnit(eFlowUnit unit)
        {
            switch (unit)
            {
                case eFlowUnit.m3s:
                    return m3s;
                case eFlowUnit.m3h:
                    return m3h;
                case eFlowUnit.m3y:
                    return m3y;
                default:
                    throw new ArgumentException(Properties.Messages.Flow05);
            }
        }
        /// <summary>
        /// Writes through the unit property, which ends in the m3h setter, so at most one change
        /// notification is raised.
        /// </summary>
        public void SetValueInUnit(double value, eFlowUnit unit)
        {
            switch (unit)
            {
                case eFlowUnit.m3s:
                    m3s = value; break;
                case eFlowUnit.m3h:
                    m3h = value; break;
                case eFlowUnit.m3y:
                    m3y = value; break;
                default:
                    throw new ArgumentException(Properties.Messages.Flow05);
            }
        }

        // Properties
        /// <summary>
        /// The default unit used by the application.
        /// </summary>
        public static eFlowUnit defaultUnit
        {
            get { return _defaultUnit; }
            set { _defaultUnit = value; }
        }
        /// <summary>
        /// Flow in [m³/s].
        /// Flow in [m³/h] divided by 3'600 s/h.
        /// </summary>
        public virtual double m3s
        {
            // Example: a stored value of 7200 m³/h reads as 7200 / 3600 = 2 m³/s.
            get { return _flowM3H / h_s; }
            // Routed through the m3h setter rather than the field, so change detection and
            // notification still apply.
            set { m3h = value * h_s; }
        }
        /// <summary>
        /// Flow in [m³/h].
        /// </summary>
        public virtual double m3h
        {
            get { return _flowM3H; }
            set
            {
                // Uses exact double comparison. Writing the same value raises nothing. The event
                // name is "Flow", not the property name.
                if (_flowM3H != value)
                {
                    _flowM3H = value;
                    OnPropertyChanged("Flow");
                }
                return;
            }
        }
        /// <summary>
        /// Flow in [m³/y].
        /// Flow in [m³/h] multiplied by 365 days and 24 h/day.
        /// </summary>
        public virtual double m3y
        {
            get { return _flowM3H * h_y; }
            set { m3h = value / h_y; }
        }

        // Constructors
        public Flow() { }
        /// <summary>
        /// TryParse uses the current culture. If parsing fails, the flow stays 0 without error. A
        /// parsed number is taken in the default unit current at construction, so "2" with default
        /// m3s is stored as 7200 m³/h.
        /// </summary>
        public Flow(string str)
        {
            double flow;
            if (double.TryParse(str, out flow))
            {
                setFlow(flow);
            }
        }
        private void setFlow(double flow)
        {
            switch (defaultUnit)
            {
                case eFlowUnit.m3s:
                    m3s = flow;
                    break;
                case eFlowUnit.m3h:
                    m3h = flow;
                    break;
                case eFlowUnit.m3y:
                    m3y = flow;
                    break;
                // Reached only for enum values outside the three named ones, which are then
                // treated as m³/h.
                default:
                    m3h = flow;
                    break;
            }
        }

        // Access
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
            // default format is based on default unit
            if (string.IsNullOrEmpty(format))
                format = "G";

            // check formatProvider
            if (provider == null)
                provider = CultureInfo.CurrentCulture;

            // set decimals
            string s = string.Format("F{0}", ViewOptions.Instance.Decimals);

            // Every branch prints fixed-point with ViewOptions.Instance.Decimals digits. For
            // example, with 2 decimals, 1 m³/h under "yu" prints 8760.00 followed by the m³/y
            // unit, with the culture's decimal separator.
            switch (format)
            {
                case "s":
                    return m3s.ToString(s, provider);
                case "h":
                    return m3h.ToString(s, provider);
                case "y":
                    return m3y.ToString(s, provider);
                case "su":
                    return string.Format("{0} {1}", m3s.ToString(s, provider), m3sUnit);
                case "hu":
                    return string.Format("{0} {1}", m3h.ToString(s, provider), m3hUnit);
                case "yu":
                    return string.Format("{0} {1}", m3y.ToString(s, provider), m3yUnit);
                case "G":   // default string
                // Unrecognised format codes do not throw. They fall through to the same
                // default-unit output as "G".
                default:
                    switch (defaultUnit)
                    {
                        case eFlowUnit.m3s:
                            return string.Format("{0} {1}", m3s.ToString(s, provider), m3sUnit);
                        case eFlowUnit.m3h:
                            return string.Format("{0} {1}", m3h.ToString(s, provider), m3hUnit);
                        case eFlowUnit.m3y:
                            return string.Format("{0} {1}", m3y.ToString(s, provider), m3yUnit);
                        default:
                            return string.Format("{0} {1}", m3h.ToString(s, provider), m3hUnit);
                    }
            }
        }

        // Functionalities
        public Flow Clone()
        {
            // Sets the field directly, so no event fires. It also copies the current event
            // subscribers, so handlers attached to the original are notified of changes to the
            // clone too.
            return new Flow
            {
                _flowM3H = _flowM3H,
                PropertyChanged = this.PropertyChanged,
            };
        }
        /// <summary>
        /// Goes through the destination's m3h setter, so the destination raises its own event when
        /// the value differs.
        /// </summary>
        public void CopyTo(Flow destination)
        {
            destination.m3h = m3h;
        }
        /// <summary>
        /// Throws ArgumentException when obj is null or not a Flow. Ordering uses double.CompareTo
        /// on the stored m³/h values.
        /// </summary>
        public int CompareTo(object obj)
        {
            Flow that = obj as Flow;
            if (that != null) { return this._flowM3H.CompareTo(that._flowM3H); }
            else { throw new ArgumentException(Properties.Messages.Flow09); }
        }
        public override bool Equals(object obj) { return this.Equals(obj as Flow); }
        public bool Equals(Flow val)
        {
            // If parameter is null, return false
            if (Object.ReferenceEquals(val, null))
            {
                return false;
            }
            // Optimization for a common success case
            if (Object.ReferenceEquals(this, val))
            {
                return true;
            }
            // An instance of a derived type never equals a plain Flow, even if both hold the same
            // m³/h value.
            if (this.GetType() != val.GetType())
            {
                return false;
            }
            // Exact floating-point equality, so 1.0 m³/s and 3600.0 m³/h compare equal only if the
            // conversions round to the same double.
            return (m3h == val.m3h);
        }
        /// <summary>
        /// Hashes the same m3h value that Equals compares, so equal flows give equal hashes.
        /// </summary>
        public override int GetHashCode() { return m3h.GetHashCode(); }

        // Operators
        public static Flow operator *(double c, Flow f) { return new Flow { m3h = c * f.m3h }; }
        /// <summary>
        /// The result is a new Flow with no subscribers. Both operands are dereferenced, so a null
        /// operand throws.
        /// </summary>
        public static Flow operator +(Flow a, Flow b) { return new Flow { m3h = a.m3h + b.m3h }; }
        public static Flow operator -(Flow a, Flow b) { return new Flow { m3h = a.m3h - b.m3h }; }
        public static Flow operator -(Flow a) { return new Flow { m3h = -a.m3h }; }
        /// <summary>
        /// These comparisons dereference both sides with no null handling, unlike == and !=.
        /// </summary>
        public static bool operator >(Flow a, Flow b) { return a.m3h > b.m3h; }
        public static bool operator <(Flow a, Flow b) { return a.m3h < b.m3h; }
        public static bool operator >=(Flow a, Flow b) { return a.m3h >= b.m3h; }
        public static bool operator <=(Flow a, Flow b) { return a.m3h <= b.m3h; }
        /// <summary>
        /// Handles null on the left here, because lhs.Equals would otherwise throw. Two nulls are
        /// equal.
        /// </summary>
        public static bool operator ==(Flow lhs, Flow rhs)
        {
            // Check for null on left side.
            if (Object.ReferenceEquals(lhs, null))
            {
                if (Object.ReferenceEquals(rhs, null))
                {
                    // null == null = true.
                    return true;
                }
                // Only the left side is null.
                return false;
            }
            // Equals handles case of null on right side.
            return lhs.Equals(rhs);
        }
        public static bool operator !=(Flow lhs, Flow rhs) { return !(lhs == rhs); }


        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copying the delegate to a local before the null check means a subscriber removed between
        /// the check and the call cannot cause a null invocation.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) { handler(this, new PropertyChangedEventArgs(info)); }
        }
    }
}
