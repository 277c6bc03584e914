/*
 * Draws a route segment between two world points as a stroked bar plus a pointer shape filled at
 * the arrow location, and records the pixel and world rectangles the drawing covers. The
 * constructor builds a tangent-length outline at scale 1 to give both bounds a first value.
 * DrawOnBitmap rebuilds every geometry at global device coordinates and then shifts it by the
 * offset between that point and the bitmap-relative point of the same world location. Pen and node
 * sizes are static and shared by all instances, and changing them raises the static VisualChanged
 * event.
 */
using ZaldeRex;
using LordeRel.Extensions;
using IreneTransformations;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace LordeRel
{
    public class RouteVisual : IreneDrawingVisual
    {
        private static double _penSize = 0.2; // in meter
        private static double _nodeSize = 1; // in meter
        private Pen _drawingPen;
        /// <summary>
        /// Holds the latest tangent-length outline; DrawOnBitmap replaces it with a moved and
        /// frozen copy on every draw, and the Geometry property hands out that copy.
        /// </summary>
        private Geometry _geometry;
        public Geometry Geometry => _geometry;
        public static event Action VisualChanged;

        public RouteVisual(SolidColorBrush brush, GeoPointD startLocation, GeoPointD endLocation)
        {
            _brush = brush;
            // Freezing makes the caller's brush read-only, so any later attempt to change the same
            // brush object throws.
            _brush.Freeze();
            _startLocation = startLocation;
            _endLocation = endLocation;
            UpdateDrawingPen();
            InitializeVisual(_startLocation, _endLocation);
            _geometry = RouteTangentLengthGeometry(Transformations.WorldToDevicePoint(_startLocation), 
                Transformations.WorldToDevicePoint(_endLocation), 1.0f);
            // Seeds both bounds from the unmoved device-space outline at scale 1, so they have
            // values before the first DrawOnBitmap call.
            _pixelBounds = _geometry.Bounds;
            _worldBounds = Transformations.DeviceToWorldGeoRectangleD(_geometry.Bounds);
        }
        public static double PenSize
        {
            get { return _penSize; }
            set
            {
                // The equality check keeps repeated assignments of the same value from raising
                // VisualChanged and triggering redraws.
                if (_penSize != value)
                {
                    // The value is stored as given, in meter, and the getter returns the
                    // stored value.
                    _penSize = value;
                    VisualChanged?.Invoke();
                }
            }
        }
        public static double NodeSize
        {
            get { return _nodeSize; }
            set
            {
                if (_nodeSize != value)
                {
                    _nodeSize = value;
                    VisualChanged?.Invoke();
                }
            }
        }
        /// <summary>
        /// Converts the meter size to canvas units by multiplying with
        /// Transformations.CSToEPSG3857, e.g. 0.2 m with a factor of 2 gives 0.4.
        /// </summary>
        public static double PenSizeCanvas() => _penSize * Transformations.CSToEPSG3857;
        public static double NodeSizeCanvas() => _nodeSize * Transformations.CSToEPSG3857;

        private void UpdateDrawingPen()
        {
            // The pen takes the PenSize current at the time of the call, so later PenSize changes
            // leave an existing _drawingPen unchanged.
            _drawingPen = new Pen(_brush, PenSize);
            _drawingPen.Freeze();
        }

        public override SolidColorBrush GetBrush()
        {
            return _brush;
        }

        public Geometry RouteGeometry(Point start, Point end)
        {
            // Passes start, the start-to-end distance and NodeSize as width to
            // DrawUtils.Rectangle; the end point enters only through that distance.
            return DrawUtils.Rectangle(start, DrawUtils.GetDistance(start, end), NodeSize);
        }
        public Geometry RouteGeometry(Point start, Point end, double scale)
        {
            // Width is scale * NodeSize, e.g. scale 0.5 with NodeSize 1 gives a width of 0.5.
            return DrawUtils.Rectangle(start, DrawUtils.GetDistance(start, end), scale * NodeSize);
        }
        public Geometry RouteTangentLengthGeometry(Point start, Point end, double scale)
        {
            return DrawUtils.RectangleTangentLength(start, DrawUtils.GetDistance(start, end), scale * NodeSize);
        }

        public Geometry StartPointerGeometry(Point location, Point cntrPoint, Point endPoint, double scale)
        {
            // Outline runs location, cntrPoint + upVect, endPoint, cntrPoint - upVect, where
            // upVect is perpendicular to cntrPoint→endPoint and multiplied by scale * NodeSize /
            // 2.
            double len = DrawUtils.GetDistance(cntrPoint, endPoint);
            Vector upVect = DrawUtils.GetPerpendicularVector(new Vector(1, 0), endPoint - cntrPoint);
            upVect *= (scale * NodeSize / 2.0);
            PointCollection points = new PointCollection() { 
                location,cntrPoint+upVect, endPoint, cntrPoint-upVect
            };
            // IsClosed stays false on the figure, so the stroke leaves the edge from cntrPoint -
            // upVect back to location undrawn, while a fill still covers the enclosed area.
            PolyLineSegment polyline = new PolyLineSegment(points,true);
            PathGeometry startPointerGeometry = new PathGeometry();
            PathFigure figure = new PathFigure() {  StartPoint = points[0] };
            figure.Segments.Add(polyline);
            startPointerGeometry.Figures.Add(figure);
            return startPointerGeometry;
        }
        
        public override void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush lineColor, double scale)
        {
            // The zoom factor is capped at the node size, e.g. _nodeSize 1, scale 2 and 4 meters
            // per pixel give min(1, 0.5) = 0.5; thickness never goes below 2 pixels.
            double zoomScaling = Math.Min(_nodeSize, scale / Transformations.MetersPerPixel);
            double thickness = Math.Max(PenSize * scale, 2) ;
            Pen pen = GetPen(lineColor, thickness);
            // Stores the global device points of start, end and arrow; geometries are built at
            // these points and then moved by the difference to the bitmap-relative points p, pp
            // and pa.
            _deviceCoordinates = new Point[] { Transformations.WorldToDevicePoint(_startLocation), Transformations.WorldToDevicePoint(_endLocation), Transformations.WorldToDevicePoint(_arrowLocation) };
            Point p = Transformations.WorldToDevicePoint(_startLocation, bitmapLocation);
            Point pp = Transformations.WorldToDevicePoint(_endLocation, bitmapLocation);
            Point pa =  Transformations.WorldToDevicePoint(_arrowLocation, bitmapLocation);

            _geometry = RouteTangentLengthGeometry(_deviceCoordinates[0], _deviceCoordinates[1], zoomScaling);
            Geometry g = RouteGeometry(_deviceCoordinates[0], _deviceCoordinates[1], zoomScaling);
            Geometry gs = StartPointerGeometry(_deviceCoordinates[0], _deviceCoordinates[1], _deviceCoordinates[2], zoomScaling);
            // The bar and the outline are moved by pp minus the end's device point, the pointer by
            // its own arrow offset, so each lines up with the bitmap.
            g.Transform = DrawUtils.Move(pp - _deviceCoordinates[1], g.Transform);
            gs.Transform = DrawUtils.Move(pa - _deviceCoordinates[2], gs.Transform);
            _geometry.Transform = DrawUtils.Move(pp - _deviceCoordinates[1], _geometry.Transform);

            // Geometries are frozen before drawing so they can no longer be changed.
            g.Freeze();
            gs.Freeze();
            _geometry.Freeze();
            dc.DrawGeometry(null, pen, g);
            dc.DrawGeometry(lineColor, pen, gs);
            _visible = true;

            // Inflating by half the pen thickness covers the stroke that extends past the outline,
            // e.g. thickness 2 widens each side by 1.
            _pixelBounds = _geometry.Bounds;
            _pixelBounds.Inflate(0.5 * thickness, 0.5 * thickness);
            // Adding the end's device point minus pp undoes the move, so the world bounds are
            // converted from global device space rather than bitmap space.
            Rect deviceBounds = new Rect(_geometry.Bounds.TopLeft + (_deviceCoordinates[1] - pp), _geometry.Bounds.Size);
            _worldBounds = Transformations.DeviceToWorldGeoRectangleD(deviceBounds);
        }

        private Pen GetPen(SolidColorBrush brush, double scale)
        {
            // The parameter named scale is used directly as the pen thickness.
            Pen pen = new Pen(brush, scale);
            pen.Freeze();
            return pen;
        }
    }
}
