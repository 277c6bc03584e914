/*
 * Draws arrow markers on pipelines to show flow direction, as one DrawingVisual for a set of
 * pipelines. The static constructor prepares a shared arrow geometry, taken from an application
 * resource when one is defined and otherwise built from the arrow shape. Geometry rotates a clone
 * of it along each pipe and turns it around when flow is positive. Render draws arrows only when
 * the pipeline set has changed since the last pass, and a density rule keeps short pipes from
 * being crowded with arrows.
 */
using ZaldeRex;
using LordeRel.Layers;
using IreneTransformations;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.Visuals;

public class FlowDirectionVisual : DrawingVisual
{
    private static readonly SolidColorBrush _brush = Brushes.MediumPurple;
    /// <summary>
    /// Static and shared: changing Size affects every instance and raises VisualChanged.
    /// </summary>
    private static double _size = 7;
    /// <summary>
    /// The arrow shape spans -14 to 14, so 28 is its width. Size 7 at scale 2 gives a factor of 14
    /// / 28 = 0.5.
    /// </summary>
    private static readonly double _designSize = 28;
    private static readonly double _penSize = 0.25;
    private static readonly IEnumerable<Point> _shape = [new(14, 0), new(-14, 14), new(0, -0), new(-14, -14)];
    private static Pen _drawingPen = new(_brush, _penSize);
    private IEnumerable<IPipeline> _pipelines;
    private static readonly Geometry _geometry = null;
    public bool DrawingNotFinished = true;

    static FlowDirectionVisual()
    {
        _drawingPen.Freeze();

        // A themed resource replaces the built-in shape when the application defines it as a
        // DrawingImage wrapping a single GeometryDrawing.
        if (Application.Current.TryFindResource("draw_flowdirection_open") is DrawingImage { Drawing: GeometryDrawing flow })
        {
            _geometry = flow.Geometry;
        }
        else
        {
            _geometry = DrawUtils.CreateGeometry(_shape, false, true, true);
        }
        // This shared transform comes first in each clone's TransformGroup, ahead of the per-pipe
        // rotation.
        _geometry.Transform = DrawUtils.Scale(Transformations.CSToEPSG3857);
    }

    public FlowDirectionVisual(IList<IPipeline> pipelines)
    {
        Pipelines = pipelines;
    }

    public static event Action VisualChanged;

    public static Point[] Shape => [.. _shape];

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

    public IEnumerable<IPipeline> Pipelines
    {
        get => _pipelines;
        set
        {
            // Compares references, so the same collection set again does not trigger a redraw.
            if (_pipelines != value)
            {
                _pipelines = value;
                DrawingNotFinished = true;
            }
        }
    }

    public void Clear() => Pipelines = Enumerable.Empty<IPipeline>();

    public static Geometry Geometry(IPipeline pipeline, double scaleFactor)
    {
        if (pipeline == null) throw new ArgumentNullException(nameof(pipeline));

        (double angle, GeoPointD center, TextDirection direction) = DrawUtils.AngleAndCenterOfPipeline(pipeline);
        // Adds 180 degrees for positive flow, so the arrow follows the sign of Q_m3h.
        angle += pipeline.Calc.Q_m3h > 0 ? 180 : 0;
        Geometry g = _geometry.Clone();

        g.Transform = new TransformGroup { Children = { g.Transform, DrawUtils.RotateScaleMove(angle, scaleFactor, center) } };

        g.Freeze();
        return g;
    }

    private static void UpdateDrawingPen(double scale)
    {
        // Replaces the shared pen on every render, so its thickness follows the current scale.
        _drawingPen = new Pen(_brush, _penSize * scale * PipelineVisual.PenSizeCanvas() / PipelineVisual.ScalePenThickness);
        _drawingPen.Freeze();
    }

    public Task Render(double scale, double PLIMIT, CancellationToken token)
    {
        if (_pipelines is null || !DrawingNotFinished)
        {
            return Task.CompletedTask;
        }

        using DrawingContext dc = RenderOpen();
        int cnt = 0;
        int n = 1;

        double LScale = scale;

        UpdateDrawingPen(LScale);

        foreach (IPipeline p in _pipelines.Where(p => p.Calc.Q_m3h != 0))
        {
            token.ThrowIfCancellationRequested();

            var curentSize = LScale * _size;
            // Long, wide pipes always get an arrow. Others get one when the marker is larger than
            // PLIMIT but shorter than half the pipe.
            if ((p.Length_m > 200 && p.Material.Diameter_m > 0.25) ||
                (curentSize > PLIMIT && curentSize < p.Length_m * 0.5))
            {
                dc.DrawGeometry(null, _drawingPen, Geometry(p, LScale * _size / _designSize));
            }
            else if (p.Calc.Node1 is not null && p.Calc.Node2 is not null && p.Calc.Node1.np > 1 && p.Calc.Node2.np > 1)
            {
                cnt++;
                // Thins out arrows on pipes whose both nodes have np above 1. With PLIMIT 10 the
                // threshold is 10^1.2 ≈ 15.85, so every 16th such pipe is drawn. A PLIMIT of 1 or
                // less gives a threshold of 1, so every second one is drawn.
                if (cnt > n * Math.Pow(Math.Max(PLIMIT, 1), 1.2))
                {
                    dc.DrawGeometry(null, _drawingPen, Geometry(p, LScale * _size / _designSize));
                    cnt = 0;
                }
            }
        }

        // Only reached without cancellation; a cancelled pass leaves the flag true, so the next
        // Render draws again.
        DrawingNotFinished = false;
        return Task.CompletedTask;
    }
}
