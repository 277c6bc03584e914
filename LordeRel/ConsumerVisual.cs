/*
 * Draws a gas-network consumer or supplier node as a filled outline at its device position and
 * supplies its info text. A static constructor loads one shared frozen outline, taken from the
 * theme resource or built from the fallback points. ConsumerGeometry clones and places that
 * outline for each instance or draw. DrawOnBitmap uses the clone to paint the node and to record
 * its pixel and world bounds. Static pen size, size and brushes are shared by all instances, and
 * changing any of them raises the static VisualChanged event so listeners can redraw.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ZaldeRex;
using IreneTransformations;
using LordeRel.Extensions;
using LordeRel.Themes;
using LordeRel.Properties;

namespace LordeRel;
public class ConsumerVisual : IreneDrawingVisual, IIreneObjectInfo
{
    #region declarations
    public const double LIMITSCALING = 1.0;

    /// <summary>
    /// Fallback outline in design units. It spans 28 units across, the value of _designSize that
    /// ConsumerGeometry divides by.
    /// </summary>
    private static readonly Point[] _consumerShape =
    [
        new(-14, 14),
        new(14, 14),
        new(14, 0),
        new(0, -13),
        new(-14, 0)
    ];

    private static SolidColorBrush _negativeBrush = System.Windows.Media.Brushes.Green;
    private static SolidColorBrush _positiveBrush = System.Windows.Media.Brushes.DarkMagenta;
    private static readonly double _designSize = 28;
    private static double _size = 20;
    private static double _penSize = 1;
    private static readonly Geometry _geometry = null;
    /// <summary>
    /// This initializer runs before the static constructor body, which freezes the pen.
    /// </summary>
    private static Pen _highLitePen = new(Brushes.Red, PenSizeCanvas() * IreneDraw.HiLitePaddingFactor);

    #endregion declarations
    #region constructors

    static ConsumerVisual()
    {
        _highLitePen.Freeze();

        // A themed drawing resource is preferred; the built-in outline is used only when the
        // resource is missing or not a DrawingImage holding a GeometryDrawing.
        var dw = Application.Current.TryFindResource("draw_nodeconsumer");
        if (dw is DrawingImage { Drawing: GeometryDrawing drawing })
        {
            _geometry = drawing.Geometry;
        }
        else
        {
            _geometry = DrawUtils.CreateGeometry(_consumerShape, true, true, false);
        }
        // Freezing lets every clone made in ConsumerGeometry start from an immutable shared
        // source.
        _geometry.Freeze();
    }

    /// <summary>
    /// These bounds use scale 1.0 and no stroke inflation. DrawOnBitmap replaces them on each draw
    /// with scaled, pen-inflated values.
    /// </summary>
    public ConsumerVisual(INodeConsumer consumer)
    {
        Consumer = consumer;
        var geometry = ConsumerGeometry(consumer, Transformations.WorldToDevicePoint(consumer.Position), 1.0);
        _pixelBounds = geometry.Bounds;
        _worldBounds = Transformations.DeviceToWorldGeoRectangleD(geometry.Bounds);
    }

    #endregion constructors
    #region properties

    public INodeConsumer Consumer { get; }
    /// <summary>
    /// Only the highlight pen is cached, so only it is rebuilt here. Drawing pens are created fresh
    /// on each call through GetPen.
    /// </summary>
    public static double PenSize
    {
        get => _penSize;
        set
        {
            if (_penSize != value)
            {
                _penSize = value;
                UpdateHighLitePen();
                VisualChanged?.Invoke();
            }
        }
    }

    public static double PenSizeCanvas()
    {
        return _penSize * Transformations.CSToEPSG3857;
    }

    public static Point[] Shape => [.. _consumerShape];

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

    /// <summary>
    /// Keeps full size until MetersPerPixel passes the design scale, then shrinks in inverse
    /// proportion. For a consumer with scale 1: at 0.5 m/px the result is 1/max(1,0.5)=1, and at 4
    /// m/px it is 0.25. A supplier uses 50, so at 100 m/px it gets 50/100=0.5.
    /// </summary>
    public override double GetVisualScale(double scale)
    {
        var designscale = Consumer.IsSupplier ? 50d : 1d;
        return designscale * scale / Math.Max(designscale, Transformations.MetersPerPixel);
    }

    public override double GetVisualScaleFromTheme(IreneDraw ireneDraw, double scale)
    {
        // Suppliers take their size factor from the station theme and consumers from the consumer
        // theme.
        return GetVisualScale(scale) * (Consumer.IsSupplier ? ireneDraw.ActiveStationTheme.GetSizeScale(Consumer) : ireneDraw.ActiveConsumerTheme.GetSizeScale(Consumer));
    }


    public static Color PositiveColor => _positiveBrush.Color;
    public static Color NegativeColor => _negativeBrush.Color;

    public static SolidColorBrush PositiveBrush
    {
        get => _positiveBrush;
        set
        {
            // The check covers both color and opacity. A brush that matches in both is ignored and
            // is not frozen.
            if (!_positiveBrush.Color.Equals(value.Color) || _positiveBrush.Opacity != value.Opacity)
            {
                _positiveBrush = value;
                _positiveBrush.Freeze();
                UpdateHighLitePen();
                VisualChanged?.Invoke();
            }
        }
    }

    public static SolidColorBrush NegativeBrush
    {
        get => _negativeBrush;
        set
        {
            if (!_negativeBrush.Color.Equals(value.Color) || _negativeBrush.Opacity != value.Opacity)
            {
                _negativeBrush = value;
                _negativeBrush.Freeze();
                VisualChanged?.Invoke();
            }
        }
    }

    public override SolidColorBrush GetBrush()
    {
        // Negative energy or any supplier picks the negative brush. A consumer with E_kW of
        // exactly 0 gets the positive brush.
        if (Consumer.E_kW < 0.0 || Consumer.IsSupplier)
            return _negativeBrush;
        else
            return _positiveBrush;
    }

    private static Pen GetPen(SolidColorBrush brush, double scale)
    {
        var pen = new Pen(brush, PenSizeCanvas() * scale);
        pen.Freeze();
        return pen;
    }

    public override void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
    {
        // Freeze the brush to make it thread safe.
        brush.Freeze();

        // The pen width and the geometry both use the same visual scale, so the stroke shrinks
        // along with the outline.
        var designscale = GetVisualScale(scale);
        var pen = GetPen(brush, designscale);
        _lineThickness = pen.Thickness;

        _deviceCoordinates =
        [
            Transformations.WorldToDevicePoint(Consumer.Position),
        ];
        var geometry = ConsumerGeometry(Consumer, _deviceCoordinates[0], designscale);
        _pixelBounds = geometry.Bounds;
        // Widens the hit and redraw area by half the stroke, since the stroke straddles the
        // outline. The world bounds below are computed from the uninflated rectangle.
        _pixelBounds.Inflate(0.5 * _lineThickness, 0.5 * _lineThickness);
        _worldBounds = Transformations.DeviceToWorldGeoRectangleD(geometry.Bounds);
        geometry.Freeze();

        dc.DrawGeometry(brush, pen, geometry);
        _visible = true;
    }

    public static event Action? VisualChanged;
    /// <summary>
    /// Drops every subscriber at once. No instance is notified afterwards.
    /// </summary>
    public static void CleanUpVisualChanged()
    {
        VisualChanged = null;
    }

    /// <summary>
    /// Highlight width is the cached highlight pen thickness, PenSizeCanvas() times
    /// HiLitePaddingFactor, multiplied by scale.
    /// </summary>
    public static Pen HiLitePen(double scale = 1.0)
    {
        return HiLitePen(Colors.Red, scale);
    }
    public static Pen HiLitePen(Color clr, double scale = 1.0)
    {
        return HiLitePen(new SolidColorBrush(clr), scale);
    }
    public static Pen HiLitePen(SolidColorBrush brush, double scale = 1.0)
    {
        // A frozen brush is copied first. An unfrozen brush is changed and frozen with the pen,
        // which MarkedObjectVisual relies on for its half-transparent fill.
        Pen pen = new(brush.IsFrozen ? brush.Clone() : brush, _highLitePen.Thickness * scale);
        pen.Brush.Opacity = 0.5;
        pen.Freeze();
        return pen;
    }

    public static Geometry ConsumerGeometry(INodeConsumer consumer, Point location, double scale)
    {
        if (consumer == null) throw new ArgumentNullException(nameof(consumer));

        // Cloning a frozen geometry gives an unfrozen copy whose Transform may be set. The shared
        // _geometry stays untouched.
        Geometry geometry = _geometry.Clone();
        // With the default Size of 20, the factor at scale 1 is 20/28, about 0.714.
        geometry.Transform = DrawUtils.ScaleAndMoveToLocation(scale * _size / _designSize, location, geometry.Transform);
        return geometry;
    }
    private static void UpdateHighLitePen()
    {
        _highLitePen = new Pen(Brushes.Red, PenSizeCanvas() * IreneDraw.HiLitePaddingFactor);
        _highLitePen.Freeze();
    }
    #endregion public methods

    #region IIreneObjectInfo implementation
    public string ObjectInfo
    {
        get
        {
            UnitsConversion.Units units = UnitsConversion.Units.Instance;
            // These lines write into the shared Units singleton, so the Calc gas values stay set
            // for later conversions elsewhere. Without a Calc, the current values are kept.
            units.GCV = Consumer.Calc != null ? Consumer.Calc.Parent.Gas.Hi : units.GCV;
            units.Density = Consumer.Calc != null ? Consumer.Calc.Parent.Gas.Dens : units.Density;
            var stringBuilder = new System.Text.StringBuilder();
            if (Consumer.IsConsumer)
            {
                stringBuilder.AppendLine($"{Resources.OBJ_Consumer}: {Consumer.Name}");
                stringBuilder.AppendLine($"{Resources.OBJ_Code}: {Consumer.Code}");
                stringBuilder.AppendLine($"{Resources.OBJ_PeakDemand}: {units.ConvertFromSystem(UnitsConversion.UnitType.Flow, Consumer.Q_m3h).UseDecimalPlaces(Theme.DecimalPlacesFlow)} {units.FlowUserUnit.Abbreviation}");
                // Shows 0 when no calculation result is attached. Append rather than AppendLine
                // leaves no trailing newline.
                stringBuilder.Append($"{Resources.OBJ_CalculatedDemand}: {((Consumer.Calc != null ? units.ConvertFromSystem(UnitsConversion.UnitType.Flow, Consumer.Calc.Q_m3h) : 0).UseDecimalPlaces(Theme.DecimalPlacesFlow))} {units.FlowUserUnit.Abbreviation}");
            }
            else
            {
                stringBuilder.AppendLine($"{Resources.OBJ_Supplier}: {Consumer.Name}");
                stringBuilder.AppendLine($"{Resources.OBJ_Code}: {Consumer.Code}");
                // The supplier branch negates the flows for display, so supply appears with the
                // opposite sign of the stored Q_m3h.
                stringBuilder.AppendLine($"{Resources.OBJ_PeakSupply}: {units.ConvertFromSystem(UnitsConversion.UnitType.Flow, Consumer.Q_m3h).NegateNumber().UseDecimalPlaces(Theme.DecimalPlacesFlow)} {units.FlowUserUnit.Abbreviation}");
                stringBuilder.Append($"{Resources.OBJ_CalculatedSupply}: {((Consumer.Calc != null ? units.ConvertFromSystem(UnitsConversion.UnitType.Flow, Consumer.Calc.Q_m3h) : 0).NegateNumber().UseDecimalPlaces(Theme.DecimalPlacesFlow))} {units.FlowUserUnit.Abbreviation}");
            }

            return stringBuilder.ToString();
        }
    }
    #endregion IIreneObjectInfo implementation

}
