/*
 * Draws endpoint markers from one shared unit circle, radius 1 and centred on the origin, which
 * the static constructor freezes. The static size and pen size are shared by every marker, and
 * changing either raises VisualChanged. The brush overload turns the zoom into a stroke thickness
 * and passes a cached pen to the pen overload. The pen overload pushes a scale-and-move transform,
 * strokes the circle and marks the visual as visible.
 */
using ZaldeRex;
using LordeRel.Visuals;
using LordeRel.Utilities;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using IreneTransformations;

namespace LordeRel.DrawFunctions
{
    public static class EndPointDrawFunctions
    {
        #region Public properties

        public static event Action VisualChanged;

        private const double DESIGN_SIZE = 2;

        public static double DesignSize => DESIGN_SIZE;

        static double _penSize = 1;

        static double _size = DESIGN_SIZE;

        static readonly Geometry _geometryEndpoint = null;

        public static Geometry GeometryEndPoint => _geometryEndpoint;

        static EndPointDrawFunctions()
        {
            _geometryEndpoint = new EllipseGeometry(new Point(0, 0), 1, 1);
            // Frozen, so every caller can share it; any copy that needs its own transform must be
            // cloned first.
            _geometryEndpoint.Freeze();
        }

        /// <summary>
        /// Gets or sets the pen size for drawing endpoints.
        /// </summary>
        public static double PENSIZE
        {
            get => _penSize;
            set
            {
                // Raises VisualChanged only on a real change; no range is enforced.
                if (_penSize != value)
                {
                    _penSize = value;
                    VisualChanged?.Invoke();
                }
            }
        }
        /// <summary>
        /// Gets or sets the node size for drawing.
        /// </summary>
        public static double NodeSize
        {
            get => _size;
            set
            {
                if (_size != value)
                {
                    _size = value;
                    VisualChanged?.Invoke();
                }
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Returns the scaled geometry.
        /// </summary>
        /// <param name="position">Position in device coordinates.</param>
        /// <param name="scale">The scale factor.</param>
        /// <returns>The scaled geometry.</returns>
        public static Geometry EndpointGeometry(Point position, double scale)
        {
            // The shared geometry is frozen, so assigning Transform needs an unfrozen clone.
            var geom = _geometryEndpoint.Clone();
            geom.Transform = DrawUtils.ScaleAndMoveToLocation(scale * _size / 2, position, geom.Transform);
            geom.Freeze();
            return geom;
        }
        #endregion
        /// <summary>
        /// Halves _size because the circle's radius is 1 against a design size of 2: at scale 1 the
        /// diameter equals NodeSize. With NodeSize 2 and scale 3 this gives 3, a radius of 3 px.
        /// PipelineDrawFunctions.DrawEndpoint also uses this.
        /// </summary>
        internal static double GeometryScale(double scale) => scale * _size / 2;

        public static void DrawOnDrawingContext(DrawingContext dc, EndPointVisual endPointVisual, Vector offset, Pen pen, double scale)
        {
            double penSize = pen.Thickness;

            Point location = Transformations.WorldToDevicePoint(endPointVisual.Location);
            double IconScale = GeometryScale(endPointVisual.Scale * scale);

            var matrix = DrawUtils.ScaleMoveMatrix(IconScale, location + offset);
            dc.PushTransform(DrawUtils.FrozenTransform(matrix));
            // The pen sits under the pushed transform, so its thickness is divided by IconScale to
            // keep the visible stroke near pen.Thickness. The transparent fill leaves only the
            // outline visible.
            dc.DrawGeometry(Brushes.Transparent, RenderCache.GetPen(pen.Brush, pen.Thickness / IconScale), _geometryEndpoint);
            dc.Pop();


            endPointVisual.Visible = true;
        }
        public static void DrawOnDrawingContext(DrawingContext dc, EndPointVisual endPointVisual, Vector offset, SolidColorBrush brush, double scale, double opacity)
        {

            // The zoom is capped at the world-size limit. With _size 2, visual Scale 1 and 0.5
            // metres per pixel the limit is 4, so a scale of 3 stays 3. With _penSize 1 the
            // thickness is then 3; a factor of 0.2 would give 0.2, which is raised to 0.5.
            double scaleFactor = Math.Min(_size / (endPointVisual.Scale * Transformations.MetersPerPixel), scale);
            // This keeps the stroke at least 0.5.
            double thickness = Math.Max(_penSize * scaleFactor, 0.5);

            Pen nodePen = RenderCache.GetPen(RenderCache.GetBrush(brush.Color, opacity), thickness);
            DrawOnDrawingContext(dc, endPointVisual, offset, nodePen, scale);
        }

    }
}
