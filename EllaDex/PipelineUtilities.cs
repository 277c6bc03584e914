/*
 * Finds where a polyline of geographic or screen points comes nearest to a given point, and from
 * that derives distances, the nearer endpoint and points along the line. The geographic searches
 * pass the coordinates as an array to GeoUtils and then measure the result with Conversion or map
 * it to the screen with Transformations.WorldToDevicePoint. The pixel search is done here, one
 * segment at a time.
 */
#define VERBOSE

using IreneTransformations;
using System.Linq;
using System.Windows;
using System;
using ZaldeRex;
using System.Collections.Generic;

namespace EllaDex
{
    public static class PipelineUtilities
    {
        #region Nearest Point Finder #####################################################################

        public static void ClosestNode(IList <GeoPointD> coordinates, GeoPointD pp,  out GeoPointD pl, out GeoPointD pc)
        {
            pl = NearestPoint(coordinates, pp, out var fraction);
            // The endpoint comes from the fraction NearestPoint reports: below 0.5 gives the first
            // coordinate, and 0.5 or more gives the last.
            pc = (fraction < 0.5) ? coordinates.First() : coordinates.Last();            
        }
        public static bool ClosestNode(IList <GeoPointD> coordinates, GeoPointD pp, out GeoPointD pl, out GeoPointD pc, double tolerance)
        {
            ClosestNode(coordinates, pp,  out pl, out pc);
            // Returns true only when the nearest point on the line is strictly closer than
            // tolerance, in the units that Conversion.Distance_mm returns.
            return Conversion.Distance_mm(pl,pp)<tolerance;
        }
        
        public static GeoPointD NearestPoint(this IList <GeoPointD> coordinates, GeoPointD pt0, out double fraction)
        {
            return GeoUtils.Nearest(pt0, coordinates.ToArray(),out fraction);
        }

        public static Point NearestPixelPoint(Point[] pts, Point pt0, out double fraction, out double distance_px)
        {
            fraction = 0;
            distance_px = double.MaxValue;
            double cum = 0;

            // An empty array throws here, because pts[0] is read before the loop.
            Point lastp = pts[0];
            Point best = lastp;

            for (int i = 1; i < pts.Length; i++)
            {
                var p = pts[i];

                var v = p - lastp;
                // Zero-length segments are skipped entirely, so lastp is not advanced and cum
                // gains nothing from them.
                if (v.X!=0 || v.Y!=0)
                {
                    // Projects pt0 onto the segment, clamping the parameter to 0..1 so the foot
                    // stays on the segment, where Vector*Vector is the dot product; for example,
                    // lastp (0,0), p (10,0) and pt0 (4,3) give 0.4, so ptx is (4,0) and dr is 3.
                    Point ptx = lastp + v * Math.Max(0, Math.Min(1, ((pt0 - lastp) * v) / (v * v)));

                    double dr = (ptx - pt0).Length;
                    // The strict comparison keeps the earliest segment when two segments are
                    // equally close.
                    if (dr < distance_px)
                    {
                        distance_px = dr;
                        best = ptx;
                        // Until the division below, fraction holds the length along the line from
                        // pts[0] to best.
                        fraction = cum + (ptx - lastp).Length;
                    }
                    cum += (lastp - p).Length;

                    lastp = p;
                }
            }

            // Turns that length into a share of the total length; with a single point, or only
            // repeated points, cum is 0 and the result is NaN.
            fraction /= cum;
            return best;
        }

        public static double DistanceToPoint(this IList<GeoPointD> coordinates, GeoPointD pt0)
        {
            var p = NearestPoint(coordinates, pt0, out var _);
            return Conversion.Distance_mm(pt0, p, p.CS);
        }
        public static double DistanceToPointPixels(IList<GeoPointD> coordinates, GeoPointD pt0)
        {            
            var p = NearestPoint(coordinates, pt0, out var _);
            Point ptp = Transformations.WorldToDevicePoint(p);
            Point ptm = Transformations.WorldToDevicePoint(pt0);
            return (ptp - ptm).Length;
        }

        public static double PixelsToPoint(this Point[] coordinates, Point pt0)
        {
            _ = NearestPixelPoint(coordinates, pt0, out _, out double distance_px);
            return distance_px; 
        }

        public static GeoPointD PointAtDistanceFromFirstEndpoint(IList<GeoPointD> coordinates, double distance_m)
        {
            return GeoUtils.PointAtDistanceFromFirstCoordinate(coordinates.ToArray(), distance_m);
        }

        public static (Point, GeoPointD, double) EndPointClosestToPointByPixel(this IPipeline pipe, Point pt)
        {
            Point p1 = Transformations.WorldToDevicePoint(pipe.Coordinates.First());
            Point p2 = Transformations.WorldToDevicePoint(pipe.Coordinates.Last());
            double d1 = (pt - p1).Length;
            double d2 = (pt - p2).Length;
            // On a tie the last endpoint is returned, together with its pixel position and its
            // distance.
            return d1 < d2 ? (p1, pipe.Coordinates.First(), d1) : (p2, pipe.Coordinates.Last(), d2);
        }
        #endregion
    }
}
