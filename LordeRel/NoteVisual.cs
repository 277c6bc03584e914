using ZaldeRex;
using LordeRel.Properties;
using IreneTransformations;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace LordeRel;
/// <summary>Class to manage the shape, colour and location of a
/// <see cref="ZaldeRex.IPostIt"/> when it is 
/// drawn on top of other objects on the main screen</summary>
[DebuggerDisplay("Shape visual for note {Note.TimeStamp} {Note.ShortText}")]
public class NoteVisual : IreneDrawingVisual, IIreneObjectInfo {
    private static SolidColorBrush _brush = Brushes.Black;
    /// <summary>
    /// The pin is designed at _designSize and drawn at _size, so the scale factor is _size /
    /// _designSize (20 / 28 ≈ 0.714 at scale 1).
    /// </summary>
    private static double _size = 20; //same as drawnShape class
    private static readonly double _designSize = 28;//size specified in xaml
    private static double _penSize = 1;
    private static readonly IEnumerable<Point> _pinShape = new[] {//flag pole
            new Point(0.5,   0.5),
            new Point(-0.5, -0.5),
    };
    private static Pen _drawingPen;
    private static readonly Pen _highLitePen;
    /// <summary>
    /// Frozen once in the static constructor and only ever cloned afterwards.
    /// </summary>
    private static readonly Geometry _geometry = null;

    #region Constructors
    /// <summary>
    /// XAML-based static constructor for note visual.<br/>
    /// </summary>
    static NoteVisual() {
        // Both pens depend on PenSizeCanvas, so they must be built after _penSize is initialised.
        _drawingPen = new Pen(_brush, PenSizeCanvas());
        _drawingPen.Freeze();

        // The highlight pen is fixed at startup and does not follow later PenSize changes.
        _highLitePen = new Pen(Brushes.Red, PenSizeCanvas() * IreneDraw.HiLitePaddingFactor);
        _highLitePen.Freeze();

        _geometry = CreateGeometry();
        _geometry.Freeze();
    }

    private static Geometry CreateGeometry() {
        // This needs a running Application with the "draw_pin" resource; otherwise a simple
        // two-point pole shape is used.
        if (Application.Current.TryFindResource("draw_pin") is DrawingImage { Drawing: GeometryDrawing geometryRes }) {
            // The resource is cloned so the rotation below does not alter the shared resource.
            GeometryDrawing drawing = geometryRes.Clone();
            TransformGroup transform = new();
            transform.Children.Add(DrawUtils.Rotate(45d, new GeoPointD(10.5, 13.7, DrawUtils.CSdisplay)));
            drawing.Geometry.Transform = transform;
            return drawing.Geometry;
        } else {
            return DrawUtils.CreateGeometry(_pinShape, true, true, false);
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// Event handler that is called if any of the static properties 
    /// like pen size, pin size or brush colour are changed.
    /// </summary>
    public static event Action VisualChanged;

    /// <summary>
    /// Removes all registered objects from the visual changed event
    /// </summary>
    public static void CleanUpVisualChanged() {
        // Drops every subscriber, including ones added by other code.
        VisualChanged = null;
    }
    #endregion

    #region Properties

    /// <summary>High lite pen, thick red outline</summary>
    public static Pen HiLitePen => _highLitePen;

    /// <summary>
    ///Pen for drawing spot heights with a set thickness multiplied by the colour of the pin top'
    ///Note: Pen is always frozen so can be shared.
    /// </summary>
    /// <param name="clr">The colour of the pen for the pin top</param>
    /// <returns>The drawing pen</returns>
    public static Pen MarkerPen(Color clr) =>
        MarkerPen(new SolidColorBrush(clr));

    /// <summary>
    /// Note: Pen is always frozen so can be shared.
    /// </summary>
    /// <param name="brush">The colour of the pen for the pin top</param>
    /// <returns>The drawing pen</returns>
    public static Pen MarkerPen(SolidColorBrush brush) {
        // Marker pens take the highlight thickness, so they are as wide as the highlight outline.
        Pen markerPen = new(brush.IsFrozen ? brush.Clone() : brush, _highLitePen.Thickness);
        // Opacity is set on the brush passed in, before freezing; a frozen brush is copied first.
        markerPen.Brush.Opacity = 0.5;
        markerPen.Freeze();
        return markerPen;
    }

    /// <summary>
    /// The pen size to be multiplied by the scale to draw the pin pole
    /// </summary>
    public static double PenSize {
        get => _penSize;
        set {
            if (_penSize != value) {
                _penSize = value;
                UpdateDrawingPen();
                VisualChanged?.Invoke();
            }
        }
    }

    /// <summary>
    /// Width of paintbrush in projection coordinates
    /// </summary> 
    public static double PenSizeCanvas() => _penSize * Transformations.CSToEPSG3857;

    /// <summary>Pin size</summary> 
    public static double Size {
        get => _size;
        set {
            if (_size != value) {
                _size = value;
                VisualChanged?.Invoke();
            }
        }
    }

    /// <summary>
    /// The static brush for the pin top
    /// </summary>
    public static SolidColorBrush Brush {
        get => _brush;
        set {
            // Unchanged colour and opacity skip the update. A new brush is frozen here, so it must
            // not already be frozen by another owner.
            if (!(_brush.Color.Equals(value.Color) && _brush.Opacity == value.Opacity)) {
                _brush = value;
                _brush.Freeze();
                UpdateDrawingPen();
                VisualChanged?.Invoke();
            }
        }
    }

    public override SolidColorBrush GetBrush() => _brush;

    /// <summary>
    /// Updates the drawing pen with the current pen size and pin brush
    /// </summary>
    private static void UpdateDrawingPen() {
        _drawingPen = new Pen(_brush, PenSizeCanvas());
        _drawingPen.Freeze();
    }
    #endregion

    public override void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale) {
        // Freezing the caller's brush means it cannot be changed later.
        brush.Freeze();

        int scaleLineThickness = 1;
        // Thickness never drops below 2 pixels.
        _lineThickness = Math.Max(_drawingPen.Thickness * scaleLineThickness, 2d);

        Pen renderPen = new(brush, _lineThickness);
        renderPen.Freeze();

        _deviceCoordinates = new Point[] { Transformations.WorldToDevicePoint(Note.Position) };
        Point bmLocation = Transformations.WorldToDevicePoint(Note.Position, bitmapLocation);

        Geometry geometry = PinGeometry(Note, _deviceCoordinates[0], scaleLineThickness);
        _pixelBounds = geometry.Bounds;
        // The geometry bounds miss the stroke, so they are grown by half the line width on each
        // side.
        _pixelBounds.Inflate(0.5 * _lineThickness, 0.5 * _lineThickness);
        // World bounds use the unstroked geometry bounds, before the move to bitmap space.
        _worldBounds = Transformations.DeviceToWorldGeoRectangleD(geometry.Bounds);

        // The pin is shifted from screen position to its position in the target bitmap. Bounds are
        // recorded first, so they stay in screen space.
        geometry.Transform = DrawUtils.Move(bmLocation - _deviceCoordinates[0], geometry.Transform);
        geometry.Freeze();

        dc.DrawGeometry(Brushes.Transparent, renderPen, geometry);
        _visible = true;
    }

    public NoteVisual(IPostIt note) {
        Note = note;
        //work out worldbounds
        Geometry geometry = PinGeometry(
            Note,
            Transformations.WorldToDevicePoint(Note.Position),
            1);
        _worldBounds = Transformations.DeviceToWorldGeoRectangleD(geometry.Bounds);
    }

    /// <summary>Method to work out where a <paramref name="note"/> should be drawn on the screen in <paramref name="scale"/></summary>
    /// <param name="scale">The scale of the screen that we ve drawing to</param>
    /// <returns>A note ready to render</returns>
    public static Geometry PinGeometry(IPostIt note, Point location, double scale) {
        if (note == null) throw new ArgumentNullException(nameof(note));
        Geometry geometry = _geometry.Clone();
        var transformation = new TransformGroup();

        // Order matters: the resource rotation first, then the offset, then scaling about the
        // location.
        transformation.Children.Add(_geometry.Transform);
        // This shifts the pin by (-5, -26) design units before scaling.
        transformation.Children.Add(DrawUtils.Move(new GeoPointD(-5, -26, DrawUtils.CSdisplay)));
        transformation.Children.Add(DrawUtils.ScaleAndMoveToLocation(scale * _size / _designSize, location));


        geometry.Transform = transformation;
        return geometry;
    }

    /// <summary>Underlying note object that is being drawn</summary>
    public IPostIt Note { get; }

    /// <summary>
    /// Function to display a tooltip of the information for the object
    /// on the drawing visual
    /// </summary>
    public string ObjectInfo {
        get {
            StringBuilder sb = new();
            sb.AppendLine($"{Resources.OBJ_Note}: {Note.ShortText}");
            sb.AppendLine($"{Note.TimeStamp}");
            sb.Append($"{Note.FullText}");
            return sb.ToString();
        }
    }
}
