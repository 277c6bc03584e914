using System;

namespace DalvaNex
{
    /// <summary>
    /// Axis-aligned rectangle in world coordinates. Top is the smaller Y, Bottom the larger, as
    /// in RectangleF.
    /// </summary>
    public struct RectangleD
    {
        public static readonly RectangleD Empty = new RectangleD();

        public double X;
        public double Y;
        public double Width;
        public double Height;

        public RectangleD(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public RectangleD(PointD location, SizeD size) : this(location.X, location.Y, size.Width, size.Height) { }

        /// <summary>
        /// The rectangle spanned by two opposite corners, in any order.
        /// </summary>
        public RectangleD(PointD p1, PointD p2)
            : this(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Abs(p2.X - p1.X), Math.Abs(p2.Y - p1.Y)) { }

        public static RectangleD FromLTRB(double left, double top, double right, double bottom)
        {
            return new RectangleD(left, top, right - left, bottom - top);
        }

        public double Left => X;
        public double Top => Y;
        public double Right => X + Width;
        public double Bottom => Y + Height;

        public PointD Location
        {
            get { return new PointD(X, Y); }
            set { X = value.X; Y = value.Y; }
        }

        public SizeD Size
        {
            get { return new SizeD(Width, Height); }
            set { Width = value.Width; Height = value.Height; }
        }

        public PointD Centre => new PointD(X + Width / 2, Y + Height / 2);

        /// <summary>
        /// Only the all-zero rectangle is empty, so the bounds of a point still count.
        /// </summary>
        public bool IsEmpty => X == 0 && Y == 0 && Width == 0 && Height == 0;

        public bool Contains(PointD pt)
        {
            return X <= pt.X && pt.X <= Right && Y <= pt.Y && pt.Y <= Bottom;
        }

        public bool Contains(RectangleD rect)
        {
            return X <= rect.X && rect.Right <= Right && Y <= rect.Y && rect.Bottom <= Bottom;
        }

        /// <summary>
        /// Touching edges count as intersecting, so a zero-size rectangle (a point) on the border
        /// is found.
        /// </summary>
        public bool IntersectsWith(RectangleD rect)
        {
            return rect.X <= Right && X <= rect.Right && rect.Y <= Bottom && Y <= rect.Bottom;
        }

        public static RectangleD Intersect(RectangleD a, RectangleD b)
        {
            double x1 = Math.Max(a.X, b.X), x2 = Math.Min(a.Right, b.Right);
            double y1 = Math.Max(a.Y, b.Y), y2 = Math.Min(a.Bottom, b.Bottom);
            if (x2 >= x1 && y2 >= y1)
                return FromLTRB(x1, y1, x2, y2);
            return Empty;
        }

        public static RectangleD Union(RectangleD a, RectangleD b)
        {
            return FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.Right, b.Right), Math.Max(a.Bottom, b.Bottom));
        }

        /// <summary>
        /// Grows the rectangle by size on every side, so the width grows by twice size.Width.
        /// </summary>
        public static RectangleD Inflate(RectangleD rect, SizeD size)
        {
            return new RectangleD(rect.X - size.Width, rect.Y - size.Height, rect.Width + 2 * size.Width, rect.Height + 2 * size.Height);
        }

        /// <summary>
        /// Intersects the line with the four edges and gives the crossing nearest to the line's
        /// start. Parallel when no edge is crossed.
        /// </summary>
        public eLinePosition Intersection(Line2D line, out PointD ptIntersect)
        {
            ptIntersect = PointD.Invalid;
            eLinePosition result = eLinePosition.Parallel;
            double best = double.MaxValue;
            PointD[] c = { new PointD(Left, Top), new PointD(Right, Top), new PointD(Right, Bottom), new PointD(Left, Bottom) };
            for (int i = 0; i < 4; i++)
            {
                PointD pt;
                eLinePosition pos = line.LineIntersect(new Line2D(c[i], c[(i + 1) % 4]), out pt);
                if (pos == eLinePosition.Intersect || pos == eLinePosition.IntersectA)
                {
                    double d = line.StartPt.Distance(pt);
                    if (d < best)
                    {
                        best = d;
                        ptIntersect = pt;
                        result = pos;
                    }
                }
            }
            return result;
        }

        public override string ToString() => string.Format("{{X={0}, Y={1}, Width={2}, Height={3}}}", X, Y, Width, Height);
    }
}
