/*
 * Draws a point marker as a stroked circle around a world location. A shared unit circle, built
 * and frozen once in the static constructor, is cloned and scaled by EndpointGeometry so its
 * diameter becomes scale * NodeSize. DrawOnBitmap sizes the circle from the instance scale and the
 * zoom, builds it at the global device point and moves it to the bitmap-relative point. Static pen
 * and node sizes raise VisualChanged when changed.
 */
using ZaldeRex;
using LordeRel.Extensions;
using IreneTransformations;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.Visuals
{
    public class EndPointVisual : IreneDrawingVisual
    {
        private const double _designSize = 2.0;
        private static double _penSize = 1.0;
        private static double _size = 2.0;
        private Pen _drawingPen;
        private static Geometry _geometryEndpoint = null;
        public GeoPointD Location { get; set; }
        public static event Action VisualChanged;
        public SolidColorBrush Brush { get { return _brush; } set { _brush = value; } }
        public double Scale { get { return _scale; } set { _scale = value; } }

        static EndPointVisual()
        {
            // Radius 1 at the origin, so scaling by a factor s yields a circle of radius s.
            _geometryEndpoint = new EllipseGeometry(new Point(0, 0), 1d, 1d);
            _geometryEndpoint.Freeze();
        }

        private SolidColorBrush _brush = Brushes.Black;
        private double _scale = 1.0;
        public EndPointVisual(SolidColorBrush brush, GeoPointD location, double scale)
        {
            _brush = brush;
            _brush.Freeze();
            UpdateDrawingPen();
            Location = location;
            _scale = scale;
            Geometry g = EndpointGeometry(Transformations.WorldToDevicePoint(Location), _scale);
            // Bounds are seeded from the device-space circle at the instance scale before any
            // drawing.
            _worldBounds = Transformations.DeviceToWorldGeoRectangleD(g.Bounds);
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

        public static double NodeSize
        {
            get { return _size; }
            set
            {
                if (_size != value)
                {
                    _size = value;
                    VisualChanged?.Invoke();
                }
            }
        }

        public static double NodeSizeCanvas() => _size * Transformations.CSToEPSG3857;

        private void UpdateDrawingPen()
        {
            _drawingPen = new Pen(_brush, EndPointVisual.PenSizeCanvas());
            _drawingPen.Freeze();
        }

        public override SolidColorBrush GetBrush()
        {
            return _brush;
        }

        public static Geometry EndpointGeometry(Point position, double scale)
        {
            // The clone is modifiable, so the shared frozen template stays untouched while the
            // copy gets its own transform.
            Geometry gEndpoint = _geometryEndpoint.Clone();
            // The scale factor is the radius, e.g. scale 1 with _size 2 gives radius 1 and
            // diameter 2.
            gEndpoint.Transform = DrawUtils.ScaleAndMoveToLocation(scale * _size / 2.0, position, gEndpoint.Transform);
            return gEndpoint;
        }

        public override void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
        {
            // Caps the zoom so the circle never exceeds the size of _size meters at the instance
            // scale, e.g. _size 2, _scale 1 and 0.5 meters per pixel allow 4, so scale 3 stays 3.
            double zoomScaling = Math.Min(_size / (_scale * Transformations.MetersPerPixel), scale);
            // Pen width follows the zoom but is never below 2 pixels.
            double thickness = Math.Max(_penSize * zoomScaling, 2);
            Pen pen = GetPen(brush, thickness);

            Point p = Transformations.WorldToDevicePoint(Location);

            Point pp = Transformations.WorldToDevicePoint(Location, bitmapLocation);
            Geometry g = EndpointGeometry(p, _scale * zoomScaling);
            // Built at the global device point, then shifted by the difference to the
            // bitmap-relative point.
            g.Transform = DrawUtils.Move(pp - p, g.Transform);
            g.Freeze();
            dc.DrawGeometry(Brushes.Transparent, pen, g);
            _visible = true;
        }

        private Pen GetPen(SolidColorBrush brush, double scale)
        {
            Pen pen = new Pen(brush, scale);
            pen.Freeze();
            return pen;
        }
    }
}
