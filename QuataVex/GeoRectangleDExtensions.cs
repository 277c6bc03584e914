/*
 * Converts GeoRectangleD to and from WPF Rect by copying X, Y, width and height, and builds or
 * finds the centre of rectangles around points.
 */
using ZaldeRex;
using System.Windows;

namespace ZaldeRex
{
    public static class GeoRectangleDExtensions
    {
        public static Rect GetRect(this GeoRectangleD r, eCoordinateSystem cs)
        {
            // An empty rectangle returns Rect.Empty before any coordinate conversion is attempted.
            if(r.IsEmpty)
            {
                return System.Windows.Rect.Empty;
            }

            GeoRectangleD target = r.ToCS(cs);

            return new Rect(target.X, target.Y, target.W, target.H);
        }
        
        public static Point GetCentre(this Rect rect)
        {
            return new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
        }

        /// <summary>
        /// Copies in the rectangle's own coordinate system, with no ToCS conversion.
        /// </summary>
        public static Rect GetRect(this GeoRectangleD r)
        {
            return new Rect(r.X, r.Y, r.W, r.H);
        }

        public static Point GetCentreFromRect(this Rect rect)
        {
            return new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
        }

        /// <summary>
        /// Centres the size on the point: (10,20) with 4x6 gives Rect(8,17,4,6).
        /// </summary>
        public static Rect CreateBoxRoundPoint(this Point point, Size size)
        {
            return new Rect(point.X - size.Width / 2, point.Y - size.Height / 2, size.Width, size.Height);
        }

        public static GeoRectangleD CreateFromRect(this Rect rect, eCoordinateSystem cs)
        {
            return new GeoRectangleD(rect.X, rect.Y, rect.Width, rect.Height, cs);
        }
    }
}
