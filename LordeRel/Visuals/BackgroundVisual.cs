/*
 * Fills one rectangle with a single brush, light gray by default, and redraws whenever the color,
 * the rectangle or the canvas size is assigned. Each Render replaces the visual's whole content
 * through RenderOpen. Setting CanvasSize also resets Bounds to a rectangle of that size at the
 * origin.
 */
using System.Windows;
using System.Windows.Media;

namespace LordeRel.Visuals
{
    public class BackgroundVisual : DrawingVisual
    {
        public BackgroundVisual(Size canvasSize) : this(new Rect(canvasSize)) { }

        private Rect _bounds;
        private Size _canvasSize;
        private SolidColorBrush _backgroundcolor = Brushes.LightGray;

        public BackgroundVisual(Rect worldBounds)
        {
            // The rectangle is kept and drawn exactly as given, with no coordinate conversion.
            _bounds = worldBounds;
            _canvasSize = worldBounds.Size;
            Render();
        }

        public SolidColorBrush BackgroundColor
        {
            get { return _backgroundcolor; }
            set
            {
                _backgroundcolor = value; Render();
            }
        }

        public Rect Bounds
        {
            get { return _bounds; }
            set
            {
                _bounds = value;
                Render();
            }
        }

        public Size CanvasSize
        {
            get { return _canvasSize; }
            set
            {
                _canvasSize = value;
                _bounds = new Rect(_canvasSize);
                Render();
            }
        }

        public void Refresh() => Render();

        private void Render()
        {
            using (DrawingContext dc = this.RenderOpen())
            {
                dc.DrawRectangle(BackgroundColor, null, _bounds);
            }
        }
    }
}
