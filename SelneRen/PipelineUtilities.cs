/*
 * Measures screen-space pixel distances from a point to a polyline and to a pipeline's end points,
 * converting world coordinates to device points through Transformations first.
 */
using System.Windows;
using ZaldeRex;
using DratetorTransformations;

namespace SelneRen;

public static class PipelineUtilities
{
    public static double PixelsToPoint(IList<GeoPointD> coordinates, Point pt0)
    {
        var pts = Transformations.WorldToDevicePoints(coordinates);
        return PixelsToPoint(pts, pt0);
    }

    public static double PixelsToPoint(Point[] coordinates, Point pt0)
    {
        NearestPixelPoint(coordinates, pt0, out var ptf, out var distance);
        return distance;
    }

    /// <summary>
    /// Projects pt0 onto each segment and keeps the nearest projection, with fraction being its
    /// distance along the path divided by the total length. Example: pts (0,0),(10,0) and pt0 (4,3)
    /// give t 0.4, point (4,0), distance 3 and fraction 0.4. A single point leaves the distance at
    /// double.MaxValue and the fraction NaN.
    /// </summary>
    private static Point NearestPixelPoint(Point[] pts, Point pt0, out double fraction, out double distance_px)
    {
        fraction = 0;
        distance_px = double.MaxValue;

        var length = 0.0;
        var point1 = pts[0];
        var point2 = point1;

        for (var i = 1; i < pts.Length; i++)
        {
            var l = pts[i] - point1;

            // A zero-length segment would divide by zero in the projection below.
            if (l is { X: 0, Y: 0 })
            {
                continue;
            }

            // Vector times vector is the dot product; clamping t to 0..1 keeps the projection
            // within the segment.
            var t = (pt0 - point1) * l / (l * l);
            t = Math.Max(0, Math.Min(1, t));

            var closest = l * t;
            var distanceLength = length + closest.Length;
            var pt = point1 + closest;
            var distP = (pt0 - pt).Length;

            if (distP < distance_px)
            {
                distance_px = distP;
                point2 = pt;
                fraction = distanceLength;
            }

            length += (point1 - pts[i]).Length;
            point1 = pts[i];
        }

        fraction /= length;
        return point2;
    }

    public static (Point PointD, GeoPointD coordinate, double Distance) EndPointClosestToPointByPixel(this IPipeline pipe,
        Point pt)
    {
        var ptFirst = Transformations.WorldToDevicePoint(pipe.Coordinates.First());
        var ptLast = Transformations.WorldToDevicePoint(pipe.Coordinates.Last());

        var distFirst = (pt - ptFirst).Length;
        var distLast = (pt - ptLast).Length;

        // Ties go to the last coordinate.
        if (distFirst < distLast)
        {
            return (ptFirst, pipe.Coordinates.First(), distFirst);
        }

        return (ptLast, pipe.Coordinates.Last(), distLast);
    }
}
