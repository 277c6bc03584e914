using ZaldeRex;
using ZaldeRex.Enums;
using LordeRel.Extensions;
using LordeRel.Visuals;
using IreneTransformations;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace LordeRel
{

    public class PipelineVisual : IreneDrawingVisual, IIreneObjectInfo
    {
        /// <summary>
        /// The current object's associated <see cref="IPipeline"/>.
        /// </summary>
        public IPipeline Pipeline { get; }

        public const double SCALEPENZOOMEDIN = 1; // Cap to stay at original Size zoomed in
        public const double SCALEPENZOOMEDOUT = 5; // Cap to stay at half original Size zoomed out
        public VisualZoomScaling ZoomScaling;
        private static double MinPenSize => 0.5;
        private static double MaxPenSize => 20;
        private static readonly double penStepSize = 0.5;
        private SolidColorBrush _brush = Brushes.Blue;

        /// <summary>
        /// Brush of the last draw; the draw functions set it to the colour they drew with.
        /// </summary>
        public SolidColorBrush Brush { get => _brush; set => _brush = value; }

        /// <summary>
        /// Whether the draw functions mark both ends of the pipe.
        /// </summary>
        public bool ShowEndPoints { get; set; }
        private static Pen drawingPipeLinePen;
        private static Pen drawingPipeLineProjectedPen;
        private static Pen drawingPipeLineInDesignPen;
        private static Pen drawingPipeLineOutOfUsePen;
        private static double _penSize = MinPenSize;
        private static Pen _highLitePen;
        private static double _sizeFlowDirection = 10;
        private static readonly double _designSizeFlowDirection = 28;
        private static readonly double _penSizeFlowDirection = 1;
        private static readonly IEnumerable<Point> _shape = new[] {
           new Point(+14, 00),
           new Point(-14, +11),
           new Point(00, -00),
           new Point(-14, -11) };
        private static readonly Geometry _geometry;

        static PipelineVisual()
        {
            drawingPipeLinePen = new(Brushes.Blue, PenSizeCanvas())
            {
                EndLineCap = PenLineCap.Triangle
            };
            drawingPipeLinePen.Freeze();
            drawingPipeLineProjectedPen = new(Brushes.Blue, PenSizeCanvas())
            {
                EndLineCap = PenLineCap.Triangle,
                DashStyle = DashStyles.DashDot
            };
            drawingPipeLineProjectedPen.Freeze();
            drawingPipeLineInDesignPen = new(Brushes.Blue, PenSizeCanvas())
            {
                EndLineCap = PenLineCap.Triangle,
                DashStyle = DashStyles.Dash
            };
            drawingPipeLineInDesignPen.Freeze();
            drawingPipeLineOutOfUsePen = new(Brushes.Blue, PenSizeCanvas())
            {
                EndLineCap = PenLineCap.Triangle,
                DashStyle = DashStyles.Dot
            };
            drawingPipeLineOutOfUsePen.Freeze();
            _geometry = CreateGeometry();
            _geometry.Freeze();
        }

        /// <summary>
        /// Create a <see cref="PipelineVisual"/> for an <see cref="IPipeline"/>.
        /// </summary>
        /// <param name="pipe">Source <see cref="IPipeline"/>.</param>
        /// <exception cref="ArgumentNullException"/>  
        public PipelineVisual(IPipeline pipe)
        {
            if (pipe == null) throw new ArgumentNullException(nameof(pipe));
            Pipeline = pipe;
            _worldBounds = new(Pipeline.Coordinates, Transformations.CSdisplay);
        }

        /// <summary>Indicates the visual's pen size.</summary>
        public static double PenSize
        {
            set
            {
                // Values equal to the current one or outside 0.5 to 20 are ignored, so a step past
                // either end leaves the size where it is.
                if (_penSize != value && MinPenSize <= value && value <= MaxPenSize)
                {
                    _penSize = value;
                    UpdateDrawingPen();
                    // Raised only after the pens are rebuilt, so handlers that redraw see the new
                    // size.
                    VisualChanged?.Invoke();
                }
            }
            get
            {
                return _penSize;
            }
        }

        /// <summary>
        /// Increase visuals' pen size.
        /// </summary>
        public static void IncreasePenSize()
        {
            // Steps of 0.5; an increase at 20 changes nothing because of the range check in the
            // setter.
            PenSize = _penSize + penStepSize;
        }   
        /// <summary>
        /// Decrease visuals' pen size.
        /// </summary>
        public static void DecreasePenSize()
        {
            PenSize = _penSize - penStepSize;
        } 
        /// <summary>Indicates the visuals' size of the flowdirection-Sign.</summary>
        public static double SizeFlowDirection
        {
            set
            {
                // Unlike PenSize there is no range check, so any value is stored, zero and
                // negative included.
                if (_sizeFlowDirection != value)
                {
                    _sizeFlowDirection = value;
                    VisualChanged?.Invoke();
                }
            }
            get
            {
                return _sizeFlowDirection;
            }
        }

        public override SolidColorBrush GetBrush()
        {
            return _brush;
        }

        /// <returns>The size of an regular size pipeline at current zoom level.</returns>
        public static double PenSizeCanvas() => _penSize * Transformations.CSToEPSG3857 * ScalePenThickness;

        /// <summary>
        /// Returns a frozen highlight <see cref="Pen"/> scaled by <paramref name="scale"/>.
        /// </summary>
        /// <returns></returns>
        public static Pen HiLitePen(double scale)
        {
            // A new frozen pen is built on every call and also kept in the static field, which
            // holds the most recent one.
            _highLitePen = new Pen(Brushes.Red, PenSizeCanvas() * scale * IreneDraw.HiLitePaddingFactor)
            {
                EndLineCap = PenLineCap.Triangle
            };
            _highLitePen.Freeze();
            return _highLitePen;
        }

        /// <summary>
        /// indicates how the Pen is changing when ZOOMING. 
        /// Chould be directly proportional or not directly proportional (stay constant)
        /// </summary>
        public static double ScalePenThickness = 1;

        /// <summary>
        /// Called from the static constructor, so Application.Current must exist before the class
        /// is first used.
        /// </summary>
        private static Geometry CreateGeometry()
        {
            (new Pen(Brushes.Blue, _penSizeFlowDirection)).Freeze();
            // A resource named draw_flowdirection_open takes precedence; the built-in arrow shape
            // is used when the resource is absent or not a DrawingImage holding a GeometryDrawing.
            Geometry localgeometry;
            if (Application.Current.TryFindResource("draw_flowdirection_open") is DrawingImage { Drawing: GeometryDrawing drawing })
                localgeometry = drawing.Geometry;
            else
                localgeometry = DrawUtils.CreateGeometry(_shape, false, true, true);
            // The arrow is scaled into the same units as the projected coordinates before it is
            // frozen.
            localgeometry.Transform = DrawUtils.Scale(Transformations.CSToEPSG3857);
            localgeometry.Freeze();
            return localgeometry;
        }


        /// <summary>
        /// Force the visual to draw on the <paramref name="dc"/> with a gradient brush per pipeline segment.
        /// </summary>
        /// <param name="dc">IreneDrawingContext to draw on (<see cref="LordeRel.DrawWPF.DrawFwa()"/>).</param>
        /// <param name="bitmapLocation">Upper-left location of bitmap to draw on.</param>
        /// <param name="lBrushes">LinearGradient-based brush series., used to draw lines with heatloss midtemperature.</param>
        /// <param name="scale"></param>
        public void DrawOnBitmapGradient(DrawingContext dc, GeoPointD bitmapLocation, List<LinearGradientBrush> lBrushes, double scale)
        {
            if (lBrushes == null) throw new ArgumentNullException(nameof(lBrushes));
            var pens = new List<Pen>();
            var pipeCap = PenLineCap.Round;
            var pipeStyle2 = Pipeline.State switch
            {
                ePipelineState.inUse => DashStyles.Solid,
                ePipelineState.Projecting => DashStyles.DashDot,
                ePipelineState.InDesign => DashStyles.Dash,
                ePipelineState.OutOfUse => DashStyles.Dot,
                _ => DashStyles.Solid
            };

            // Capped at MaxPenSize so a large zoom scale can't give a line thicker than 20, e.g.
            // pen size 4 at scale 10 gives 20, not 40.
            _lineThickness = Math.Min(_penSize * scale, MaxPenSize);
            // The fill brush is the last stop colour of the middle gradient brush: with 6 brushes
            // it takes index 2, and with 1 brush index 0, since Max keeps the index from going
            // negative.
            _brush = new(lBrushes[Math.Max(lBrushes.Count / 2 - 1, 0)].GradientStops.LastOrDefault().Color);
            foreach (var gradBrush in lBrushes)
            {
                var pen = new Pen(gradBrush, _lineThickness)
                {
                    EndLineCap = pipeCap,
                    DashStyle = pipeStyle2
                };
                pen.Freeze();
                pens.Add(pen);
            }

            // double array the device coordinates of pipeline-pixels to devicecoordinates to calculate heatloss.
            // since we also calculate the 'exit'-temp on the location.
            _deviceCoordinates = Transformations.WorldToDevicePoints(Pipeline.Coordinates);
            // Needs at least one coordinate; an empty coordinate list throws here.
            Point previous = _deviceCoordinates[0];
            // Draw the pipelines' lines.
            int index = 0;
            // One pen per segment, taken in order, so lBrushes must hold at least one brush per
            // segment (coordinate count minus one) or the indexer throws.
            foreach (Point current in _deviceCoordinates.Skip(1))
            {
                // Each segment is drawn on its own so it can take its own gradient pen.
                var b = PipelineGeometry(new[] { previous, current });
                dc.DrawGeometry(null, pens[index++], b);
                previous = current;
            }

            // Get pipelines' bounding pipeRectangle in WORLDcoordinates, localBounds in pixel coordinates as well.
            var maxP = new Point(_deviceCoordinates.Max(p => p.X), _deviceCoordinates.Max(p => p.Y));
            var minP = new Point(_deviceCoordinates.Min(p => p.X), _deviceCoordinates.Min(p => p.Y));
            _pixelBounds = new Rect(minP, maxP);
            // Bounds are widened by the line thickness so hit tests still catch the stroke's outer
            // edge.
            _pixelBounds.Inflate(_lineThickness, _lineThickness);
            _worldBounds = Transformations.DeviceToWorldGeoRectangleD(_pixelBounds);
            _visible = true;
        }

        /// <summary>
        /// Force the visual to draw on the <paramref name="dc"/> "on a transparent color bitmap",
        /// also used in Highligthning phases (used for checking Mouse positions)
        /// </summary>
        /// <param name="dc">IreneDrawingContext to draw on (<see cref="LordeRel.DrawWPF.DrawFwa()"/>).</param>
        /// <param name="bitmapLocation">Upper-left location of bitmap to draw on.</param>
        /// <param name="brush"></param>
        /// <param name="scale"></param>
        public override void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
        {
            _brush = brush;
            // The brush passed in is frozen here, so a caller can't change it afterwards; a brush
            // that cannot be frozen throws.
            brush.Freeze();
            _lineThickness = Math.Min(_penSize * scale, MaxPenSize);
            Pen pen = CreateDrawingPipeLinePen(brush, _lineThickness, Pipeline.State);
            _deviceCoordinates = Transformations.WorldToDevicePoints(Pipeline.Coordinates);
            var b = PipelineGeometry(_deviceCoordinates);
            b.Freeze();
            dc.DrawGeometry(null, pen, b);

            // Get pipelines' bounding pipeRectangle in WORLDcoordinates, localBounds in pixel coordinates as well.
            _pixelBounds = b.Bounds;
            _pixelBounds.Inflate(_lineThickness, _lineThickness);
            // World bounds come from the geometry bounds before inflation, so only the pixel
            // bounds include the stroke width.
            _worldBounds = Transformations.DeviceToWorldGeoRectangleD(b.Bounds);
            _visible = true;
        }

        public void DrawOnBitmapFlowDirection(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
        {
            var penfd = GetPenFlowDirection(brush, scale);
            penfd.Freeze();
            // The arrow is scaled relative to its design size of 28, e.g. a sign size of 10 at
            // scale 1 gives a factor of about 0.36.
            dc.DrawGeometry(penfd.Brush, penfd, GeometryFlowDirection(Pipeline, bitmapLocation, scale * _sizeFlowDirection / _designSizeFlowDirection));
        }

        private static Pen GetPenFlowDirection(SolidColorBrush brush, double scale)
        {
            var ret = new Pen(brush, Math.Min(MaxPenSize, _penSize * scale));
            ret.Freeze();
            return ret;
        }

        private static Pen CreateDrawingPipeLinePen(SolidColorBrush brush, double thickness, ePipelineState state)
        {
            var ret = new Pen(brush, thickness);
            // Each state has its own dash style; only inUse and unknown states get a round cap,
            // while planned and unused pipes get triangle caps.
            switch (state)
            {
                case ePipelineState.inUse:
                    {
                        ret.EndLineCap = PenLineCap.Round;
                        ret.DashStyle = DashStyles.Solid;
                        break;
                    }
                case ePipelineState.Projecting:
                    {
                        ret.EndLineCap = PenLineCap.Triangle;
                        ret.DashStyle = DashStyles.DashDot;
                        break;
                    }
                case ePipelineState.InDesign:
                    {
                        ret.EndLineCap = PenLineCap.Triangle;
                        ret.DashStyle = DashStyles.Dash;
                        break;
                    }
                case ePipelineState.OutOfUse:
                    {
                        ret.EndLineCap = PenLineCap.Triangle;
                        ret.DashStyle = DashStyles.Dot;
                        break;
                    }
                default:
                    {
                        ret.EndLineCap = PenLineCap.Round;
                        ret.DashStyle = DashStyles.Solid;
                        break;
                    }
            }
            ret.Freeze();
            return ret;
        }

        /// <summary>Gets/sets the Pen to draw pipelines.</summary>
        public static Pen DrawingPipeLinePen
        {
            get { return drawingPipeLinePen; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                // A new pen with the same thickness and solid colour is ignored; a pen without a
                // solid brush always counts as different.
                if (!ComparePen(drawingPipeLinePen, value))
                {
                    // The pen is cloned so the caller's pen stays unfrozen and can still be
                    // changed.
                    drawingPipeLinePen = value.Clone();
                    // The main pen gets a round end cap, while the state pens built from the same
                    // value keep the caller's cap.
                    drawingPipeLinePen.EndLineCap = PenLineCap.Round;
                    drawingPipeLinePen.Freeze();
                    // The state pens are rebuilt from the value passed in, not from the clone with
                    // the round cap.
                    UpdatePens(value);
                }
            }
        }

        private static bool ComparePen(Pen p1, Pen p2)
        {
            if (p1.Thickness != p2.Thickness) return false;
            if (p1.Brush is SolidColorBrush b1 && p2.Brush is SolidColorBrush b2)
                return b1.Color == b2.Color && b1.Opacity == b2.Opacity;
            return false;
        }
        /// <summary>
        /// Force recalculation of Pens when<see cref="drawingPipeLinePen"/> changes
        /// Project a copy of 'drawingPipeLinePen' with various CapStyles
        /// A copy is used since when source is changed, the baseclass-objects drawingPipeLinePen 
        /// did not get updated, since having seperate Pen definition for each state would mean
        /// having again to constantly refreshing y new value
        /// </summary>
        /// <param name="pen"></param>
        private static void UpdatePens(Pen pen)
        {
            // Each state pen is a frozen copy that differs from the source pen only in dash style.
            drawingPipeLineProjectedPen = pen.Clone();
            drawingPipeLineProjectedPen.DashStyle = DashStyles.DashDot;
            drawingPipeLineProjectedPen.Freeze();
            drawingPipeLineInDesignPen = pen.Clone();
            drawingPipeLineInDesignPen.DashStyle = DashStyles.Dash;
            drawingPipeLineInDesignPen.Freeze();
            drawingPipeLineOutOfUsePen = pen.Clone();
            drawingPipeLineOutOfUsePen.DashStyle = DashStyles.Dot;
            drawingPipeLineOutOfUsePen.Freeze();
        }

        private static void UpdateDrawingPen()
        {
            // A size change rebuilds the main pen in blue, which drops any colour set through
            // DrawingPipeLinePen.
            drawingPipeLinePen = new(Brushes.Blue, PenSizeCanvas())
            {
                EndLineCap = PenLineCap.Triangle
            };
            drawingPipeLinePen.Freeze();
            UpdatePens(DrawingPipeLinePen);
        }

        private static Geometry PipelineGeometry(IEnumerable<GeoPointD> coordinates)
        {
            return DrawUtils.CreateGeometry(coordinates, false, false, true);
        }
        // Marked public to use in recognizer
        public static Geometry PipelineGeometry(Point[] coordinates)
        {
            return DrawUtils.CreateGeometry(coordinates, false, false, false);
        }

        /// <summary>
        /// Provides the pipeline geometry in world coordinates of the parsed <paramref name="pipeline"/>.
        /// </summary>
        /// <param name="pipeline">IPipeline.</param>
        public static Geometry PipelineGeometry(IPipeline pipeline)
        {
            if (pipeline == null) throw new ArgumentNullException(nameof(pipeline));
            return PipelineGeometry(pipeline.Coordinates);
        }

        /// <summary>
        /// Provides the arrow geometry for indicating flowdirection in the parsed <paramref name="pipeline"/>. 
        /// Uses the two endpoints of the first and last pipeline segment movements
        /// to compute the orientation.
        /// Do NOT transform to device coordinates.
        /// Calling method must take care of that.
        /// </summary>
        /// <param name="pipeline">IPipeline.</param>
        /// <param name="bitmapLocation">Upper-left location of bitmap to draw on.</param>
        /// <param name="scaleFactor">Scale factor.</param>

        [return: NotNull, MaybeNull] // arrow is always returned
        public static Geometry GeometryFlowDirection(IPipeline pipeline, GeoPointD bitmapLocation, double scaleFactor)
        {
            if (pipeline == null) throw new ArgumentNullException(nameof(pipeline));
            var (angle, centerPoint, _) = DrawUtils.AngleAndCenterOfPipeline(pipeline);
            // The pipeline angle is mirrored so the rotation matches device coordinates, where Y
            // points down.
            angle = 360 - angle;
            // A positive flow turns the arrow around by 180 degrees; zero or negative flow keeps
            // the mirrored angle.
            if (pipeline.Calc != null && pipeline.Calc.Q_m3h > 0)
            {
                angle = 180 + angle;
            }
            var tp = Transformations.WorldToDevicePoint(centerPoint, bitmapLocation);
            // The shared frozen geometry is cloned because its Transform cannot be set while it is
            // frozen.
            var geo = _geometry.Clone();
            geo.Transform = DrawUtils.RotateScaleMove(angle, scaleFactor, tp, geo.Transform);
            geo.Freeze();
            return geo;
        }

        /// <summary> If Changed refresh and redraw the representation in the canvas. </summary>
        public static event Action VisualChanged;

        /// <summary> Clean up code for general event. </summary>
        public static void CleanUpVisualChanged() => VisualChanged = null;

        /// <summary> Textual  and numerical information about this object.</summary>
        public string ObjectInfo
        {
            get
            {
                var unitsConvert = UnitsConversion.Units.Instance;
                // Calorific value and density on the shared units instance are set from this
                // pipeline's gas, so later conversions elsewhere use these values too.
                unitsConvert.GCV = Pipeline.Calc != null ? Pipeline.Calc.Parent.Gas.Hi : unitsConvert.GCV;
                unitsConvert.Density = Pipeline.Calc != null ? Pipeline.Calc.Parent.Gas.Dens : unitsConvert.Density;

                var sb = new StringBuilder();
                sb.AppendLine($"{Properties.Resources.OBJ_PipeLine}: {Pipeline.Name}");
                sb.AppendLine($"{Pipeline.Code}");
                sb.AppendLine($"{Pipeline.Material?.Name}");
                // Flow is shown as an absolute value, because the sign only gives direction, and
                // is 0 when no calculation is present.
                sb.Append($"{Properties.Resources.OBJ_CalculatedFlow} {(Pipeline.Calc != null ? unitsConvert.ConvertFromSystem(UnitsConversion.UnitType.GasNormalFlow, Math.Abs(Pipeline.Calc.Q_m3h)) : 0d).UseDecimalPlaces(Themes.Theme.DecimalPlacesFlow)} {unitsConvert.FlowUserUnit.Abbreviation}");

                return sb.ToString();
            }
        }
    }
}
