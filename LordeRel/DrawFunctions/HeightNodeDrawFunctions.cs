/*
 * Draws height-node markers from one shared geometry. The static constructor builds it from the
 * "draw_altitude" resource or from a built-in three-point shape, scales it by CSToEPSG3857 and
 * freezes it. The icon scale comes only from Size divided by the 28-pixel design size, so markers
 * keep their pixel size at every zoom. Changing the brush or pen size rebuilds the cached pen, and
 * changes to these or Size raise VisualChanged. The brush overload builds a pen and delegates to
 * the pen overload, which records the marker's bounds before drawing it with the offset.
 */
using ZaldeRex;
using LordeRel.Utilities;

using IreneTransformations;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace LordeRel.DrawFunctions
{
    public static class HeightNodeDrawFunctions
    {
        #region Public properties
        //default values
        static SolidColorBrush _brush = Brushes.DarkBlue;
        static double _size = 20;
        const double _designSize = 28; //in pixels

        public static event System.Action VisualChanged;
        /// <summary>
        /// Drops every subscriber at once, not just one handler.
        /// </summary>
        public static void CleanUpVisualChanged()
        {
            VisualChanged = null;
        }

        static double _penSize = 1;

        /// <summary>
        /// The pen size in design units
        /// </summary>
        public static double PENSIZE
        {
            get => _penSize;

            set
            {
                if (_penSize != value)
                {
                    _penSize = value;
                    // Update any cached drawing pen
                    UpdateDrawingPen();
                    VisualChanged?.Invoke();
                }
            }
        }
        #endregion
        static readonly System.Windows.Point[] _heightNodeShape = new[]
        {
            new System.Windows.Point(-14,8.08),
            new System.Windows.Point(14,-8.08),
            new System.Windows.Point(0,-16.17),
        };

        /// <summary>
        /// Returns a copy, so callers cannot alter the shared points.
        /// </summary>
        public static System.Windows.Point[] Shape { get => _heightNodeShape.ToArray(); }
        public static double Size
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
        public static SolidColorBrush Brush
        {
            get => _brush;
            set
            {
                // Only the colour is compared: a brush differing only in opacity is ignored.
                if (_brush.Color != value.Color)
                {
                    _brush = value;
                    // The incoming brush itself is frozen, so the caller can no longer modify it.
                    _brush.Freeze();
                    // Update any cached drawing pen
                    UpdateDrawingPen();
                    VisualChanged?.Invoke();
                }
            }
        }


        static Pen _drawingPen; // cached pen used for drawing — recreated whenever brush or pen-size changes
        static readonly Geometry _geometry = null;


        static HeightNodeDrawFunctions()
        {
            // Runs before the geometry is built; it only needs _brush and _penSize, which the
            // field initializers have already set.
            UpdateDrawingPen();
            //draw_altitude
            // A resource that is not a DrawingImage holding a GeometryDrawing uses the built-in shape.
            if (Application.Current.TryFindResource("draw_altitude") is DrawingImage { Drawing: GeometryDrawing drawing })
            {
                _geometry = drawing.Geometry;
            }
            else
            {
                // The Y values are negated before the closed, filled polygon is built.
                _geometry = DrawUtils.CreateGeometry(_heightNodeShape.Select(p => new Point(p.X, -p.Y)), filled: true, closed: true, freeze: false);
            }

            // The transform must be set before Freeze, because a frozen geometry cannot be
            // changed.
            _geometry.Transform = DrawUtils.Scale(Transformations.CSToEPSG3857);
            _geometry.Freeze();
        }
        /// <summary>
        /// Returns an unfrozen clone whose existing transform is combined with a scale of Size/28
        /// and a move to location. The default 20 gives about 0.714.
        /// </summary>
        public static Geometry HeightNodeGeometry(IHeightNode heightNode, Point location)
        {
            if (heightNode == null) throw new ArgumentNullException(nameof(heightNode));
            var geom = _geometry.Clone();
            TransformGroup tGroup = DrawUtils.ScaleAndMoveToLocation(_size / _designSize, location, geom.Transform);
            geom.Transform = tGroup;
            return geom;
        }
        private static void UpdateDrawingPen()
        {
            _drawingPen = new Pen(_brush, _penSize);
            _drawingPen.Freeze();
        }
        public static void DrawOnDrawingContext(DrawingContext dc, HeightNodeVisual heightNodeVisual, Vector offset, Pen pen, double scale)
        {
            double penSize = pen.Thickness;
            Point location = Transformations.WorldToDevicePoint(heightNodeVisual.HeightNode.Position);
            // The scale argument plays no part; only Size sets the icon size.
            double IconScale = _size / _designSize;

            Matrix matrix = DrawUtils.ScaleMoveMatrix(IconScale, location);
            // Geometry.Bounds already includes the geometry's own transform, so only the icon
            // matrix is added here.
            var bounds = Rect.Transform(_geometry.Bounds, matrix);
            // Bounds are recorded before the offset is added, so they stay in un-offset device
            // coordinates.
            heightNodeVisual.ComputePixelAndWorldBounds(bounds, penSize);

            matrix = DrawUtils.ScaleMoveMatrix(IconScale, location + offset);
            dc.PushTransform(DrawUtils.FrozenTransform(matrix));
            // Filled with the pen's brush as well as stroked; thickness is divided by IconScale to
            // undo the pushed scale.
            dc.DrawGeometry(pen.Brush, RenderCache.GetPen(pen.Brush, pen.Thickness / IconScale), _geometry);
            dc.Pop();


            heightNodeVisual.Visible = true;
        }
        public static void DrawOnDrawingContext(DrawingContext dc, HeightNodeVisual heightNodeVisual, Vector offset, SolidColorBrush brush, double scale, double opacity)
        {
            // This brush, built from the brush and opacity arguments, is used for drawing.
            var b = RenderCache.GetBrush(brush.Color, opacity);
            // The thickness is divided by the same factor again in the pen overload. With _penSize
            // 1 and Size 20 (factor about 0.714), nodePen is about 1.4 thick, drawn as 1.96
            // geometry units, which comes out at about 1.4 px on screen.
            double scaleFactor = _size / _designSize;
            Pen nodePen = RenderCache.GetPen(b, _drawingPen.Thickness / scaleFactor);
            DrawOnDrawingContext(dc, heightNodeVisual, offset, nodePen, scale);
        }
    }
}
