using ZaldeRex.Model.GeoObjects;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;

namespace ZaldeRex
{
    /// <summary>
    /// Axis-aligned rectangle in one coordinate system. X and Y are the smallest coordinates, W and H
    /// the extent; Top is the smaller Y and Bottom the larger, as in System.Windows.Rect. An empty
    /// rectangle has a negative width and contains nothing.
    /// </summary>
    [DebuggerDisplay("{X}, {Y}, {W}, {H} :{CS}")]
    public struct GeoRectangleD
    {
        public double X { get; private set; }
        public double Y { get; private set; }
        public double W { get; private set; }
        public double H { get; private set; }
        public eCoordinateSystem CS { get; }

        public GeoRectangleD(double x, double y, double w, double h, eCoordinateSystem cs)
        {
            X = x;
            Y = y;
            W = w;
            H = h;
            CS = cs;
        }

        /// <summary>
        /// The rectangle spanned by two corners; the second is taken into the first one's system.
        /// </summary>
        public GeoRectangleD(GeoPointD a, GeoPointD b)
        {
            b = b.ToCS(a.CS);
            X = Math.Min(a.X, b.X);
            Y = Math.Min(a.Y, b.Y);
            W = Math.Abs(b.X - a.X);
            H = Math.Abs(b.Y - a.Y);
            CS = a.CS;
        }

        public GeoRectangleD(GeoPointD topLeft, SizeD size) : this(topLeft.X, topLeft.Y, size.Width, size.Height, topLeft.CS) { }

        /// <summary>
        /// The bounds of a point list, in the system of its first point; an empty list gives an empty
        /// rectangle.
        /// </summary>
        public GeoRectangleD(IList<GeoPointD> points) : this(points, points.Count > 0 ? points[0].CS : eCoordinateSystem.EPSG3857) { }

        public GeoRectangleD(IList<GeoPointD> points, eCoordinateSystem cs)
        {
            this = CreateEmptyRect(cs);
            foreach (var p in points)
                this = Union(this, new GeoRectangleD(p.ToCS(cs), new SizeD(0)));
        }

        public readonly double Width => W;
        public readonly double Height => H;
        public readonly double Left => X;
        public readonly double Right => X + W;
        public readonly double Top => Y;
        public readonly double Bottom => Y + H;
        public readonly GeoPointD TopLeft => new GeoPointD(Left, Top, CS);
        public readonly GeoPointD BottomRight => new GeoPointD(Right, Bottom, CS);
        public readonly GeoPointD BottomLeft => new GeoPointD(Left, Bottom, CS);
        public readonly GeoPointD TopRight => new GeoPointD(Right, Top, CS);
        public readonly GeoPointD Centre => new GeoPointD(X + W / 2, Y + H / 2, CS);
        public readonly bool IsEmpty => W < 0 || H < 0;

        public static GeoRectangleD CreateEmptyRect(eCoordinateSystem cs)
            => new GeoRectangleD(double.PositiveInfinity, double.PositiveInfinity, double.NegativeInfinity, double.NegativeInfinity, cs);

        public static GeoRectangleD CreateFromRect(Rect rect, eCoordinateSystem cs)
            => rect.IsEmpty ? CreateEmptyRect(cs) : new GeoRectangleD(rect.X, rect.Y, rect.Width, rect.Height, cs);

        public static Point GetCentreFromRect(Rect rect)
            => new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);

        public readonly bool Contains(GeoPointD p)
        {
            if (IsEmpty) return false;
            p = p.ToCS(CS);
            return p.X >= Left && p.X <= Right && p.Y >= Top && p.Y <= Bottom;
        }

        public readonly bool Contains(GeoRectangleD r)
        {
            if (IsEmpty || r.IsEmpty) return false;
            r = r.ToCS(CS);
            return r.Left >= Left && r.Right <= Right && r.Top >= Top && r.Bottom <= Bottom;
        }

        public readonly bool IntersectsWith(GeoRectangleD r)
        {
            if (IsEmpty || r.IsEmpty) return false;
            r = r.ToCS(CS);
            return r.Left <= Right && r.Right >= Left && r.Top <= Bottom && r.Bottom >= Top;
        }

        /// <summary>
        /// Grows the rectangle by dx on the left and right and by dy at top and bottom.
        /// </summary>
        public void Inflate(double dx, double dy)
        {
            if (IsEmpty) return;
            X -= dx;
            Y -= dy;
            W += 2 * dx;
            H += 2 * dy;
        }

        public static GeoRectangleD Inflate(GeoRectangleD r, double dx, double dy)
        {
            r.Inflate(dx, dy);
            return r;
        }

        /// <summary>
        /// The smallest rectangle holding both, in the system of the first; an empty one adds nothing.
        /// </summary>
        public static GeoRectangleD Union(GeoRectangleD a, GeoRectangleD b)
        {
            if (b.IsEmpty) return a;
            b = b.ToCS(a.CS);
            if (a.IsEmpty) return b;
            double left = Math.Min(a.Left, b.Left), top = Math.Min(a.Top, b.Top);
            return new GeoRectangleD(left, top, Math.Max(a.Right, b.Right) - left, Math.Max(a.Bottom, b.Bottom) - top, a.CS);
        }

        public static GeoRectangleD Union(GeoRectangleD a, GeoPointD p) => Union(a, new GeoRectangleD(p, new SizeD(0)));

        /// <summary>
        /// Converts both corners; the result is the rectangle they span in the other system.
        /// </summary>
        public readonly GeoRectangleD ToCS(eCoordinateSystem cs)
        {
            if (cs == CS) return this;
            if (IsEmpty) return CreateEmptyRect(cs);
            return new GeoRectangleD(TopLeft.ToCS(cs), BottomRight.ToCS(cs));
        }

        public override readonly string ToString() => $"{X:F3} : {Y:F3} - {W:F3} x {H:F3} - {CS}";
    }
}
