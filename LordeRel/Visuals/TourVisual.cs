/*
 * Draws one leg of a tour between two world points as a stroked bar with a filled start marker,
 * which is a circle when the shape string is "circle" and a four-point pointer otherwise. When
 * both ends coincide or lie closer on screen than the zoom size, it draws just one circle instead.
 * Geometry is built at global device coordinates and moved onto the bitmap; a tangent-length
 * outline built alongside is kept only for the bounds. Pen and node sizes are static and shared,
 * and raise VisualChanged when changed.
 */
using ZaldeRex;
using LordeRel.Extensions;
using IreneTransformations;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace LordeRel.Visuals
{
    public class TourVisual : IreneDrawingVisual
    {
        private static double _penSize = 0.2; // in meter
        private static double _nodeSize = 1; // in meter
        private Pen _drawingPen;
        /// <summary>
        /// Compared as exact, case-sensitive strings; any shape other than "circle" gets the
        /// pointer marker.
        /// </summary>
        private string _shape = "circle";
        public bool Circle => _shape == "circle";
        public bool Square => _shape == "square";
        public static event Action VisualChanged;

        public TourVisual(string shape, SolidColorBrush brush, GeoPointD startLocation, GeoPointD endLocation)
        {
            _shape = shape;
            _brush = brush;
            _brush.Freeze();
            _startLocation = startLocation;
            _endLocation = endLocation;
            UpdateDrawingPen();
            InitializeVisual(_startLocation, _endLocation);

            Geometry g = RouteTangentLengthGeometry(Transformations.WorldToDevicePoint(_startLocation), 
                Transformations.WorldToDevicePoint(_endLocation), 1.0f);
            // World bounds are seeded from the unmoved device-space outline at scale 1.
            _worldBounds = Transformations.DeviceToWorldGeoRectangleD(g.Bounds);
        }
        public static double PenSize
        {
            get { return _penSize; }
            set
            {
                if (_penSize != value)
                {
                    // The stored and returned value is the assigned value times
                    // Transformations.CSToEPSG3857.
                    _penSize = value * Transformations.CSToEPSG3857;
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
                    _nodeSize = value * Transformations.CSToEPSG3857;
                    VisualChanged?.Invoke();
                }
            }
        }

        private void UpdateDrawingPen()
        {
            _drawingPen = new Pen(_brush, PenSize);
            _drawingPen.Freeze();
        }

        public override SolidColorBrush GetBrush()
        {
            return _brush;
        }

        public Geometry RouteGeometry(Point start, Point end)
        {
            return DrawUtils.Rectangle(start, DrawUtils.GetDistance(start, end), NodeSize);
        }
        public Geometry RouteGeometry(Point start, Point end, double scale)
        {
            return DrawUtils.Rectangle(start, DrawUtils.GetDistance(start, end), scale * NodeSize);
        }
        public Geometry RouteTangentLengthGeometry(Point start, Point end, double scale)
        {
            return DrawUtils.RectangleTangentLength(start, DrawUtils.GetDistance(start, end), scale * NodeSize);
        }
        public Geometry StartPointerGeometry(Point location, Point cntrPoint, Point endPoint, double scale)
        {
            if (Circle)
                return new EllipseGeometry(location, scale * NodeSize / 2.0, scale * NodeSize / 2.0);
            double len = DrawUtils.GetDistance(cntrPoint, endPoint);
            // Perpendicular to the leg direction, multiplied by half the width so the pointer is
            // scale * NodeSize across at cntrPoint.
            Vector upVect = DrawUtils.GetPerpendicularVector(new Vector(1, 0), endPoint - cntrPoint);
            upVect *= (scale * NodeSize / 2.0);
            PointCollection points = new PointCollection() {
                location,
                cntrPoint+upVect,
                endPoint,
                cntrPoint-upVect
            };
            PolyLineSegment polyline = new PolyLineSegment(points, true);
            PathGeometry startPointerGeometry = new PathGeometry();
            PathFigure figure = new PathFigure() { StartPoint = points[0] };
            figure.Segments.Add(polyline);
            startPointerGeometry.Figures.Add(figure);
            return startPointerGeometry;
        }
        private Geometry _visualInfo = null;
        public override void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale )
        {
            // The zoom factor is capped at the node size, e.g. _nodeSize 1, scale 2 and 4 meters
            // per pixel give 0.5; the pen is never thinner than 3 pixels.
            double zoomScaling = Math.Min(_nodeSize, scale / Transformations.MetersPerPixel);
            double thickness = Math.Max(PenSize * scale, 3.0) ;
            Pen pen = new Pen(brush, thickness);
            pen.Freeze();
            Point ps = Transformations.WorldToDevicePoint(_startLocation);
            Point pe = Transformations.WorldToDevicePoint(_endLocation);

            // A leg shorter than the zoom size, e.g. ends 0.5 pixels apart with zoomScaling 1, is
            // drawn as a single circle of radius zoomScaling at the start, and the bounds are left
            // as they were.
            if (_startLocation == _endLocation || DrawUtils.GetDistance(ps, pe) < zoomScaling)
            { 
                dc.DrawEllipse(null,pen,Transformations.WorldToDevicePoint(_startLocation, bitmapLocation), zoomScaling,zoomScaling);
                _visible = true;
                return;
            }

            _deviceCoordinates = new Point[] { ps, pe, Transformations.WorldToDevicePoint(_arrowLocation) };
            Point p = Transformations.WorldToDevicePoint(_startLocation, bitmapLocation);
            Point pp = Transformations.WorldToDevicePoint(_endLocation, bitmapLocation);
            Point pa = Transformations.WorldToDevicePoint(_arrowLocation, bitmapLocation);

            Geometry g = RouteGeometry(ps, pe, zoomScaling);
            Geometry gs = StartPointerGeometry(ps, pe, _deviceCoordinates[2], zoomScaling);
            Geometry gvi = RouteTangentLengthGeometry(ps, pe, zoomScaling);
            // The bar and the outline are moved by the end point's offset to the bitmap, the
            // marker by the arrow point's offset.
            g.Transform = DrawUtils.Move(pp - pe, g.Transform);
            gs.Transform = DrawUtils.Move(pa - _deviceCoordinates[2], gs.Transform);
            gvi.Transform = DrawUtils.Move(pp - pe, gvi.Transform);

            g.Freeze();
            gs.Freeze();
            gvi.Freeze();
            dc.DrawGeometry(null, pen, g);
            // The bar is only stroked, while the start marker is also filled with the brush.
            dc.DrawGeometry(brush, pen, gs);
            _visible = true;

            _visualInfo = gvi;
            _pixelBounds = _visualInfo.Bounds;
            // Inflating by half the thickness covers the stroke width, e.g. thickness 3 widens
            // each side by 1.5.
            _pixelBounds.Inflate(0.5 * thickness, 0.5 * thickness);
            _worldBounds = Transformations.DeviceToWorldGeoRectangleD(_visualInfo.Bounds);
        }

        private Pen GetPen(SolidColorBrush brush, double scale)
        {
            // Thickness is PenSize times the given scale.
            Pen pen = new Pen(brush, PenSize * scale);
            pen.Freeze();
            return pen;
        }
    }
}
