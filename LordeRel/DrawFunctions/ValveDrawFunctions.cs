using ZaldeRex;
using ZaldeRex.Enums;
using LordeRel.Utilities;
using IreneTransformations;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.DrawFunctions
{
    /// <summary>
    /// static class that defines the draw functions of the valve.
    /// And provides setters for the Geometry's and settings of the valve.
    /// </summary>
    public static class ValveDrawFunctions
    {
        #region public fields
        /// <summary>
        /// Public limit value that no code here reads.
        /// </summary>
        public const double LIMITSCALING = 1;

        #endregion

        #region private fields
        private static Pen _drawingPenClosed = null;
        private static Pen _drawingPenOpen = null;

        private static SolidColorBrush _brushOpen = Brushes.Green;
        private static SolidColorBrush _brushClosed = Brushes.DarkSeaGreen;

        private static double _penSize = 1;
        private static double _size = 20;

        private const double _designSize = 28;

        private static readonly System.Windows.Point[] _valveShape =
            {
            new System.Windows.Point(-14, 14),
            new System.Windows.Point(14, -14),
            new System.Windows.Point(14, 14),
            new System.Windows.Point(-14, -14)
            };

        private static readonly Geometry _geometry = null;

        #endregion

        /// <summary>
        /// Event that is invoked when the visualization of the valve has changed.
        /// This may effect multiple ValveVisual's and that's why this is a static action.
        /// Clients should subscribe to this event and handle accordingly. 
        /// </summary>
        public static event Action VisualChanged;

        public static void CleanUpVisualChanged()
        {
            VisualChanged = null;
        }

        /// <summary>
        /// The pens are built before the geometry, from the default brushes, which are not frozen
        /// here.
        /// </summary>
        static ValveDrawFunctions()
        {
            _drawingPenClosed = new Pen(_brushClosed, _penSize);
            _drawingPenClosed.Freeze();
            _drawingPenOpen = new Pen(_brushOpen, _penSize);
            _drawingPenOpen.Freeze();

            _geometry = CreateGeometry();
            _geometry.Freeze();
        }
        private static Geometry CreateGeometry()
        {
            Geometry gm;
            // A resource that is not a DrawingImage holding a GeometryDrawing falls back.
            if (Application.Current.TryFindResource("draw_valve") is DrawingImage { Drawing: GeometryDrawing drawing })
            {
                gm = drawing.Geometry;

                if (gm.Transform is not null)
                {
                    // A non-identity transform is cleared on a clone so the draw matrix alone
                    // places the shape; the resource itself is left untouched.
                    if (!gm.Transform.Value.IsIdentity)
                    {
                        gm = gm.Clone();
                        gm.Transform = null;
                    }
                }
            }
            else
            {
                // Four points in this order draw two crossing diagonals, each corner to the
                // opposite one.
                gm = DrawUtils.CreateGeometry(_valveShape, false, true, false);
            }
            return gm;
        }

        /// <summary>
        /// Gets the <see cref="Geometry"/>  of the <see cref="IValve"/> visual for the given locations (world coordinates) and scale.
        /// </summary>
        /// <param name="valve">The <see cref="IValve"/> instance for which to get the visual geometry</param>
        /// <param name="location">The world location of the <see cref="IValve"/></param>
        /// <param name="scale">Visual scale to use (e.g. directly relates to the <see cref="Visuals.VisualBase.Scale"/> property)</param>
        public static Geometry ValveGeometry(IValve valve, System.Windows.Point location, double scale)
        {
            if (valve == null) throw new ArgumentNullException(nameof(valve));

            // No existing transform is passed, so any transform on the geometry is replaced.
            TransformGroup transform = DrawUtils.ScaleAndMoveToLocation(scale * _size / _designSize, location, null);

            // Without Calc the valve is drawn unrotated; the angle is in radians and converted to
            // degrees.
            if (valve.Calc is not null)
            {
                var degrees = DrawUtils.RadialsToDegrees(valve.Calc.RotationAngle);
                // Rotation is added after scaling and moving, and turns about the location, so the
                // symbol rotates in place.
                transform.Children.Add(DrawUtils.Rotate(degrees, location));
            }

            // Compute geometry transformation
            var geom = _geometry.Clone();
            geom.Transform = transform;

            return geom;
        }

        /// <summary>
        /// Gets or sets the penthickness of valve objects.
        /// In case of the newSize is another value than the current penthickness, then this function will raise VisualChanged and update.
        /// </summary>
        public static double PENSIZE
        {
            get { return _penSize; }
            set
            {
                if (_penSize != value)
                {
                    _penSize = value;
                    UpdatePenOpen();
                    UpdatePenClosed();
                    VisualChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Gets or sets the brushcolor of the valve when its stateopen.
        /// In case of newColor is another value than the current brushcolor, then this function will raise VisualChanged and update.
        /// </summary>
        public static SolidColorBrush BrushOpen
        {
            get { return _brushOpen; }
            set
            {
                // Only the colour is compared, so a change of opacity alone is ignored.
                if (_brushOpen.Color != value.Color)
                {
                    // The caller's brush is stored first and then frozen; a brush that is already
                    // frozen is fine here.
                    _brushOpen = value;
                    _brushOpen.Freeze();
                    UpdatePenOpen();
                    VisualChanged?.Invoke();

                }
            }
        }

        /// <summary>
        /// Gets or sets the brushcolor of the valve when its stateclosed.
        /// In case of newColor is another value than the current brushcolor, then this function will raise VisualChanged and update.
        /// </summary>
        public static SolidColorBrush BrushClosed
        {
            get { return _brushClosed; }
            set
            {
                if (_brushClosed.Color != value.Color)
                {
                    _brushClosed = value;
                    _brushClosed.Freeze();
                    UpdatePenClosed();
                    VisualChanged?.Invoke();
                }
            }
        }
        /// <summary>
        /// Gets the shape of the valve.
        /// </summary>
        public static System.Windows.Point[] Shape => _valveShape.ToArray();
        /// <summary>
        /// Gets or sets the size of the valve.
        /// </summary>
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

        /// <summary>
        /// gets the color of the valve when its open.
        /// </summary>
        public static Color OpenColor => _brushOpen.Color;
        /// <summary>
        /// gets the color of the valve when it's closed.
        /// </summary>
        public static Color ClosedColor => _brushClosed.Color;

        /// <summary>
        /// creates the brush based on he valvestate
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static Brush GetBrushForState(eValveState state)
        {
            // Only Closed has a fill brush; every other state, open included, returns null,
            // matching the unfilled draw below.
            return state switch
            {
                eValveState.Closed => BrushClosed,
                _ => null,
            };
        }


        /// <summary>
        /// updates the pen when the valve is open
        /// </summary>
        private static void UpdatePenOpen()
        {
            _drawingPenOpen = new Pen(_brushOpen, _penSize);
            _drawingPenOpen.Freeze();
        }

        /// <summary>
        /// updates the pen when the valve is closed
        /// </summary>
        private static void UpdatePenClosed()
        {
            _drawingPenClosed = new Pen(_brushClosed, _penSize);
            _drawingPenClosed.Freeze();
        }

        /// <summary>
        /// Draws the <see cref="ValveVisual"/> on the given <see cref="DrawingContext"/>.
        /// </summary>
        /// <param name="dc">The drawing context on which will be drawn to</param>
        /// <param name="offset">The offset that is applied to drawn items</param>
        public static void DrawOnDrawingContext(DrawingContext dc, ValveVisual valveVisual, System.Windows.Vector offset, Pen pen, double scale)
        {
            // Prepare drawing
            double cachedPenThickness = pen.Thickness;
            var visualScale = valveVisual.GetVisualScale(scale);

            var pos = Transformations.WorldToDevicePoint(valveVisual.Valve.Position);

            var scaleFactorPosition = visualScale * _size / _designSize;
            Matrix matrix;
            // The matrix is built twice, once without the offset for the bounds and once with it
            // for drawing, so hit testing uses the true position.
            if (valveVisual.Valve.Calc is not null)
            {
                var degrees = DrawUtils.RadialsToDegrees(valveVisual.Valve.Calc.RotationAngle);

                matrix = DrawUtils.RotateScaleMoveMatrix(degrees, scaleFactorPosition, pos);
            }
            else
            {
                matrix = DrawUtils.ScaleMoveMatrix(scaleFactorPosition, pos);
            }

            Rect rect = Rect.Transform(_geometry.Bounds, matrix);

            // Compute pixel sizes (for hit detection and auto hiding)
            valveVisual.ComputePixelAndWorldBounds(rect, cachedPenThickness);

            // Draw position
            if (valveVisual.Valve.Calc is not null)
            {
                var degrees = DrawUtils.RadialsToDegrees(valveVisual.Valve.Calc.RotationAngle);

                matrix = DrawUtils.RotateScaleMoveMatrix(degrees, scaleFactorPosition, pos + offset);
            }
            else
            {
                matrix = DrawUtils.ScaleMoveMatrix(scaleFactorPosition, pos + offset);
            }

            dc.PushTransform(DrawUtils.FrozenTransform(matrix));
            // Closed valves are filled with the pen brush. Dividing the thickness by the scale
            // factor keeps the stroke width equal to pen.Thickness on screen.
            dc.DrawGeometry(valveVisual.Valve.State == eValveState.Closed ? pen.Brush : null, RenderCache.GetPen(pen.Brush, pen.Thickness / scaleFactorPosition), _geometry);
            dc.Pop();

            valveVisual.Visible = true;
        }

        /// <summary>
        /// Draws a valve
        /// </summary>
        /// <param name="dc">The dc</param>
        /// <param name="offset">The offset</param>
        /// <param name="brush">The brush</param>
        /// <param name="scale">The scale</param>
        /// <param name="opacity">The opacity</param>
        public static void DrawOnDrawingContext(DrawingContext dc, ValveVisual valveVisual, System.Windows.Vector offset, SolidColorBrush brush, double scale, double opacity)
        {
            // Draw valve symbol (lines)
            SolidColorBrush brushForDrawing = RenderCache.GetBrush(brush.Color, opacity);
            var visualScale = valveVisual.GetVisualScale(scale);

            // Floored at 0.5 so the valve stays visible when zoomed out; e.g. size 1 at scale 0.2
            // gives 0.5, not 0.2.
            double penThicknesss = Math.Max(_penSize * visualScale, 0.5);
            Pen pen = RenderCache.GetPen(brushForDrawing, penThicknesss);
            DrawOnDrawingContext(dc, valveVisual, offset, pen, scale);
        }
    }
}
