using ZaldeRex;
using LordeRel.Utilities;
using IreneTransformations;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.DrawFunctions
{
    /// <summary>
    /// static class that defines the draw functions of the profile consumer.
    /// And provides setters for the Geometry's and settings of the profile consumer.
    /// </summary>
    public static class ProfileConsumerDrawFunctions
    {
        #region private fields
        /// <summary>
        /// Applied to the consumer brush only, here and again in the BrushActiveProfileConsumer
        /// setter; the supplier brush keeps whatever opacity it is given.
        /// </summary>
        private static readonly double OPACITY = 0.7;
        /// <summary>
        /// Not frozen here, so pens built from it in the static constructor carry an unfrozen brush
        /// until a new brush is set through the property.
        /// </summary>
        private static SolidColorBrush _brushActiveProfileConsumer = new SolidColorBrush(System.Windows.Media.Colors.SlateGray) { Opacity = OPACITY };
        private static SolidColorBrush _brushActiveProfileSupplier = Brushes.Green;
        private static readonly double _penSizeConnection = 0.5;
        private static double _sizeProfileConsumer = 20;
        private static double _sizeProfileSupplier = 20;
        /// <summary>
        /// Design size of the fallback shape: its points span -14..14, so 28 units. Size divided by
        /// this gives the scale, e.g. size 20 / 28 ≈ 0.714 times the design shape.
        /// </summary>
        private const double _designSizeConsumer = 28;

        private static double _penSizeProfileConsumer = 2;
        private static double _penSizeProfileSupplier = 2;

        /// <summary>
        /// Five points: a square base from y=0 to y=14 with a peak at (0, -13). Both the consumer
        /// and supplier fallbacks use this shape.
        /// </summary>
        private static readonly System.Windows.Point[] _profileConsumerShape =
            [
            new System.Windows.Point(-14, 14),
            new System.Windows.Point(14, 14),
                 new System.Windows.Point(14, 0),
                 new System.Windows.Point(0, -13),
                 new System.Windows.Point(-14, 0),
            ];

        private static Pen _activePenProfileConsumer;
        private static Pen _activePenProfileSupplier;
        private static Pen _connectionPen;

        /// <summary>
        /// Assigned once in the static constructor and frozen there, so clones taken from it can be
        /// transformed without touching the shared instance.
        /// </summary>
        private static readonly Geometry _geometry = null;
        private static readonly Geometry _geometrySupplier = null;
        #endregion

        static ProfileConsumerDrawFunctions()
        {
            _activePenProfileConsumer = new Pen(_brushActiveProfileConsumer, _penSizeProfileConsumer);
            _activePenProfileConsumer.Freeze();
            _activePenProfileSupplier = new Pen(_brushActiveProfileSupplier, _penSizeProfileSupplier);
            _activePenProfileSupplier.Freeze();

            _connectionPen = new Pen(Brushes.Black, _penSizeConnection) { DashStyle = DashStyles.Dash };
            _connectionPen.Freeze();

            // TryFindResource returns null when the key is absent, which selects the built-in
            // shape, as does a resource that is not a DrawingImage holding a GeometryDrawing.
            if (Application.Current.TryFindResource("draw_nodeconsumer") is DrawingImage { Drawing: GeometryDrawing consumer })
            {
                _geometry = consumer.Geometry;
            }
            else
            {
                _geometry = DrawUtils.CreateGeometry(_profileConsumerShape, true, true, false);
            }
            // Freezing lets every visual share this geometry and lets draw calls reuse it without
            // copying.
            _geometry.Freeze();

            if (Application.Current.TryFindResource("draw_supplier") is DrawingImage { Drawing: GeometryDrawing supplier })
            {
                _geometrySupplier = supplier.Geometry;
            }
            else
            {
                _geometrySupplier = DrawUtils.CreateGeometry(_profileConsumerShape, true, true, false);
            }
            _geometrySupplier.Freeze();
        }

        public static void SetColourConnectionPen(SolidColorBrush brush)
        {
            // Alpha is fixed at 100 out of 255 whatever the opacity of the passed brush; only its
            // RGB is kept. The new pen has no dash style, unlike the dashed pen set up in the
            // static constructor.
            _connectionPen = new Pen(new SolidColorBrush(System.Windows.Media.Color.FromArgb(100, brush.Color.R, brush.Color.G, brush.Color.B)), _penSizeConnection);
            _connectionPen.Freeze();
        }
        /// <summary>
        /// gets the penthickness of the first consumer pen
        /// </summary>
        public static double PENSIZE => _activePenProfileConsumer.Thickness;

        #region PenSize

        /// <summary>
        /// Gets the penthickness specific per type for the specified profileconsumer so if 
        /// the profileconsumer is a profilconsumer it takes X penthickness else takes profilesupplier
        /// penthickness.
        /// </summary>
        /// <param name="profileConsumer"></param>
        /// <returns>the penthickness for the supplier.</returns>
        public static double PenSizePerType(IProfileConsumer profileConsumer)
        {
            // Chooses the thickness of the current pen, which
            // UpdateActivePenProfileConsumer/Supplier rebuild whenever size or brush change.
            if (!profileConsumer.IsSupplier)
            {
                return _activePenProfileConsumer.Thickness;
            }
            else
            {
                return _activePenProfileSupplier.Thickness;
            }
        }

        /// <summary>
        /// The penthickness of the ProfileConsumer.
        /// </summary>
        public static double PenSizeProfileConsumer
        {
            get { return _penSizeProfileConsumer; }
            set
            {
                // Exact double comparison: setting the same value raises no event, while any tiny
                // difference rebuilds the pen and notifies.
                if (_penSizeProfileConsumer != value)
                {
                    _penSizeProfileConsumer = value;
                    // The pen must be rebuilt before listeners run, because they read it through
                    // ProfileConsumerPen or PENSIZE when redrawing.
                    UpdateActivePenProfileConsumer();
                    VisualChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// The penthickness of the profilesupplier.
        /// </summary>
        public static double PenSizeProfileSupplier
        {
            get { return _penSizeProfileSupplier; }
            set
            {
                if (_penSizeProfileSupplier != value)
                {
                    _penSizeProfileSupplier = value;
                    UpdateActivePenProfileSupplier();
                    VisualChanged?.Invoke();
                }
            }
        }
        /// <summary>
        /// The penthickness of the ProfileSupplier for the tilecanvas.
        /// </summary>
        public static double PenSizeProfileSupplierCanvas()
        {
            // Converts the screen thickness into EPSG:3857 map units with the factor from
            // IreneTransformations.
            return _penSizeProfileSupplier * IreneTransformations.Transformations.CSToEPSG3857;
        }

        #endregion
        #region Brushes

        /// <summary>
        /// Gets or sets the brushcolor of the ProfileConsumer.
        /// In case of newColor is another value than the current brushcolor, then this function will raise VisualChanged and update.
        /// </summary>
        /// <param name="newColor">The new color to set the profileConsumer.</param>
        public static SolidColorBrush BrushActiveProfileConsumer
        {
            get { return _brushActiveProfileConsumer; }
            set
            {
                // Only the colour is compared; a brush with the same colour but another opacity is
                // ignored, since opacity is forced to OPACITY anyway.
                if (!_brushActiveProfileConsumer.Color.Equals(value.Color))
                {
                    // Opacity is written onto the caller's brush, which is then frozen; a brush
                    // that is already frozen is copied first.
                    if (value.IsFrozen)
                    {
                        value = value.Clone();
                    }
                    value.Opacity = OPACITY;
                    value.Freeze();
                    _brushActiveProfileConsumer = value;
                    UpdateActivePenProfileConsumer();
                    VisualChanged?.Invoke();
                }
            }
        }
        /// <summary>
        /// Gets or sets the brushcolor of the ProfileSupplier.
        /// In case of the newColor is another value than the current brushcolor, then this function will raise Visualchanged and update.
        /// </summary>
        /// <param name="newColor">The new color to set the profileconsumer.</param>
        public static SolidColorBrush BrushActiveProfileSupplier
        {
            get { return _brushActiveProfileSupplier; }
            set
            {
                // For the supplier, a change of opacity alone also counts as a change, unlike the
                // consumer setter.
                if (!_brushActiveProfileSupplier.Color.Equals(value.Color)
                    || _brushActiveProfileSupplier.Opacity != value.Opacity)
                {
                    // Freezes the caller's instance; afterwards the caller can no longer modify
                    // that brush.
                    value.Freeze();
                    _brushActiveProfileSupplier = value;
                    UpdateActivePenProfileSupplier();
                    VisualChanged?.Invoke();
                }
            }
        }
        #endregion

        #region Shapes

        /// <summary>
        /// Gets the Shape of the Profileconsumer.
        /// </summary>
        public static System.Windows.Point[] Shape => _profileConsumerShape.ToArray();
        /// <summary>
        /// Gets the size of the profileconsumer
        /// </summary>
        public static double SizeProfileConsumer
        {
            get { return _sizeProfileConsumer; }
            set
            {
                if (_sizeProfileConsumer != value)
                {
                    _sizeProfileConsumer = value;
                    // Size has no pen to rebuild; only the scale factor in the draw methods reads
                    // it, so notifying is enough.
                    VisualChanged?.Invoke();
                }
            }
        }
        /// <summary>
        /// Gets the size of the profilesupplier
        /// </summary>
        public static double SizeProfileSupplier
        {
            get { return _sizeProfileSupplier; }
            set
            {
                if (_sizeProfileSupplier != value)
                {
                    _sizeProfileSupplier = value;
                    VisualChanged?.Invoke();
                }
            }
        }
        #endregion
        #region Drawing

        /// <summary>
        /// Gets the color of the positive direction (Currently not used)
        /// </summary>
        public static Color PositiveColor => _brushActiveProfileConsumer.Color;
        /// <summary>
        /// Gets the color of the negative direction (Currently not used)
        /// </summary>
        public static Color NegativeColor => _brushActiveProfileSupplier.Color;

        /// <summary>
        /// Gets the <see cref="Geometry"/> for the profileconsumer or profilesupplier
        /// based on the <see cref="IProfileConsumer"/> at the given location (world coordinate) /scale.
        /// </summary>
        /// <param name="profileConsumer">The to draw <see cref="Geometry"/> of the station</param>
        /// <param name="location">The world location of the <see cref="IStation"/></param>
        /// <param name="scale">The visual scale to use (e.g. directly relates to the <see cref="Visuals.VisualBase.Scale"/> property)</param>
        /// <returns></returns>
        public static Geometry ProfileConsumerGeometry(IProfileConsumer profileConsumer, System.Windows.Point location, double scale)
        {
            // Clone is needed because the shared geometry is frozen and its Transform cannot be
            // set.
            Geometry gm = profileConsumer.IsSupplier ? _geometrySupplier.Clone() : _geometry.Clone();
            // Scale = scale * size / 28; e.g. scale 1, size 20 gives 0.714. The clone's existing
            // Transform is passed on so DrawUtils can combine it.
            gm.Transform = DrawUtils.ScaleAndMoveToLocation(scale * (profileConsumer.IsSupplier ? _sizeProfileSupplier : _sizeProfileConsumer) / _designSizeConsumer, location, gm.Transform);

            return gm;
        }

        /// <summary>
        /// Gets the pen to use for the profileconsumer or profilesupplier based on the specified profileconsumer.
        /// </summary>
        /// <param name="profileConsumer">The profileconsumer to use</param>
        /// <returns></returns>
        public static Pen ProfileConsumerPen(IProfileConsumer profileConsumer)
        {
            if (!profileConsumer.IsSupplier)
            {
                return _activePenProfileConsumer;
            }
            else
            {
                return _activePenProfileSupplier;
            }
        }

        /// <summary>
        /// Gets the brush to use for the profileconsumer or profilesupplier
        /// based on the specified profileconsumer.
        /// </summary>
        /// <param name="profileConsumer">The profileconsumer to use</param>
        /// <returns></returns>
        public static SolidColorBrush ProfileConsumerBrush(IProfileConsumer profileConsumer)
        {
            if (!profileConsumer.IsSupplier)
            {
                return _brushActiveProfileConsumer;
            }
            else
            {
                return _brushActiveProfileSupplier;
            }
        }

        /// <summary>
        /// updates the profileconsumer pen instance after settter change
        /// </summary>
        private static void UpdateActivePenProfileConsumer()
        {
            _activePenProfileConsumer = new Pen(_brushActiveProfileConsumer, _penSizeProfileConsumer);
            _activePenProfileConsumer.Freeze();
        }
        /// <summary>
        /// updates the profilesupplier pen instance after setter change
        /// </summary>
        private static void UpdateActivePenProfileSupplier()
        {
            _activePenProfileSupplier = new Pen(_brushActiveProfileSupplier, _penSizeProfileSupplier);
            _activePenProfileSupplier.Freeze();
        }

        #endregion

        #region Event to invoke for updateshape

        /// <summary>
        /// Event that is invoked when the visual of the profile consumer has changed.
        /// This may effect multiple profileConsumerVisuals and that's why this is a static Action.
        /// Clients should subscribe to this event and handle accordingly.
        /// </summary>
        public static event Action VisualChanged;

        /// <summary>
        /// Cleanup static VisualChanged event
        /// </summary>
        public static void CleanUpVisualChanged()
        {
            VisualChanged = null;
        }

        #endregion

        #region OnDrawingDraw

        /// <summary>
        /// draws the consumer using a pen
        /// </summary>
        /// <param name="dc">the drawingcontext</param>
        /// <param name="profileConsumerVisual">the profileconsumervisual to draw</param>
        /// <param name="offset">an offset</param>
        /// <param name="pen">the pen to draw the shape with</param>
        /// <param name="scale">the scale to scale the shape with (independent)</param>
        public static void DrawOnDrawingContext(DrawingContext dc, ProfileConsumerVisual profileConsumerVisual, System.Windows.Vector offset, Pen pen, double scale)
        {
            // Compute visual scale
            var visualScale = profileConsumerVisual.GetVisualScale(scale);

            // Prepare drawing
            var cachedPenThickness = pen.Thickness;
            // Converts the world position to device units; both the bounds and the connection line
            // use this point.
            var pos = Transformations.WorldToDevicePoint(profileConsumerVisual.ProfileConsumer.Position);
            var scalePosition = profileConsumerVisual.ProfileConsumer.IsSupplier ? _geometrySupplier : _geometry;

            // Same factor as ProfileConsumerGeometry, with the visual scale applied on top.
            var scaleFactorPosition = visualScale * (profileConsumerVisual.ProfileConsumer.IsSupplier ? _sizeProfileSupplier : _sizeProfileConsumer) / _designSizeConsumer;
            Matrix matrix = DrawUtils.ScaleMoveMatrix(scaleFactorPosition, pos);
            // Bounds are computed without the offset, so hit testing uses the real position and
            // not the shifted draw position.
            Rect rect = Rect.Transform(scalePosition.Bounds, matrix);

            // Compute pixel sizes (for hit detection and auto hiding)
            profileConsumerVisual.ComputePixelAndWorldBounds(rect, cachedPenThickness);

            // Draw position
            matrix = DrawUtils.ScaleMoveMatrix(scaleFactorPosition, pos + offset);
            // The transform scales the stroke as well, so the thickness is divided by the same
            // factor below to keep the on-screen width equal to pen.Thickness.
            dc.PushTransform(DrawUtils.FrozenTransform(matrix));
            // Null fill: only the outline is drawn. E.g. thickness 2 at factor 0.714 draws with
            // 2.8 in geometry units.
            dc.DrawGeometry(null, RenderCache.GetPen(pen.Brush, pen.Thickness / scaleFactorPosition), scalePosition);
            dc.Pop();

            // Draw connections of profilecomsumer
            if (!profileConsumerVisual.ProfileConsumer.Calc.Connection.IsInvalid)
            {
                // The line is drawn outside the pushed transform, in device coordinates, and
                // without the offset.
                System.Windows.Point connectionPoint =
                   Transformations.WorldToDevicePoint(profileConsumerVisual.ProfileConsumer.Calc.Connection);
                // Uses the shared dashed pen, or the pen last set by SetColourConnectionPen, not
                // the pen passed in.
                dc.DrawLine(_connectionPen, connectionPoint, pos);
            }
            // Set after the bounds are updated, so a visual that reports visible always has
            // current bounds.
            profileConsumerVisual.Visible = true;
        }
        /// <summary>
        /// draws the consumer using a solidcolorbrush + opacity and a scale.
        /// </summary>
        /// <param name="dc">the drawigncontext</param>
        /// <param name="profileConsumerVisual">the profileconsumervisual to draw</param>
        /// <param name="offset">an offset</param>
        /// <param name="brush">the brush</param>
        /// <param name="scale">the scale</param>
        /// <param name="opacity">the opacity of the drawing</param>
        public static void DrawOnDrawingContext(DrawingContext dc, ProfileConsumerVisual profileConsumerVisual, System.Windows.Vector offset, SolidColorBrush brush, double scale, double opacity)
        {
            // GetVisualScale is also called again inside the overload this method delegates to.
            var visualScale = profileConsumerVisual.GetVisualScale(scale);
            var brushForDrawing = RenderCache.GetBrush(brush.Color, opacity);
            // The thickness is multiplied by the visual scale here, and the overload then divides
            // it by the full scale factor.
            var penThicknesss = (profileConsumerVisual.ProfileConsumer.IsSupplier ? _penSizeProfileSupplier : _penSizeProfileConsumer) * visualScale;
            var pen = RenderCache.GetPen(brushForDrawing, penThicknesss);
            DrawOnDrawingContext(dc, profileConsumerVisual, offset, pen, scale);
        }
        #endregion
    }
}
