/*
 * Builds and draws the workplan symbol with WPF geometries. The static constructor loads three
 * template geometries (background, triangle, worker) from named resources fitted to the corner
 * points, and freezes them. For each draw, the templates are cloned, scaled and centred on the
 * workplan's device position. The brush overload of DrawOnDrawingContext wraps a brush and opacity
 * into a frozen pen and hands off to the pen overload, which paints background, worker and
 * triangle in that order. Size, PENSIZE and Brush raise VisualChanged only when the new value
 * differs, so subscribers know to redraw.
 */
using System.Windows;
using System.Windows.Media;

using ZaldeRex.Operations;

using LordeRel.Utilities;

using IreneTransformations;


namespace LordeRel.DrawFunctions
{
    public static class WorkplanDrawFunctions
    {
        private static Pen _drawingPenTriangleActive;
        private static Pen _drawingPenWorkerActive;

        private static SolidColorBrush _brushBackgroundActive = Brushes.White;
        private static SolidColorBrush _brushTriangleActive = Brushes.DarkRed;
        private static readonly SolidColorBrush _brushWorkerActive = Brushes.Black;
        private static SolidColorBrush _brushBackgroundleInActive = Brushes.Transparent;
        private static SolidColorBrush _brushTriangleInActive = Brushes.DimGray;
        private static readonly SolidColorBrush _brushWorkerInActive = Brushes.DimGray;
        private static double _penSize = 1.0;
        /// <summary>
        /// Current symbol size; GetGeometry scales the templates by _size / _designSize, so at the
        /// default of 32 the factor equals the scale argument.
        /// </summary>
        private static double _size = _designSize;
        private const double _designSize = 32;

        /// <summary>
        /// Corner points passed with each resource key to DrawingUtils.GetGeometryFromResource;
        /// Shape hands out a copy of them.
        /// </summary>
        static readonly Point[] _workplanShape = [
            new Point(-14, 14), new Point(14,-14), new Point(14,14), new Point(-14,-14)
        ];

        private static readonly Geometry? _geometryBackground = null;
        private static readonly Geometry? _geometryTriangle = null;
        private static readonly Geometry? _geometryWorker = null;

        public static event System.Action? VisualChanged;

        /// <summary>
        /// Clears the delegate, which removes every subscriber at once.
        /// </summary>
        public static void CleanUpVisualChanged() {
            VisualChanged = null;
        }

        /// <summary>
        /// Field initialisers run before this, so these pens take the initial brush and pen size
        /// and do not follow later PENSIZE or Brush changes. The templates are frozen, so they can
        /// only be read and cloned afterwards.
        /// </summary>
        static WorkplanDrawFunctions()
        {
            _drawingPenTriangleActive = new Pen(_brushTriangleActive, _penSize);
            _drawingPenTriangleActive.Freeze();
            _drawingPenWorkerActive = new Pen(_brushWorkerActive, _penSize);
            _drawingPenWorkerActive.Freeze();

            _geometryBackground = DrawingUtils.GetGeometryFromResource(_workplanShape,
                "draw_workplanBackground");
            _geometryBackground.Freeze();

            _geometryTriangle = DrawingUtils.GetGeometryFromResource(_workplanShape,
                "draw_workplanTriangle");
            _geometryTriangle.Freeze();

            _geometryWorker = DrawingUtils.GetGeometryFromResource(_workplanShape,
                "draw_workplanWorker");
            _geometryWorker.Freeze();
        }

        public static double PENSIZE {
            get
            {
                return _penSize;
            }

            set
            {
                if (_penSize != value)
                {
                    _penSize = value;
                    VisualChanged?.Invoke();
                }
            }
        }

        public static SolidColorBrush Brush {
            get {
                return _brushTriangleActive;
            }

            set
            {
                // Only the colour is compared, so assigning a different brush of the same colour
                // keeps the stored instance and raises no event.
                if (_brushTriangleActive.Color != value.Color)
                {
                    _brushTriangleActive = value;
                    VisualChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Thickness scales the shared pen size, e.g. pen size 1.0 with scale 2 gives a 2.0 pen.
        /// </summary>
        private static Pen GetPen(
            SolidColorBrush brush,
            double scale) {
            var pen =
                new Pen(brush, _penSize * scale);
            pen.Freeze();
            return pen;
        }

        public static Point[] Shape
        {
            get
            {
                // Returns a copy so callers cannot alter the template points.
                return _workplanShape.ToArray();
            }
        }

        public static double Size
        {
            get
            {
                return _size;
            }

            set
            {
                if (_size != value)
                {
                    _size = value;
                    VisualChanged?.Invoke();
                }
            }
        }

        public static SolidColorBrush BrushTriangleActive
        {
            get
            {
                return _brushTriangleActive;
            }
        }

        public static SolidColorBrush BrushTriangleInActive
        {
            get
            {
                return _brushTriangleInActive;
            }
        }

        public static Color BrushColor
        {
            get
            {
                return _brushTriangleActive.Color;
            }
        }

        public static Geometry BackgroundGeometry(IWorkplan workplan, Point location, double scale)
        {
            // The workplan is only null-checked; the geometry returned does not depend on it.
            if (workplan == null) throw new ArgumentNullException(nameof(workplan));
            return GetGeometry(_geometryBackground, location, scale);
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
            // Computes the top-left corner so the symbol is centred on the location, e.g. _size 32
            // and scale 1 give half 16, so (100,100) becomes (84,84) with factor 1; _size 64 gives
            // half 32 and factor 2.
            var half = 0.5 * _size * scale;
            var newLocation = new Point(location.X - half, location.Y - half);
            // Cloning a frozen template yields a modifiable copy whose Transform can be replaced,
            // leaving the shared template unchanged.
            Geometry newGeo = geometryOrg.Clone();
            TransformGroup tg = DrawUtils.ScaleAndMoveToLocation(
                scale * _size / _designSize, newLocation, newGeo.Transform);
            newGeo.Transform = tg;
            return newGeo;
        }

        public static void UpdateWorkplanVisuals()
        {
            VisualChanged?.Invoke();
        }

        public static void DrawOnDrawingContext(DrawingContext dc,
            WorkplanVisual workplanVisual, Vector offset, Pen pen, double scale)
        {
            // Geometries are built at device scale 1 around the workplan position converted from
            // world to device coordinates.
            var deviceScale = 1;
            var thickness = pen.Thickness;
            var pixelLocation = IreneTransformations.Transformations.WorldToDevicePoint(workplanVisual.Workplan.Position);
            var triangleGeometry = TriangleGeometry(workplanVisual.Workplan, pixelLocation, deviceScale);
            // Bounds are taken before the offset is added, so they describe the untranslated
            // triangle widened by the pen thickness.
            workplanVisual.ComputePixelAndWorldBounds(
                triangleGeometry.Bounds, thickness);

            triangleGeometry.Transform = DrawUtils.Move(offset, triangleGeometry.Transform);

            triangleGeometry.Freeze();
            var back = BackgroundGeometry(workplanVisual.Workplan, pixelLocation, deviceScale);
            back.Transform = DrawUtils.Move(offset, back.Transform);
            back.Freeze();
            // The background is drawn first so the worker and triangle paint over it; inactive
            // visuals get a transparent fill.
            dc.DrawGeometry(workplanVisual.IsActive ? _brushBackgroundActive : _brushBackgroundleInActive,
                null, back);

            if (_geometryWorker != null)
            {
                var worker = WorkerGeometry(workplanVisual.Workplan, pixelLocation,
                    deviceScale);
                worker.Transform = DrawUtils.Move(offset, worker.Transform);
                worker.Freeze();
                dc.DrawGeometry(workplanVisual.IsActive ? _brushWorkerActive : _brushWorkerInActive,
                    null, worker);
            }

            workplanVisual.Visible = true;
            // The triangle is drawn last, filled with the pen's own brush and outlined by the pen,
            // so it sits on top.
            dc.DrawGeometry(pen.Brush, pen, triangleGeometry);
        }

        public static void DrawOnDrawingContext(
            DrawingContext dc, WorkplanVisual workplanVisual, Vector offset, SolidColorBrush brush,
            double scale, double opacity)
        {
            // A fresh brush carries the opacity so the caller's brush is left untouched; freezing
            // it lets it be shared by the frozen pen.
            var scaledBrush = new SolidColorBrush(brush.Color);
            scaledBrush.Opacity = opacity;
            scaledBrush.Freeze();
            var deviceScale = 1;
            // Thickness is floored at PEN_STEP_SIZE, e.g. PENSIZE 0.2 gives 0.5 while 1.0 stays
            // 1.0.
            var penSize = Math.Max(PENSIZE * deviceScale, DratetorVisualDrawFunctions.PEN_STEP_SIZE);
            var pen = new Pen(scaledBrush, penSize);
            pen.Freeze();
            DrawOnDrawingContext(dc, workplanVisual, offset, pen, scale);
        }
    }

    /// <summary>
    /// Holds the minimum pen thickness used by the brush overload above.
    /// </summary>
    public static class DratetorVisualDrawFunctions
    {
        public const double PEN_STEP_SIZE = 0.5;
    }
}
