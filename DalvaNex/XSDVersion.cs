/*
 * Compares schema version numbers of the form major.minor.revision. The string constructor,
 * CompareTo, the comparison operators and Equals all work field by field on the three integers.
 * GetHashCode combines the same three fields, so equal versions hash alike.
 */
namespace DalvaNex
{
  using System;

  public struct XSDVersion : IComparable<XSDVersion>
  {
    int Major;
    int Minor;
    int Revision;

    public override int GetHashCode()
    {
      int hash = 17;
      hash = hash * 23 + Major.GetHashCode();
      hash = hash * 23 + Minor.GetHashCode();
      hash = hash * 23 + Revision.GetHashCode();
      return hash;
    }

    /// <summary>
    /// version0 is the default value, 0.0.
    /// </summary>
    public static readonly XSDVersion version0 = new XSDVersion();
    public static readonly XSDVersion version40 = new XSDVersion() { Major = 4 };
    public static readonly XSDVersion version50 = new XSDVersion() { Major = 5 };
    public static readonly XSDVersion version52 = new XSDVersion() { Major = 5, Minor = 2 };

    public XSDVersion(string val)
    {
      string[] parts = val.Split('.');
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
      // A zero revision is left out, so 5.2.0 prints as 5.2, while 5.2.3 prints all three parts.
      return Revision != 0 ? string.Format("{0}.{1}.{2}", Major, Minor, Revision) : string.Format("{0}.{1}", Major, Minor);
    }
    /// <summary>
    /// Major decides first, then minor, then revision, so 5.2 sorts after 5.0.9.
    /// </summary>
    public int CompareTo(XSDVersion other)
    {
      int result = 0;
      result = this.Major.CompareTo(other.Major);
      if (result != 0) return result;
      result = this.Minor.CompareTo(other.Minor);
      if (result != 0) return result;
      result = this.Revision.CompareTo(other.Revision);
      return result;
    }
    public static bool operator ==(XSDVersion lhs, XSDVersion rhs)
    {
      return lhs.CompareTo(rhs) == 0;
    }
    public static bool operator !=(XSDVersion lhs, XSDVersion rhs)
    {
      return lhs.CompareTo(rhs) != 0;
    }
    public static bool operator >(XSDVersion lhs, XSDVersion rhs)
    {
      return lhs.CompareTo(rhs) > 0;
    }
    public static bool operator <(XSDVersion lhs, XSDVersion rhs)
    {
      return lhs.CompareTo(rhs) < 0;
    }
    public static bool operator >=(XSDVersion lhs, XSDVersion rhs)
    {
      return lhs.CompareTo(rhs) >= 0;
    }
    public static bool operator <=(XSDVersion lhs, XSDVersion rhs)
    {
      return lhs.CompareTo(rhs) <= 0;
    }
    public override bool Equals(object obj)
    {
      // An object that is not an XSDVersion, including null, is never equal.
      if (!(obj is XSDVersion))
        return false;
      return this.CompareTo((XSDVersion)obj) == 0;
    }
  }
}
