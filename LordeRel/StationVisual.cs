/*
 * Draws network stations and compressors as one symbol on a map canvas, and keeps all styling in
 * static fields that every instance shares. The static constructor builds the pens and loads the
 * two symbol geometries from application resources, so Application.Current must exist before the
 * class is first used. Setters for the sizes, pen widths and brushes rebuild pens where needed and
 * raise VisualChanged so listeners can redraw. Each instance records bounds once at construction.
 * DrawOnBitmap then scales a clone of the matching symbol by the view scale, ZoomScale and the
 * configured size, strokes it into a bitmap and records new pixel bounds, while ObjectInfo builds
 * the info text.
 */
using System;
using System.Linq;
using ZaldeRex;
using ZaldeRex.Enums;
using IreneTransformations;
using System.Text;
using System.Windows.Media;
using System.Windows;
using LordeRel.Extensions;
using UnitsConversion;
using LordeRel.Themes;
using LordeRel.Properties;


namespace LordeRel
{
	/// <summary>
	/// IreneDrawingVisual descendant for visualization of station on the DrawCanvas which is of various shapes and colors
	/// </summary>
	public class StationVisual : IreneDrawingVisual, IIreneObjectInfo
	{
		/// <summary>
		/// Meters-per-pixel threshold for GetVisualScale. Below 50 the symbol keeps the requested
		/// scale, and above it the symbol shrinks in proportion.
		/// </summary>
		public const double LIMITSCALING = 50.0d;
		// zoom in
		public const double SCALEZOOMEDIN = 1.0d;

		// zoom out
		public const double SCALEZOOMEDOUT = 5.0d;

		/// <summary>
		/// Station size in design units. GetSize divides it by _designSize, so the default of 28
		/// gives a factor of 1.
		/// </summary>
		private static double _sizeStation = 28.00d;

		/// <summary>
		/// Compressor size in the same design units as the station size; GetSize divides by 28.
		/// </summary>
		private static double _sizeCompressor = 28.0d;

		/// <summary>
		/// Size at which the loaded or fallback geometry is drawn, and the reference that
		/// SizeStation and SizeCompressor are divided by.
		/// </summary>
		private static readonly double _designSize = 28.00d;

		/// <summary>
		/// A 28 by 28 square centred on the origin, so scaling about the origin keeps the symbol
		/// centred on the station position; Shape also uses it.
		/// </summary>
		private static Rect _stationRect = new Rect(new Point(-14.0d, -14.0d), new Size(28.00d, 28.00d));

		private static Pen _activePenStation;
		private static Pen _activePenCompressor;

		private static Pen _inActivePenStation;
		private static Pen _inActivePenCompressor;
		private static double _penSizeStation = 1.0d;

		private static double _penSizeCompressor = 1.0d;

		/// <summary>
		/// Extra multiplier on pen widths and geometry scale. Pens built in UpdatePens keep the
		/// value that held when they were built, and they are rebuilt only when a pen size or brush
		/// setter makes a change.
		/// </summary>
		public static double ZoomScale = 1.0d;

		private static SolidColorBrush _brushActiveStation = Brushes.Green;

		private static SolidColorBrush _brushInactiveStation = Brushes.DarkSeaGreen;

		private static SolidColorBrush _brushActiveCompressor = Brushes.DarkOrange;

		private static SolidColorBrush _brushInactiveCompressor = Brushes.BurlyWood;

		/// <summary>
		/// Assigned only in the static constructor and frozen there; StationGeometry works on
		/// clones of it.
		/// </summary>
		private readonly static Geometry _geometryStation = null;

		private readonly static Geometry _geometryCompressor = null;

		private static Pen _highLitePen;


		/// <summary>
		/// Builds and stores a new red highlight pen on every call. Its width is the station pen
		/// size in canvas units times scale, the highlight padding factor and ZoomScale.
		/// </summary>
		public static Pen HiLitePen(double scale = 1.0)
		{
			_highLitePen = new Pen(Brushes.Red, PenSizeStationCanvas() * scale * IreneDraw.HiLitePaddingFactor * ZoomScale);
			_highLitePen.Freeze();
			return _highLitePen;
		}

		public static Pen HiLitePen(Color clr, double scale = 1.0)
		{
			return HiLitePen(new SolidColorBrush(clr), scale);
		}

		public static Pen HiLitePen(SolidColorBrush brush, double scale = 1.0)
		{
			// Half opacity lets the symbol under the highlight stay visible; the brush is changed
			// by this initializer, so a caller's brush is altered too. A frozen brush is copied first.
			Pen p = new Pen(brush.IsFrozen ? brush.Clone() : brush, PenSizeStationCanvas() * scale * IreneDraw.HiLitePaddingFactor * ZoomScale)
			{
				Brush = { Opacity = 0.5 }
			};
			p.Freeze();
			return p;
		}

		public static event Action VisualChanged;
		/// <summary>
		/// Removes every subscriber from the static event, which otherwise holds its listeners for
		/// the life of the application.
		/// </summary>
		public static void CleanUpVisualChanged()
		{
			VisualChanged = null;
		}

		/// <summary>
		/// UpdatePens runs first so the pens exist before any instance draws.
		/// </summary>
		static StationVisual()
		{
			UpdatePens();
			// A resource that is not a DrawingImage wrapping a single GeometryDrawing uses the
			// rounded-square fallback.
			if (Application.Current.TryFindResource("draw_station") is DrawingImage { Drawing: GeometryDrawing station })
			{
				_geometryStation = station.Geometry;
			}
			else
			{
				_geometryStation = new RectangleGeometry(_stationRect, 6.0, 6.0);
			}
			_geometryStation.Freeze();

			if (Application.Current.TryFindResource("draw_compressor") is DrawingImage { Drawing: GeometryDrawing compressor })
			{
				_geometryCompressor = compressor.Geometry;
			}
			else
			{
				_geometryCompressor = new RectangleGeometry(_stationRect, 6.0, 6.0);
			}
			_geometryCompressor.Freeze();
		}

		/// <summary>
		/// Bounds here are taken at scale 1; DrawOnBitmap later replaces the pixel bounds with ones
		/// for the scale actually drawn.
		/// </summary>
		public StationVisual(IStation station)
		{
			Station = station;

			Geometry g = StationGeometry(Station, Transformations.WorldToDevicePoint(Station.Position), 1.0d);
			_pixelBounds = g.Bounds;
			_worldBounds = Transformations.DeviceToWorldGeoRectangleD(g.Bounds);
		}

		public IStation Station { get; }

		/// <summary>
		/// Setting an equal value does nothing, while a change rebuilds every pen and notifies
		/// listeners.
		/// </summary>
		public static double PenSizeStation
		{
			get { return _penSizeStation; }
			set
			{
				if (_penSizeStation != value)
				{
					_penSizeStation = value;
					UpdatePens();
					VisualChanged?.Invoke();
				}
			}
		}

		/// <summary>
		/// Converts the configured width into canvas units with the CSToEPSG3857 factor.
		/// </summary>
		private static double PenSizeStationCanvas()
		{
			return _penSizeStation *Transformations.CSToEPSG3857;
		}
		public static double PenSizeCompressor
		{
			get { return _penSizeCompressor; }
			set
			{
				if (_penSizeCompressor != value)
				{
					_penSizeCompressor = value;
					UpdatePens();
					VisualChanged?.Invoke();
				}
			}
		}
		private static double PenSizeCompressorCanvas()
		{
			return _penSizeCompressor * Transformations.CSToEPSG3857;
		}
		public static SolidColorBrush BrushActiveStation
		{
			get { return _brushActiveStation; }
			set
			{
				// Brushes are compared by Color and Opacity, not by identity, so assigning an
				// equal brush keeps the old instance and raises no event. The value must not be
				// null because its Color is read.
				if (_brushActiveStation.Color.Equals(value.Color) == false || _brushActiveStation.Opacity != value.Opacity)
				{
					_brushActiveStation = value;
					UpdatePens();
					VisualChanged?.Invoke();
				}
			}
		}
		public static SolidColorBrush BrushInactiveStation
		{
			get { return _brushInactiveStation; }
			set
			{
				if (_brushInactiveStation.Color.Equals(value.Color) == false || _brushInactiveStation.Opacity != value.Opacity)
				{
					_brushInactiveStation = value;
					UpdatePens();
					VisualChanged?.Invoke();
				}
			}
		}
		public static SolidColorBrush BrushActiveCompressor
		{
			get { return _brushActiveCompressor; }
			set
			{
				if (_brushActiveCompressor.Color.Equals(value.Color) == false || _brushActiveCompressor.Opacity != value.Opacity)
				{
					_brushActiveCompressor = value;
					UpdatePens();
					VisualChanged?.Invoke();
				}
			}
		}
		public static SolidColorBrush BrushInactiveCompressor
		{
			get { return _brushInactiveCompressor; }
			set
			{
				if (_brushInactiveCompressor.Color.Equals(value.Color) == false || _brushInactiveCompressor.Opacity != value.Opacity)
				{
					_brushInactiveCompressor = value;
					UpdatePens();
					VisualChanged?.Invoke();
				}
			}
		}
		/// <summary>
		/// Returns a new array on each call with the corners of the unscaled design square in this
		/// order: (-14,-14), (14,-14), (14,14), (-14,14).
		/// </summary>
		public static Point[] Shape
		{
			get
			{
				return new Point[] { _stationRect.TopLeft, _stationRect.TopRight, _stationRect.BottomRight, _stationRect.BottomLeft };
			}
		}


		/// <summary>
		/// A change only raises VisualChanged and leaves the pens alone, because size acts through
		/// GetSize on the geometry scale.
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

		public static double SizeCompressor
		{
			// Stored as given, like SizeStation; GetSize uses it directly.
			get { return _sizeCompressor; }
			set
			{
				if (_sizeCompressor != value)
				{
					_sizeCompressor = value;
					VisualChanged?.Invoke();
				}
			}
		}

		public static Color ActiveColorStation
		{
			get { return _brushActiveStation.Color; }
		}

		public static Color InActiveColorStation
		{
			get { return _brushInactiveStation.Color; }
		}

		public static Color ActiveColorCompressor
		{
			get { return _brushActiveCompressor.Color; }
		}

		public static Color InActiveColorCompressor
		{
			get { return _brushInactiveCompressor.Color; }
		}

		/// <summary>
		/// At 10 meters per pixel the divisor is max(50, 10) = 50, so the result equals scale. At
		/// 200 meters per pixel it is 50 × scale / 200 = 0.25 × scale.
		/// </summary>
		public override double GetVisualScale(double scale)
		{
			return LIMITSCALING * scale / Math.Max(LIMITSCALING, Transformations.MetersPerPixel);
		}

		/// <summary>
		/// Gets the visual scale from the theme.
		/// </summary>
		/// <param name="ireneDraw">Drawing whose active station theme is used.</param>
		/// <param name="scale">Scale.</param>
		/// <returns>The visual scale from theme.</returns>
		public override double GetVisualScaleFromTheme(IreneDraw ireneDraw, double scale)
		{
			// The theme's size factor for this station multiplies the requested scale before the
			// zoom limit is applied.
			double f = ireneDraw.ActiveStationTheme.GetSizeScale(Station) * scale;
			return GetVisualScale(f);
		}

		public override void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
		{
			double logScale = GetVisualScale(scale);

			// The pen width is the pen size in canvas units times logScale and ZoomScale. Its
			// thickness is kept for the bounds inflation below.
			Pen p = GetPen(brush, logScale);
			_lineThickness = p.Thickness;
			_deviceCoordinates = new Point[] {Transformations.WorldToDevicePoint(Station.Position)};

			Geometry g = StationGeometry(Station, _deviceCoordinates[0], logScale);
			_pixelBounds = g.Bounds;
			// The stroke reaches half its thickness beyond the outline on each side, so the bounds
			// grow by that amount.
			_pixelBounds.Inflate(0.5 * LineThickness, 0.5 * LineThickness);
			g.Freeze();
			Point bitmapOrigin = Transformations.WorldToDevicePoint(bitmapLocation);
			// Shifts device coordinates so the bitmap location lands at the bitmap origin; Pop
			// removes the shift after drawing.
			dc.PushTransform(new TranslateTransform(-bitmapOrigin.X, -bitmapOrigin.Y));
			// Outline only, because no fill brush is passed.
			dc.DrawGeometry(null, p, g);
			dc.Pop();
			_visible = true;
		}


		/// <summary>
		/// Gets geometry of station on canvas.
		/// </summary>
		/// <param name="station">Station.</param>
		/// <param name="location">Location.</param>
		/// <param name="scale">Scale.</param>
		public static Geometry StationGeometry(IStation station, Point location, double scale)
		{
			if (station == null)
				throw new ArgumentNullException(nameof(station));
			Geometry geometry = GetCloneOfGeometry(station);
			// With scale 1, ZoomScale 1 and SizeStation 42 the factor is 1 × 1 × 42/28 = 1.5, so
			// the 28-unit symbol is drawn 42 units wide.
			scale = scale * ZoomScale *  GetSize(station);
			geometry.Transform = DrawUtils.ScaleAndMoveToLocation(scale, location, geometry.Transform);

			return geometry;
		}

		/// <summary>
		/// Returns a clone because the shared geometry is frozen, and the caller sets its own
		/// Transform on the copy.
		/// </summary>
		private static Geometry GetCloneOfGeometry(IStation station)
		{
			if (station.IsCompressor == false)
			{
				return _geometryStation.Clone();
			}

			return _geometryCompressor.Clone();
		}

		private static double GetSize(IStation station)
		{
			if (station.IsCompressor == false)
			{
				return _sizeStation / _designSize;
			}
			return _sizeCompressor / _designSize;
		}

		private static void UpdatePens()
		{
			_activePenStation = new Pen(_brushActiveStation, PenSizeStationCanvas() * ZoomScale);
			_activePenStation.Freeze();

			_inActivePenStation = new Pen(_brushInactiveStation, PenSizeStationCanvas() * ZoomScale);
			_inActivePenStation.Freeze();

			_activePenCompressor = new Pen(_brushActiveCompressor, PenSizeCompressorCanvas() * ZoomScale);
			_activePenCompressor.Freeze();

			_inActivePenCompressor = new Pen(_brushInactiveCompressor, PenSizeCompressorCanvas() * ZoomScale);
			_inActivePenCompressor.Freeze();

			// Unlike the HiLitePen overloads, this width has no scale argument or ZoomScale
			// factor; any later HiLitePen() call replaces the stored pen.
			_highLitePen = new Pen(Brushes.Red, PenSizeStationCanvas() * IreneDraw.HiLitePaddingFactor);
			_highLitePen.Freeze();
		}

		public override SolidColorBrush GetBrush()
		{
			// Any state other than Inactive counts as active, for stations and compressors alike.
			if (Station.IsCompressor == false)
			{
				if (Station.State != eStationState.Inactive)
				{
					return BrushActiveStation;
				}
				return BrushInactiveStation;
			}
			if (Station.State != eStationState.Inactive)
			{
				return BrushActiveCompressor;
			}
			return BrushInactiveCompressor;
		}

		private Pen GetPen(SolidColorBrush brush, double scale)
		{
			Pen _ret = Station.IsCompressor ? new Pen(brush, PenSizeCompressorCanvas() * scale * ZoomScale) : new Pen(brush, PenSizeStationCanvas() * scale * ZoomScale);
			_ret.Freeze();
			return _ret;
		}

		#region Implementation of IIreneObjectInfo

		public string ObjectInfo
		{
			get
			{
				// Units is a shared singleton. When a calculation exists its GCV and Density are
				// overwritten with this station's gas values, otherwise they keep their current
				// values; either way they stay set for later users of the instance.
				UnitsConversion.Units _units = UnitsConversion.Units.Instance;
				_units.GCV = Station.Calc != null ? Station.Calc.Parent.Gas.Hi : _units.GCV;
				_units.Density = Station.Calc != null ? Station.Calc.Parent.Gas.Dens : _units.Density;

				StringBuilder _ret = new StringBuilder();
				// For a compressor, Qmin_m3h is shown under the maximum-capacity label and both
				// flows pass through NegateNumber, while a station shows Qmax_m3h and its flow as
				// converted. The calculated flow is 0 when no calculation exists.
				if (Station.IsCompressor)
				{
					_ret.AppendLine($"{Resources.OBJ_Compressor}: {Station.Name}");
					_ret.AppendLine($"{Resources.OBJ_Code}: {Station.Code}");
					_ret.AppendLine(
						$"{Resources.OBJ_MaxCapacity}: {_units.ConvertFromSystem(UnitType.FlowVolumeStandard, Station.Qmin_m3h).NegateNumber().UseDecimalPlaces(Theme.DecimalPlacesFlow)}  {_units.FlowUserUnit.Abbreviation}");
					_ret.Append(
						$"{Resources.OBJ_CalculatedFlow}: {((Station.Calc != null)? _units.ConvertFromSystem(UnitType.FlowVolumeStandard, Station.Calc.Q_m3h) : 0.0).NegateNumber().UseDecimalPlaces(Theme.DecimalPlacesFlow)}  {_units.FlowUserUnit.Abbreviation}");
				}
				else
				{
					_ret.AppendLine($"{Resources.OBJ_Station}: {Station.Name}");
					_ret.AppendLine($"{Resources.OBJ_Code}: {Station.Code}");
					_ret.AppendLine(
						$"{Resources.OBJ_MaxCapacity}: {_units.ConvertFromSystem(UnitType.FlowVolumeStandard, Station.Qmax_m3h).UseDecimalPlaces(Theme.DecimalPlacesFlow)}  {_units.FlowUserUnit.Abbreviation}");
					_ret.Append(
						$"{Resources.OBJ_CalculatedFlow}: {((Station.Calc != null) ? _units.ConvertFromSystem(UnitType.FlowVolumeStandard, Station.Calc.Q_m3h) : 0.0).UseDecimalPlaces(Theme.DecimalPlacesFlow)} {_units.FlowUserUnit.Abbreviation}");
				}
				// The last line carries no trailing newline.
				return _ret.ToString();
			}
			
		}
		#endregion
	}
}
