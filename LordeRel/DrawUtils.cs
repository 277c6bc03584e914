/*
 * Helpers that turn model geometry into WPF drawing data. GeoPointD values are put into the
 * display coordinate system (CSdisplay) and mapped through the static Transformations to world and
 * device points, then built into stream, line and rectangle geometry. The transform builders stack
 * an optional incoming transform first, then scale, translation and rotation, in TransformGroup
 * order. The Matrix builders give the same steps as the Point-based builders as single frozen
 * transforms. Length conversions measure from the device centre, so their results follow the
 * current Transformations state. The rest covers axis rounding, label placement on pipelines, a
 * winding-angle point-in-polygon test, and colour and rectangle conversions.
 */
using ZaldeRex;
using IreneTransformations;
using ZaldeRex.Model.GeoObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace LordeRel
{
    public static class DrawUtils
    {
        /// <summary>
        /// Read through on each access, so a change of the display system in Transformations shows
        /// up in every later conversion here.
        /// </summary>
        public static eCoordinateSystem CSdisplay => Transformations.CSdisplay;
        internal static Transform Scale(double scale)
        {
            return new ScaleTransform(scale, scale);
        }
        /// <summary>
        /// The incoming transform, when given, is the first child, and WPF applies group children
        /// in order, so the shape goes through it before being moved.
        /// </summary>
        internal static Transform Move(GeoPointD location, Transform orgTrans)
        {
            TransformGroup tg = new TransformGroup();
            if (orgTrans != null)
                tg.Children.Add(orgTrans);
            tg.Children.Add(Move(location));
            return tg;
        }
        internal static Transform Move(GeoPointD location)
        {
            // The geo point is converted to a world point first, so the translation is in world
            // units rather than in the point's own system.
            var origin = Transformations.WorldGeoPointDToWorldPoint(location);
            return new TranslateTransform(origin.X, origin.Y);
        }
        /// <summary>
        /// The angle is in degrees, as RotateTransform takes it, and the turn is about the
        /// converted centre.
        /// </summary>
        internal static RotateTransform Rotate(double angle, GeoPointD centerpoint)
        {
            var origin = Transformations.WorldGeoPointDToWorldPoint(centerpoint);
            return new RotateTransform(angle, origin.X, origin.Y);
        }
        internal static TransformGroup ScaleAndMoveToLocation(double scale, GeoPointD location, Transform orgTrans)
        {
            TransformGroup tg = new TransformGroup();
            if (orgTrans != null)
                tg.Children.Add(orgTrans);
            tg.Children.Add(Scale(scale));
            tg.Children.Add(Move(location));
            return tg;
        }
        /// <summary>
        /// Rotation comes last and turns about location, where the shape's origin has just been
        /// moved, so the shape turns about its own origin after scaling.
        /// </summary>
        internal static TransformGroup RotateScaleMove(double angle, double scale, GeoPointD location, Transform orgTrans = null)
        {
            TransformGroup tg = new TransformGroup();
            if (orgTrans != null)
                tg.Children.Add(orgTrans);
            tg.Children.Add(Scale(scale));
            tg.Children.Add(Move(location));
            tg.Children.Add(Rotate(angle, location));
            return tg;
        }
        internal static TransformGroup ScaleFlipYAndMoveToLocation(double scale, GeoPointD location, Transform orgTrans)
        {
            TransformGroup tg = new TransformGroup();
            if (orgTrans != null)
                tg.Children.Add(orgTrans);
            // A negative Y scale mirrors the shape vertically: with scale 2, local (1, 1) becomes
            // (2, -2) before the move.
            tg.Children.Add(new ScaleTransform(scale, -1.0 * scale));
            tg.Children.Add(Move(location));
            return tg;
        }
        /// <summary>
        /// The Vector and Point overloads use their coordinates as given, with no world conversion.
        /// </summary>
        internal static Transform Move(Vector vect, Transform orgTrans)
        {
            TransformGroup tg = new TransformGroup();
            if (orgTrans != null)
                tg.Children.Add(orgTrans);
            tg.Children.Add(Move(vect));
            return tg;
        }
        internal static Transform Move(Point pt, Transform orgTrans)
        {
            TransformGroup tg = new TransformGroup();
            if (orgTrans != null)
                tg.Children.Add(orgTrans);
            tg.Children.Add(Move(pt));
            return tg;
        }
        internal static Transform Move(Vector vect)
        {
            return new TranslateTransform(vect.X, vect.Y);
        }
        internal static Transform Move(Point pt)
        {
            return new TranslateTransform(pt.X, pt.Y);
        }
        internal static RotateTransform Rotate(double angle, Point CentrePoint)
        {
            return new RotateTransform(angle, CentrePoint.X, CentrePoint.Y);
        }
        internal static TransformGroup ScaleAndMoveToLocation(double scale, Point location, Transform orgTrans = null)
        {
            TransformGroup tg = new TransformGroup();
            if (orgTrans != null)
                tg.Children.Add(orgTrans);
            tg.Children.Add(Scale(scale));
            tg.Children.Add(Move(location));
            return tg;
        }
        /// <summary>
        /// Scale 2, location (10, 0) and angle 90 take local (1, 0) to (2, 0), then (12, 0), then a
        /// quarter turn about (10, 0) to (10, 2).
        /// </summary>
        internal static TransformGroup RotateScaleMove(double angle, double scale, Point location, Transform orgTrans = null)
        {
            TransformGroup tg = new TransformGroup();
            if (orgTrans != null)
                tg.Children.Add(orgTrans);
            tg.Children.Add(Scale(scale));
            tg.Children.Add(Move(location));
            tg.Children.Add(Rotate(angle, location));
            return tg;
        }
        internal static TransformGroup ScaleFlipYAndMoveToLocation(double scale, Point location, Transform orgTrans)
        {
            TransformGroup tg = new TransformGroup();
            if (orgTrans != null)
                tg.Children.Add(orgTrans);
            tg.Children.Add(new ScaleTransform(scale, -1.0 * scale));
            tg.Children.Add(Move(location));
            return tg;
        }
        /// <summary>
        /// Each point is put into the display system and mapped to device pixels, so the geometry
        /// is in screen units for the current view.
        /// </summary>
        internal static Geometry CreateGeometry(IEnumerable<GeoPointD> geopoints, bool filled, bool closed, bool freeze)
        {
            return CreateGeometry(geopoints.Select(point => Transformations.WorldToDevicePoint(point.ToCS(CSdisplay).Point)), filled, closed, freeze);
        }
        /// <summary>
        /// Needs at least one point, since First throws on an empty sequence; a single point gives
        /// a figure with no segments.
        /// </summary>
        internal static Geometry CreateGeometry(IEnumerable<Point> points, bool filled, bool closed, bool freeze)
        {
            StreamGeometry geo2D = new();
            using (StreamGeometryContext sgc = geo2D.Open())
            {
                // The filled and closed flags apply to the single figure; closed adds the edge
                // back to the first point.
                sgc.BeginFigure(points.First(), filled, closed);
                // Every segment is stroked and joined without smoothing.
                sgc.PolyLineTo(points.Skip(1).Select(p => p).ToList(), true, false);
            }
            // A frozen geometry can no longer be changed but can be shared across threads.
            if (freeze)
                geo2D.Freeze();
            return geo2D;
        }
        internal static LineGeometry GetLineGeometry(GeoPointD startPoint, GeoPointD endPoint)
        {
            return new LineGeometry(Transformations.WorldToDevicePoint(startPoint.ToCS(CSdisplay).Point), Transformations.WorldToDevicePoint(endPoint.ToCS(CSdisplay).Point));
        }
        /// <summary>
        /// Smallest power of ten at or above the absolute value: 350 gives 1000 and 100 gives 100;
        /// zero gives 0, as Log10(0) is negative infinity.
        /// </summary>
        internal static double GetUpperLimitForLogarithmicScale(double value)
        {
            return Math.Pow(10, Math.Ceiling(Math.Log10(Math.Abs(value))));
        }
        /// <summary>
        /// Largest power of ten at or below the absolute value: 350 gives 100.
        /// </summary>
        internal static double GetLowerLimitForLogarithmicScale(double value)
        {
            return Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(value))));
        }
        /// <summary>
        /// Rounds the size of x down to 1, 2 or 5 times a power of ten and keeps the sign: 350 has
        /// factor 100, is above 200 but not above 500, so gives 200; -700 gives -500; 150 gives
        /// 100. The tests are strict, so exactly 5 gives 2 and exactly 2 gives 1.
        /// </summary>
        internal static double NiceNumber(double x)
        {
            if (x == 0)
                return 0;
            var x_abs = Math.Abs(x);
            var factor = GetLowerLimitForLogarithmicScale(x);
            //find nice number in the range factor to 10 * factor
            if (5 * factor < x_abs)
                factor = factor * 5;
            else if (2 * factor < x_abs)
                factor *= 2;
            return Math.Sign(x) * factor;
        }
        /// <summary>
        /// Screen length of an offset of length_m added to both world X and Y, measured from the
        /// device centre; with equal scale on both axes it is about 1.41 times
        /// LengthMetersToPixels.
        /// </summary>
        internal static double DiagonalLengthToPixels(double length_m)
        {
            Point scrPoint0 = Transformations.DeviceCentre;
            Point worldPoint0 = Transformations.DeviceToWorldPoint(scrPoint0);
            Point scrPoint1 = Transformations.WorldToDevicePoint(new Point(worldPoint0.X + length_m, worldPoint0.Y + length_m));
            return (scrPoint0 - scrPoint1).Length;
        }
        /// <summary>
        /// The same with the offset along world X only, so it gives the horizontal screen length at
        /// the current view.
        /// </summary>
        internal static double LengthMetersToPixels(double length_m)
        {
            Point scrPoint0 = Transformations.DeviceCentre;
            Point worldPoint0 = Transformations.DeviceToWorldPoint(scrPoint0);
            Point scrPoint1 = Transformations.WorldToDevicePoint(new Point(worldPoint0.X + length_m, worldPoint0.Y));
            return (scrPoint0 - scrPoint1).Length;
        }
        /// <summary>
        /// Goes the other way: the point pixellength pixels right of the device centre is mapped
        /// back to a geo point and measured from the centre in CSdisplay, and the millimetres are
        /// divided by 1000.
        /// </summary>
        internal static double PixelLengthToMeters(double pixellength)
        {
            Point devCentre = Transformations.DeviceCentre;
            GeoPointD pt0 = Transformations.WorldPointToWorldGeoPointD(Transformations.DeviceToWorldPoint(devCentre));
            GeoPointD pt1 = Transformations.WorldPointToWorldGeoPointD(Transformations.DeviceToWorldPoint(new Point(devCentre.X + pixellength, devCentre.Y)));
            return Conversion.Distance_mm(pt0, pt1, CSdisplay) / 1000.0;
        }
        /// <summary>
        /// Measures between device corners (0, 0) and (Width, Height) once both are mapped back to
        /// geo points, in millimetres over 1000.
        /// </summary>
        internal static double DiagonalCanvasSizeM(Size canvasSize, Transformations transformations)
        {
            //based on current transformations
            GeoPointD pt0 = Transformations.WorldPointToWorldGeoPointD(Transformations.DeviceToWorldPoint(new Point(0, 0)));
            GeoPointD pt1 = Transformations.WorldPointToWorldGeoPointD(Transformations.DeviceToWorldPoint(new Point(canvasSize.Width, canvasSize.Height)));
            return Conversion.Distance_mm(pt0, pt1) / 1000.0;
        }
        /// <summary>
        /// Ground length one pixel spans horizontally at the device centre, so it changes with
        /// zoom.
        /// </summary>
        public static double MetersPerPixel()
        {
            return PixelLengthToMeters(1);
        }
        /// <summary>
        /// Like DiagonalCanvasSizeM, reads the shared Transformations state.
        /// </summary>
        public static double MetersPerPixel(Transformations transformations) => MetersPerPixel();

        /// <summary>
        /// Scales about the origin, then moves the origin to position.
        /// </summary>
        internal static Matrix ScaleMoveMatrix(double scale, Point position)
        {
            Matrix matrix = Matrix.Identity;
            // Matrix is a struct and Scale and Translate append to it, so the steps apply in call
            // order: scale 2 and position (10, 5) take (1, 0) to (2, 0), then (12, 5).
            matrix.Scale(scale, scale);
            matrix.Translate(position.X, position.Y);
            return matrix;
        }
        /// <summary>
        /// Same order as RotateScaleMove: scale, turn by degrees about the origin, then move.
        /// </summary>
        internal static Matrix RotateScaleMoveMatrix(double degrees, double scale, Point position)
        {
            Matrix matrix = Matrix.Identity;
            matrix.Scale(scale, scale);
            // Rotate turns about the origin in degrees: with 90, scale 2 and position (10, 0),
            // point (1, 0) goes to (2, 0), then (0, 2), then (10, 2).
            matrix.Rotate(degrees);
            matrix.Translate(position.X, position.Y);
            return matrix;
        }
        internal static Transform FrozenTransform(Matrix matrix)
        {
            var transform = new MatrixTransform(matrix);
            // Freezing makes the transform read-only, so one instance can be shared by many
            // drawings and across threads.
            transform.Freeze();
            return transform;
        }
        internal static double GetDistance(Point p1, Point p2) => (p2 - p1).Length;
        /// <summary>
        /// Box of the given length to the right of start, centred on its horizontal line.
        /// </summary>
        internal static Geometry Rectangle(Point start, double length, double width)
            => new RectangleGeometry(new Rect(start.X, start.Y - width / 2, length, width));
        /// <summary>
        /// The same box grown by half the width at both ends, so it covers the round node ends.
        /// </summary>
        internal static Geometry RectangleTangentLength(Point start, double length, double width)
            => new RectangleGeometry(new Rect(start.X - width / 2, start.Y - width / 2, length + width, width));
        /// <summary>
        /// Unit vector square to direction, on the side where it turns positively from reference.
        /// </summary>
        internal static Vector GetPerpendicularVector(Vector reference, Vector direction)
        {
            // A quarter turn of direction: (x, y) becomes (-y, x).
            var perpendicular = new Vector(-direction.Y, direction.X);
            // A zero direction has no length to divide by and leaves NaN components.
            perpendicular.Normalize();
            // A negative cross product flips the result; zero keeps it. With direction (1, 0) the
            // candidate is (0, 1): reference (1, 0) keeps it, reference (-1, 0) gives (0, -1).
            return Vector.CrossProduct(reference, perpendicular) < 0 ? -perpendicular : perpendicular;
        }
        internal static double GetCrossProductZ(Vector a, Vector b) => Vector.CrossProduct(a, b);
        /// <summary>
        /// The rectangle grown outwards to whole pixels.
        /// </summary>
        internal static Rect GetBoundingRectangle(Rect rect)
            => new(new Point(Math.Floor(rect.Left), Math.Floor(rect.Top)), new Point(Math.Ceiling(rect.Right), Math.Ceiling(rect.Bottom)));
        /// <summary>
        /// Bezier points of a smooth closed curve through the points, clockwise, for
        /// BeginFigure(result[0]) and PolyBezierTo(result): three points a side, the first being
        /// the start point itself.
        /// </summary>
        internal static System.Collections.ObjectModel.Collection<Point> CreateCurvedPolygon(Point[] points, bool isClockWise)
        {
            // Input marked not clockwise is reversed into a new array, so the caller's array is
            // untouched and the curve is built in the reversed order.
            var p = isClockWise ? points : Enumerable.Reverse(points).ToArray();
            int n = p.Length;
            // Holds three points per input point; an empty array yields an empty collection.
            var curve = new System.Collections.ObjectModel.Collection<Point>();
            for (int i = 0; i < n; i++)
            {
                // Neighbours wrap round, and adding n keeps the index non-negative at i = 0, so
                // the last point is the predecessor of the first.
                Point p0 = p[(i - 1 + n) % n], p1 = p[i], p2 = p[(i + 1) % n], p3 = p[(i + 2) % n];
                // The control points follow the Catmull-Rom to Bezier rule: one sixth of the chord
                // between a point's neighbours is added after p1 and taken off before p2, so
                // adjacent segments share tangents and the curve passes through every point.
                curve.Add(i == 0 ? p1 : p1 + (p2 - p0) / 6);
                curve.Add(p2 - (p3 - p1) / 6);
                curve.Add(p2);
            }
            return curve;
        }
        /// <summary>
        /// Finds the point half way along the pipeline's coordinates, with the angle in degrees and
        /// the text direction of the segment that holds it.
        /// </summary>
        internal static (double, GeoPointD, TextDirection) AngleAndCenterOfPipeline(IPipeline pipe)
        {
            if (pipe == null) throw new ArgumentNullException(nameof(pipe));
            //see SVG Textpath specs at W3C for algorithm description

            double angle = 0.0;
            GeoPointD position = pipe.Position;
            TextDirection textDirection = TextDirection.LeftToRight;

            // First throws if Coordinates is empty; an invalid first point returns the pipe's own
            // Position with angle 0 and left-to-right text.
            GeoPointD precedence = pipe.Coordinates.First();
            if (precedence.IsInvalid)
                return (angle, position, textDirection);
            double traversed = 0.0;
            // Half the summed length of all segments, as measured by Distance_mm.
            double targetLength = 0.5 * Conversion.Distance_mm(pipe.Coordinates);
            double dist;
            VectorD direction;

            foreach (GeoPointD successor in pipe.Coordinates.Skip(1))
            {
                dist = Conversion.Distance_mm(precedence, successor);
                // The comparison is strict, so only a segment that passes the half-way mark is
                // used; if the total length is zero none does and the fallback values are
                // returned. For (0, 0), (10, 0), (10, 10) measured as 10 per segment, the target
                // is 10, the first segment only reaches it, and the second is used with ratio 0:
                // position (10, 0), angle 90, left to right.
                if (traversed + dist > targetLength)
                {
                    // Fraction of this segment still needed, from 0 up to below 1, applied to the
                    // coordinate vector so the point stays on the segment.
                    double ratio = (targetLength - traversed) / dist;
                    direction = successor - precedence;
                    position = precedence + direction * ratio;
                    textDirection = DetermineHorizontalDirection(direction);
                    angle = CalculateAngle(direction);
                    break;
                }
                else
                {
                    traversed += dist;
                    precedence = successor;
                }
            }
            return (angle, position, textDirection);
        }
        public static double CalculateAngle(GeoPointD p1, GeoPointD p2)
        {
            return CalculateAngle(p2 - p1);
        }

        /// <summary>
        /// Signed angle in degrees from the positive X axis, between -180 and 180: (0, 1) gives 90
        /// and (0, -1) gives -90.
        /// </summary>
        public static double CalculateAngle(VectorD v)
        {
            return System.Windows.Vector.AngleBetween(new System.Windows.Vector(1, 0), new System.Windows.Vector(v.X, v.Y));
        }
        public static TextDirection DetermineHorizontalDirection(GeoPointD p1, GeoPointD p2)
        {
            return DetermineHorizontalDirection(p2 - p1);
        }
        public static TextDirection DetermineHorizontalDirection(VectorD v)
        {
            // A vertical vector, with X of 0, counts as left to right.
            return v.X >= 0 ? TextDirection.LeftToRight : TextDirection.RightToLeft;
        }
        public static double RadialsToDegrees(double angle)
        {
            return angle * 180.0 / Math.PI;
        }
        
        /// <summary>
        /// Sums the signed angles each edge subtends at p: inside, the sum is about plus or minus
        /// 2π, outside it is near 0, and the 1 radian threshold separates them. The first term
        /// covers the edge from the last point back to the first, so a list that repeats its first
        /// point at the end adds an angle of 0 there; an empty list throws in Last.
        /// </summary>
        public static bool PointInPolygon(GeoPointD p, IList<GeoPointD> polygon)
        {
            int count = polygon.Count - 1;
            double angle = GetAngle(polygon.Last(), p, polygon[0]);
            for (int i = 0; i < count; i++)
            {
                angle += GetAngle(polygon[i], p, polygon[i + 1]);
            }
            return Math.Abs(angle) > 1.0;
        }
        /// <summary>
        /// Signed angle at b from the direction toward a to the direction toward c, in radians
        /// between -π and π, from Atan2 of the cross and dot products.
        /// </summary>
        public static double GetAngle(GeoPointD a, GeoPointD b, GeoPointD c)
        {
            double dotprod = DotProduct(a, b, c);
            return Math.Atan2(CrossProductLength(a, b, c), dotprod);
        }
        public static double DotProduct(GeoPointD a, GeoPointD b, GeoPointD c)
        {
            var d = a - b;
            var e = c - b;
            return System.Windows.Vector.Multiply(new System.Windows.Vector(d.X, d.Y), new System.Windows.Vector(e.X, e.Y));
        }
        /// <summary>
        /// Signed z of the cross product of the vectors from b to a and from b to c; swapping a and
        /// c flips its sign.
        /// </summary>
        public static double CrossProductLength(GeoPointD a, GeoPointD b, GeoPointD c)
        {
            var d = a - b;
            var e = c - b;
            return System.Windows.Vector.CrossProduct(new System.Windows.Vector(d.X, d.Y), new System.Windows.Vector(e.X, e.Y));
        }
        public static GeoRectangleD CalculateBounds(IGrid grid)
        {
            var calcBounds = CoreUtils.CalculateBounds(grid);
            // An empty grid extent falls back to PredefinedBounds.DefaultBounds, so callers get a
            // non-empty rectangle to work with.
            if (calcBounds.IsEmpty)
            {
                return PredefinedBounds.DefaultBounds;
            }
            return calcBounds;
        }
        public static Point GeoPointToPointInDrawUnits(GeoPointD geoPoint)
        {
            return Transformations.WorldToDevicePoint(geoPoint);
        }
        public static Point GeoPointToPoint(GeoPointD geoPoint)
        {
            // Only the display system conversion, with no world or device mapping, unlike
            // GeoPointToPointInDrawUnits.
            GeoPointD p = geoPoint.ToCS(CSdisplay);
            return new Point(p.X, p.Y);
        }
        public static System.Windows.Media.Color IreneColorToMediaColor(ZaldeRex.Model.IreneColor ireneColor)
        {
            // Alpha and colour channels are copied one to one.
            return System.Windows.Media.Color.FromArgb(ireneColor.A, ireneColor.R, ireneColor.G, ireneColor.B);
        }
        public static Rect GeoRectangleDToRect(GeoRectangleD rectangle)
        {
            // An empty geo rectangle maps to Rect.Empty instead of a rectangle built from its
            // stored values.
            if (rectangle.IsEmpty)
            {
                return Rect.Empty;
            }
            // Converted to the display system before its position and size are read.
            var r = rectangle.ToCS(CSdisplay);
            return new Rect(r.X, r.Y, r.W, r.H);
        }
        public static Rect GeoRectangleDToRect(GeoRectangleD rectangle, eCoordinateSystem cs)
        {
            if (rectangle.IsEmpty)
            {
                return Rect.Empty;
            }
            var r = rectangle.ToCS(cs);
            return new Rect(r.X, r.Y, r.W, r.H);
        }
        public static GeoRectangleD RectToGeoRectangleD(Rect rectangle)
        {
            // Rect.Empty has negative infinite width and height, so it becomes an empty
            // GeoRectangleD instead of passing those values on.
            if (rectangle.IsEmpty)
            {
                return GeoRectangleD.CreateEmptyRect(eCoordinateSystem.Display);
            }
            // The values are taken as already being in CSdisplay coordinates.
            return new GeoRectangleD(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, CSdisplay);
        }
        public static GeoRectangleD RectToGeoRectangleD(Rect rectangle, eCoordinateSystem cs)
        {
            if (rectangle.IsEmpty)
            {
                return GeoRectangleD.CreateEmptyRect(cs);
            }
            return new GeoRectangleD(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, cs);
        }
    }
}
