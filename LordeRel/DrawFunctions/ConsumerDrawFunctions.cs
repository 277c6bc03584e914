/*
 * Draws the consumer node symbol from one frozen, shared geometry. The geometry comes from the
 * application resource or is built from the five-point shape. It is scaled from its 28-unit design
 * size to Size and placed at the consumer's device position. Size, PENSIZE and the two brushes are
 * static settings whose setters raise VisualChanged only on a real change, so listeners can
 * redraw. The brush overload of DrawOnDrawingContext turns a brush and opacity into a cached pen
 * and passes it to the pen overload, which records the visual's bounds, draws, and marks the
 * visual visible.
 */
using System.Windows.Media;
using System.Windows;

using ZaldeRex;

using LordeRel.Utilities;

namespace LordeRel.DrawFunctions;

public static class ConsumerDrawFunctions {
  public static event Action? VisualChanged;
  /// <summary>
  /// Removes every subscriber at once by setting the static event to null.
  /// </summary>
  public static void CleanUpVisualChanged() => VisualChanged = null;
  static ConsumerDrawFunctions() {
    _geometry = null;
    // The resource is used only when it is a DrawingImage whose Drawing is a GeometryDrawing; any
    // other resource, or no running Application, falls back to the built-in shape.
    if (Application.Current?.TryFindResource("draw_nodeconsumer") is DrawingImage drawingImage
        && drawingImage.Drawing is GeometryDrawing geometryDrawing) {
      _geometry = geometryDrawing.Geometry;
    } else {
      _geometry = DrawUtils.CreateGeometry(_consumerShape, true, true, false);
    }
    // Frozen so that every draw call can share this single geometry across threads;
    // ConsumerGeometry clones it before giving it a transform.
    _geometry.Freeze();
  }
  public static double PENSIZE {
    get => _penSize;
    set {
      if (_penSize != value) {
        _penSize = value;
        VisualChanged?.Invoke();
      }
    }
  }

  /// <summary>
  /// Returns a copy, so callers cannot change the stored shape.
  /// </summary>
  public static Point[] Shape => [.. _consumerShape];

  public const double LIMITSCALING = 1;
  private static SolidColorBrush _negativeBrush = Brushes.Green;
  private static SolidColorBrush _positiveBrush = Brushes.DarkMagenta;
  private static readonly double _designSize = 28;
  private static double _size = 20;
  private static double _penSize = 1;

  /// <summary>
  /// Spans -14..14 horizontally, the 28 units of _designSize, so a scale of 1 draws the shape Size
  /// units wide.
  /// </summary>
  private static readonly Point[] _consumerShape = [new Point(-14, 14), new Point(14, 14), new Point(14, 0), new Point(0, -13), new Point(-14, 0)];

  public static double Size {
    get => _size;
    set {
      if (_size != value) {
        _size = value;
        VisualChanged?.Invoke();
      }
    }
  }

  public static Color PositiveColor => _positiveBrush.Color;
  public static Color NegativeColor => _negativeBrush.Color;
  public static SolidColorBrush PositiveBrush {
    get => _positiveBrush;
    set {
      // Compares color and opacity rather than the instance, so an equal brush neither replaces
      // the stored one nor raises VisualChanged; the brush passed in is itself frozen.
      if (!_positiveBrush.Color.Equals(value.Color) || _positiveBrush.Opacity != value.Opacity) {
        _positiveBrush = value;
        _positiveBrush.Freeze();
        VisualChanged?.Invoke();
      }
    }
  }

  public static SolidColorBrush NegativeBrush {
    get => _negativeBrush;
    set {
      if (!_negativeBrush.Color.Equals(value.Color) || _negativeBrush.Opacity != value.Opacity) {
        _negativeBrush = value;
        _negativeBrush.Freeze();
        VisualChanged?.Invoke();
      }
    }
  }

  private static readonly Geometry _geometry;

  public static Geometry ConsumerGeometry(INodeConsumer consumer, Point location, double scale) {
    if (consumer == null) throw new ArgumentNullException(nameof(consumer));

    // The clone is modifiable, unlike the frozen shared geometry, so its Transform can be set.
    Geometry geometry = _geometry.Clone();
    // Example: scale 1 and Size 20 give a factor of 20 / 28 ≈ 0.714.
    Transform t = DrawUtils.ScaleAndMoveToLocation(scale * _size / _designSize, location, geometry.Transform);
    geometry.Transform = t;
    return geometry;
  }

  public static void DrawOnDrawingContext(DrawingContext dc, ConsumerVisual consumerVisual, Vector offset, Pen pen, double scale) {
    double visualScale = consumerVisual.GetVisualScale(scale);
    double thickness = pen.Thickness;

    Point positionOnDevice = IreneTransformations.Transformations.WorldToDevicePoint(consumerVisual.Consumer.Position);
    double s = visualScale * _size / _designSize;

    Matrix scaleAndMove = DrawUtils.ScaleMoveMatrix(s, positionOnDevice);

    // Compute bounds & store position with size.
    Rect deviceBounds = Rect.Transform(_geometry.Bounds, scaleAndMove);

    // Bounds are taken at the consumer's own device position, before the offset is added.
    consumerVisual.ComputePixelAndWorldBounds(deviceBounds, thickness);

    // The offset only shifts where this call draws; it does not affect the stored bounds.
    scaleAndMove = DrawUtils.ScaleMoveMatrix(s, positionOnDevice + offset);
    dc.PushTransform(DrawUtils.FrozenTransform(scaleAndMove));

    // The pushed transform also scales the stroke, so the thickness is divided by s; thickness 2
    // with s ≈ 1.43 gives a 1.4-unit pen that renders 2 device units wide.
    dc.DrawGeometry(pen.Brush, RenderCache.GetPen(pen.Brush, pen.Thickness / s), _geometry);

    dc.Pop();
    consumerVisual.Visible = true;
  }

  public static void DrawOnDrawingContext(DrawingContext dc, ConsumerVisual consumerVisual, Vector offset, SolidColorBrush brush, double scale, double opacity) {
    // Only the brush's color is used; its opacity is replaced by the opacity argument.
    SolidColorBrush solidColorBrush = RenderCache.GetBrush(brush.Color, opacity);

    double visualScale = consumerVisual.GetVisualScale(scale);
    // The stroke ends up _penSize * visualScale device units wide after the other overload divides
    // by s.
    Pen pen = RenderCache.GetPen(solidColorBrush, _penSize * visualScale);
    DrawOnDrawingContext(dc, consumerVisual, offset, pen, scale);
  }
}
