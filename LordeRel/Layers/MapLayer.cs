/*
 * Draws background map tiles as a WPF element: UpdateVisualsAsync takes the current world bounds,
 * asks the static tile server for the world files covering them and the canvas size, and turns
 * each file into a MapVisual. Tiles are kept across updates by file name, so only new files are
 * loaded from the bitmap cache and files no longer returned are removed. The tile server, the
 * overlay layer that shows the server's name, the last fetched world files and both events are
 * static and shared by every instance. Changing the color filter clears all tiles so the next
 * update rebuilds them in the new pixel format.
 */
using ZaldeRex;
using LordeRel.Themes;
using LordeRel.Visuals;
using IreneTransformations;
using EllaDex;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TileServer;

namespace LordeRel.Layers
{
    public class MapLayer : FrameworkElement
    {
        #region Private Fields

        /// <summary>
        /// Capacity handed to the bitmap cache that tile images are requested from by file name and
        /// pixel format.
        /// </summary>
        private const int CACHESIZE = 64;
        /// <summary>
        /// Static, so the overlay passed to the most recently constructed layer is the one that
        /// Visible and UpdateLabel act on.
        /// </summary>
        private static OverlayLayer _overlayLayer;
        private readonly VisualCollection _visuals;
        private static IList<global::TileServer.WorldFile> _worldFiles;
        private static GeoMapServerBase _tileServer;
        private bool _visible;

        private readonly BitmapCache _cache = new BitmapCache(CACHESIZE);
        /// <summary>
        /// Starts empty in the display coordinate system; the constructor replaces it with the
        /// current world bounds.
        /// </summary>
        private GeoRectangleD _bounds = GeoRectangleD.CreateEmptyRect(Transformations.CSdisplay);
        private Size _canvasSize;
        private PixelFormat _colorFilter = PixelFormats.Gray8;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// The overlay is stored before UpdateLabel runs, because the label is only set when both
        /// the overlay and a tile server are present.
        /// </summary>
        public MapLayer(Transform transform, Size canvasSize, OverlayLayer overlayLayer, PixelFormat pixelFormat)
        {
            _visuals = new VisualCollection(this);
            RenderTransform = transform;
            _canvasSize = canvasSize;
            _overlayLayer = overlayLayer;
            _bounds = DrawUtils.RectToGeoRectangleD(Transformations.GetCurrentWorldBounds, Transformations.CSdisplay);
            _colorFilter = pixelFormat;
            UpdateLabel();
        }

        #endregion Public Constructors

        #region Public Events

        public static event Action? MapLayerColorChanged;

        public static event Action? MapLayerVisiblityChanged;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// Setting a different server relabels the overlay and raises MapLayerVisiblityChanged
        /// through Refresh, so subscribers hear about the new source; assigning the same server
        /// does nothing.
        /// </summary>
        public static GeoMapServerBase TileServer
        {
            get => _tileServer;
            set
            {
                if (_tileServer != value)
                {
                    _tileServer = value;
                    UpdateLabel();
                    Refresh();
                }
            }
        }

        public GeoRectangleD Bounds
        {
            get => _bounds;
            set
            {
                // The incoming rectangle is converted to the layer's current coordinate system, so
                // the stored bounds keep their CS whatever the caller passes.
                if (!_bounds.Equals(value))
                {
                    _bounds = value.ToCS(_bounds.CS);
                }
            }
        }

        public Size CanvasSize
        {
            get => _canvasSize;
            set
            {
                if (_canvasSize != value)
                {
                    _canvasSize = value;
                }
            }
        }

        public PixelFormat ColorFilter
        {
            get => _colorFilter;

            set
            {
                // Tiles are matched by file name only, so existing visuals would keep their old
                // colors; clearing them makes UpdateVisualsInternalAsync rebuild every tile with
                // the new format.
                if (_colorFilter != value)
                {
                    _colorFilter = value;
                    ClearVisuals();
                    MapLayerColorChanged?.Invoke();
                }
            }
        }

        public bool Visible
        {
            get => _visible;
            set
            {
                // The overlay label follows the layer's visibility.
                if (_visible != value)
                {
                    _visible = value;
                    _overlayLayer.Visible = _visible;
                    MapLayerVisiblityChanged?.Invoke();
                }
            }
        }

        protected override int VisualChildrenCount => _visuals.Count;

        #endregion Public Properties

        #region Public Methods

        public static void CleanMapLayerColorChanged()
        {
            MapLayerColorChanged = null;
        }

        public static void CleanUpMapLayerVisiblityChanged()
        {
            MapLayerVisiblityChanged = null;
        }

        /// <summary>
        /// Returns false and leaves the bounds untouched when they already use cs; otherwise
        /// converts them so later tile requests use the new system.
        /// </summary>
        public bool ChangeCoordinateSystem(eCoordinateSystem cs)
        {
            if (_bounds.CS.Equals(cs))
            {
                return false;
            }
            _bounds = _bounds.ToCS(cs);
            return true;
        }

        public void Hide()
        {
            Visible = false;
        }

        public void Show()
        {
            Visible = true;
        }

        public async Task UpdateVisualsAsync(CancellationToken cancellationToken)
        {
            // A hidden layer or a missing server empties the tiles instead of fetching any.
            if (!Visible || TileServer == null)
            {
                ClearVisuals();
                await Task.CompletedTask;
                return;
            }

            // Refreshes the bounds from the current view, expressed in the layer's existing
            // coordinate system.
            Bounds = DrawUtils.RectToGeoRectangleD(Transformations.GetCurrentWorldBounds, _bounds.CS);

            await AsyncUtils.DispatcherIfNecessaryAsync(async () =>
            {
                try
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    await UpdateVisualsInternalAsync(cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation reaches the caller, while any other failure is only logged and
                    // leaves the tiles from the previous update in place.
                    throw; // Re-throw cancellation exceptions if needed
                }
                catch (Exception ex)
                {
                    Serilog.Log.Debug(ex, "Error downloading tiles");
                    await Task.CompletedTask;
                }
            }
                ).ConfigureAwait(false);
        }

        /// <summary>
        /// Together with VisualChildrenCount this exposes _visuals to the WPF visual tree for
        /// rendering and hit testing.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= _visuals.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            return _visuals[index];
        }

        #endregion Protected Methods

        #region Private Methods

        private static void UpdateLabel()
        {
            if (_overlayLayer != null && _tileServer != null)
            {
                _overlayLayer.ChangeLabel(_tileServer.Name);
            }
        }

        private void ClearVisuals()
        {
            AsyncUtils.DispatcherIfNecessaryFast(() =>
            _visuals.Clear()
            );
        }

        /// <summary>
        /// Reads the names through the dispatcher helper because the visual collection belongs to
        /// the UI thread.
        /// </summary>
        private HashSet<string> GetFileNamesFromVisuals()
        {
            HashSet<string> existingFileNames = [];
            AsyncUtils.DispatcherIfNecessaryFast(() =>
            {
                HashSet<string> fileNames =
                [
                    .. _visuals.OfType<MapVisual>().Select(v => v.FileName),
                ];
                existingFileNames = fileNames;
            }
            );
            return existingFileNames;
        }

        /// <summary>
        /// Adding before removing is safe because newVisuals only hold names that are in
        /// newFileNames. Example: visuals A and B with new names B and C add C, then the backward
        /// pass removes A, leaving B and C.
        /// </summary>
        private void UpdateVisuals(HashSet<string> newFileNames, MapVisual[] newVisuals)
        {
            Serilog.Log.Debug("UpdateVisuals start");
            AsyncUtils.DispatcherIfNecessaryFast(() =>
            {
                foreach (var visual in newVisuals)
                {
                    _visuals.Add(visual);
                }

                // Walks backwards so RemoveAt does not shift items that are still to be checked.
                for (int i = _visuals.Count - 1; i >= 0; i--)
                {
                    if (_visuals[i] is MapVisual visual && !newFileNames.Contains(visual.FileName))
                    {
                        _visuals.RemoveAt(i);
                    }
                }
            }
                );
            Serilog.Log.Debug("UpdateVisuals einde");
        }

        private async Task UpdateVisualsInternalAsync(CancellationToken cancellationToken)
        {
            Serilog.Log.Debug("UpdateVisualsInternalAsync start");
            // Stored in the static field, so it holds the last fetch made by any instance.
            _worldFiles = await TileServer.GetTilesAsync(_bounds, CanvasSize, cancellationToken).ConfigureAwait(false);
            Serilog.Log.Debug("Aantal gevonden WorldFiles: {Count}", _worldFiles.Count);

            HashSet<string> newFileNames = [.. _worldFiles.Select(w => w.FileName)];
            HashSet<string> existingFileNames = GetFileNamesFromVisuals();
            Serilog.Log.Debug("Aantal bestanden al in visuals: {Count}", existingFileNames.Count);

            // Create MapVisual objects for images not yet in _visuals
            MapVisual[] newVisuals = await Task.WhenAll(
                _worldFiles.Where(wf => !existingFileNames.Contains(wf.FileName))
                    .Select(async worldFile =>
                    {
                        // Checked for each tile, so a cancelled update stops before loading
                        // further bitmaps; awaiting Task.WhenAll then surfaces it as a
                        // cancellation.
                        cancellationToken.ThrowIfCancellationRequested();
                        Serilog.Log.Debug("WorldFile Name: {FileName}", worldFile.FileName);

                        // Bitmaps for all new tiles load concurrently, each in the current
                        // ColorFilter format.
                        BitmapSource bitmap = await _cache.GetBitmapImageAsync(worldFile.FileName, ColorFilter);

                        // The visual is built on the element's dispatcher thread, the thread that
                        // owns _visuals, so it can be added to the collection there.
                        return await Dispatcher.InvokeAsync(() => new MapVisual(worldFile, bitmap));
                    })
                );

            UpdateVisuals(newFileNames, newVisuals);
            Serilog.Log.Debug("UpdateVisualsInternalAsync einde");
        }

        /// <summary>
        /// Static so the static TileServer setter can call it; it raises the visibility event
        /// rather than a separate one.
        /// </summary>
        private static void Refresh()
        {
            MapLayerVisiblityChanged?.Invoke();
        }

        #endregion Private Methods
    }
}
