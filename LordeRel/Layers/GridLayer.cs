/*
 * Hosts one GridVisual as the sole visual child of a WPF element, passes visibility, canvas size
 * and refresh calls on to it, and replaces it when the transformations change.
 */
using System.Windows;
using System.Windows.Media;
using LordeRel.Visuals;
using IreneTransformations;

namespace LordeRel.Layers;

public class GridLayer : FrameworkElement
{
    private readonly VisualCollection _visuals;
    private Transformations _transformations;
    private Size _canvasSize;

    private GridVisual _gridVisual;

    public GridLayer(double width, double height, Transformations transformations) : this(new Size(width, height), transformations)
    { }

    public GridLayer(Size canvasSize, Transformations transformations)
    {
        _canvasSize = canvasSize;
        _transformations = transformations;

        _gridVisual = new GridVisual(_canvasSize, transformations);

        // Adding the visual to a VisualCollection owned by this element makes it a child, which
        // the two overrides below expose for rendering.
        _visuals = new(this)
        {
            _gridVisual
        };
    }

    public void Show() => _gridVisual.Visible = true;
    public void Hide() => _gridVisual.Visible = false;

    public Size CanvasSize
    {
        get => _canvasSize;
        set
        {
            // Only an actual change is pushed to the visual.
            if(_canvasSize != value)
            {
                _canvasSize = value;
                _gridVisual.CanvasSize = _canvasSize;
            }
        }
    }

    public Transformations Transformations
    {
        get => _transformations;
        set
        {
            if(_transformations != value)
            {
                // The GridVisual is rebuilt with the new transformations and keeps its visibility.
                _transformations = value;
                var visible = _gridVisual.Visible;
                _gridVisual = new GridVisual(_canvasSize, _transformations) { Visible = visible };
                // Index 0 is the only slot, so the replacement takes the old visual's place in the
                // tree.
                _visuals[0] = _gridVisual;
            }
        }
    }

    public Task Refresh()
    {
        _gridVisual.Refresh();
        // The refresh runs synchronously, and the returned task is already complete.
        return Task.CompletedTask;
    }

    protected override int VisualChildrenCount => _visuals.Count;

    protected override Visual GetVisualChild(int index)
    {
        if (index < 0 || index >= _visuals.Count)
            throw new ArgumentOutOfRangeException(nameof(index));

        return _visuals[index];
    }
}
