/*
 * Computes polyline length as the sum of straight distances between consecutive points. One
 * overload takes GeoPointD lists and uses only X and Y, and the other takes netDxf 2D vectors.
 */
using ZaldeRex;

namespace IreneCADImport
{
    internal class Helpers
    {
        internal static double CalculateLength(IList<GeoPointD> pts)
        {
            double length = 0;
            // Starting at index 1 makes empty and one-point lists return 0. For example, (0,0),
            // (3,4), (3,10) gives 5 + 6 = 11.
            for (int i = 1; i < pts.Count; i++)
            {
                double dx = pts[i].X - pts[i - 1].X;
                double dy = pts[i].Y - pts[i - 1].Y;
                length += Math.Sqrt((dx * dx) + (dy * dy));
            }
            return length;
        }

        internal static double GetPolylineLength(List<netDxf.Vector2> points)
        {
            double length = 0;
            for (int i = 1; i < points.Count; i++)
            {
                length += netDxf.Vector2.Distance(points[i - 1], points[i]);
            }
            return length;
        }
    }
}
