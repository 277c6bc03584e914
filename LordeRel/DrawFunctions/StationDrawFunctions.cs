using ZaldeRex;
using LordeRel.Utilities;
using IreneTransformations;
using System;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.DrawFunctions
{
    /// <summary>
    /// static class that defines the draw functions of the station / compressor.
    /// And provides setters for the Geometry's and settings of the station / Compressor.
    /// </summary>
    public static class StationDrawFunctions
    {
        #region private fields
        /// <summary>
        /// Public limit value that no code here reads.
        /// </summary>
        public const double LIMITSCALING = 50d;

        private static double _sizeStation = 28d;
        private static double _sizeCompressor = 28d;
        /// <summary>
        /// The fallback rectangle is 28 by 28 (-14..14), so a size of 28 draws at scale 1.
        /// </summary>
        private static readonly double _designSize = 28d;

        private static Rect _stationRect = new Rect(new System.Windows.Point(-14, -14), new System.Windows.Size(28, 28));

        private static double _penSizeStation = 1;
        private static double _penSizeCompressor = 1;

        private static SolidColorBrush _brushActiveStation = Brushes.Green;
        private static SolidColorBrush _brushInactiveStation = Brushes.DarkSeaGreen;
        private static SolidColorBrush _brushActiveCompressor = Brushes.DarkOrange;
        private static SolidColorBrush _brushInactiveCompressor = Brushes.BurlyWood;

        public static readonly Geometry GeometryStation = null;
        public static readonly Geometry GeometryCompressor = null;

        #endregion

        /// <summary>
        /// Resource geometries are used as found, whatever their own transform; the
        /// rounded-rectangle fallback has 6-unit corners.
        /// </summary>
        static StationDrawFunctions()
        {
            // A resource that is not a DrawingImage holding a GeometryDrawing uses the fallback.
            if (Application.Current.TryFindResource("draw_station") is DrawingImage { Drawing: GeometryDrawing station })
            {
                GeometryStation = station.Geometry;
            }
            else
            {
                GeometryStation = new RectangleGeometry(_stationRect, 6, 6);
            }
            GeometryStation.Freeze();

            if (Application.Current.TryFindResource("draw_compressor") is DrawingImage { Drawing: GeometryDrawing compressor })
            {
                GeometryCompressor = compressor.Geometry;
            }
            else
            {
                GeometryCompressor = new RectangleGeometry(_stationRect, 6, 6);
            }
            GeometryCompressor.Freeze();
        }

        #region PenSize
        /// <summary>
        /// Gets the penthickness of the station
        /// </summary> 
        public static double PENSIZE => PenSizeStation;

        /// <summary>
        /// Increases the penthickness of the station and compressor at once.
        /// </summary>
        public static void IncreasePenSize()
        {
            // Changes both pen and symbol size but raises no VisualChanged, so listeners only
            // redraw on some other change.
            _penSizeStation += 0.5;
            _penSizeCompressor += 0.5;
            _sizeStation += 1;
            _sizeCompressor += 1;
        }

        /// <summary>
        /// Decreases the penthickness of the station and compressor at once.
        /// </summary>
        public static void DecreasePenSize()
        {
            // No lower bound: repeated calls drive the thickness and size to zero or below.
            _penSizeStation -= 0.5;
            _penSizeCompressor -= 0.5;
            _sizeStation -= 1;
            _sizeCompressor -= 1;
        }
        /// <summary>
        /// Gets the penthickness specific the the specified station, so station size if station is IsCompressor else
        /// compressorsize
        /// </summary>
        /// <param name="station"></param>
        /// <returns></returns>
        public static double PenSizePerType(IStation station)
        {
            if (!station.IsCompressor)
            {
                return PenSizeStation;
            }
            else
            {
                return PenSizeCompressor;
            }
        }

        /// <summary>
        /// Gets or sets the penthickness of the station.
        /// </summary>
        public static double PenSizeStation
        {
            get { return _penSizeStation; }
            set
            {
                if (_penSizeStation != value)
                {
                    _penSizeStation = value;
                    VisualChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Gets the penthickness of the station for the canvas.
        /// </summary>
        public static double PenSizeStationCanvas()
        {
            // Thickness in EPSG:3857 map units for the tile canvas.
            return _penSizeStation * IreneTransformations.Transformations.CSToEPSG3857;
        }

        /// <summary>
        /// Gets or sets the penthickness of the compressor.
        /// </summary>
        public static double PenSizeCompressor
        {
            get { return _penSizeCompressor; }
            set
            {
                if (_penSizeCompressor != value)
                {
                    _penSizeCompressor = value;
                    VisualChanged?.Invoke();
                }
            }
        }
        /// <summary>
        /// Gets a penthickness of the compressor for the canvas.
        /// </summary>
        public static double PenSizeCompressorCanvas()
        {
            return _penSizeCompressor * IreneTransformations.Transformations.CSToEPSG3857;
        }
        #endregion

        #region Brushes
        /// <summary>
        /// Gets or sets the brushcolor of the station when CManager is active.
        /// In case of newColor is another value than the current brushcolor, then this function will raise VisualChanged and update.
        /// </summary>
        public static SolidColorBrush BrushActiveStation
        {
            get { return _brushActiveStation; }
            set
            {
                // Unlike the consumer, no opacity is forced; opacity is compared as well as
                // colour, so a change of either counts.
                if (!_brushActiveStation.Color.Equals(value.Color) || _brushActiveStation.Opacity != value.Opacity)
                {
                    // The caller's brush is frozen before it is stored, so a brush that is shared
                    // stays unchanged afterwards.
                    value.Freeze();
                    _brushActiveStation = value;
                    VisualChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Gets or sets the brushcolor of the station when CManager is not active.
        /// In case of newColor is another value than the current brushcolor, then this function will raise VisualChanged and update.
        /// </summary>
        public static SolidColorBrush BrushInactiveStation
        {
            get { return _brushInactiveStation; }
            set
            {
                if (!_brushInactiveStation.Color.Equals(value.Color) || _brushInactiveStation.Opacity != value.Opacity)
                {
                    value.Freeze();
                    _brushInactiveStation = value;
                    VisualChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Gets or sets the brushcolor of the compressorstation when CManager is active.
        /// In case of newColor is another value than the current brushcolor, then this function will raise VisualChanged and update.
        /// </summary>
        public static SolidColorBrush BrushActiveCompressor
        {
            get { return _brushActiveCompressor; }
            set
            {
                if (!_brushActiveCompressor.Color.Equals(value.Color) || _brushActiveCompressor.Opacity != value.Opacity)
                {
                    value.Freeze();
                    _brushActiveCompressor = value;
                    VisualChanged?.Invoke();
                }
            }
        }
        /// <summary>
        /// Gets or sets the brushcolor of the compressorstation when CManager is not active.
        /// In case of newColor is another value than the current brushcolor, then this function will raise VisualChanged and update.
        /// </summary>
        public static SolidColorBrush BrushInactiveCompressor
        {
            get { return _brushInactiveCompressor; }
            set
            {
                if (!_brushInactiveCompressor.Color.Equals(value.Color) || _brushInactiveCompressor.Opacity != value.Opacity)
                {
                    value.Freeze();
                    _brushInactiveCompressor = value;
                    VisualChanged?.Invoke();
                }
            }
        }
        #endregion
        #region Shapes
        /// <summary>
        /// Gets the Shape of the Station defined by its points.
        /// </summary>
        public static System.Windows.Point[] Shape => new System.Windows.Point[]
            { _stationRect.TopLeft, _stationRect.TopRight, _stationRect.BottomRight, _stationRect.BottomLeft };

        /// <summary>
        /// Gets or sets the size of the station.
        /// </summary>
        public static double SizeStation
        {
            get { return _sizeStation; }
            set
            {
                if (_sizeStation != value)
                {
                    _sizeStation = value;
                    VisualChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Gets or sets the size of the compressor station.
        /// </summary>
        public static double SizeCompressor
        {
            // The field is stored in the same units as SizeStation; GetSize uses it directly.
            get { return _sizeCompressor; }
            set
            {
                // The comparison is done in stored units, so the value is compared
                // exactly with the field.
                if (_sizeCompressor != value)
                {
                    _sizeCompressor = value;
                    VisualChanged?.Invoke();
                }
            }
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Gets the color of the active station.
        /// </summary>
        public static Color ActiveColorStation => _brushActiveStation.Color;
        /// <summary>
        /// Gets the color of the inActive station.
        /// </summary>
        public static Color InActiveColorStation => _brushInactiveStation.Color;
        /// <summary>
        /// Gets the color of the active compressor.
        /// </summary>
        public static Color ActiveColorCompressor => _brushActiveCompressor.Color;
        /// <summary>
        /// Gets the color of the inActive compressor.
        /// </summary>
        public static Color InActiveColorCompressor => _brushInactiveCompressor.Color;

        /// <summary>
        /// Gets the <see cref="Geometry"/>  for the station or compressor
        /// based on the <see cref="IStation"/> at the given location (world coordinate) /scale.
        /// </summary>
        /// <param name="station">The to draw <see cref="Geometry"/> of the station</param>
        /// <param name="location">The world location of the <see cref="IStation"/></param>
        /// <param name="scale">The visual scale to use (e.g. directly relates to the <see cref="Visuals.VisualBase.Scale"/> property)</param>
        /// <returns></returns>
        public static Geometry StationGeometry(IStation station, System.Windows.Point location, double scale)
        {
            if (station == null) throw new ArgumentNullException(nameof(station));

            // A clone, because the public geometries are frozen and cannot take a transform.
            Geometry gm = GetCloneOfGeometry(station);
            // scale * size / 28; e.g. scale 2 with size 28 gives 2.
            scale *= GetSize(station);
            gm.Transform = DrawUtils.ScaleAndMoveToLocation(scale, location, gm.Transform);

            return gm;
        }

        /// <summary>
        /// Gets the georecognizable's <see cref="Geometry"/> if the specified station is a compressor else the station <see cref="Geometry"/>.
        /// </summary>
        /// <param name="station">The station to use.</param>
        /// <returns>the compressor or station geometry</returns>
        private static Geometry GetCloneOfGeometry(IStation station)
        {
            if (!station.IsCompressor)
            {
                return GeometryStation.Clone();
            }

            return GeometryCompressor.Clone();
        }
        /// <summary>
        /// Gets the profile size specific to the specified station
        /// </summary>
        /// <param name="station">the station to obtain the profileSize</param>
        /// <returns></returns>
        public static double GetSize(IStation station)
        {
            // Returns a ratio against the design size, not an absolute size.
            if (!station.IsCompressor)
            {
                return _sizeStation / _designSize;
            }

            return _sizeCompressor / _designSize;
        }


        /// <summary>
        /// Event that is invoked when the visual of the station has changed.
        /// This may effect multiple stationVisuals and that's why this is a static Action.
        /// Clients should subscribe to this event and handle accordingly.
        /// </summary>
        public static event Action VisualChanged;
        /// <summary>
        /// Cleanup of static VisualChanged event.
        /// </summary>
        public static void CleanUpVisualChanged()
        {
            VisualChanged = null;
        }



        /// <summary>
        ///  Draws the <see cref="StationVisual"/> on the given <see cref="DrawingContext"/>.
        /// </summary>
        /// <param name="dc">The drawing context on which will be drawn to</param>
        /// <param name="offset">The offset that is applied to drawn items</param>
        public static void DrawOnDrawingContext(DrawingContext dc, StationVisual stationVisual, System.Windows.Vector offset, Pen pen, double scale)
        {
            //Compute visual scale
            var visualScale = stationVisual.GetVisualScale(scale);

            // Prepare drawing
            var cachedPenThickness = pen.Thickness;
            var pos = Transformations.WorldToDevicePoint(stationVisual.Station.Position);
            var geom = stationVisual.Station.IsCompressor ? GeometryCompressor : GeometryStation;

            // Unlike the consumer and valve, the pen is not divided by this factor, so the stroke
            // scales with the symbol.
            var scaleFactorPosition = visualScale * GetSize(stationVisual.Station);
            Matrix matrix = DrawUtils.ScaleMoveMatrix(scaleFactorPosition, pos);
            // Bounds without offset, for hit testing and auto hiding.
            Rect rect = Rect.Transform(geom.Bounds, matrix);

            // Compute pixel sizes (for hit detection and auto hiding)
            stationVisual.ComputePixelAndWorldBounds(rect, cachedPenThickness);

            // Draw position
            matrix = DrawUtils.ScaleMoveMatrix(scaleFactorPosition, pos + offset);
            dc.PushTransform(DrawUtils.FrozenTransform(matrix));
            // The pen thickness is used as given, so inside the pushed transform it grows with
            // scaleFactorPosition.
            dc.DrawGeometry(null, RenderCache.GetPen(pen.Brush, cachedPenThickness), geom);
            dc.Pop();

            stationVisual.Visible = true;
        }

        /// <summary>
        /// Draws a station
        /// </summary>
        /// <param name="dc">The dc</param>
        /// <param name="offset">The offset</param>
        /// <param name="brush">The brush</param>
        /// <param name="scale">The scale</param>
        /// <param name="opacity">The opacity</param>
        public static void DrawOnDrawingContext(DrawingContext dc, StationVisual stationVisual, System.Windows.Vector offset, SolidColorBrush brush, double scale, double opacity)
        {
            SolidColorBrush brushForDrawing = RenderCache.GetBrush(brush.Color, opacity);
            // Thickness is not multiplied by the visual scale here; the transform already scales
            // it.
            double penThickness = PenSizePerType(stationVisual.Station);
            Pen pen = RenderCache.GetPen(brushForDrawing, penThickness);
            DrawOnDrawingContext(dc, stationVisual, offset, pen, scale);
        }
        #endregion
    }
}
