/*
 * Draws profile consumer and supplier markers onto a map bitmap and builds their info text,
 * choosing the supplier or consumer variant of every pen, brush, size and geometry by IsSupplier.
 * Pens, brushes, sizes and two frozen template geometries are static and shared by all instances.
 * The appearance setters rebuild the affected pens and raise VisualChanged only when the value
 * really changes. The static constructor freezes the pens built by the field initializers and
 * loads both geometries from application resources, falling back to the five-point shape. Each
 * DrawOnBitmap call scales a clone of the template to the marker's device position, records its
 * pixel and world bounds, and may add a dashed connection line.
 */
using ZaldeRex;
using LordeRel.Extensions;
using LordeRel.Themes;
using IreneTransformations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using UnitsConversion;
using UnitType = UnitsConversion.UnitType;

namespace LordeRel;

public class ProfileConsumerVisual : IreneDrawingVisual, IIreneObjectInfo
{
    /// <summary>
    /// Shared opacity, applied here and again to any brush accepted by the
    /// BrushActiveProfileConsumer setter.
    /// </summary>
    static readonly double OPACITY = 0.7;
    static SolidColorBrush _brushActiveProfileConsumer = new SolidColorBrush(Colors.SlateGray) { Opacity = OPACITY };
    static SolidColorBrush _brushActiveProfileSupplier = Brushes.Green;
    static readonly double _penSizeConnection = 0.5;
    static double _sizeProfileConsumer = 20.0;
    static double _sizeProfileSupplier = 20.0;
    /// <summary>
    /// Size the template shape is designed at; configured sizes are divided by it, so a size of 20
    /// gives a factor of 20/28 ≈ 0.714 on top of the visual scale.
    /// </summary>
    const double _designSizeConsumer = 28.0;
    static double _penSizeProfileConsumer = 2.0;
    static double _penSizeProfileSupplier = 2.0;
    /// <summary>
    /// Fallback outline in design units, about 28 wide and 27 high around the origin; it is used
    /// for both kinds when the resource lookup fails.
    /// </summary>
    static readonly IEnumerable<Point> _profileConsumerShape = new Point[]
    {
        new(-14, 14),
        new(14, 14),
        new(14, 0),
        new(0, -13),
        new(-14, 0)
    };

    /// <summary>
    /// Static field initializers run in text order before the static constructor, so the brush and
    /// pen size used here are already set; this pen is frozen in the static constructor.
    /// </summary>
    static Pen _activePenProfileConsumer = new(_brushActiveProfileConsumer, PenSizeProfileConsumerCanvas());

    static Pen _activePenProfileSupplier = new(_brushActiveProfileSupplier, PenSizeProfileSupplierCanvas());
    /// <summary>
    /// Starts black and dashed; SetColourConnectionPen replaces it with a pen that has no dash
    /// style.
    /// </summary>
    static Pen _connectionPen = new(Brushes.Black, _penSizeConnection) { DashStyle = DashStyles.Dash };

    /// <summary>
    /// The geometry is built at scale 1 so the bounds hold values before the first DrawOnBitmap
    /// call.
    /// </summary>
    public ProfileConsumerVisual(IProfileConsumer profileConsumer)
    {
        ProfileConsumer = profileConsumer;
        var geometry = ProfileConsumerGeometry(ProfileConsumer, Transformations.WorldToDevicePoint(ProfileConsumer.Position), 1);
        _pixelBounds = geometry.Bounds;
        _worldBounds = Transformations.DeviceToWorldGeoRectangleD(geometry.Bounds);
    }

    /// <summary>
    /// Static, so one subscriber list is shared by every instance and every appearance setter.
    /// </summary>
    public static event Action VisualChanged;

    /// <summary>
    /// A static event keeps its subscribers referenced until cleared; this drops them all.
    /// </summary>
    public static void CleanUpVisualChanged()
    {
        VisualChanged = null;
    }

    /// <summary>
    /// Alpha 100 of 255 is about 39% opacity; the pen is frozen because it is shared by every draw
    /// call.
    /// </summary>
    public static void SetColourConnectionPen(SolidColorBrush brush)
    {
        _connectionPen = new Pen(new SolidColorBrush(Color.FromArgb(100, brush.Color.R, brush.Color.G, brush.Color.B)), _penSizeConnection);
        _connectionPen.Freeze();
    }

    /// <summary>
    /// The scale multiplies the thickness of the matching red highlight pen, so the result tracks
    /// the current pen size setting.
    /// </summary>
    public static Pen HilitePen(IProfileConsumer profileConsumer, SolidColorBrush brush, double scale = 1)
    {
        return profileConsumer.IsSupplier ? HiLitePenSupplier(brush, scale) : HiLitePen(brush, scale);
    }

    static Pen HiLitePen(SolidColorBrush brush, double scale = 1)
    {
        // The brush is assigned to the pen and then set to half opacity, so the caller's brush is
        // changed as well, not a copy; a frozen brush is copied first.
        var pen = new Pen(brush.IsFrozen ? brush.Clone() : brush, _highLitePen.Thickness * scale) { Brush = { Opacity = 0.5 } };
        pen.Freeze();
        return pen;
    }

    /// <summary>
    /// Same as HiLitePen, but the base thickness comes from the supplier highlight pen.
    /// </summary>
    static Pen HiLitePenSupplier(SolidColorBrush brush, double scale = 1)
    {
        var pen = new Pen(brush.IsFrozen ? brush.Clone() : brush, _highLitePenSupplier.Thickness * scale) { Brush = { Opacity = 0.5 } };
        pen.Freeze();
        return pen;
    }

    public IProfileConsumer ProfileConsumer { get; }

    public static double PenSizeProfileConsumer
    {
        get => _penSizeProfileConsumer;
        set
        {
            // Setting the same value again rebuilds nothing and raises no event; both the active
            // pen and the highlight pen depend on this size, so both are rebuilt.
            if (_penSizeProfileConsumer != value)
            {
                _penSizeProfileConsumer = value;
                UpdateActivePenProfileConsumer();
                VisualChanged?.Invoke();
            }
        }
    }

    /// <summary>
    /// Multiplies the configured size by Transformations.CSToEPSG3857 to give the width used by the
    /// active and highlight pens.
    /// </summary>
    public static double PenSizeProfileConsumerCanvas()
    {
        return _penSizeProfileConsumer * Transformations.CSToEPSG3857;
    }

    /// <summary>
    /// Same conversion for the fixed connection width of 0.5.
    /// </summary>
    public static double PenSizeConnectionCanvas()
    {
        return _penSizeConnection * Transformations.CSToEPSG3857;
    }

    public static double PenSizeProfileSupplier
    {
        get => _penSizeProfileSupplier;
        set
        {
            // As for consumers: the update rebuilds the supplier's active and highlight pens
            // before listeners are told.
            if (_penSizeProfileSupplier != value)
            {
                _penSizeProfileSupplier = value;
                UpdateActivePenProfileSupplier();
                VisualChanged?.Invoke();
            }
        }
    }

    public static double PenSizeProfileSupplierCanvas()
    {
        return _penSizeProfileSupplier * Transformations.CSToEPSG3857;
    }

    public static SolidColorBrush BrushActiveProfileConsumer
    {
        get => _brushActiveProfileConsumer;
        set
        {
            // Only a change of colour counts; a brush with the same colour but different opacity
            // is ignored, and an accepted brush is forced to the shared opacity; a frozen brush is
            // copied first.
            if (!_brushActiveProfileConsumer.Color.Equals(value.Color))
            {
                if (value.IsFrozen)
                {
                    value = value.Clone();
                }
                value.Opacity = OPACITY;
                _brushActiveProfileConsumer = value;
                UpdateActivePenProfileConsumer();
                VisualChanged?.Invoke();
            }
        }
    }

    public static SolidColorBrush BrushActiveProfileSupplier
    {
        get => _brushActiveProfileSupplier;
        set
        {
            // Unlike the consumer brush, an opacity change alone counts here, and the brush is
            // stored as given, with no copy and no opacity change.
            if (!_brushActiveProfileSupplier.Color.Equals(value.Color)
                || _brushActiveProfileSupplier.Opacity != value.Opacity)
            {
                _brushActiveProfileSupplier = value;
                UpdateActivePenProfileSupplier();
                VisualChanged?.Invoke();
            }
        }
    }

    /// <summary>
    /// A new array each call, so callers cannot alter the shared shape.
    /// </summary>
    public static Point[] Shape => _profileConsumerShape.ToArray();

    /// <summary>
    /// Only raises the event; no pen depends on marker size, which enters only the geometry scale.
    /// </summary>
    public static double SizeProfileConsumer
    {
        get => _sizeProfileConsumer;
        set
        {
            if (_sizeProfileConsumer != value)
            {
                _sizeProfileConsumer = value;
                VisualChanged?.Invoke();
            }
        }
    }

    public static double SizeProfileSupplier
    {
        get => _sizeProfileSupplier;
        set
        {
            if (_sizeProfileSupplier != value)
            {
                _sizeProfileSupplier = value;
                VisualChanged?.Invoke();
            }
        }
    }

    /// <summary>
    /// Positive colour is the consumer brush colour; NegativeColor below is the supplier's.
    /// </summary>
    public static Color PositiveColor => _brushActiveProfileConsumer.Color;

    public static Color NegativeColor => _brushActiveProfileSupplier.Color;


    public override SolidColorBrush GetBrush()
    {
        return ProfileConsumer.IsSupplier ? _brushActiveProfileSupplier : _brushActiveProfileConsumer;
    }

    /// <summary>
    /// With s = 50 for suppliers and 1 for consumers, the result is scale while MetersPerPixel ≤ s,
    /// then scale·s/MetersPerPixel; e.g. a consumer at 10 m per pixel draws at scale/10, a supplier
    /// at 100 at scale/2.
    /// </summary>
    public override double GetVisualScale(double scale)
    {
        double size = ProfileConsumer.IsSupplier ? 50.0 : 1.0;
        return Math.Max(1.0, size) * scale / Math.Max(size, Transformations.MetersPerPixel);
    }

    public override double GetVisualScaleFromTheme(IreneDraw ireneDraw, double scale)
    {
        // Multiplies by the size scale from the station theme for suppliers and from the consumer
        // theme otherwise.
        return GetVisualScale(scale) *
               (ProfileConsumer.IsSupplier
                   ? ireneDraw.ActiveStationTheme.GetSizeScale(ProfileConsumer)
                   : ireneDraw.ActiveConsumerTheme.GetSizeScale(ProfileConsumer));
    }

    Pen GetPen(SolidColorBrush brush, double scale)
    {
        // The width is the canvas pen size times the visual scale, so the stroke shrinks along
        // with the marker.
        var pen = ProfileConsumer.IsSupplier
            ? new Pen(brush, PenSizeProfileSupplierCanvas() * scale)
            : new Pen(brush, PenSizeProfileConsumerCanvas() * scale);
        pen.Freeze();
        return pen;
    }

    public override void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
    {
        var visualScale = GetVisualScale(scale);
        var pen = GetPen(brush, visualScale);
        // The stroke straddles the outline, so the pixel bounds are widened by half the thickness
        // on each side; the world bounds below use the unwidened geometry bounds.
        _lineThickness = pen.Thickness;
        _deviceCoordinates = new[] { Transformations.WorldToDevicePoint(ProfileConsumer.Position) };
        var geometry = ProfileConsumerGeometry(ProfileConsumer, _deviceCoordinates[0], visualScale);
        _pixelBounds = geometry.Bounds;
        _pixelBounds.Inflate(0.5 * _lineThickness, 0.5 * _lineThickness);
        _worldBounds = Transformations.DeviceToWorldGeoRectangleD(geometry.Bounds);
        // The geometry is a per-call clone, so freezing it here does not affect the shared
        // template.
        geometry.Freeze();
        dc.DrawGeometry(null, pen, geometry);
        // The line runs from the connection point to the marker's device position and is drawn
        // only when a calculation exists and its connection is valid.
        if (ProfileConsumer.Calc != null && !ProfileConsumer.Calc.Connection.IsInvalid)
        {
            var c = Transformations.WorldToDevicePoint(ProfileConsumer.Calc.Connection);
            dc.DrawLine(_connectionPen, c, _deviceCoordinates[0]);
        }
        _visible = true;
    }

    public static Geometry ProfileConsumerGeometry(IProfileConsumer profileConsumer, Point location, double scale)
    {
        if (profileConsumer == null) throw new ArgumentNullException(nameof(profileConsumer));
        // Cloning a frozen template gives a copy whose Transform can be set; e.g. scale 0.5 and
        // size 20 give a factor of 0.5·20/28 ≈ 0.357.
        var result = profileConsumer.IsSupplier ? _geometrySupplier.Clone() : _geometry.Clone();
        result.Transform = DrawUtils.ScaleAndMoveToLocation(scale * (profileConsumer.IsSupplier ? _sizeProfileSupplier : _sizeProfileConsumer) / _designSizeConsumer, location, result.Transform);
        return result;
    }

    /// <summary>
    /// Set first in the static constructor and then rebuilt by the Update methods; HiLitePen and
    /// HiLitePenSupplier take their thickness from these.
    /// </summary>
    static Pen _highLitePen;
    static Pen _highLitePenSupplier;

    /// <summary>
    /// Returns the shared frozen pens, so callers must not try to change them.
    /// </summary>
    public static Pen ProfileConsumerPen(IProfileConsumer profileConsumer)
    {
        if (profileConsumer == null) throw new ArgumentNullException(nameof(profileConsumer));
        return profileConsumer.IsSupplier ? _activePenProfileSupplier : _activePenProfileConsumer;
    }

    public static SolidColorBrush ProfileConsumerBrush(IProfileConsumer profileConsumer)
    {
        if (profileConsumer == null) throw new ArgumentNullException(nameof(profileConsumer));
        return profileConsumer.IsSupplier ? _brushActiveProfileSupplier : _brushActiveProfileConsumer;
    }

    private static void UpdateActivePenProfileConsumer()
    {
        // Both pens are rebuilt from the current brush and size and frozen so they can be shared.
        _activePenProfileConsumer = new Pen(_brushActiveProfileConsumer, PenSizeProfileConsumerCanvas());
        _activePenProfileConsumer.Freeze();
        _highLitePen = new Pen(Brushes.Red, PenSizeProfileConsumerCanvas() * IreneDraw.HiLitePaddingFactor);
        _highLitePen.Freeze();
    }

    private static void UpdateActivePenProfileSupplier()
    {
        _activePenProfileSupplier = new Pen(_brushActiveProfileSupplier, PenSizeProfileSupplierCanvas());
        _activePenProfileSupplier.Freeze();
        _highLitePenSupplier = new Pen(Brushes.Red, PenSizeProfileSupplierCanvas() * IreneDraw.HiLitePaddingFactor);
        _highLitePenSupplier.Freeze();
    }

    static readonly Geometry _geometry;
    static readonly Geometry _geometrySupplier;

    static ProfileConsumerVisual()
    {
        _activePenProfileConsumer.Freeze();
        _highLitePen = new Pen(Brushes.Red, PenSizeProfileConsumerCanvas() * IreneDraw.HiLitePaddingFactor);
        _highLitePen.Freeze();
        _highLitePenSupplier = new Pen(Brushes.Red, PenSizeProfileSupplierCanvas() * IreneDraw.HiLitePaddingFactor);
        _highLitePenSupplier.Freeze();
        _activePenProfileSupplier.Freeze();
        _connectionPen.Freeze();

        // Only a DrawingImage whose Drawing is a GeometryDrawing is accepted; any other resource
        // or none falls back to the built-in shape.
        if(Application.Current.TryFindResource("draw_nodeconsumer") is DrawingImage { Drawing: GeometryDrawing drawing })
            _geometry = drawing.Geometry;
        else
            _geometry = DrawUtils.CreateGeometry(_profileConsumerShape, true, true, false);

        // Freezing makes the template immutable; ProfileConsumerGeometry works on clones.
        _geometry.Freeze();

        if (Application.Current.TryFindResource("draw_supplier") is DrawingImage { Drawing: GeometryDrawing drawing2 })
            _geometrySupplier = drawing2.Geometry;
        else
            _geometrySupplier = DrawUtils.CreateGeometry(_profileConsumerShape, true, true, false);
        
        _geometrySupplier.Freeze();
    }

    public string ObjectInfo
    {
        get
        {
            // The Units singleton's GCV and density are overwritten from the calculation's gas
            // before converting, so the flow conversions use that gas; without a calculation the
            // previous values stay.
            var units = Units.Instance;
            units.GCV = ProfileConsumer.Calc != null
                ? ProfileConsumer.Calc.Parent.Gas.Hi
                : units.GCV;
            units.Density = ProfileConsumer.Calc != null
                ? ProfileConsumer.Calc.Parent.Gas.Dens
                : units.Density;
            var sb = new StringBuilder();
            if (ProfileConsumer.IsSupplier)
            {
                sb.AppendLine($"{Properties.Resources.OBJ_ProfileSupplier}: {ProfileConsumer.Name}");
                sb.AppendLine($"{Properties.Resources.OBJ_Code}: {ProfileConsumer.Code}");
                // Supplier flows go through NegateNumber, which the consumer lines skip.
                sb.AppendLine($"{Properties.Resources.OBJ_PeakSupply}: {units.ConvertFromSystem(UnitType.Flow, ProfileConsumer.Qpeak_m3h).NegateNumber().UseDecimalPlaces(Theme.DecimalPlacesFlow)} {units.FlowUserUnit.Abbreviation}");
                // Without a calculation the calculated flow is shown as 0; Append leaves no
                // trailing line break.
                sb.Append($"{Properties.Resources.OBJ_CalculatedSupply}: {(ProfileConsumer.Calc != null ? units.ConvertFromSystem(UnitType.Flow, ProfileConsumer.Calc.Q_m3h) : 0.0).NegateNumber().UseDecimalPlaces(Theme.DecimalPlacesFlow)} {units.FlowUserUnit.Abbreviation}");
            }
            else
            {
                sb.AppendLine($"{Properties.Resources.OBJ_ProfileConsumer}: {ProfileConsumer.Name}");
                sb.AppendLine($"{Properties.Resources.OBJ_Code}: {ProfileConsumer.Code}");
                sb.AppendLine($"{Properties.Resources.OBJ_PeakDemand}: {units.ConvertFromSystem(UnitType.Flow, ProfileConsumer.Qpeak_m3h).UseDecimalPlaces(Theme.DecimalPlacesFlow)} {units.FlowUserUnit.Abbreviation}");
                sb.Append($"{Properties.Resources.OBJ_CalculatedDemand}: {(ProfileConsumer.Calc != null ? units.ConvertFromSystem(UnitType.Flow, ProfileConsumer.Calc.Q_m3h) : 0.0).UseDecimalPlaces(Theme.DecimalPlacesFlow)} {units.FlowUserUnit.Abbreviation}");
            }

            return sb.ToString();
        }
    }
}
