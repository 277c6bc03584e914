using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace DalvaNex
{
    /// <summary>Lightweight type that represents an (X, Y) pair of doubles.
    /// Primarily intended for internal calculations.</summary>
    /// <remarks>Implicit conversions are provided between this type and certain
    /// GDI+ types. No explicit cast is necessary for any of these conversions.</remarks>
    public struct PointD
    {
        #region Fields

        /// <summary>An empty point struct.</summary>
        public static readonly PointD Empty = new PointD();

        /// <summary>An invalid point struct (double.NaN).</summary>
        public static readonly PointD Invalid = new PointD(double.NaN, double.NaN);

        /// <summary>The X component of the structure.</summary>
        public double X;

        /// <summary>The Y component of the structure.</summary>
        public double Y;

        #endregion Fields

        #region Properties

        /// <summary>Returns a value indicating whether this PointD is equivalent to PointD.Empty.</summary>
        public bool IsEmpty
        {
            get
            {
                // Negative zero compares equal to 0, so (-0.0, 0) also counts as empty.
                return ((this.X == 0) && (this.Y == 0));
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>Initializes a new instance of the PointD structure struct.</summary>
        /// <param name="x">The value for the X component of the point.</param>
        /// <param name="y">The value for the Y component of the point.</param>
        public PointD(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>Initializes a new instance of the PointD struct.</summary>
        /// <param name="pt">A point.</param>
        public PointD(Point pt)
            : this((double)pt.X, (double)pt.Y)
        {
        }

        /// <summary>Initializes a new instance of the PointD struct.</summary>
        /// <param name="pt">A point.</param>
        public PointD(PointF pt)
            : this((double)pt.X, (double)pt.Y)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>Adds a PointD structure and a SizeD structure.</summary>
        /// <param name="a">The system type.</param>
        /// <param name="b">The size type.</param>
        /// <returns>The result of adding the sizes.</returns>
        public static PointD Add(PointD a, SizeD b)
        {
            return a + b;
        }

        /// <summary>Adds a PointD structure and a Size structure.</summary>
        /// <param name="a">The system type.</param>
        /// <param name="b">The size type.</param>
        /// <returns>The result of adding the sizes.</returns>
        public static PointD Add(PointD a, Size b)
        {
            return a + b;
        }

        /// <summary>Indicate whether the specified object is Equal to the current object.</summary>
        /// <param name="o">The object to compare to.</param>
        /// <returns>Boolean value; true if the objects are equal, false otherwise.</returns>
        public override bool Equals(object o)
        {
            return o is PointD && this == (PointD)o;
        }

        /// <summary>Calculates a hash code from the X and Y components.</summary>
        /// <returns>The calculated hash code.</returns>
        public override int GetHashCode()
        {
            return this.X.GetHashCode() ^ this.Y.GetHashCode();
        }

        /// <summary>The subtraction of a SizeD structure from a PointD.</summary>
        /// <param name="a">The previous object.</param>
        /// <param name="b">The object to subtract.</param>
        /// <returns>The subtracted object.</returns>
        public static PointD Subtract(PointD a, SizeD b)
        {
            return a - b;
        }

        /// <summary>The subtraction of a Size structure from a PointD.</summary>
        /// <param name="a">The previous object.</param>
        /// <param name="b">The object to subtract.</param>
        /// <returns>The subtracted object.</returns>
        public static PointD Subtract(PointD a, Size b)
        {
            return a - b;
        }

        /// <summary>Converts this PointD to a human-readable string.</summary>
        /// <returns>A string that contains a human-readable representation of this PointD.</returns>
        public override string ToString()
        {
            return string.Format("({0}, {1})", this.X, this.Y);
        }

        /// <summary>Translates this PointD by the specified PointD.</summary>
        /// <param name="p">A PointD that specifies the pair of numbers to add to the coordinates of this PointD.</param>
        public void Offset(PointD p)
        {
            this.Offset(p.X, p.Y);
        }

        /// <summary>Translates this PointD the specified x and y coordinates.</summary>
        /// <param name="x">The number to add to the X coordinate of this PointD.</param>
        /// <param name="y">The number to add to the Y coordinate of this PointD.</param>
        public void Offset(double x, double y)
        {
            // Offset changes this struct in place. Calling it on a copy, such as a value returned
            // by a property, leaves the original unchanged.
            this.X += x;
            this.Y += y;
        }

        #endregion Methods

        #region Operators

        /// <summary>Compares two PointD structures for ordinal equality.</summary>
        /// <param name="a">The left of two PointD structures to compare.</param>
        /// <param name="b">The right of the PointD structures to compare.</param>
        /// <returns>true if left is ordinally equal to right; otherwise, false.</returns>
        public static bool operator ==(PointD a, PointD b)
        {
            // NaN compares unequal to everything, so Invalid == Invalid is false and Equals gives
            // false too. Only double.IsNaN on X or Y recognises an Invalid point.
            return a.X == b.X && a.Y == b.Y;
        }

        /// <summary>Compares two PointD structures for ordinal inequality.</summary>
        /// <param name="a">The left of two PointD structures to compare.</param>
        /// <param name="b">The right of the PointD structures to compare.</param>
        /// <returns>true if left is ordinal not equal to right; otherwise, false.</returns>
        public static bool operator !=(PointD a, PointD b)
        {
            return !(a == b);
        }

        /// <summary>Translates a PointD by a given SizeD.</summary>
        /// <param name="a">The left point.</param>
        /// <param name="b">The right point.</param>
        /// <returns>A new point translated by the given amount.</returns>
        public static PointD operator +(PointD a, SizeD b)
        {
            return new PointD(a.X + b.Width, a.Y + b.Height);
        }

        /// <summary>Translates a PointD by a given SizeF.</summary>
        /// <param name="a">The left point.</param>
        /// <param name="b">The right point.</param>
        /// <returns>A new point translated by the given amount.</returns>
        public static PointD operator +(PointD a, SizeF b)
        {
            return new PointD(a.X + b.Width, a.Y + b.Height);
        }

        /// <summary>Translates a PointD by a given Size.</summary>
        /// <param name="a">The left point.</param>
        /// <param name="b">The right point.</param>
        /// <returns>A new point translated by the given amount.</returns>
        public static PointD operator +(PointD a, Size b)
        {
            return new PointD(a.X + b.Width, a.Y + b.Height);
        }

        /// <summary>Translates a PointD by the negative of a given SizeD.</summary>
        /// <param name="a">The left point.</param>
        /// <param name="b">The right point.</param>
        /// <returns>A new point translated by the given amount.</returns>
        public static PointD operator -(PointD a, SizeD b)
        {
            return new PointD(a.X - b.Width, a.Y - b.Height);
        }

        /// <summary>Translates a PointD by the negative of a given SizeF.</summary>
        /// <param name="a">The left point.</param>
        /// <param name="b">The right point.</param>
        /// <returns>A new point translated by the given amount.</returns>
        public static PointD operator -(PointD a, SizeF b)
        {
            return new PointD(a.X - b.Width, a.Y - b.Height);
        }

        /// <summary>Translates a PointD by the negative of a given Size.</summary>
        /// <param name="a">The left point.</param>
        /// <param name="b">The right point.</param>
        /// <returns>A new point translated by the given amount.</returns>
        public static PointD operator -(PointD a, Size b)
        {
            return new PointD(a.X - b.Width, a.Y - b.Height);
        }

        /// <summary>Creates a new point by truncating the X and Y coordinates.</summary>
        /// <param name="pt">The point to be cast.</param>
        public static implicit operator Point(PointD pt)
        {
            // The cast to int truncates toward zero, so (-1.7, 2.9) becomes (-1, 2), not the
            // nearest or floor values.
            return new Point((int)pt.X, (int)pt.Y);
        }

        /// <summary>Creates a new point translated by converting the X and Y coordinates to float.</summary>
        /// <param name="pt">The point to be cast.</param>
        public static implicit operator PointF(PointD pt)
        {
            // The float type keeps about 7 significant digits, so large map coordinates lose
            // precision here.
            return new PointF((float)pt.X, (float)pt.Y);
        }

        /// <summary>Creates a new Size by truncating the X and Y coordinates.</summary>
        /// <param name="pt">The point to be cast.</param>
        public static explicit operator Size(PointD pt)
        {
            return new Size((int)pt.X, (int)pt.Y);
        }

        /// <summary>Creates a new SizeD from the X and Y coordinates.</summary>
        /// <param name="pt">The point to be cast.</param>
        public static explicit operator SizeD(PointD pt)
        {
            return new SizeD(pt.X, pt.Y);
        }

        /// <summary>Generates new PointD class from a given Point.</summary>
        /// <param name="pt">The coordinates to assign to the points.</param>
        public static implicit operator PointD(Point pt)
        {
            return new PointD(pt);
        }

        /// <summary>Generates new PointD class from a given PointF.</summary>
        /// <param name="pt">The coordinates to assign to the points.</param>
        public static implicit operator PointD(PointF pt)
        {
            return new PointD(pt);
        }
        #endregion Operators

        #region My pathfinding code

        /// <summary>Checks if the current PointD is within the specified polygon.</summary>
        /// <param name="poly">Polygon to check against.</param>
        /// <returns>True if the point is inside the polygon.</returns>
        public bool InPoly(List<PointD> poly)
        {
            int vc = poly.Count;
            // Fewer than three vertices enclose no area, so such a polygon contains nothing.
            if (vc < 3) { return false; }

            // b starts at the last vertex so that the closing edge from last to first is tested
            // too. The list need not repeat its first point; a repeated point forms a zero-length
            // edge that never passes the test.
            PointD a1, a2, b = poly.Last();
            bool oddNodes = false;

            foreach (PointD vert in poly)
            {
                // a1 is set to the end with the smaller X and a2 to the other, whatever the
                // winding order of the polygon.
                if (vert.X > b.X)
                {
                    a1 = new PointD(b.X, b.Y);
                    a2 = new PointD(vert.X, vert.Y);
                }
                else
                {
                    a1 = new PointD(vert.X, vert.Y);
                    a2 = new PointD(b.X, b.Y);
                }
                // The edge counts only when this.X lies in the half-open range between its end X
                // values, so a vertex shared by two edges is counted once. A vertical edge never
                // passes this test, so a2.X - a1.X is always positive in the second test and the
                // cross-multiplication keeps its sign. That test is true when the point lies below
                // the edge line, so the loop counts the edges crossed by a ray going up in Y, and
                // an odd count means inside.
                if ((vert.X < this.X) == (this.X <= b.X) && (this.Y - a1.Y) * (a2.X - a1.X) < (a2.Y - a1.Y) * (this.X - a1.X))
                {
                    oddNodes = !oddNodes;
                }
                b = vert;
            }

            return oddNodes;
        }

        /// <summary>Calculates the inner product of two points in a plane.</summary>
        /// <param name="a">Second point in plane.</param>
        /// <returns>The inner product, a number.</returns>
        public double InProd(PointD a)
        {
            return this.X * a.X + this.Y * a.Y;
        }

        /// <summary>Scales a point by a given amount.</summary>
        /// <param name="s">Amount to scale by.</param>
        /// <returns>The scaled point.</returns>
        public PointD Scale(double s)
        {
            return new PointD(this.X * s, this.Y * s);
        }

        /// <summary>Calculate the distance between the current point and a given point.</summary>
        /// <param name="pt">The point to calculate the distance to.</param>
        /// <returns>The Euclidean distance, in the same units as the points.</returns>
        public double Distance(PointD pt)
        {
            return Math.Sqrt(Math.Pow(this.X - pt.X, 2) + Math.Pow(this.Y - pt.Y, 2));
        }

        /// <summary>Finds the closest point on a polyline to the current point.</summary>
        /// <param name="pts">The points of the polyline.</param>
        /// <param name="fraction">The fraction along the polyline of the returned point.</param>
        /// <returns>The point on the polyline closest to the current point.</returns>
        public PointD Nearest(PointD[] pts, out double fraction)
        {
            fraction = 0;
            // pts must hold at least one point, because pts[0] throws on an empty array. With one
            // point the loop does no work and that point is returned.
            PointD seg, bPt, pt1 = pts[0], result = pt1;
            double dist, minDist = double.MaxValue, frac, len = 0;
            for (int j = 1; j < pts.Length; j++)
            {
                PointD pt2 = pts[j];
                seg = pt2 - new SizeD(pt1);
                // A zero-length segment would make seg.InProd(seg) zero. Skipping it keeps pt1
                // correct, since pt2 equals pt1.
                if (seg.X == 0 && seg.Y == 0) { continue; }
                bPt = this - new SizeD(pt1);
                // This is the projection parameter t = (bPt·seg)/(seg·seg). It is 0 at pt1 and 1
                // at pt2, and it lies outside 0..1 when the foot of the perpendicular falls beyond
                // the segment.
                dist = (bPt.InProd(seg) / seg.InProd(seg));
                // Clamping keeps the result on the segment by snapping to the nearer end.
                dist = Math.Max(0, Math.Min(1, dist));
                PointD nearestPt = pt1 + new SizeD(seg.Scale(dist));
                // This is the distance along the polyline from pts[0] to the candidate point.
                frac = len + pt1.Distance(nearestPt);
                double fromThis = this.Distance(nearestPt);
                // The strict comparison keeps the earlier segment when two are equally near.
                if (fromThis < minDist)
                {
                    minDist = fromThis;
                    result = nearestPt;
                    fraction = frac;
                }
                len += pt1.Distance(pt2);
                pt1 = pt2;
            }
            // This turns the distance along the line into a share of the total length. For
            // example, with the line (0,0),(10,0),(10,10) and this at (12,5), the nearest point is
            // (10,5) at 15 of 20 units, so fraction is 0.75.
            fraction = fraction / len;
            return result;
        }
        #endregion My pathfinding code
    }
}
