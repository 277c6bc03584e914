/*
 * Draws a work plan marker at the plan's world position: a stroked shape taken from the
 * application resource draw_workplanTriangle, or built from four fixed points when that resource
 * is absent, plus a filled worker figure when the draw_workplanWorker resource exists. Template
 * geometries and pens are set up once in the static constructor; each use clones a template and
 * places it with a scale, a Y flip and a move in GetGeometry. Static size, pen size and brush
 * raise VisualChanged when changed, and CleanUpVisualChanged removes every subscriber at once.
 * ObjectInfo returns three lines: name, code and status description.
 */
using ZaldeRex;
using ZaldeRex.Operations;
using LordeRel.Extensions;
using IreneTransformations;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace LordeRel
{
    public class WorkplanVisual : IreneDrawingVisual, IIreneObjectInfo
    {
        private static Pen _drawingPenTriangle;
        private static Pen _drawingPenWorker;
        private static SolidColorBrush _brushTriangle = Brushes.DarkRed;
        private static readonly SolidColorBrush _brushWorker = Brushes.Black;
        /// <summary>
        /// Stored in canvas units, the meter value times CSToEPSG3857; the PenSize getter divides
        /// that factor back out.
        /// </summary>
        private static double _penSize = 1 * Transformations.CSToEPSG3857; // in meter
        private static double _size = 500; // in meter
        private const double _designSize = 32.0;
        /// <summary>
        /// Four corners of a 28-unit square centered on the origin, listed in the order corner,
        /// opposite corner, adjacent corner, its opposite.
        /// </summary>
        private static readonly IEnumerable<Point> _workplanShape = new[] { new Point(-14, 14), new Point(14, -14), new Point(14, 14), new Point(-14, -14) };
        private static readonly Geometry _geometryTriangle = null;
        private static readonly Geometry _geometryWorker = null;
        public static event Action VisualChanged;
        public static void CleanUpVisualChanged() => VisualChanged = null;
        public static Pen HiLitePen()
        {
            return HiLitePen(Colors.Red);
        }
        public static Pen HiLitePen(Color clr)
        {
            // Highlight pen is the canvas pen size times IreneDraw.HiLitePaddingFactor, with a
            // half-transparent brush set before the pen is frozen.
            Pen pen = new Pen(new SolidColorBrush(clr), _penSize * IreneDraw.HiLitePaddingFactor)
            {
                EndLineCap = PenLineCap.Triangle,
                Brush = { Opacity = 0.5 }
            };
            pen.Freeze();
            return pen;
        }
        private static Pen GetPen(SolidColorBrush brush, double scale)
        {
            Pen pen = new Pen(brush, _penSize * scale);
            pen.Freeze();
            return pen;
        }
        public override SolidColorBrush GetBrush()
        {
            return _brushTriangle;
        }
        public IWorkplan Workplan { get; }

        /// <summary>
        /// The active work plan is drawn with the active background and worker colours.
        /// </summary>
        public bool IsActive { get; set; }
        public static double PenSize
        {
            get { return _penSize / Transformations.CSToEPSG3857; }
            set
            {
                // Compares in canvas units, so setting PenSize to its current meter value changes
                // nothing and raises no event.
                if (_penSize != value * Transformations.CSToEPSG3857)
                {
                    _penSize = value * Transformations.CSToEPSG3857;
                    UpdatePen();
                    VisualChanged?.Invoke();
                }
            }
        }
        public static SolidColorBrush Brush
        {
            get { return _brushTriangle; }
            set
            {
                // Only the color is compared, so assigning another brush of the same color keeps
                // the old brush and raises no event.
                if (_brushTriangle.Color != value.Color)
                {
                    _brushTriangle = value;
                    UpdatePen();
                    VisualChanged?.Invoke();
                }
            }
        }
        public static Point[] Shape
        {
            // Returns a new array on every call, so callers can't change the shared shape.
            get { return _workplanShape.ToArray(); }
        }
        public static double Size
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
        public static Color BrushColor
        {
            get { return _brushTriangle.Color; }
        }
        public static Geometry TriangleGeometry(IWorkplan workplan, Point location, double scale)
        {
            if (workplan == null) throw new ArgumentNullException(nameof(workplan));
            return GetGeometry(_geometryTriangle, location, scale);
        }
        public static Geometry WorkerGeometry(IWorkplan workplan, Point location, double scale)
        {
            if (workplan == null) throw new ArgumentNullException(nameof(workplan));
            return GetGeometry(_geometryWorker, location, scale);
        }
        private static Geometry GetGeometry(Geometry geometryOrg, Point location, double scale)
        {
            // The template is scaled by scale * _size / _designSize and offset left and down by s,
            // e.g. _size 500 and _designSize 32 give s = 266 and a factor of 15.625 at scale 1.
            double s = 0.5 * (_size + _designSize);
            Point offsetPos = new Point(location.X - s, location.Y + s);
            // Passes null as the base transform, so any transform on the template is replaced
            // rather than combined.
            TransformGroup transform = DrawUtils.ScaleFlipYAndMoveToLocation(scale * _size / _designSize, offsetPos, null);
            Geometry g = geometryOrg.Clone();
            g.Transform = transform;
            return g;
        }
        public static Geometry TriangleGeometry(IWorkplan workplan)
        {
            if (workplan == null) throw new ArgumentNullException(nameof(workplan));
            return GetGeometry(workplan, _geometryTriangle);
        }
        public static Geometry GetGeometry(IWorkplan workplan, Geometry geometryOrg)
        {
            if (workplan == null) throw new ArgumentNullException(nameof(workplan));
            Geometry g = geometryOrg.Clone();
            // This overload works in DrawUtils.CSdisplay world coordinates, builds on the
            // template's own transform and returns a frozen geometry.
            GeoPointD position = workplan.Position.ToCS(DrawUtils.CSdisplay);
            double s = 0.5 * (_size + _designSize);
            GeoPointD offsetPos = new GeoPointD(position.X - s, position.Y + s, position.CS);
            g.Transform = DrawUtils.ScaleFlipYAndMoveToLocation(_size / _designSize, offsetPos, g.Transform);
            g.Freeze();
            return g;
        }
        private static void UpdatePen()
        {
            _drawingPenTriangle = new Pen(_brushTriangle, _penSize);
            _drawingPenTriangle.Freeze();
            _drawingPenWorker = new Pen(_brushWorker, _penSize);
            _drawingPenWorker.Freeze();
        }
        static WorkplanVisual()
        {
            _drawingPenTriangle = new Pen(_brushTriangle, _penSize);
            _drawingPenTriangle.Freeze();
            _drawingPenWorker = new Pen(_brushWorker, _penSize);
            _drawingPenWorker.Freeze();
            // Runs on first use of the type and reads Application.Current, so a running WPF
            // application is needed before any WorkplanVisual member is touched.
            if (Application.Current.TryFindResource("draw_workplanTriangle") is DrawingImage { Drawing: GeometryDrawing triangle })
            {
                _geometryTriangle = triangle.Geometry;
                _geometryTriangle.Transform = DrawUtils.Scale(Transformations.CSToEPSG3857);
            }
            else
            {
                _geometryTriangle = DrawUtils.CreateGeometry(_workplanShape, true, true, false);
            }
            // Without this resource _geometryWorker stays null; DrawOnBitmap then skips the
            // worker, and WorkerGeometry must not be called.
            if (Application.Current.TryFindResource("draw_workplanWorker") is DrawingImage { Drawing: GeometryDrawing worker })
            {
                _geometryWorker = worker.Geometry;
            }
        }
        public WorkplanVisual(IWorkplan workplan)
        {
            Workplan = workplan;
            // Bounds are seeded from the shape at scale 1 at the global device point.
            Geometry g = TriangleGeometry(Workplan, Transformations.WorldToDevicePoint(Workplan.Position), 1.0);
            _pixelBounds = g.Bounds;
            _worldBounds = Transformations.DeviceToWorldGeoRectangleD(g.Bounds);
        }
        public override void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
        {
            brush.Freeze();
            // The marker shrinks with the scale and with meters per pixel, but never grows above
            // 1, e.g. scale 2 and 4 meters per pixel give 0.5 / 4 = 0.125.
            double zoomScaling = Math.Min(1, 1 / scale) / Math.Max(1, Transformations.MetersPerPixel);
            _lineThickness = Math.Max(_penSize * zoomScaling, 2);
            Pen pen = new Pen(brush, _lineThickness);
            pen.Freeze();
            _deviceCoordinates = new[] { Transformations.WorldToDevicePoint(Workplan.Position) };
            Point p = Transformations.WorldToDevicePoint(Workplan.Position, bitmapLocation);
            Geometry g = TriangleGeometry(Workplan, _deviceCoordinates[0], zoomScaling);
            // Bounds are taken before the move, so they stay in global device space and convert
            // correctly to world coordinates.
            _pixelBounds = g.Bounds;
            _pixelBounds.Inflate(0.5 * _lineThickness, 0.5 * _lineThickness);
            _worldBounds = Transformations.DeviceToWorldGeoRectangleD(g.Bounds);
            g.Transform = DrawUtils.Move(p - _deviceCoordinates[0], g.Transform);
            g.Freeze();
            dc.DrawGeometry(null, pen, g);
            if (_geometryWorker is not null)
            {
                // The worker is built directly at the bitmap-relative point p, so it needs no
                // move, and it uses the static black worker pen rather than the passed brush.
                Geometry gw = WorkerGeometry(Workplan, p, zoomScaling);
                gw.Freeze();
                dc.DrawGeometry(_brushWorker, _drawingPenWorker, gw);
                _visible = true;
            }
        }
        public string ObjectInfo
        {
            get
            {
                StringBuilder info = new StringBuilder();
                info.AppendLine($"{Properties.Resources.OBJ_Workplan}: {Workplan.Name}");
                info.AppendLine($"{Properties.Resources.OBJ_Code}: {Workplan.Code}");
                info.Append($"{Workplan.Status.GetDisplayDescription()}");
                return info.ToString();
            }
        }
    }
}
