/*
 * Holds a schema version as three integers parsed from a dotted string and orders versions by
 * Major, then Minor, then Revision. The equality and comparison operators and Equals all go
 * through CompareTo. GetHashCode combines the same three fields, so versions that compare equal
 * also hash alike.
 */
using System;

namespace TelviLia
{
    /// <summary>
    /// Struct is used to parse and compare Irene XSD versions numbers.
    /// </summary>
    public struct XSDVersion : IComparable<XSDVersion>
    {
        /// <summary>
        /// Version parts; a part missing from the string or not a valid integer stays 0.
        /// </summary>
        private int Major;
        private int Minor;
        private int Revision;

        public static readonly XSDVersion version0 = new XSDVersion();
        public static readonly XSDVersion version40 = new XSDVersion("4.0");
        public static readonly XSDVersion version43 = new XSDVersion("4.3");
        public static readonly XSDVersion version50 = new XSDVersion("5.0");
        public static readonly XSDVersion version51 = new XSDVersion("5.1");
        public static readonly XSDVersion version52 = new XSDVersion("5.2");
        public static readonly XSDVersion version53 = new XSDVersion("5.3");
        /// <summary>
        /// A single number gives Major 7 with Minor and Revision 0, so this compares equal to
        /// "7.0".
        /// </summary>
        public static readonly XSDVersion operationsVersion70 = new XSDVersion("7");

        public override int GetHashCode()
        {
            return HashCode.Combine(Major, Minor, Revision);
        }

        /// <summary>
        /// Splits on '.' and reads at most three parts. "5.2" gives 5, 2, 0, and "4.x" gives 4, 0,
        /// 0 because TryParse leaves 0 on failure. A fourth part is ignored.
        /// </summary>
        public XSDVersion(string val)
        {
            var parts = val.Split('.');
            if (parts.Length > 0)
                int.TryParse(parts[0], out Major);
            else
                Major = 0;
            if (parts.Length > 1)
                int.TryParse(parts[1], out Minor);
            else
                Minor = 0;
            if (parts.Length > 2)
                int.TryParse(parts[2], out Revision);
            else
                Revision = 0;
        }

        public override string ToString()
        {
            // A zero revision is left out, so "5.2.0" and "5.2" both print as "5.2", and "7"
            // prints as "7.0".
            if (Revision == 0)
                return string.Format(@"{0}.{1}", Major, Minor);
            else
                return string.Format(@"{0}.{1}.{2}", Major, Minor, Revision);
        }

        public int CompareTo(XSDVersion other)
        {
            int rv = 0;

            rv = Major.CompareTo(other.Major);
            if (rv != 0) return rv;

            rv = Minor.CompareTo(other.Minor);
            if (rv != 0) return rv;

            rv = Revision.CompareTo(other.Revision);

            return rv;
        }
        public static bool operator ==(XSDVersion lhs, XSDVersion rhs)
        {
            return (lhs.CompareTo(rhs) == 0);
        }
        public static bool operator !=(XSDVersion lhs, XSDVersion rhs)
        {
            return (lhs.CompareTo(rhs) != 0);
        }
        public static bool operator >(XSDVersion lhs, XSDVersion rhs)
        {
            return (lhs.CompareTo(rhs) > 0);
        }
        public static bool operator <(XSDVersion lhs, XSDVersion rhs)
        {
            return (lhs.CompareTo(rhs) < 0);
        }
        public static bool operator >=(XSDVersion lhs, XSDVersion rhs)
        {
            return (lhs.CompareTo(rhs) >= 0);
        }
        public static bool operator <=(XSDVersion lhs, XSDVersion rhs)
        {
            return (lhs.CompareTo(rhs) <= 0);
        }
        /// <summary>
        /// Any object that is not an XSDVersion, null included, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is XSDVersion)
            {
                XSDVersion v2 = (XSDVersion)obj;
                return (CompareTo(v2) == 0);
            }
            return false;
        }
    }
}
