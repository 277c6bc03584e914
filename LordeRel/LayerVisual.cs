using ZaldeRex;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LordeRel;
/// <summary>
/// Drawing visual to hold the overview image(s)
/// </summary>
public class LayerVisual : DrawingVisual {
    private Point _centre;
    private Rect _bounds;
    private WriteableBitmap? _bitmapImage;

    /// <summary>
    /// Setting Bounds recomputes the centre but does not re-render; the new bounds show on the next
    /// Render or RenderTransform.
    /// </summary>
    public Rect Bounds {
        get => _bounds;
        set {
            _bounds = value;
            _centre = _bounds.GetCentre();
        }
    }

    public WriteableBitmap? BitmapImage {
        get => _bitmapImage;
        set {
            _bitmapImage = value;
            // Assigning a bitmap redraws at once. Assigning null keeps the last drawing, because
            // Render does nothing without a bitmap.
            Render();
        }
    }

    /// <summary>
    /// The centre is taken as given here and not derived from the bounds; only the Bounds setter
    /// keeps the two in step.
    /// </summary>
    public LayerVisual(Rect bounds, Point centre) {
        _bounds = bounds;
        _centre = centre;
        _bitmapImage = null;
    }

    public LayerVisual(Rect bounds) : this(bounds, bounds.GetCentre()) { }

    /// <summary>
    /// Drops the image and empties the drawing.
    /// </summary>
    public void ClearBitmap() {
        _bitmapImage = null;
        this.RenderOpen().Close();
    }

    /// <summary>
    /// Shows the bitmap at once; null empties the drawing.
    /// </summary>
    public void SetAndRenderBitmapImage(WriteableBitmap? bitmap) {
        if (bitmap is null)
            ClearBitmap();
        else
            BitmapImage = bitmap;
    }

    /// <summary>
    /// RenderOpen replaces any earlier content, so this also discards a transform applied by
    /// RenderTransform.
    /// </summary>
    public void Render() {
        if (_bitmapImage != null) {
            using (DrawingContext dc = this.RenderOpen()) {
                dc.DrawImage(_bitmapImage, new Rect(_bounds.X, _bounds.Y, _bounds.Width, _bounds.Height));
            }
        }
    }

    /// <summary>
    /// Method to apply a matrix transform to the visual to show transforming overviewImages
    /// </summary>
    /// <param name="matrix">Transformaion matrix</param>
    public void RenderTransform(Matrix matrix) {
        if (_bitmapImage != null) {
            using (DrawingContext dc = this.RenderOpen()) {
                MatrixTransform matrixTransform = new(matrix);
                // The transform wraps only this image draw and is popped before the context
                // closes, so the stored bounds stay untransformed.
                dc.PushTransform(matrixTransform);
                dc.DrawImage(_bitmapImage, new Rect(_bounds.X, _bounds.Y, _bounds.Width, _bounds.Height));
                dc.Pop();
            }
        }
    }
}
