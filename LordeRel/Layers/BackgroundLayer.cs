/*
 * Shows a single BackgroundVisual as this element's only visual child, sized to a canvas. Color,
 * size and Refresh are passed on to that visual, and WPF reaches it through VisualChildrenCount
 * and GetVisualChild.
 */
#nullable enable
namespace LordeRel.Layers
{
    using LordeRel.Themes;
    using LordeRel.Visuals;
    using System.Windows;
    using System.Windows.Media;

    public class BackgroundLayer : FrameworkElement
    {
        private readonly VisualCollection _visuals; // used to show multiple draw visuals on drawing canvas.
        private Size _canvasSize;
        private BackgroundVisual _backgroundVisual;

        public BackgroundLayer(double width, double height) : this(new Size(width, height))
        {
        }

        public BackgroundLayer(Size canvasSize)
        {
            this._canvasSize = canvasSize;
            _backgroundVisual = new BackgroundVisual(this._canvasSize);
            // Adding the visual to a collection owned by this element makes it a child, so the
            // count is one and index zero is the only valid index.
            this._visuals = new VisualCollection(this) { this._backgroundVisual };
        }

        public SolidColorBrush Color { get => this._backgroundVisual.BackgroundColor; set => _backgroundVisual.BackgroundColor = value; }

        /// <summary>
        /// The visual is told of a new size only when the size differs, so setting an equal size
        /// does nothing.
        /// </summary>
        public Size CanvasSize { get => _canvasSize; set { if (_canvasSize != value) { _canvasSize = value; _backgroundVisual.CanvasSize = _canvasSize; } } }

        public void Refresh() => _backgroundVisual.Refresh();

        protected override int VisualChildrenCount => _visuals.Count;

        protected override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= _visuals.Count)
                throw new System.ArgumentOutOfRangeException("index");
            return _visuals[index];
        }

    }
}
