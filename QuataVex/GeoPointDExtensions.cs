/*
 * Copies X and Y between GeoPointD and WPF Point; the coordinate system is dropped one way and
 * supplied the other.
 */
using ZaldeRex;
using System.Windows;

namespace ZaldeRex
{
    public static class GeoPointDExtensions
    {
        public static Point Point(this GeoPointD point)
        {
            return new Point(point.X, point.Y);
        }

        public static GeoPointD CreateFromPoint(this Point point, eCoordinateSystem cs)
        {
            return new GeoPointD(point.X, point.Y, cs);
        }
    }
}
