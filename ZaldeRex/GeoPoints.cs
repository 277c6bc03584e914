/*
 * A two-dimensional point tagged with a coordinate system, and a quadtree node. When two points
 * are combined with + or -, the right point is first converted into the left point's system, so
 * the result uses the left point's system. Offsets by vectors, sizes or scalars are applied as
 * they are, with no conversion.
 */
using ZaldeRex.Model.GeoObjects;
using node = ZaldeRex.QuadTreeNode;
using System;
using System.Diagnostics;
using System.Windows;

namespace ZaldeRex
{
    [DebuggerDisplay("{X}, {Y} :{CS}")]
    public struct GeoPointD
    {
        /// <summary>
        /// Points built without an explicit system get this one.
        /// </summary>
        private const eCoordinateSystem defaultCS = eCoordinateSystem.EPSG3857;

        /// <summary>
        /// This field is public and mutable, so changing it changes X, Y, equality and the hash
        /// code.
        /// </summary>
        public Point Point ;
        public readonly double X => Point.X;
        public readonly double Y => Point.Y;

        public override readonly string ToString() => $"{Point.X:F3} : {Point.Y:F3} - {CS}";

        /// <summary>
        ///공간 참조 시스템
        ///// </summary>
        public eCoordinateSystem CS { get; }
        /// <summary>
        /// Only the coordinates are compared, so a point in any system with both coordinates at
        /// double.MinValue counts as invalid.
        /// </summary>
        public readonly bool IsInvalid => X == Invalid.X && Y == Invalid.Y;

        public static readonly GeoPointD Invalid = new GeoPointD(double.MinValue, double.MinValue, eCoordinateSystem.WGS84);

        public GeoPointD(double x, double y, eCoordinateSystem cs)
        {
            Point = new System.Windows.Point(0, 0);
            Point.X = x;
            Point.Y = y;
            CS = cs;
        }

        public static GeoPointD CreateFromPoint(Point point, eCoordinateSystem cs)
            => new GeoPointD(point.X, point.Y, cs);
        public GeoPointD(GeoPointD point) : this(point.X, point.Y, point.CS) { }

        public GeoPointD(double x, double y) : this(x, y, defaultCS) { }

        /// <summary>
        /// Equality needs the same system, so one location held in two different systems compares
        /// unequal, because no conversion happens here.
        /// </summary>
        public override readonly bool Equals(object o) => o is GeoPointD ?
            X == ((GeoPointD)o).X && Y == ((GeoPointD)o).Y && CS == ((GeoPointD)o).CS :
            false;

        public override readonly int GetHashCode() => HashCode.Combine(CS, X, Y);

        /// <summary>
        /// +
        /// </summary>
        public static GeoPointD operator +(GeoPointD point1, GeoPointD point2)
        {
            // For example, if point1 is in EPSG3857 and point2 is in WGS84, point2 is converted to
            // EPSG3857 before the coordinates are added.
            if (point1.CS != point2.CS) point2 = point2.ToCS(point1.CS);
            return new GeoPointD(point1.X + point2.X, point1.Y + point2.Y, point1.CS);
        }
        /// <summary>
        /// The vector's components are taken in the point's own system, with no conversion.
        /// </summary>
        public static GeoPointD operator +(GeoPointD point, VectorD vector)
            => new GeoPointD(point.X + vector.X, point.Y + vector.Y, point.CS);

        public static GeoPointD operator +(VectorD vector, GeoPointD point)
            => new GeoPointD(point.X + vector.X, point.Y + vector.Y, point.CS);

        /// <summary>
        /// -
        /// </summary>
        public static GeoPointD operator -(GeoPointD point, VectorD vector)
            => new GeoPointD(point.X - vector.X, point.Y - vector.Y, point.CS);

        public static GeoPointD operator -(GeoPointD point, SizeD size)
            => new GeoPointD(point.X - size.Width, point.Y - size.Height, point.CS);

        /// <summary>
        /// The same amount comes off both axes, so (5, 8) - 2 gives (3, 6).
        /// </summary>
        public static GeoPointD operator -(GeoPointD point, double value)
            => new GeoPointD(point.X - value, point.Y - value, point.CS);

        /// <summary>
        /// The resulting vector carries no coordinate system.
        /// </summary>
        public static VectorD operator -(GeoPointD point1, GeoPointD point2)
        {
            if (point1.CS != point2.CS) point2 = point2.ToCS(point1.CS);
            return new VectorD(point1.X - point2.X, point1.Y - point2.Y);
        }

        public static bool operator ==(GeoPointD point1, GeoPointD point2)
            => point1.CS == point2.CS && point1.X == point2.X && point1.Y == point2.Y;

        public static bool operator !=(GeoPointD point1, GeoPointD point2) => !(point1 == point2);

        public GeoPointD ToCS(eCoordinateSystem cs)
        {
            // When the target system matches, the point is returned unchanged and no conversion
            // delegate is looked up.
            if (cs == CS) return this;

            return new GeoPointD(Conversion.GetConversionDelegate(CS, cs).Invoke(this));
        }
    }

    internal class QuadTreeNode
    {
        internal knp n;
        /// <summary>
        /// All four child indices start at -1.
        /// </summary>
        internal int n00 = -1, n01 = -1, n10 = -1, n11 = -1;
        /// <summary>
        /// Set when the node was removed from the tree's node list; searches pass over it.
        /// </summary>
        internal bool removed;
        internal QuadTreeNode(knp n)
        {
            this.n = n;
        }
    }

}
