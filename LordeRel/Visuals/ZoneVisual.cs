/*
 * Draws a polygon zone, the outer border plus any holes, as smoothed Bezier outlines, and can add
 * a flow arrow when the polygon has a flow direction and the static FlowArrowVisible switch is on.
 * DrawOnBitmap converts every border point to global device space, writes each ring into one
 * StreamGeometry through StreamGeometryContextForPolygon, and moves the whole figure by the offset
 * of the first outer point to its bitmap-relative position. Pixel and world bounds are refreshed
 * from the flattened geometry on each draw. Pen size and arrow visibility are static and raise
 * VisualChanged when changed.
 */
using ZaldeRex;
using LordeRel.Extensions;
using IreneTransformations;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.Visuals
{
    public class ZoneVisual : IreneDrawingVisual
    {
        private Pen _drawingPen;
        private GeoPolygon _polygon;
        public GeoPolygon Polygon { get { return _polygon; } }
        private static double _penSize = 0.0;
        private static bool _arrowVisible = false;
        public static event Action VisualChanged;
        public ZoneVisual(SolidColorBrush brush, GeoPolygon polygon)
        {
            _brush = brush;
            _brush.Freeze();
            UpdateDrawingPen();
            _polygon = polygon;
          
            Point[] outerBorder = new Point[_polygon.OuterBorder.Count];
            for (int i = 0; i < outerBorder.Length; i++)
            {
                outerBorder[i] = Transformations.WorldToDevicePoint(_polygon.OuterBorder[i]);
            }

            // Initial world bounds come from the outer border only; holes lie inside it and can't
            // widen the rectangle.
            _worldBounds = Transformations.DeviceToWorldGeoRectangleD(DrawUtils.GetBoundingRectangle(DrawUtils.CreateGeometry(outerBorder, false, false, false).Bounds));

            Point[][] innerBorders = new Point[_polygon.InnerBorders.Count][];
            for (int i = 0; i < innerBorders.Length; i++)
            {
                innerBorders[i] = new Point[_polygon.InnerBorders[i].Count];
                for (int j = 0; j < innerBorders[i].Length; j++)
                {
                    innerBorders[i][j] = Transformations.WorldToDevicePoint(_polygon.InnerBorders[i][j]);
                }
            }
        }
        public static bool FlowArrowVisible
        {
            get { return _arrowVisible; }
            set
            {
                if (_arrowVisible != value)
                {
                    _arrowVisible = value;
                    VisualChanged?.Invoke();
                }
            }
        }
        public static double PenSize
        {
            get { return _penSize; }
            set
            {
                if (_penSize != value)
                {
                    _penSize = value;
                    VisualChanged?.Invoke();
                }
            }
        }
        public static double PenSizeCanvas() => _penSize * Transformations.CSToEPSG3857;

        private void UpdateDrawingPen()
        {
            _drawingPen = new Pen(_brush, PenSizeCanvas());
            _drawingPen.Freeze();
        }

        public override SolidColorBrush GetBrush()
        {
            return _brush; 
        }

        public override void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
        {
            // Freezing makes the caller's brush read-only from here on.
            brush.Freeze();

            /// perform the polygon rendering in device space, rather than canvas (device space calculations are orders of magnitude faster)
            /// 
            /// Calculate the CanvasGeometry from the GeoPolygon
            _deviceCoordinates = new Point[_polygon.OuterBorder.Count];
            for (int i = 0; i < _deviceCoordinates.Length; i++)
            {
                _deviceCoordinates[i] = Transformations.WorldToDevicePoint(_polygon.OuterBorder[i]);
            }
            Point[][] innerBorders = new Point[_polygon.InnerBorders.Count][];
            for (int i = 0; i < innerBorders.Length; i++)
            {
                innerBorders[i] = new Point[_polygon.InnerBorders[i].Count];
                for (int j = 0; j < innerBorders[i].Length; j++)
                    innerBorders[i][j] = Transformations.WorldToDevicePoint(_polygon.InnerBorders[i][j]);
            }

            /// create geometry
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext stream = geometry.Open())
            {
            StreamGeometryContextForPolygon(stream, _deviceCoordinates);
            // Holes go into the same StreamGeometry as the outer border, so they are drawn as part
            // of one shape.
            for (int i = 0; i < innerBorders.Length; i++)
                StreamGeometryContextForPolygon(stream, innerBorders[i]);
            }

            /// adjust pen
            Pen pen = new Pen(brush, Math.Max(_penSize / Transformations.MetersPerPixel, 2));
            pen.Freeze();

            /// translate to canvas space
            Point tand_ptDefault = Transformations.WorldToDevicePoint(_polygon.OuterBorder[0], bitmapLocation);
            geometry.Transform = DrawUtils.Move(tand_ptDefault - _deviceCoordinates[0], geometry.Transform);

            /// freeze for performance
            geometry.Freeze();

            // Bounds are taken from a flattened copy in which the Bezier curves are replaced by
            // line segments.
            PathGeometry g = geometry.GetFlattenedPathGeometry();
            _pixelBounds = g.Bounds;
            _pixelBounds.Inflate(0.5 * _penSize, 0.5 * _penSize);
            _worldBounds = Transformations.DeviceToWorldGeoRectangleD(g.Bounds);

            /// draw the polygon outer border
            dc.DrawGeometry(null, pen, geometry);
            _visible = true;

            /// position flow arrow and draw
            /// 
            /// check the rendering size of the poly-arrow
            scale *= 2.0; // to make it a little more visible
            // The arrow is drawn only with a flow direction, the switch on, and an arrow polyline
            // long enough at MetersPerPixel times the doubled scale.
            if (_polygon.FlowDirection is not null && _arrowVisible && _polygon.PolyArrow().GeoPolylineHasLength(Transformations.MetersPerPixel * scale))
            { 
                DrawFlowArrowOnCanvas(dc, brush, bitmapLocation, scale);
                /// check if the polygon is equal or smaller than the poly-arrow rendering size. If so, draw the poly-arrow without the polygon outline
                if (_polygon.GeoPolygonIsEqualOrSmallerThanArrow(_polygon.PolyArrow(), Transformations.MetersPerPixel * scale))
                {
                    dc.DrawGeometry(null, null, geometry);
                    _visible = false;
                }
            }
        }

        /// <summary>
        /// Uses EPSG:3857 coordinates with Y negated because device Y grows downward, e.g. (1000,
        /// 2000) maps to (1000, -2000).
        /// </summary>
        public static Point WorldToDevicePoint(GeoPointD geoPt)
        {
            GeoPointD geoPtEPSG3857 = geoPt.ToCS(eCoordinateSystem.EPSG3857);
            return new Point(geoPtEPSG3857.X, -geoPtEPSG3857.Y);
        }

        private static void StreamGeometryContextForPolygon(StreamGeometryContext stream, Point[] deviceCoordinates)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));
            if (deviceCoordinates == null) throw new ArgumentNullException(nameof(deviceCoordinates));
            // Orientation is read at the first vertex from its nearest distinct neighbors on
            // either side, so repeated points at the start or end of the ring don't yield a zero
            // cross product.
            GetPreviousDistinctPointIndex(deviceCoordinates, 0, out Point p0);
            int nextPointIndex = 1;
            // Stops at the second-to-last point, so the closing duplicate of the first point is
            // never chosen as p1.
            while (nextPointIndex < deviceCoordinates.Length - 1 && deviceCoordinates[nextPointIndex] == deviceCoordinates[0])
                ++nextPointIndex;
            Point p1 = deviceCoordinates[nextPointIndex];
            double dv = DrawUtils.GetCrossProductZ(new Vector(p0.X - deviceCoordinates[0].X, p0.Y - deviceCoordinates[0].Y),
              new Vector(p1.X - deviceCoordinates[0].X, p1.Y - deviceCoordinates[0].Y));
            // A cross product of zero, from collinear neighbors, counts as clockwise; the flag
            // tells CreateCurvedPolygon which way the ring turns.
            bool isClockWise = dv >= 0.0;
            Collection<Point> curvedPolygon = DrawUtils.CreateCurvedPolygon(deviceCoordinates, isClockWise);
            // The figure is begun filled and closed, so the curve joins back to its start.
            stream.BeginFigure(curvedPolygon[0], true, true);
            stream.PolyBezierTo(curvedPolygon, true, true);
        }

        private static int GetPreviousDistinctPointIndex(Point[] points, int index, out Point prevPoint)
        {
            // For index 0 the search starts at the last point and steps backward past copies of
            // points[0], e.g. ring A, B, C, A returns index 2 with C.
            int prevPointIndex = index > 0 ? 0 : points.Length - 1;
            while (prevPointIndex >= 0 && prevPointIndex < points.Length && points[prevPointIndex] == points[index])
                prevPointIndex += index > 0 ? 1 : -1;
            prevPoint = points[prevPointIndex];
            return prevPointIndex;
        }

        private void DrawFlowArrowOnCanvas(DrawingContext dc, SolidColorBrush brush, GeoPointD bitmapLocation, double scale)
        {
            /// The definition of the polyArrow needs to be same for all drawing functions
            PtArrow polyArrow = _polygon.PolyArrow().ToMetersInCS();
            // Pen width is PenSizeCanvas() times at most 2, so the default pen size 0 gives a
            // zero-width pen and only the fill shows.
            Pen pen = GetPen(brush, Math.Min(2.0, scale));
            Point[] devicePts = new Point[polyArrow.Count];
            for (int i = 0; i < devicePts.Length; i++)
                devicePts[i] = Transformations.WorldToDevicePoint(polyArrow[i]);
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext stream = geometry.Open())
            {
            // Needs at least six arrow points: the first starts the figure and the next five are
            // passed to PolyBezierTo.
            stream.BeginFigure(devicePts[0], false, false);
            stream.PolyBezierTo(new Collection<Point> { devicePts[1], devicePts[2], devicePts[3], devicePts[4], devicePts[5] }, true, true);
            }
            // Moves the arrow so its first point lands on the bitmap-relative position of
            // FlowPositionArrow.First.
            Point tand_ptDefault = Transformations.WorldToDevicePoint(_polygon.FlowPositionArrow.First, bitmapLocation);
            geometry.Transform = DrawUtils.Move(tand_ptDefault - devicePts[0], geometry.Transform);
            geometry.Freeze();
            dc.DrawGeometry(brush, pen, geometry);
            _visible = true;
        }

        private Pen GetPen(SolidColorBrush brush, double scale)
        {
            Pen pen = new Pen(brush, PenSizeCanvas() * scale);
            pen.Freeze();
            return pen;
        }
    }
}
