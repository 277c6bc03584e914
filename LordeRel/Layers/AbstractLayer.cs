#nullable enable
namespace LordeRel.Layers
{
    using IreneTransformations;
    using LordeRel.Themes;
    using LordeRel.Visuals;
    using ZaldeRex;
    using ZaldeRexOperations = ZaldeRex.Operations;
    using EllaDex;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Base for map layers. Each layer keeps a map from domain object to drawing visual, renders
    /// the visible ones into one bitmap held by layerVisual, and shows that bitmap as a child
    /// visual.
    /// </summary>
    public abstract class AbstractLayer : FrameworkElement, IDisposable
    {
        /// <summary>
        /// Takes the new active state and redraws when the layer is shown.
        /// </summary>
        public virtual Task UpdateVisuals(bool isActive, CancellationToken token)
        {
            IsActive = isActive;
            return UpdateLayer(ShowLayer, token);
        }
        /// <summary>
        /// Keyed by domain object; Add uses TryAdd, so adding an object already present keeps its
        /// first visual.
        /// </summary>
        protected readonly ConcurrentDictionary<IIreneObject, IIreneDrawingVisual> _objects = new();
        protected List<string> _layerNames = new(); // names of the layers in draw
        protected bool _showLayer;              // switch to switch layer on/off
        protected LayerVisual layerVisual;      // visual to draw elements
        protected Theme _theme;                 // theme of the layer
        private bool _isActive;                 // indicates if the layer is the active layer

        // Show multiple draw visuals on drawing canvas.
        private readonly VisualCollection _visuals;

        protected int _currentZoomLevel;        // zoom level used for visual elements to be drawn
        protected const double _zoomBase = 0.5; // base of zoom level calculation
        protected const int _zoomMin = 10;      // lowest zoom level
        protected const int _zoomMax = 25;      // highest zoom level

        protected AbstractLayer(Theme theme, bool isActive)
        {
            _theme = theme;
            _visuals = new VisualCollection(this);   // Create a collection of child visual objects.
            _isActive = isActive;
            _showLayer = true;
            _currentZoomLevel = 0;
            // layerVisual spans the device rectangle of the whole network bounds, centred on its
            // centre, so one visual can hold the bitmap for any view.
            this.layerVisual = new LayerVisual(Transformations.WorldToDeviceRect(IreneDraw.TotalBounds), Transformations.WorldToDevicePoint(IreneDraw.TotalBounds.Centre));
        }

        /// <summary>
        /// For layers that keep their drawings in a grid of sub-layers over the network extent.
        /// </summary>
        protected AbstractLayer(Transformations transformations, Theme theme, bool isActive) : this(theme, isActive)
        {
            _transformations = transformations;
        }

        protected readonly Transformations? _transformations;
        protected GeoRectangleD _bounds = GeoRectangleD.CreateEmptyRect(Transformations.CSdisplay);
        protected GeoRectangleD _totalBounds = IreneDraw.TotalBounds;
        protected SubLayerMatrix? _subLayerMatrix;

        /// <summary>
        /// Takes the bounds and sub-layers into the new system and marks them for redraw; false
        /// when the layer is already in it.
        /// </summary>
        public virtual bool ChangeCoordinateSystem(eCoordinateSystem cs)
        {
            if (_bounds.CS == cs)
                return false;
            _bounds = _bounds.ToCS(cs);
            _totalBounds = _totalBounds.ToCS(cs);
            _subLayerMatrix?.ChangeCoordinateSystem(cs);
            SetAllLayersToReDraw();
            return true;
        }

        public virtual void SetAllLayersToReDraw() => _subLayerMatrix?.SetAllSubLayersToNotFinishedDrawing();

        /// <summary>
        /// A new grid over the extent of the network.
        /// </summary>
        protected virtual void CreateSubLayerMatrix()
        {
            _subLayerMatrix?.Clear();
            _totalBounds = IreneDraw.TotalBounds.ToCS(_bounds.CS);
            _subLayerMatrix = new SubLayerMatrix(_totalBounds);
        }

        protected virtual SubLayerList GetSubLayersByLocation(GeoPointD location) => _subLayerMatrix!.SubLayerListContaining(location.ToCS(_bounds.CS));

        /// <summary>
        /// Draws the sub-layer's map visuals that are in view with the theme, replacing the
        /// drawing it held.
        /// </summary>
        protected Task DrawTheme(SubLayer subLayer, CancellationToken token, double scaling)
        {
            var evisuals = subLayer.Items.Where(v => v.WorldBounds.IntersectsWith(IreneDraw.ViewBounds)).ToList();
            var bottomLeft = Transformations.DeviceToWorldGeoRectangleD(new Rect(Transformations.DeviceSize)).BottomLeft;
            AsyncUtils.DispatcherIfNecessary(() =>
            {
                var drawing = new DrawingVisual();
                using (var dc = drawing.RenderOpen())
                    _theme.DrawBitmap(dc, bottomLeft, evisuals, token, scaling);
                foreach (var v in subLayer.GetVisuals<DrawingVisual>().ToList())
                    subLayer.RemoveVisual(v);
                subLayer.AddVisual(drawing);
                subLayer.DrawingNotFinished = token.IsCancellationRequested;
            });
            return Task.CompletedTask;
        }

        protected Task AddSubLayer(SubLayer subLayer)
        {
            AsyncUtils.DispatcherIfNecessary(() =>
            {
                lock (_lockVisuals)
                {
                    if (!_visuals.Contains(subLayer))
                        _visuals.Add(subLayer);
                }
            });
            return Task.CompletedTask;
        }

        protected Task Remove(SubLayer subLayer) => Remove([subLayer]);

        protected Task Remove(IEnumerable<SubLayer> subLayers)
        {
            AsyncUtils.DispatcherIfNecessary(() =>
            {
                lock (_lockVisuals)
                {
                    foreach (var subLayer in subLayers)
                        _visuals.Remove(subLayer);
                }
            });
            return Task.CompletedTask;
        }

        /// <summary>
        /// Applies the given transformation matrix to the layer visual
        /// </summary>
        /// <param name="animatedMatrix"></param>
        public virtual Task AnimateLayer(Matrix animatedMatrix)
        {
            layerVisual.RenderTransform(animatedMatrix);
            return Task.CompletedTask;
        }

        #region properties

        public bool IsActive { get => _isActive; set => _isActive = value; }

        /// <summary>
        /// Switch to show/hide the layer
        /// </summary>
        public virtual bool ShowLayer { get => _showLayer; set { if (_showLayer != value) _showLayer = value; } }

        /// <summary>
        /// Assigned through the dispatcher, so a read right after setting from another thread may
        /// still see the old theme.
        /// </summary>
        public virtual Theme CurrentTheme { get => _theme; set { if (_theme != value) AsyncUtils.DispatcherIfNecessary(() => _theme = value); } }

        public virtual double ZoomScaling => 1.0;

        public bool HasObjects => !_objects.IsEmpty;

        /// <summary>
        /// Whether the layer's bitmap goes into a merged image of all layers.
        /// </summary>
        public bool MergeLayer { get; set; } = true;

        public double OpacityLayer { get => layerVisual.Opacity; set => AsyncUtils.DispatcherIfNecessary(() => layerVisual.Opacity = value); }

        public WriteableBitmap? GetBitmap() => layerVisual.BitmapImage;

        /// <summary>
        /// Drops the objects, the visuals and the bitmap.
        /// </summary>
        public void Dispose()
        {
            Clear();
            AsyncUtils.DispatcherIfNecessary(() => layerVisual.ClearBitmap());
        }

        protected bool IsVisualsInitialized => _visuals != null;

        protected sealed override int VisualChildrenCount => _visuals.Count;

        #endregion properties public

        #region public methods 

        /// <summary>
        /// Removes all visuals from the layer   
        /// </summary>
        public virtual void ClearVisuals() => AsyncUtils.DispatcherIfNecessary(() => _visuals?.Clear());

        /// <summary>
        /// Removes all visuals and drawobjects from the layer  
        /// </summary>
        public virtual void Clear()
        {
            this.ClearVisuals();
            this._objects.Clear();
        }

        public virtual IEnumerable<IIreneObject> GetIntersectingIreneObjects(GeoRectangleD searchBox) => this._objects
                    .Where(kvp => kvp.Value.WorldBounds.IntersectsWith(searchBox))
                    .Select(kvp => kvp.Key);

        /// <summary>
        /// The pixel queries only match visuals flagged Visible, which UpdateLayer resets and the
        /// draw pass sets again. Hidden or off-view objects never match; the world-coordinate
        /// queries ignore this flag.
        /// </summary>
        public virtual IEnumerable<IIreneObject> GetIntersectingIreneObjectsByPixel(Rect searchBox_px) => this._objects
                    .Where(kvp => kvp.Value.Visible && kvp.Value.PixelBounds.IntersectsWith(searchBox_px))
                    .Select(kvp => kvp.Key);

        public virtual IEnumerable<IIreneObject> SelectIreneObjectsByPointInBoundingBox(GeoPointD point) => this._objects
                    .Where(kvp => kvp.Value.WorldBounds.Contains(point))
                    .Select(kvp => kvp.Key);

        public virtual IEnumerable<IIreneObject> SelectIreneObjectsByPointInBoundingBoxByPixel(System.Windows.Point point) => this._objects
                    .Where(kvp => kvp.Value.Visible && kvp.Value.PixelBounds.Contains(point))
                    .Select(kvp => kvp.Key);

        /// <summary>
        /// Returns the visible objects intersecting the bounding rectangle, or none if the layer is hidden
        /// </summary>
        /// <param name="searchBox_px">bounding rectangle</param>
        /// <returns></returns>
        public virtual IEnumerable<IIreneObject> GetIntersectingIreneObjectsForShownLayerByPixel(Rect searchBox_px) => !this.ShowLayer ? Array.Empty<IIreneObject>() : this.GetIntersectingIreneObjectsByPixel(searchBox_px);

        public virtual IEnumerable<IIreneObject> SelectIreneObjectsByPointInBoundingBoxForShownLayer(GeoPointD point) => !this.ShowLayer ? Array.Empty<IIreneObject>() : this.SelectIreneObjectsByPointInBoundingBox(point);

        public virtual IEnumerable<IIreneObject> SelectIreneObjectsByPointInBoundingBoxForShownLayerByPixel(Point point) => !this.ShowLayer ? Array.Empty<IIreneObject>() : this.SelectIreneObjectsByPointInBoundingBoxByPixel(point);


        #region Add objects, Update objects, Remove objects

        /// <summary>
        /// Add one object to the layer
        /// </summary>
        /// <param name="ireneObject"></param>
        public virtual void Add(IIreneObject ireneObject)
        {
            // Only the listed object kinds get a visual; any other kind is dropped without error.
            // Order matters if a type implements more than one interface, because the first
            // matching case wins.
            switch (ireneObject)
            {
                case IPipeline pipeline:
                    _objects.TryAdd(pipeline, new PipelineVisual(pipeline));
                    break;
                case IStation station:
                    _objects.TryAdd(station, new StationVisual(station));
                    break;
                case INodeConsumer consumer:
                    _objects.TryAdd(consumer, new ConsumerVisual(consumer));
                    break;
                case IProfileConsumer profileConsumer:
                    _objects.TryAdd(profileConsumer, new ProfileConsumerVisual(profileConsumer));
                    break;
                case IValve valve:
                    _objects.TryAdd(valve, new ValveVisual(valve));
                    break;
                case IHeightNode node:
                    this._objects.TryAdd(node, new HeightNodeVisual(node));
                    break;
                case IPostIt postIt:
                    this._objects.TryAdd(postIt, new NoteVisual(postIt));
                    break;
                case ZaldeRexOperations.IWorkplan plan:
                    this._objects.TryAdd(plan, new WorkplanVisual(plan));
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Update the layer with a new list of objects
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objects"></param>
        public virtual void UpdateObjects<T>(IEnumerable<T> objects)
            where T : IIreneObject
        {
            // Replaces the drawn objects but not the visuals already on screen; the old bitmap
            // stays until the next UpdateLayer.
            _objects.Clear();
            Add(objects);
        }

        /// <summary>
        /// Remove an object from the layer
        /// </summary>
        /// <param name="ireneObject"></param>
        /// <returns></returns>
        public virtual bool Remove(IIreneObject ireneObject)
        {
            return this._objects.TryRemove(ireneObject, out _);
        }

        #endregion Add objects


        /// <summary>
        /// Update the layer with the current theme. Mind that if ShowLayer is false, a clear layer is only drawn.
        /// </summary>
        /// <param name="token"></param>
        public virtual Task UpdateLayer(bool show, CancellationToken token)
        {
            // Every flag is cleared first so that only objects drawn in this pass count as visible
            // for the pixel hit tests.
            ResetAllVisualsToNotVisible();
            // Cull to the current view in world coordinates before drawing.
            var visibleObjects = _objects.Values.Where(v => v.WorldBounds.IntersectsWith(IreneDraw.ViewBounds));
            return DrawBitmap(visibleObjects, show, token);
        }

        /// <summary>
        /// Resets all visuals to the state: not visible. This is done before a potential update. After the update, however, only those will remain as visible that meet all conditions for drawing (e.g. search within view port). 
        /// </summary>
        protected virtual void ResetAllVisualsToNotVisible()
        {
            foreach (var kvp in this._objects)
            {
                kvp.Value.Visible = false;
            }
        }

        #endregion public methods


        #region protected methods

        /// <summary>
        /// sets the zoom level between <see cref="_zoomMin"/> and <see cref="_zoomMax"/>
        /// </summary>
        /// <param name="zoom">zoom level</param>
        /// <returns></returns>
        protected static int ClipZoom(int zoom) => Math.Min(Math.Max(zoom, _zoomMin), _zoomMax);

        /// <summary>
        /// returns the zoom level for a given area in world coordinates
        /// </summary>
        /// <param name="viewBounds"></param>
        /// <returns></returns>
        protected static int GetZoomLevelFromArea(GeoRectangleD viewBounds)
        {
            // Starts at 0.5 so that Convert.ToInt32 rounds the result. Zero width or height leaves
            // 0.5, which ClipZoom raises to _zoomMin.
            double zoomLevel = 0.5;
            var CSbounds = viewBounds.ToCS(eCoordinateSystem.Cartesian);
            double zoomwidth = CSbounds.W;

            if (viewBounds.W != 0 && viewBounds.H != 0)
                zoomLevel += (27 - Math.Log(zoomwidth, 2));

            return ClipZoom(Convert.ToInt32(zoomLevel));
        }

        /// <summary>
        /// Draw the visuals on the drawing context
        /// </summary>
        /// <param name="bottomleft"></param>
        /// <param name="dc"></param>
        /// <param name="evisuals"></param>
        protected virtual void DrawBitmap(GeoPointD bottomleft, DrawingContext dc, IEnumerable<IIreneDrawingVisual> evisuals, CancellationToken token)
        {
            // Cancellation is checked per element so that a long pass can stop between draws.
            if (evisuals == null || !evisuals.Any() || token.IsCancellationRequested)
                return;

            foreach (var evisual in evisuals)
            {
                if (token.IsCancellationRequested)
                    return;
                evisual.DrawOnBitmap(dc, bottomleft, evisual.GetBrush(), ZoomScaling);
            }
        }

        /// <summary>
        /// Adds visuals of type DrawingVisual to _visuals. Do not call it asynchronously due to: https://stackoverflow.com/questions/29740706/add-and-remove-visual-objects-dynamically-wpf-c-sharp
        /// </summary>
        /// <param name="layer"></param>
        protected void AddLayer(DrawingVisual layer)
        {
            AsyncUtils.DispatcherIfNecessary(
                () =>
                {
                    // The same visual is never added twice; VisualCollection would throw if a
                    // visual already had a parent.
                    if (!_visuals.Contains(layer))
                    {
                        // _lockVisuals is static, so all layers share it.
                        lock (_lockVisuals)
                        {
                            _visuals.Add(layer);
                        }
                    }
                }
                );
        }

        /// <summary>
        /// Adds visuals to _visuals. Do not call it asynchronously due to: https://stackoverflow.com/questions/29740706/add-and-remove-visual-objects-dynamically-wpf-c-sharp
        /// </summary>
        /// <param name="layer"></param>
        protected void AddLayer(AbstractLayer layer)
        {
            AsyncUtils.DispatcherIfNecessary(
                () =>
                {
                    if (!_visuals.Contains(layer))
                    {
                        lock (_lockVisuals)
                        {
                            _visuals.Add(layer);
                        }
                    }
                }
            );
        }

        protected virtual Task AddRemove(IEnumerable<AbstractLayer> addlayers, IEnumerable<AbstractLayer> removelayers, CancellationToken token)
        {
            AsyncUtils.DispatcherIfNecessary(
                () =>
                {
                    lock (_lockVisuals)
                    {
                        // Removals run before additions, so a layer that is in both lists ends up
                        // present.
                        foreach (var l in removelayers)
                        {
                            if (token.IsCancellationRequested)
                                break;
                            _visuals?.Remove(l);
                        }

                        foreach (var l in addlayers)
                        {
                            if (token.IsCancellationRequested)
                                break;
                            if (!_visuals.Contains(l))
                                _visuals.Add(l);
                        }
                    }
                }
            );
            return Task.CompletedTask;
        }

        /// <summary>
        /// Add a list of objects to the layer. When implementing it, please create a draw visual in wpf for each class object you want to implement separately
        /// </summary>
        /// <param name="objects"></param>
        protected virtual void Add<T>(IEnumerable<T> objects)
           where T : IIreneObject
        {
            foreach (var item in objects)
            {
                Add(item);
            }
        }


        protected Task DrawBitmap(IEnumerable<IIreneDrawingVisual> evisuals, bool show, CancellationToken token)
        {
            // isEnumUI is false when there is nothing to draw or the pass is already cancelled. In
            // that case an empty bitmap is still published, which clears the old image.
            bool isEnumUI = true;
            if (evisuals == null || !evisuals.Any() || token.IsCancellationRequested)
                isEnumUI = false;

            // define our background color for the bitmap
            var imagebounds = new Rect(Transformations.DeviceSize);
            var emclientBounds = Transformations.DeviceToWorldGeoRectangleD(imagebounds);
            int width = (int)imagebounds.Width;
            int height = (int)imagebounds.Height;

            // create our RenderTarget as the drawing source
            var renderTarget = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            var bitmap = renderTarget.AsWriteableBitmap();
            Rect w32size = new (0, 0, bitmap.PixelWidth, bitmap.PixelHeight);
            if (_showLayer && show && isEnumUI)
            {
                var numvisuals = evisuals!.Count();
                // Groups hold at least 10,000 elements, so up to 40,000 visuals need one pass and
                // more need about four. For example, 100,000 visuals give a groupSize of 25,000
                // and 4 groups.
                var groupSize = Math.Max(10_000, numvisuals / 4);
                var numgroups = Math.Ceiling((double)numvisuals / groupSize);
                int startindex = 0;
                List<IIreneDrawingVisual> evisual_list = evisuals.ToList();

                for (int i = 0; i < numgroups; i++)
                {
                    if (token.IsCancellationRequested) break;
                    int numelem = Math.Max(0, Math.Min(groupSize, numvisuals - startindex));
                    if (numelem <= 0) break;
                    var objects = evisual_list.GetRange(startindex, numelem);
                    startindex += numelem;
                    if (token.IsCancellationRequested)
                        break;
                    DrawingVisual drawingVisual = new DrawingVisual();
                    using (DrawingContext dc = drawingVisual.RenderOpen())
                    {
                        // Each group repaints the previous result first and then draws on top, so
                        // the bitmap builds up across groups. This is why fewer, larger groups are
                        // preferred.
                        dc.DrawImage(bitmap, w32size);  // extremely time consuming
                        if (token.IsCancellationRequested)
                            break;
                        DrawBitmap(emclientBounds.BottomLeft, dc, objects, token);
                        dc.Close();
                        // Render on a RenderTargetBitmap adds to what is already there. The result
                        // is snapshotted below as a frozen bitmap so that the dispatcher can use
                        // it from another thread.
                        renderTarget.Render(drawingVisual);
                        if (token.IsCancellationRequested)
                            break;
                        bitmap = renderTarget.AsWriteableBitmap();
                        // The image is published after every group, so a cancelled pass leaves the
                        // partly drawn layer on screen.
                        AsyncUtils.DispatcherIfNecessary(() =>
                        {
                            layerVisual.Bounds = imagebounds;
                            layerVisual.BitmapImage = bitmap;
                            AddLayer(layerVisual);
                        });
                    }
                }
            }
            else
            {
                // This is reached when the layer is switched off, or when there is nothing to
                // draw: the blank bitmap hides the previous content. A pass cancelled before any
                // group draws leaves the previous image in place.
                if (!isEnumUI || !show || !_showLayer)
                {
                    AsyncUtils.DispatcherIfNecessary(() =>
                    {
                        layerVisual.Bounds = imagebounds;
                        layerVisual.BitmapImage = bitmap;
                        AddLayer(layerVisual);
                    });
                }
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// used to get the visual at the given index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        protected sealed override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= _visuals.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return _visuals[index];
        }

        protected virtual bool MustResizeZoomed()
        {
            // This reports whether a valve symbol's diagonal is now larger than 30 pixels.
            return DrawUtils.DiagonalLengthToPixels(ValveVisual.Size) > 30;
        }

        /// <summary>
        /// Removes a layer from the layer collection
        /// </summary>
        /// <param name="layer"></param>
        protected void RemoveLayer(AbstractLayer layer, bool resetObjectVisible = true)
        {
            AsyncUtils.DispatcherIfNecessary(
                () =>
                {
                    lock (_lockVisuals)
                    {
                        if (resetObjectVisible)
                        {
                            ResetAllVisualsToNotVisible();
                        }
                        _visuals.Remove(layer);
                    }
                });
        }

        /// <summary>
        /// Removes a layer from the layer collection
        /// </summary>
        /// <param name="layer"></param>
        protected void RemoveLayer(DrawingVisual layer, bool resetObjectVisible)
        {
            AsyncUtils.DispatcherIfNecessary(
                () =>
                {
                    lock (_lockVisuals)
                    {
                        if (resetObjectVisible)
                        {
                            ResetAllVisualsToNotVisible();
                        }
                        _visuals.Remove(layer);
                    }
                });
        }

        internal virtual IIreneObjectInfo? GetObjectInfo<T, K>(K? ireneItem) where T : IIreneObjectInfo where K : IIreneObject
        {
            // A null item or an unknown item returns null, and so does a visual that is not of
            // type T.
            if (ireneItem != null && _objects.TryGetValue(ireneItem, out var drawingvisual))
            {
                if (drawingvisual is T info)
                    return info;
            }

            return null;
        }

        #endregion

        public const double INFLATEBOUNDS = 1.0;  // inflate bounds in meter
        public const double PLIMITMAX = 100;      // a pixel limit which is the maximum bounding rectangle size an element can have in pixel
        public const double PLIMITRATIO = 0.3;    // relative pixel limit of bounding rectangle
        public const double ZOOMEDOUTSWITCH = 5;  // if the view width in meter is above that value, zoomin is switched off.

        private static readonly object _lockVisuals = new();
    }
}
