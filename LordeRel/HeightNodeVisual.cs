/*
 * Draws a height (altitude) node as a filled outline and supplies its name, code and altitude
 * text. The static constructor loads the themed drawing or the fallback triangle and bakes a
 * CSToEPSG3857 scale into its transform. It also builds the drawing and highlight pens through
 * UpdateDrawingPen, so both pens exist before any instance is used. HeightNodeGeometry clones and
 * positions the outline at a fixed Size/_designSize factor. DrawOnBitmap computes the bounds at
 * the screen position, then shifts the geometry to the bitmap-relative position before painting.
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

public class HeightNodeVisual : IreneDrawingVisual, IIreneObjectInfo
{
    #region declarations
    private static SolidColorBrush _brush = Brushes.DarkBlue;
    private static double _size = 20;
    private const double _designSize = 28;
    private static double _penSize = 1;

    /// <summary>
    /// Fallback triangle in design units.
    /// </summary>
    private static readonly Point[] _heightNodeShape =
    [
        new (-14, 8.08),
        new (14, -8.08),
        new (0, -16.17)
    ];

    private static Pen _drawingPen;
    private static readonly Geometry _geometry = null;

    private static Pen _highLitePen;
    #endregion declarations
    #region constructors

    static HeightNodeVisual()
    {
        var dw = Application.Current.TryFindResource("draw_altitude");
        if (dw is DrawingImage { Drawing: GeometryDrawing drawing })
        {
            _geometry = drawing.Geometry;
        }
        else
        {
            _geometry = DrawUtils.CreateGeometry(_heightNodeShape, true, true, false);
        }
        // This base transform is passed into ScaleAndMoveToLocation by HeightNodeGeometry, so
        // every clone starts from it.
        _geometry.Transform = DrawUtils.Scale(Transformations.CSToEPSG3857);
        _geometry.Freeze();

        UpdateDrawingPen();
    }

    /// <summary>
    /// Bounds use the unscaled Size factor and no stroke inflation. DrawOnBitmap replaces them.
    /// </summary>
    public HeightNodeVisual(IHeightNode heightNode)
    {
        HeightNode = heightNode;
        var geometry = HeightNodeGeometry(HeightNode, Transformations.WorldToDevicePoint(HeightNode.Position));
        _pixelBounds = geometry.Bounds;
        _worldBounds = Transformations.DeviceToWorldGeoRectangleD(geometry.Bounds);
    }

    #endregion constructors
    #region properties
    public static double PenSizeCanvas()
    {
        return _penSize * Transformations.CSToEPSG3857;
    }

    public IHeightNode HeightNode { get; }

    public static event Action? VisualChanged;
    public static void CleanUpVisualChanged()
    {
        VisualChanged = null;
    }

    public static Pen HiLitePen => _highLitePen;

    public static Pen MarkerPen(Color clr)
    {
        return MarkerPen(new SolidColorBrush(clr));
    }
    /// <summary>
    /// The marker pen takes its width from the highlight pen, so it follows PenSize changes.
    /// </summary>
    public static Pen MarkerPen(SolidColorBrush brush)
    {
        // The marker pen takes its width from the highlight pen, so it follows PenSize changes.
        // A frozen brush is copied first. An unfrozen brush is changed and frozen with the pen,
        // which MarkedObjectVisual relies on for its half-transparent fill.
        Pen pen = new(brush.IsFrozen ? brush.Clone() : brush, _highLitePen.Thickness);
        pen.Brush.Opacity = 0.5;
        pen.Freeze();
        return pen;
    }


    public static double PenSize
    {
        get => _penSize;
        set
        {
            if (_penSize != value)
            {
                _penSize = value;
                UpdateDrawingPen();
                VisualChanged?.Invoke();
            }
        }
    }

    public static Point[] Shape => [.. _heightNodeShape];

    public static double Size
    {
        get =>
             _size;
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
            // Only color is compared, so a brush that differs only in opacity is ignored.
            if (_brush.Color != value.Color)
            {
                _brush = value;
                _brush.Freeze();
                UpdateDrawingPen();
                VisualChanged?.Invoke();
            }
        }
    }

    /// <summary>
    /// This is the shared node brush. DrawOnBitmap fills with the brush passed to it and strokes
    /// with _drawingPen.
    /// </summary>
    public override SolidColorBrush GetBrush()
    {
        return _brush;
    }

    #endregion properties
    #region public methods
    public static Geometry HeightNodeGeometry(IHeightNode heightNode, Point location)
    {
        if (heightNode == null) throw new ArgumentNullException(nameof(heightNode));

        Geometry geometry = _geometry.Clone();
        // The factor does not depend on zoom. With the default Size of 20 it is 20/28, about
        // 0.714.
        var transformG = DrawUtils.ScaleAndMoveToLocation(_size / _designSize, location, geometry.Transform);
        geometry.Transform = transformG;
        return geometry;
    }
    private static Pen GetPen(SolidColorBrush brush, double scale)
    {
        Pen pen = new(brush, PenSizeCanvas() * scale);
        pen.Freeze();
        return pen;
    }
    /// <summary>
    /// Both pens are rebuilt together. The highlight pen is red at half opacity, with a width of
    /// PenSizeCanvas() times HiLitePaddingFactor.
    /// </summary>
    private static void UpdateDrawingPen()
    {
        _drawingPen = new Pen(_brush, PenSizeCanvas());
        _drawingPen.Freeze();
        var highLitePenBrush = new SolidColorBrush(Colors.Red)
        {
            Opacity = 0.5
        };
        _highLitePen = new Pen(highLitePenBrush, PenSizeCanvas() * IreneDraw.HiLitePaddingFactor);
        _highLitePen.Freeze();
    }
    #endregion public methods

    #region DrawingVisualObject overrides
    public override void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale)
    {
        // Freeze the brush to make it thread safe.
        brush.Freeze();

        _deviceCoordinates =
        [
            Transformations.WorldToDevicePoint(HeightNode.Position),
        ];
        // Same world point, projected relative to bitmapLocation rather than to the screen.
        var bitmapDeviceLocation = Transformations.WorldToDevicePoint(HeightNode.Position, bitmapLocation);

        var geometry = HeightNodeGeometry(HeightNode, _deviceCoordinates[0]);

        _lineThickness = _drawingPen.Thickness;
        // Bounds come from the screen-positioned geometry, before the shift below, so hit testing
        // uses screen coordinates.
        _pixelBounds = geometry.Bounds;
        _pixelBounds.Inflate(0.5 * _lineThickness, 0.5 * _lineThickness);
        _worldBounds = Transformations.DeviceToWorldGeoRectangleD(geometry.Bounds);

        // Moves the outline by the difference between the two device positions, so it lands at the
        // right place on the bitmap.
        geometry.Transform = DrawUtils.Move((bitmapDeviceLocation - _deviceCoordinates[0]), geometry.Transform);
        geometry.Freeze();
        dc.DrawGeometry(brush, _drawingPen, geometry);

        _visible = true;
    }




    #endregion DrawingVisual overrides
    #region IIreneObjectInfo implementation
    public string ObjectInfo
    {
        get
        {
            UnitsConversion.Units units = UnitsConversion.Units.Instance;
            var stringBuilder = new System.Text.StringBuilder();
            stringBuilder.AppendLine($"{Resources.OBJ_Altitude}: {HeightNode.Name}");
            stringBuilder.AppendLine($"{Resources.OBJ_Code}: {HeightNode.Code}");
            // The altitude line has no label. H_m is converted from meters to the user's length
            // unit.
            stringBuilder.Append($"{((units.ConvertFromSystem(UnitsConversion.UnitType.Length, HeightNode.H_m)).UseDecimalPlaces(Theme.DecimalPlacesLength))} {units.LengthUserUnit.Abbreviation}");
            return stringBuilder.ToString();
        }
    }
    #endregion IIreneObjectInfo implementation
}
