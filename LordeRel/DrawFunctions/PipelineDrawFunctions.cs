using ZaldeRex;
using ZaldeRex.Enums;
using LordeRel.Utilities;

using IreneTransformations;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.DrawFunctions
{
    public static class PipelineDrawFunctions
    {
        #region Public properties and events

        public const double MIN_PEN_SIZE = 0.5;
        public const double MAX_PEN_SIZE = 20;
        // Size of the geometry assuming 28 pixel per design unit
        public const double DESIGN_SIZE_FLOW_DIRECTION = 28;
        public static double _sizeFlowDirection = 10;

        public static event System.Action VisualChanged;
        public static void CleanUpVisualChanged()
        {
            VisualChanged = null;
        }
     
        #endregion

        public static double SizeFlowDirection
        {
            get => _sizeFlowDirection;

            set
            {
                if (_sizeFlowDirection != value)
                {
                    _sizeFlowDirection = value;
                    VisualChanged?.Invoke();
                }
            }
        }

        #region Private fields goes here

        public static double SizeScale => _sizeFlowDirection / DESIGN_SIZE_FLOW_DIRECTION;


        public static readonly Geometry _geometry = null;

        /// <summary>
        /// Shared cache manager for regular pens
        /// </summary>
        public static readonly PenCacheManager<PenKey> _penCacheManager = new PenCacheManager<PenKey>(100);
        
        /// <summary>
        /// Shared cache manager for styled pens with custom dash styles
        /// </summary>
        public static readonly PenCacheManager<StyledPenKey> _styledPenCacheManager = new PenCacheManager<StyledPenKey>(100);

        static double _penSize = MIN_PEN_SIZE;

        #endregion

        #region Public methods
        /// <summary>
        /// Each thread has its own set, so end points already drawn are tracked per rendering
        /// thread; other threads start with null.
        /// </summary>
        [System.ThreadStatic]
        public static HashSet<GeoPointD> ShownEndPoints;
        /// <summary>
        /// Call this before each render pass, or end points drawn in an earlier pass will be
        /// skipped.
        /// </summary>
        public static void ClearShownEndPoints()
        {
            ShownEndPoints?.Clear();
        }

        /// <summary>
        ///  Clears the pen caches (cashed pen and styled pens)
        ///  </summary>
        public static void ClearPenCaches()
        {
            ClearPenCache();
            ClearStyledPenCache();
        }
        #endregion

        public static double PENSIZE
        {
            get => _penSize;

            set
            {
                if (_penSize != value)
                {// only accept values within range
                    // Values outside 0.5 to 20 are silently ignored, so IncreasePenSize at 20 and
                    // DecreasePenSize at 0.5 do nothing.
                    if (value >= MIN_PEN_SIZE && value <= MAX_PEN_SIZE)
                    {
                        _penSize = value;
                        VisualChanged?.Invoke();
                    }
                }
            }
        }
        public static void IncreasePenSize()
        {
            PENSIZE += MIN_PEN_SIZE;
        }

        public static void DecreasePenSize()
        {
            PENSIZE -= MIN_PEN_SIZE;
        }

        static readonly System.Windows.Point[] _shape =
            [
            new System.Windows.Point(14,0),
            new System.Windows.Point(-14,11),
            new System.Windows.Point(0,-0),
            new System.Windows.Point(-14,-11),
        ];
 


        static PipelineDrawFunctions()
        {
            _geometry = CreateGeometry();
            _geometry.Freeze();
        }

        /// <summary>
        /// Create PipelineGeometry with points to be used to show the shape of the pipeline.
        /// </summary>
        /// <param name="coordinates"></param>
        public static Geometry PipelineGeometry(Point[] coordinates)
        {
            return DrawUtils.CreateGeometry(
                coordinates,
                filled: false,
                closed: false,
                freeze: false);
        }

        public static Geometry GeometryFlowDirection(IPipeline pipeline,  Vector offset,double scaleFactor)
        {
            if (pipeline == null) throw new ArgumentNullException(nameof(pipeline));

            (double angle, GeoPointD middleOfLine, TextDirection dir) = DrawUtils.AngleAndCenterOfPipeline(pipeline);
            // The angle is mirrored for the device's downward y axis; positive flow adds 180
            // degrees so the arrow points the other way.
            angle = 360 - angle;
            if (pipeline.Calc.Q_m3h > 0)
            {
                angle += 180.0;
            }

            Point location = Transformations.WorldToDevicePoint(middleOfLine) + offset;

            var geometry = _geometry.Clone();
            geometry.Transform = DrawUtils.RotateScaleMove(angle, scaleFactor, location, geometry.Transform);
            geometry.Freeze();
            return geometry;
        }

        #region Pipeline-Pen
        /// <summary>
        /// Creates a pen for drawing a pipeline line.
        /// </summary>
        /// <param name="brush">The brush for the pen.</param>
        /// <param name="thickness">The thickness of the pen.</param>
        /// <param name="state">The state of the pipeline (closed, operational, emptying or filling)</param>
        /// <returns>A pen for drawing the pipeline line.</returns>
        public static Pen CreateDrawingPipeLinePen(System.Windows.Media.SolidColorBrush brush, double thickness, ZaldeRex.Enums.ePipelineState state)
        {
            var (cap, dashStyle) = GetPenStyleForState(state);
            return GetStyledPen(brush, thickness, cap, dashStyle);
        }

        /// <summary>
        /// Gets the pen style (line cap and dash style) for the given pipeline state.
        /// </summary>
        /// <param name="state">The pipeline state.</param>
        /// <returns>A tuple containing the line cap and dash style.</returns>
        public static (PenLineCap cap, DashStyle dashStyle) GetPenStyleForState(ZaldeRex.Enums.ePipelineState state)
        {
            // Closed, filling and emptying lines get triangle caps with dash-dot, dash or dot; any
            // other state is drawn solid like Open.
            return state switch
            {
                ePipelineState.Open => (PenLineCap.Round, DashStyles.Solid),
                ePipelineState.Closed => (PenLineCap.Triangle, DashStyles.DashDot),
                ePipelineState.Filling => (PenLineCap.Triangle, DashStyles.Dash),
                ePipelineState.Emptying => (PenLineCap.Triangle, DashStyles.Dot),
                // Default to solid line for unknown states
                _ => (PenLineCap.Round, DashStyles.Solid)
            };
        }

        /// <summary>
        /// Gets or creates a cached pen for simple line drawing
        /// </summary>
        public static Pen GetPen(System.Windows.Media.Brush brush, double thickness)
        {
            // Pens are cached by brush and thickness, so callers get a shared instance and must
            // not change it.
            var key = new PenKey(brush, thickness);
            return _penCacheManager.GetOrCreate(key);
        }

        /// <summary>
        /// Gets or creates a cached pen with styled line caps and dash patterns
        /// </summary>
        public static Pen GetStyledPen(System.Windows.Media.SolidColorBrush brush, double thickness, PenLineCap cap, DashStyle dashStyle)
        {
            var key = new StyledPenKey(brush, thickness, cap, dashStyle);
            return _styledPenCacheManager.GetOrCreate(key);
        }

        /// <summary>
        /// Creates gradient pens for drawing gradient pipeline lines.
        /// </summary>
        /// <param name="brushes">The gradient brushes for the pens.</param>
        /// <param name="lineThickness">The thickness of the pens.</param>
        /// <param name="state">The pipeline state type (closed, operational, emptying, or filling).</param>
        /// <param name="opacity">The opacity of the pen brushes.</param>
        /// <returns>A list of gradient pens for drawing gradient pipeline lines.</returns>
        private static List<Pen> GetGradientPens(List<LinearGradientBrush> brushes, double lineThickness, ZaldeRex.Enums.ePipelineState state, double opacity)
        {
            // Only the dash style is used here; gradient pens always get a round end cap.
            var (_, dashStyle) = GetPenStyleForState(state);
            List<Pen> pens = new(brushes.Count);
            foreach (var b in brushes)
            {
                Pen pen = new Pen(b, lineThickness) { EndLineCap = PenLineCap.Round, DashStyle = dashStyle };
                // This changes the opacity on the brush the caller passed in, and freezing the pen
                // freezes that brush too.
                pen.Brush.Opacity = opacity;
                pen.Freeze();
                pens.Add(pen);
            }
            return pens;
        }


        #endregion
        public static Geometry CreateGeometry()
        {
            Geometry geometry;
            if (Application.Current.TryFindResource("draw_flowdirection_open") is DrawingImage { Drawing: GeometryDrawing drawing })
            {
                // When the resource exists, its geometry gets the transform set and is frozen by
                // the static constructor.
                geometry = drawing.Geometry;
            }
            else
            {
                //we get assymetry if we fill arrow so don't fill
                geometry = DrawUtils.CreateGeometry(_shape.Select(p => new Point(p.X, -p.Y)), filled: false, closed: false, freeze: false);
            }
            geometry.Transform = DrawUtils.Scale(Transformations.CSToEPSG3857);
            return geometry;
        }

        /// <summary>
        /// Clears the cache.
        /// </summary>
        private static void ClearPenCache()
        {
            _penCacheManager.Clear();
        }

        /// <summary>
        /// Clears the cache for styled pens.
        /// </summary>
        private static void ClearStyledPenCache()
        {
            _styledPenCacheManager.Clear();
        }


        public static void DrawOnDrawingContext(DrawingContext dc, PipelineVisual pipelineVisual, Vector offset, Pen pen, double scale)
        {
            // A non-solid pen brush keeps the brush the visual already had.
            pipelineVisual.Brush = pen.Brush as SolidColorBrush ?? pipelineVisual.Brush;

            var deviceCoordinates = Transformations.WorldToDevicePoints(pipelineVisual.Pipeline.Coordinates);
            Geometry lineGeometry = PipelineGeometry(deviceCoordinates);

            // The bounds are computed before the offset move so they stay in unshifted device
            // space.
            pipelineVisual.ComputePixelAndWorldBounds(lineGeometry, pen.Thickness);

            lineGeometry.Transform = DrawUtils.Move(offset);
            lineGeometry.Freeze();

            // Draw endpoints if activated through settings
            if (pipelineVisual.ShowEndPoints)
            {
                // End points are drawn first so the line is drawn over them; both ends assume at
                // least one coordinate.
                DrawEndpoint(dc, offset, scale, deviceCoordinates[0], pipelineVisual.Pipeline.Coordinates[0], pen);
                DrawEndpoint(dc, offset, scale, deviceCoordinates[^1], pipelineVisual.Pipeline.Coordinates[^1], pen);
            }

            // Draw linegeometry last - over all endpoints
            dc.DrawGeometry(null, pen, lineGeometry);

            pipelineVisual.Visible = true;
        }



        public static void DrawOnDrawingContext(DrawingContext dc, PipelineVisual pipelineVisual, Vector offset, SolidColorBrush brush, double scale, double opacity)
        {
            var newBrush = RenderCache.GetBrush(brush.Color, opacity);
            pipelineVisual.Brush = newBrush;

            // The size is pen size times scale, capped at 20; for example 2 at scale 15 gives 20.
            double penSize = Math.Min(_penSize * scale, MAX_PEN_SIZE);//cap pensize heavily above maximum
            Pen pen = CreateDrawingPipeLinePen(newBrush, penSize, pipelineVisual.Pipeline.State);

            DrawOnDrawingContext(dc, pipelineVisual, offset, pen, scale);
        }
        public static void DrawOnBitmapGradient(DrawingContext dc, PipelineVisual pipelineVisual, Vector offset, List<LinearGradientBrush> lBrushes, Point[] deviceCoordinates, double scale, double opacity)
        {
            if (lBrushes == null) throw new ArgumentNullException(nameof(lBrushes));
            double penSize = Math.Min(PipelineVisual.PenSize * scale, MAX_PEN_SIZE);//cap pensize heavily above maximum, also apply scale factor
            // The summary colour is the last stop of the brush just before the middle; for
            // example, with 6 brushes it is index 2 and with 1 brush it is index 0.
            SolidColorBrush brush = new SolidColorBrush(lBrushes[(System.Math.Max((lBrushes.Count / 2) - 1, 0))].GradientStops.LastOrDefault().Color) { Opacity = opacity };
            brush.Freeze();
            pipelineVisual.Brush = brush;

            List<Pen> pens = GetGradientPens(lBrushes, penSize, pipelineVisual.Pipeline.State, opacity); //with brushes included and opacity
            deviceCoordinates = Transformations.WorldToDevicePoints(pipelineVisual.Pipeline.Coordinates);
            int i = 0;
            // Draw line segments. Start endpoint first
            if (pipelineVisual.ShowEndPoints)
            {
                DrawEndpoint(dc, offset, scale, deviceCoordinates[0], pipelineVisual.Pipeline.Coordinates[0], pens[i]);
            }
            Point p1 = deviceCoordinates[0];
            // One pen is used per segment, so lBrushes needs at least one entry per segment or
            // pens[i++] throws.
            foreach (Point p2 in deviceCoordinates.Skip(1))
            {
                Geometry lineGeometry = PipelineGeometry([p1, p2]);
                lineGeometry.Transform = DrawUtils.Move(offset);                
                dc.DrawGeometry(null, pens[i++], lineGeometry);
                p1 = p2;
            }
            //Draw last point on top of all lines
            if (pipelineVisual.ShowEndPoints)
            {
                // i - 1 is the last segment's pen; with only one coordinate i is 0 and this
                // throws.
                DrawEndpoint(dc, offset, scale, deviceCoordinates[^1],pipelineVisual.Pipeline.Coordinates[^1], pens[i - 1]);

            }
            pipelineVisual.ComputePixelAndWorldBounds(deviceCoordinates, penSize);

            pipelineVisual.Visible = true;
        }

        public static void DrawEndpoint(DrawingContext dc, Vector offset, double scale, Point drawlocation, GeoPointD location, Pen pen)
        {
            // HashSet.Add returns false for a location already drawn in this pass, so shared end
            // points are drawn only once.
            ShownEndPoints ??= [];

            // Only draw endpoint if it hasn't been shown for this location before
            if (!ShownEndPoints.Add(location))
            {
                return;
            }

            // The factor is at least 1 and grows at half the map scale, so end points grow more
            // slowly than lines.
            double scaleFactor = Math.Max(scale * 0.5, 1);
            var thickness = Math.Max(EndPointDrawFunctions.PENSIZE * scaleFactor, 0.5);

            Point location2 = drawlocation + offset;
            double IconScale = EndPointDrawFunctions.GeometryScale(scaleFactor);

            var matrix = DrawUtils.ScaleMoveMatrix(IconScale, location2);
            dc.PushTransform(DrawUtils.FrozenTransform(matrix));
            // The stroke is divided by IconScale because the pushed matrix scales the pen as well.
            dc.DrawGeometry(Brushes.Transparent, GetPen(pen.Brush, thickness / IconScale),EndPointDrawFunctions.GeometryEndPoint);
            dc.Pop();
        }

    }
}
