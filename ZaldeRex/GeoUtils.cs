using System.Collections.Generic;
using System.Linq;

namespace ZaldeRex
{
    /// <summary>
    /// Plane geometry on point lists. Points are taken into the coordinate system of the list
    /// before they are compared.
    /// </summary>
    public static class GeoUtils
    {
        /// <summary>
        /// The point of the polyline nearest to pt0; fraction is its distance along the line divided
        /// by the line's length (0 at the first point, 1 at the last).
        /// </summary>
        public static GeoPointD Nearest(GeoPointD pt0, GeoPointD[] pts, out double fraction)
        {
            fraction = 0;
            var cs = pts[0].CS;
            pt0 = pt0.ToCS(cs);
            GeoPointD best = pts[0];
            double bestDist = double.MaxValue, along = 0, total = 0;
            for (int i = 1; i < pts.Length; i++)
            {
                GeoPointD a = pts[i - 1].ToCS(cs), b = pts[i].ToCS(cs);
                double dx = b.X - a.X, dy = b.Y - a.Y, len2 = dx * dx + dy * dy;
                double t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((pt0.X - a.X) * dx + (pt0.Y - a.Y) * dy) / len2));
                var p = new GeoPointD(a.X + t * dx, a.Y + t * dy, cs);
                double d = (p - pt0).Length;
                if (d < bestDist)
                {
                    bestDist = d;
                    best = p;
                    along = total + t * Math.Sqrt(len2);
                }
                total += Math.Sqrt(len2);
            }
            if (pts.Length == 1)
                return best;
            fraction = total == 0 ? 0 : along / total;
            return best;
        }

        /// <summary>
        /// The point at distance_m metres along the polyline from its first point; beyond its end
        /// the last point.
        /// </summary>
        public static GeoPointD PointAtDistanceFromFirstCoordinate(GeoPointD[] pts, double distance_m)
        {
            double rest = distance_m;
            for (int i = 1; i < pts.Length; i++)
            {
                GeoPointD a = pts[i - 1], b = pts[i].ToCS(a.CS);
                double seg = Conversion.Distance_m(a, b);
                if (seg > 0 && rest <= seg)
                {
                    double t = rest / seg;
                    return new GeoPointD(a.X + t * (b.X - a.X), a.Y + t * (b.Y - a.Y), a.CS);
                }
                rest -= seg;
            }
            return pts[pts.Length - 1];
        }

        /// <summary>
        /// True when pt lies inside the polygon (even-odd rule); the polygon need not be closed.
        /// </summary>
        public static bool InPoly(GeoPointD pt, IList<GeoPointD> poly)
        {
            if (poly == null || poly.Count < 3)
                return false;
            pt = pt.ToCS(poly[0].CS);
            bool inside = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
            {
                GeoPointD a = poly[i], b = poly[j];
                if ((a.Y > pt.Y) != (b.Y > pt.Y) && pt.X < (b.X - a.X) * (pt.Y - a.Y) / (b.Y - a.Y) + a.X)
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>
        /// True when a segment of one polyline properly crosses a segment of the other; touching
        /// ends do not count.
        /// </summary>
        public static bool Crossing(GeoPointD[] line1, GeoPointD[] line2)
        {
            for (int i = 1; i < line1.Length; i++)
                for (int j = 1; j < line2.Length; j++)
                    if (SegmentsCross(line1[i - 1], line1[i], line2[j - 1], line2[j]))
                        return true;
            return false;
        }

        private static bool SegmentsCross(GeoPointD a, GeoPointD b, GeoPointD c, GeoPointD d)
        {
            double d1 = Cross(c, d, a), d2 = Cross(c, d, b), d3 = Cross(a, b, c), d4 = Cross(a, b, d);
            return d1 * d2 < 0 && d3 * d4 < 0;
        }

        private static double Cross(GeoPointD o, GeoPointD a, GeoPointD b)
            => (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
    }
}
