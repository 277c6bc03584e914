/*
 * Draws valves as a shared symbol on the map canvas: filled when closed, outlined otherwise, and
 * rotated to the angle the valve's calculation gives. Styling lives in static fields that every
 * instance shares. The static constructor builds the open and closed pens and a frozen geometry,
 * taken from the application resource or from a built-in four-point shape. Setters raise
 * VisualChanged so listeners can redraw. Each instance records bounds at construction,
 * DrawOnBitmap recomputes them while drawing into a bitmap, and ObjectInfo formats the name, code
 * and state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZaldeRex;
using ZaldeRex.Enums;
using IreneTransformations;
using System.Text;
using System.Windows.Media;
using System.Windows;
using LordeRel.Extensions;
using LordeRel.Properties;

namespace LordeRel
{

	/// <summary>
	/// IreneDrawingVisual descendant for visualization of valve on the DrawCanvas which is of various shapes and colors
	/// </summary>
	public class ValveVisual : IreneDrawingVisual, IIreneObjectInfo
	{
		/// <summary>
		/// Cap on the requested scale in GetVisualScale, which keeps the result at or below 1 at
		/// any zoom.
		/// </summary>
		public const double LIMITSCALING = 1.0d;

		private static Pen _drawingPenClosed;

		private static Pen _drawingPenOpen;

		private static SolidColorBrush _brushOpen = Brushes.Green;

		private static SolidColorBrush _brushClosed = Brushes.DarkSeaGreen;

		private static double _penSize = 1.0d;

		/// <summary>
		/// Drawn size in design units. ValveGeometry scales by _size / _designSize, so the default
		/// gives 20/28 ≈ 0.71.
		/// </summary>
		private static double _size = 20.0d;

		private const double _designSize = 28.0d;

		/// <summary>
		/// The path runs along one diagonal, up the right edge and back along the other diagonal,
		/// so the two diagonals cross at the origin, where the valve position is placed.
		/// </summary>
		private static readonly IEnumerable<Point> _valveShape = new[]
		{
			new Point(-14.0, 14.0),
			new Point(14.0, -14.0),
			new Point(14.0, 14.0),
			new Point(-14.0, -14.0)
		};
		private readonly static Geometry _geometry = null;

		public static event Action VisualChanged;
		public static void CleanUpVisualChanged()
		{
			VisualChanged = null;
		}

		public static Pen HiLitePen(double scale = 1.0)
		{
			return HiLitePen(Colors.Red, scale);
		}

		public static Pen HiLitePen(Color clr, double scale = 1.0)
		{
			return HiLitePen(new SolidColorBrush(clr), scale);
		}

		/// <summary>
		/// The brush is always cloned, so setting half opacity leaves the caller's brush unchanged.
		/// The width has no ZoomScale factor.
		/// </summary>
		public static Pen HiLitePen(SolidColorBrush brush, double scale = 1.0)
		{
			Pen p = new Pen(brush.Clone(), PenSizeCanvas() * scale * IreneDraw.HiLitePaddingFactor)
			{
				EndLineCap = PenLineCap.Round,
				Brush = { Opacity = 0.5 }
			};
			p.Freeze();
			return p;
		}

		private static Pen GetPen(SolidColorBrush brush, double thickness)
		{
			Pen p = new Pen(brush, thickness);
			p.Freeze();
			return p;
		}

		static ValveVisual()
		{
			UpdatePenClosed();
			UpdatePenOpen();

			_geometry = CreateGeometry();
			_geometry.Freeze();
		}

		private static Geometry CreateGeometry()
		{
			Geometry shape;
			// A resource that is not a DrawingImage wrapping a GeometryDrawing uses the built-in
			// shape.
			if (Application.Current.TryFindResource("draw_valve") is DrawingImage { Drawing: GeometryDrawing valve })
			{
				shape = valve.Geometry;
			}
			else
			{
				shape = DrawUtils.CreateGeometry(_valveShape, false, true, false);
			}
			return shape;
		}

		public ValveVisual(IValve valve)
		{
			Valve = valve;

			Geometry g = ValveGeometry(valve, Transformations.WorldToDevicePoint(Valve.Position), 1.0d);
			_pixelBounds = g.Bounds;
			_worldBounds = Transformations.DeviceToWorldGeoRectangleD(g.Bounds);
		}

		public IValve Valve { get; }


		/// <summary>
		/// A change rebuilds both state pens and notifies listeners; an equal value does nothing.
		/// </summary>
		public static double PenSize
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

		public static double PenSizeCanvas()
		{
			return _penSize * Transformations.CSToEPSG3857;
		}

		public static SolidColorBrush BrushOpen
		{
			get { return _brushOpen; }
			set
			{
				// Brushes are compared by Color only, so a brush that differs just in opacity is
				// ignored. The assigned brush is frozen, which makes the caller's instance
				// read-only as well.
				if (_brushOpen.Color != value.Color)
				{
					_brushOpen = value;
					_brushOpen.Freeze();
					UpdatePenOpen();
					VisualChanged?.Invoke();
				}
			}
		}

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

		public static Point[] Shape
		{
			get { return _valveShape.ToArray(); }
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

		public static Color OpenColor
		{
			get { return _brushOpen.Color; }
		}

		public static Color ClosedColor
		{
			get { return _brushClosed.Color; }
		}

		/// <summary>
		/// Only Closed has a fill brush and every other state yields null, which matches
		/// DrawOnBitmap filling only closed valves.
		/// </summary>
		public static Brush GetBrushForState(eValveState state)
		{
			if (state == eValveState.Closed)
			{
				return BrushClosed;
			}
			return null;
		}

		public override SolidColorBrush GetBrush()
		{
			if (Valve.State != eValveState.Closed)
			{
				return _brushOpen;
			}
			return _brushClosed;
		}

		/// <summary>
		/// With scale 3 at 4 meters per pixel the result is min(1, 3) / max(4, 1) = 0.25. At 0.5
		/// meters per pixel the divisor stays at 1, so the result never exceeds 1.
		/// </summary>
		public override double GetVisualScale(double scale)
		{
			return Math.Min(LIMITSCALING, scale) / Math.Max(Transformations.MetersPerPixel, 1);
		}

		public override void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
		{
			// The caller's brush is frozen and stays frozen after the call.
			brush.Freeze();
			double logScale = GetVisualScale(scale);
			// The stroke is never thinner than 2: pen size 1 at logScale 0.25 gives max(0.25, 2) =
			// 2.
			_lineThickness = Math.Max(_penSize * logScale ,2);
			Pen p = GetPen(brush, _lineThickness);
			p.Freeze();
			_deviceCoordinates = new Point[] {Transformations.WorldToDevicePoint(Valve.Position)};

			// Valve position relative to the bitmap location; its difference from the device point
			// moves the geometry into bitmap coordinates.
			Point bitmapPoint =
				Transformations.WorldToDevicePoint(Valve.Position,bitmapLocation); 
			Geometry g = ValveGeometry(Valve, _deviceCoordinates[0], logScale);
			_pixelBounds = g.Bounds;
			_pixelBounds.Inflate(0.5 * _lineThickness, 0.5 * _lineThickness);
			// World bounds come from the device-space bounds, taken before the shift into bitmap
			// coordinates is added.
			_worldBounds = Transformations.DeviceToWorldGeoRectangleD(g.Bounds);
			g.Transform = DrawUtils.Move((bitmapPoint-_deviceCoordinates[0]), g.Transform);
			g.Freeze();
			// Only closed valves are filled; all others are drawn as outlines.
			dc.DrawGeometry(( Valve.State == eValveState.Closed)?brush:null, p, g);
			_visible = true;
		}

		/// <summary>
		/// Gets geometry of valve on canvas.
		/// </summary>
		/// <returns>The geometry.</returns>
		/// <param name="valve">Valve.</param>
		/// <param name="location">Location.</param>
		/// <param name="scale">Scale.</param>
		public static Geometry ValveGeometry(IValve valve, Point location, double scale)
		{
			if (valve == null)
				throw new ArgumentNullException(nameof(valve));
			// The scale is multiplied by the size factor, so scale 1 with the default size gives
			// 20/28 ≈ 0.71.
			TransformGroup sizeAndLocation = DrawUtils.ScaleAndMoveToLocation(scale * _size / _designSize, location);
			// The rotation is added after scale and move and turns about the valve position, so
			// the symbol stays centred there. Without a calculation the valve keeps its design
			// orientation.
			if (valve.Calc != null)
			{
				double angle = DrawUtils.RadialsToDegrees(valve.Calc.RotationAngle);
				sizeAndLocation.Children.Add(DrawUtils.Rotate(angle, location));
			}

			Geometry ret = _geometry.Clone();
			ret.Transform = sizeAndLocation;

			return ret;
		}

		private static void UpdatePenOpen()
		{
			_drawingPenOpen = new Pen(_brushOpen, PenSizeCanvas());
			_drawingPenOpen.Freeze();
		}

		private static void UpdatePenClosed()
		{
			_drawingPenClosed = new Pen(_brushClosed, PenSizeCanvas());
			_drawingPenClosed.Freeze();
		}

		#region Implementation of IIreneObjectInfo

		public string ObjectInfo
		{
			get
			{
				StringBuilder _ret = new StringBuilder();
				_ret.AppendLine($"{Resources.OBJ_Valve}: {Valve.Name}");
				_ret.AppendLine($"{Resources.OBJ_Code}: {Valve.Code}");
				// The state line carries no trailing newline.
				_ret.Append($"{Valve.State.GetDisplayDescription()}");
				return _ret.ToString();
			}
		}
		#endregion
	}
}
