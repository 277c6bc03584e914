using System;
using System.Diagnostics;

namespace DalvaNex.GeoObjects
{
    /// <summary>
    /// A point in world coordinates together with the coordinate system it is given in.
    /// </summary>
    [DebuggerDisplay("{X}, {Y} :{CS}")]
    [Serializable]
    public struct GeoPointD
    {
        /// <summary>
        /// Marks a position that was never set; double.MinValue in both coordinates.
        /// </summary>
        public static readonly GeoPointD Invalid = new GeoPointD(double.MinValue, double.MinValue, Conversion.eCoordinateSystem.WGS84);

        public PointD P;
        public Conversion.eCoordinateSystem CS;

        public GeoPointD(PointD p, Conversion.eCoordinateSystem cs)
        {
            P = p;
            CS = cs;
        }

        public GeoPointD(double x, double y, Conversion.eCoordinateSystem cs) : this(new PointD(x, y), cs) { }

        public GeoPointD(int x, int y, Conversion.eCoordinateSystem cs) : this(new PointD(x, y), cs) { }

        public double X
        {
            get { return P.X; }
            set { P.X = value; }
        }

        public double Y
        {
            get { return P.Y; }
            set { P.Y = value; }
        }

        public bool IsInvalid => P.X == double.MinValue && P.Y == double.MinValue;

        /// <summary>
        /// The point in the display coordinate system.
        /// </summary>
        public GeoPointD ToCS()
        {
            return ToCS(Conversion.DisplayCoordinateSystem);
        }

        /// <summary>
        /// An invalid point stays invalid in every system.
        /// </summary>
        public GeoPointD ToCS(Conversion.eCoordinateSystem cs)
        {
            if (cs == CS || IsInvalid) return new GeoPointD(P, cs);
            return new GeoPointD(Conversion.GetConversionDelegate(CS, cs)(P), cs);
        }

        /// <summary>
        /// Distance in mm; pt is converted to this point's system first.
        /// </summary>
        public double Distance(GeoPointD pt)
        {
            return Conversion.Distance_mm(this, pt);
        }

        public override bool Equals(object o)
        {
            return o is GeoPointD && this == (GeoPointD)o;
        }

        public override int GetHashCode()
        {
            return P.GetHashCode() ^ CS.GetHashCode();
        }

        public static bool operator ==(GeoPointD a, GeoPointD b) => a.CS == b.CS && a.P.X == b.P.X && a.P.Y == b.P.Y;

        public static bool operator !=(GeoPointD a, GeoPointD b) => !(a == b);

        public override string ToString() => string.Format("{0:F3} : {1:F3} - {2}", X, Y, CS);

        public string ToString(string format) => string.Format("{0} : {1} - {2}", X.ToString(format), Y.ToString(format), CS);
    }
}
