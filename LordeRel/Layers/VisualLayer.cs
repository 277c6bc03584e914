/*
 * A FrameworkElement that hosts child visuals in a VisualCollection, which WPF reaches through
 * VisualChildrenCount and GetVisualChild. It owns a LayerVisual holding this layer's bitmap, plus
 * lists of abstract sublayers and nested visual layers. Opacity and activity go only to the
 * abstract sublayers. Clearing, bitmap collection and disposal go through both lists. The
 * LayerVisual is created in the constructor, but it becomes a rendered child only after a subclass
 * calls AddLayerToVisuals.
 */
using LordeRel.Extensions;
using System.Windows;

using System.Windows.Media;
using System.Windows.Media.Imaging;

using IreneTransformations;

namespace LordeRel.Layers;

/// <summary>
/// Class that wraps a dynamic drawing visual layer on the displayed Visual.
/// It abstracts this dynamic visual layer from it's sub layers.
/// </summary>
public abstract class VisualLayer : FrameworkElement, IDisposable {
  private const int DefaultDpi = 96;
  private readonly VisualCollection _visuals;
  protected bool _disposedValue;
  private readonly ICollection<AbstractLayer> _abstractLayers;
  private readonly ICollection<VisualLayer> _visualLayers;
  protected LayerVisual? _layerVisual;
  public bool MergeLayer = true;

  public VisualLayer() {
    _visuals = new VisualCollection(this);
    // The layer bounds are IreneDraw.TotalBounds converted to device coordinates at the moment of
    // construction.
    _layerVisual = new LayerVisual(Transformations.WorldToDeviceRect(IreneDraw.TotalBounds));
    _abstractLayers = [];
    _visualLayers = [];
  }

  /// <summary>
  /// Until this is called, only visuals added through AddVisual are children, so the layer bitmap
  /// is not rendered.
  /// </summary>
  protected void AddLayerToVisuals() => _visuals.Add(_layerVisual);

  /// <summary>
  /// Only registers the layer for bitmap collection, clearing and disposal; making it a rendered
  /// child takes a separate AddVisual.
  /// </summary>
  protected void AddVisualLayer(VisualLayer _layer) => _visualLayers.Add(_layer);

  protected void AddVisual(Visual _layer) => _visuals.Add(_layer);

  protected void Clear() => _visuals.Clear();

  protected void AddAbstractLayer(AbstractLayer _layer) => _abstractLayers.Add(_layer);

  /// <summary>
  /// Undoes both AddVisual and AddVisualLayer for the same layer.
  /// </summary>
  protected void RemoveVisualLayer(VisualLayer _visual) {
    _visuals.Remove(_visual);
    _visualLayers.Remove(_visual);
  }

  /// <summary>
  /// Nested visual layers are not touched here.
  /// </summary>
  protected void SetOpacity(double opacity) {
    foreach (AbstractLayer sublayer in _abstractLayers)
      sublayer.OpacityLayer = opacity;
  }

  protected void SetIsActive(bool isActive) {
    foreach (AbstractLayer sublayer in _abstractLayers)
      sublayer.IsActive = isActive;
  }

  public virtual void AnimateLayer() {
    ThrowIfDisposed();
    // Throws after disposal; otherwise applies the current AnimationMatrix to the layer visual.
    _layerVisual!.RenderTransform(Transformations.AnimationMatrix);
  }

  /// <summary>
  /// Returns the live bitmap, not a copy.
  /// </summary>
  public WriteableBitmap? GetBitmap() => _layerVisual!.BitmapImage;

  public virtual void ClearVisuals() => _layerVisual!.ClearBitmap();

  /// <summary>
  /// Appends clones, so later clears or updates do not change the list. Abstract sublayers that
  /// have objects and are shown and merged come first. Then, for each merged nested layer, its own
  /// contents are added recursively, followed by its bitmap. This layer's own bitmap is never added
  /// here.
  /// </summary>
  public virtual void GetAllBitmapsWithContent(List<WriteableBitmap> bitmaps) {
    foreach (AbstractLayer sublayer in _abstractLayers.Where(l => l.HasObjects && l.ShowLayer && l.MergeLayer)) {
      WriteableBitmap? bmp = sublayer.GetBitmap()?.Clone();
      if (bmp is not null)
        bitmaps.Add(bmp);
    }

    // Collect all layers all the way form inside out
    foreach (VisualLayer subVisualLayer in _visualLayers.Where(l => l.MergeLayer)) {
      subVisualLayer.GetAllBitmapsWithContent(bitmaps);
      WriteableBitmap? bmp = subVisualLayer.GetBitmap()?.Clone();
      if (bmp is not null)
        bitmaps.Add(bmp);
    }
  }

  protected void UpdateAndAddLayerVisual(Rect imagebounds, RenderTargetBitmap renderTarget, bool render, System.Threading.CancellationToken token) {
    // A cancelled token throws before the layer is touched, leaving the previous bitmap in place.
    WriteableBitmap? iSource = renderTarget.AsWriteableBitmap(token);
    iSource?.Freeze();

    UpdateBitmap(imagebounds, render, iSource);
  }

  protected void UpdateBitmap(Rect imagebounds, bool render, WriteableBitmap? bmp) {
    // Bounds are set before the bitmap, so a render uses the new bounds; with render false the
    // bitmap is only stored.
    _layerVisual!.Bounds = imagebounds;
    if (render) {
      _layerVisual.SetAndRenderBitmapImage(bmp);
    } else {
      _layerVisual.BitmapImage = bmp;
    }
  }

  /// <summary>
  /// Reaches only the direct sublayers; each nested layer's ClearVisuals decides how far clearing
  /// goes below that.
  /// </summary>
  protected void ClearSubLayerBitmaps() {
    ThrowIfDisposed();
    foreach (AbstractLayer sub in _abstractLayers) {
      sub.ClearVisuals();
    }
    foreach (VisualLayer sub in _visualLayers) {
      sub.ClearVisuals();
    }
  }

  protected sealed override int VisualChildrenCount => _visuals.Count;

  protected sealed override Visual GetVisualChild(int index) {
    if (index < 0 || index >= _visuals.Count)
      throw new ArgumentOutOfRangeException(nameof(index), $"Index must be between 0 and {_visuals.Count - 1}.");
    return _visuals[index];
  }

  /// <summary>
  /// Runs once. It detaches the child visuals, clears and disposes the abstract sublayers, clears
  /// and disposes the nested layers, and releases the layer visual; after that ThrowIfDisposed
  /// throws.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    if (_disposedValue) return;

    if (disposing) {
      _visuals.Clear();

      foreach (AbstractLayer layer in _abstractLayers) {
        layer.Clear();
        layer?.Dispose();
      }
      _abstractLayers.Clear();

      foreach (VisualLayer visualLayer in _visualLayers) {
        visualLayer.ClearVisuals();
        visualLayer?.Dispose();
      }

      if (_layerVisual is IDisposable d) d.Dispose();
      _layerVisual = null;
    }
    _disposedValue = true;
  }

  public void Dispose() {
    Dispose(disposing: true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Allows to guard against usage of this object after disposing.
  /// </summary>
  /// <exception cref="ObjectDisposedException"></exception>
  protected void ThrowIfDisposed() { if (_disposedValue) throw new ObjectDisposedException(GetType().FullName); }
}
