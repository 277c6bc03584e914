/*
 * Draws one sub-grid as a WPF element whose visual children are seven asset layers: stations,
 * pipelines, node and profile consumers, valves, height nodes and end points. The constructor
 * builds these layers from the sub-grid's collections, taking themes from the main grid layer when
 * active, and registers them as visual children in a fixed order. The active flag drives opacity,
 * each layer's IsActive and the visibility of the secondary layers; on Refresh an inactive
 * sub-grid redraws only stations and pipelines. Add, Remove and GetObjectInfo route each asset by
 * type, and suppliers go to the station layer. The inactive opacity is static and shared, and
 * every instance listens to a static event until CleanUpBeforeDestruction removes it.
 */
using ZaldeRex;
using LordeRel.Themes;
using IreneTransformations;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.Layers
{
    public class SubGridLayer : FrameworkElement
    {
        /// <summary>
        /// Backing store for VisualChildrenCount and GetVisualChild, so WPF only renders and
        /// hit-tests the layers added here.
        /// </summary>
        private readonly VisualCollection _visuals;
        private readonly ISubGrid _subGrid;
        /// <summary>
        /// Changed after construction only through IsActive; it decides Opacity, each layer's
        /// IsActive and the ShowLayer of the five secondary layers.
        /// </summary>
        private bool _isActive;

        private ValveLayer _valveLayer;
        private StationLayer _stationLayer;
        private NodeConsumerLayer _nodeConsumerLayer;
        private ProfileConsumerLayer _profileConsumerLayer;
        private HeightNodeLayer _heightNodeLayer;
        private PipelineLayer _pipelineLayer;
        private EndPointLayer _endPointLayer;

        private readonly MainGridLayer _mainGridLayer;

        /// <summary>
        /// Shared by every SubGridLayer; a real change fires opacityChanged so each subscribed
        /// instance recomputes its Opacity, while assigning the same value does nothing.
        /// </summary>
        public static double OpacityWhenInactive
        {
            get { return _opacityWhenInactive; }
            set
            {
                if (_opacityWhenInactive != value)
                {
                    _opacityWhenInactive = value;
                    opacityChanged?.Invoke();
                }
            }
        }

        public ISubGrid SubGrid => _subGrid;
        /// <summary>
        /// The setter runs opacity, then layer IsActive, then visibility, and does nothing if the
        /// value is unchanged; it does not redraw, so Refresh is still needed to draw or clear the
        /// secondary layers.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    UpdateOpacity();
                    UpdateIsActiveForAssetLayers();
                    UpdateVisibility(_isActive);
                }
            }
        }
        /// <summary>
        /// These read the theme the layer holds now; ActiveEndPointTheme casts, so a
        /// non-EndPointTheme in the end point layer throws InvalidCastException.
        /// </summary>
        public Theme ActivePipelineTheme => _pipelineLayer.CurrentTheme;
        public EndPointTheme ActiveEndPointTheme => (EndPointTheme) _endPointLayer.CurrentTheme;
        public Theme ActiveStationTheme => _stationLayer.CurrentTheme;
        public Theme ActiveConsumerTheme => _nodeConsumerLayer.CurrentTheme;

        public double GetValveZoomScale => _valveLayer.ZoomScaling;
        public double GetPipeLineZoomScale => _pipelineLayer.ZoomScaling;
        public double GetStationZoomScale => _stationLayer.ZoomScaling;

        /// <summary>
        /// Both build a new brush (and pen) on every read from the sub-grid's current colour, so a
        /// colour change is picked up on the next read; the pen width comes from
        /// PipelineVisual.PenSizeCanvas.
        /// </summary>
        private Pen GetDrawingPenForSubGrid => new Pen(new SolidColorBrush(DrawUtils.IreneColorToMediaColor(_subGrid.Color)), PipelineVisual.PenSizeCanvas());
        public SolidColorBrush GetBrush => new SolidColorBrush(DrawUtils.IreneColorToMediaColor(_subGrid.Color));

        /// <summary>
        /// The insertion order in ConstructAllLayers becomes the visual child order, and WPF draws
        /// later children over earlier ones, so height nodes end up lowest and stations on top.
        /// </summary>
        private readonly ICollection<AbstractLayer> _allLayers = new List<AbstractLayer>();

        /// <summary>
        /// The colour subscription casts to the concrete SubGrid type and is skipped only when
        /// subGrid is null.
        /// </summary>
        public SubGridLayer(ISubGrid subGrid, bool isActive, MainGridLayer mainGridLayer)
        {
            _visuals = new VisualCollection(this);
            _subGrid = subGrid;
            if (_subGrid != null)
                ((SubGrid) _subGrid).ColorChanged += SubGridLayer_ColorChanged;

            _isActive = isActive;
            // Safe before the layers exist because it only sets Opacity; UpdateVisibility further
            // down needs ConstructAllLayers to have run first.
            UpdateOpacity();
            opacityChanged += UpdateOpacity;
            // Must be assigned before ConstructAllLayers, which reads the active themes and grid
            // from it.
            _mainGridLayer = mainGridLayer;

            ConstructAllLayers();
            AddLayersToVisuals();
            UpdateVisibility(isActive);
        }
        /// <summary>
        /// Redraws pipelines with a pen built from the new colour; other layers are not refreshed
        /// here.
        /// </summary>
        private void SubGridLayer_ColorChanged()
        {
            PipelineLayer.Refresh(GetDrawingPenForSubGrid);
        }
        /// <summary>
        /// Detaches the layers from the visual tree, clears each one and drops the list; removing
        /// the handler from the static event matters because that delegate would otherwise keep
        /// this instance reachable for as long as the type is loaded.
        /// </summary>
        public void CleanUpBeforeDestruction()
        {
            _visuals.Clear();
            foreach (AbstractLayer layer in _allLayers)
            {
                layer.Clear();
            }
            _allLayers.Clear();

            opacityChanged -= UpdateOpacity;
        }
        /// <summary>
        /// Example: inactive with the default shared value gives Opacity 0.30, active always gives
        /// 1.0.
        /// </summary>
        public void UpdateOpacity()
        {
            Opacity = _isActive ? 1.0 : _opacityWhenInactive;
        }
        public void SetFlowDirection(bool flowDirection)
        {
            _pipelineLayer.ShowFlowDirection = flowDirection;
        }

        private void UpdateIsActiveForAssetLayers()
        {
            foreach (AbstractLayer layer in _allLayers)
            {
                layer.IsActive = _isActive;
            }
        }
        /// <summary>
        /// Only five layers are toggled; stations and pipelines stay shown whatever the active
        /// state.
        /// </summary>
        private void UpdateVisibility(bool isVisibile)
        {
            _nodeConsumerLayer.ShowLayer = isVisibile;
            _profileConsumerLayer.ShowLayer = isVisibile;
            _valveLayer.ShowLayer = isVisibile;
            _heightNodeLayer.ShowLayer = isVisibile;
            _endPointLayer.ShowLayer = isVisibile;
        }

        /// <summary>
        /// Only assigns themes (plus inactive opacity); nothing is redrawn until the matching
        /// Draw*Theme or Refresh call.
        /// </summary>
        public void SetThemes(ThemesList themes)
        {
            if(!IsActive)
                Opacity = OpacityWhenInactive;

            SetPipelineTheme(themes.pipelineTheme);
            SetStationTheme(themes.stationTheme);
            SetConsumerTheme(themes.consumerTheme);
            SetEndPointTheme(themes.endPointTheme);
        }

        public void SetPipelineTheme(Theme theme)
        {
            _pipelineLayer.CurrentTheme = theme;
        }
        public void SetStationTheme(Theme theme)
        {
            _stationLayer.CurrentTheme = theme;
        }
        public void SetConsumerTheme(Theme theme)
        {
            // Both consumer layers receive the same theme object, so scaling set on one in
            // DrawConsumerTheme is seen by the other.
            _nodeConsumerLayer.CurrentTheme = theme;
            _profileConsumerLayer.CurrentTheme = theme;
        }
        public void SetEndPointTheme(Theme theme)
        {
            _endPointLayer.CurrentTheme = theme;
        }

        /// <summary>
        /// Scaling is on only when both the argument and the main grid's flag are true, e.g.
        /// isActive false gives false whatever PipelineScaling says; the argument, not the field,
        /// is also passed to UpdateVisuals.
        /// </summary>
        public async Task DrawPipelineTheme(bool isActive, CancellationToken token)
        {
            _pipelineLayer.CurrentTheme.Scaling = isActive && _mainGridLayer.PipelineScaling;
            await _pipelineLayer.UpdateVisuals(isActive, token).ConfigureAwait(false);
        }

        public async Task DrawStationTheme(bool isActive, CancellationToken token)
        {
            _stationLayer.CurrentTheme.Scaling = isActive && _mainGridLayer.StationScaling;
            await _stationLayer.UpdateVisuals(isActive, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Both consumer layers redraw concurrently on thread-pool threads; here UpdateVisuals
        /// receives the instance's _isActive, while the isActive argument only affects scaling.
        /// </summary>
        public async Task DrawConsumerTheme(bool isActive, CancellationToken token)
        {
            _nodeConsumerLayer.CurrentTheme.Scaling = isActive && _mainGridLayer.ConsumerScaling;
            _profileConsumerLayer.CurrentTheme.Scaling = isActive && _mainGridLayer.ConsumerScaling;

            // Task.Run unwraps the returned tasks, so WhenAll waits for the redraws themselves and
            // rethrows a failure or cancellation from either.
            await Task.WhenAll(new List<Task>()
            {
                Task.Run(() => _nodeConsumerLayer.UpdateVisuals(_isActive, token), token),
                Task.Run(() => _profileConsumerLayer.UpdateVisuals(_isActive, token), token),
            }).ConfigureAwait(false);
        }
        public async Task DrawEndPointTheme(bool isActive, CancellationToken token)
        {
            _endPointLayer.CurrentTheme.Scaling = isActive && _mainGridLayer.EndPointScaling;
            await _endPointLayer.UpdateVisuals(isActive, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Runs one layer after another with the same Transformations.AnimationMatrix; stations and
        /// pipelines always animate, the rest only while active, matching which layers Refresh
        /// keeps drawn.
        /// </summary>
        public async Task AnimateLayer()
        {
            await _stationLayer.AnimateLayer(Transformations.AnimationMatrix).ConfigureAwait(false);
            await _pipelineLayer.AnimateLayer(Transformations.AnimationMatrix).ConfigureAwait(false);

            if (_isActive)
            {
                await _valveLayer.AnimateLayer(Transformations.AnimationMatrix).ConfigureAwait(false);
                await _nodeConsumerLayer.AnimateLayer(Transformations.AnimationMatrix).ConfigureAwait(false);
                await _profileConsumerLayer.AnimateLayer(Transformations.AnimationMatrix).ConfigureAwait(false);
                await _heightNodeLayer.AnimateLayer(Transformations.AnimationMatrix).ConfigureAwait(false);
                await _endPointLayer.AnimateLayer(Transformations.AnimationMatrix).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Active: the five secondary layers redraw in parallel. Inactive: they are cleared and
        /// hidden synchronously on the calling thread before any task starts. Stations and
        /// pipelines are redrawn in both cases.
        /// </summary>
        public async Task Refresh(CancellationToken token)
        {
            var redrawing = new List<Task>();

            if (_isActive)
            {
                redrawing.Add(Task.Run(() => _valveLayer.UpdateVisuals(_isActive, token), token));
                redrawing.Add(Task.Run(() => _nodeConsumerLayer.UpdateVisuals(_isActive, token), token));
                redrawing.Add(Task.Run(() => _profileConsumerLayer.UpdateVisuals(_isActive, token), token));
                redrawing.Add(Task.Run(() => _heightNodeLayer.UpdateVisuals(_isActive, token), token));
                redrawing.Add(Task.Run(() => _endPointLayer.UpdateVisuals(_isActive, token), token));
            }
            else
            {
                _nodeConsumerLayer.ClearVisuals();
                _profileConsumerLayer.ClearVisuals();
                _endPointLayer.ClearVisuals();
                _valveLayer.ClearVisuals();
                _heightNodeLayer.ClearVisuals();
                UpdateVisibility(false);
            }

            // these always need a draw and be visable 
            redrawing.Add(Task.Run(() => _stationLayer.UpdateVisuals(_isActive, token), token));
            redrawing.Add(Task.Run(() => _pipelineLayer.UpdateVisuals(_isActive, token), token));

            // Waits for every redraw; if any fails or is cancelled, the awaited exception surfaces
            // only after all have finished.
            await Task.WhenAll(redrawing).ConfigureAwait(false);
        }
        public async Task RefreshValves(CancellationToken token)
        {
            await _valveLayer.ReDraw(token).ConfigureAwait(false);
        }
        /// <summary>
        /// Uses CancellationToken.None, so this redraw cannot be cancelled by the caller.
        /// </summary>
        public async Task RefreshHeightNodes()
        {
            await _heightNodeLayer.ReDraw(CancellationToken.None).ConfigureAwait(false);
        }

        #region Changes to Objects
        /// <summary>
        /// Cases are tried in order, so an object matching several interfaces goes to the first
        /// one; an asset of any other type is ignored without error.
        /// </summary>
        public void Add<T>(T asset) where T : IIreneObject
        {
            switch (asset)
            {
                case IPipeline pipeline:
                    AddPipeline(pipeline);
                    break;
                case IStation station:
                    AddStation(station);
                    break;
                case INodeConsumer nodeConsumer:
                    AddNodeConsumer(nodeConsumer);
                    break;
                case IProfileConsumer profileConsumer:
                    AddProfileConsumer(profileConsumer);
                    break;
                case IValve valve:
                    AddValve(valve);
                    break;
                case IHeightNode heightNode:
                    AddHeightNode(heightNode);
                    break;
            }
        }

        private void AddPipeline(IPipeline pipeline)
        {
            // Assigned to the static pen before the add, so the shared pen holds this sub-grid's
            // colour while _pipelineLayer.Add runs.
            PipelineVisual.DrawingPipeLinePen = GetDrawingPenForSubGrid;

            _pipelineLayer.Add(pipeline);
            // End points come from the first and last coordinate; an empty Coordinates sequence
            // makes First throw InvalidOperationException.
            _endPointLayer.Add(pipeline.Coordinates.First(), pipeline.Coordinates.Last());
        }
        private void AddValve(IValve valve)
        {
            _valveLayer.Add(valve);
        }
        private void AddStation(IStation station)
        {
            _stationLayer.Add(station);
        }
        private void AddNodeConsumer(INodeConsumer nodeConsumer)
        {
            // Suppliers are drawn with stations rather than in the consumer layer.
            if (nodeConsumer.IsSupplier)
                _stationLayer.Add(nodeConsumer);
            else
                _nodeConsumerLayer.Add(nodeConsumer);
        }
        private void AddProfileConsumer(IProfileConsumer profileConsumer)
        {
            if (profileConsumer.IsSupplier)
                _stationLayer.Add(profileConsumer);
            else
                _profileConsumerLayer.Add(profileConsumer);
        }
        private void AddHeightNode(IHeightNode heightNode)
        {
            _heightNodeLayer.Add(heightNode);
        }

        /// <summary>
        /// Same dispatch order as Add; unmatched types are ignored.
        /// </summary>
        public void Remove<T>(T asset) where T : IIreneObject
        {
            switch (asset)
            {
                case IPipeline pipeline:
                    RemovePipeline(pipeline);
                    break;
                case IStation station:
                    RemoveStation(station);
                    break;
                case INodeConsumer nodeConsumer:
                    RemoveNodeConsumer(nodeConsumer);
                    break;
                case IProfileConsumer profileConsumer:
                    RemoveProfileConsumer(profileConsumer);
                    break;
                case IValve valve:
                    RemoveValve(valve);
                    break;
                case IHeightNode heightNode:
                    RemoveHeightNode(heightNode);
                    break;
            }
        }
        private void RemovePipeline(IPipeline pipeline)
        {
            _pipelineLayer.Remove(pipeline);
            _endPointLayer.Remove();
        }
        private void RemoveValve(IValve valve)
        {
            _valveLayer.Remove(valve);
        }
        private void RemoveStation(IStation station)
        {
            _stationLayer.Remove(station);
        }
        private void RemoveNodeConsumer(INodeConsumer nodeConsumer)
        {
            // Add routed by IsSupplier at the time, so the element may sit in either layer; the
            // bool returned by Remove decides whether the other layer is tried too.
            if (nodeConsumer.IsSupplier)
            {
                // element might be in logical supplier or still also in consumer
                if (!_stationLayer.Remove(nodeConsumer))
                {
                    _nodeConsumerLayer.Remove(nodeConsumer);
                }
            }
            else
            {
                // Mirror case: tries the consumer layer first and falls back to stations when
                // nothing was removed.
                if (!_nodeConsumerLayer.Remove(nodeConsumer))
                {
                    _stationLayer.Remove(nodeConsumer);
                }
            }
        }
        private void RemoveProfileConsumer(IProfileConsumer profileConsumer)
        {
            if (profileConsumer.IsSupplier)
            {
                // element might be in logical supplier or still also in consumer
                if (!_stationLayer.Remove(profileConsumer))
                {
                    _profileConsumerLayer.Remove(profileConsumer);
                }
            }
            else
            {
                if (!_profileConsumerLayer.Remove(profileConsumer))
                {
                    _stationLayer.Remove(profileConsumer);
                }
            }
        }
        private void RemoveHeightNode(IHeightNode heightNode)
        {
            _heightNodeLayer.Remove(heightNode);
        }
        #endregion
        #region AssetInfoSearches
        internal IIreneObjectInfo GetObjectInfo(IIreneObject ireneObject)
        {
            // The guarded supplier cases must come before their unguarded consumer cases or
            // suppliers would be looked up in the consumer layers; unmatched types return null.
            switch (ireneObject)
            {
                case IPipeline pipeline:
                    return _pipelineLayer.GetObjectInfo<PipelineVisual, IPipeline>(pipeline);
                case IStation station:
                    return _stationLayer.GetObjectInfo<StationVisual, IStation>(station);
                case IValve valve:
                    return _valveLayer.GetObjectInfo<ValveVisual, IValve>(valve);
                case INodeConsumer supplier when supplier.IsSupplier:
                    return _stationLayer.GetObjectInfo<ConsumerVisual, INodeConsumer>(supplier);
                case INodeConsumer consumer:
                    return _nodeConsumerLayer.GetObjectInfo<ConsumerVisual, INodeConsumer>(consumer);
                case IProfileConsumer supplier1 when supplier1.IsSupplier:
                    return _stationLayer.GetObjectInfo<ProfileConsumerVisual, IProfileConsumer>(supplier1);
                case IProfileConsumer consumer1:
                    return _profileConsumerLayer.GetObjectInfo<ProfileConsumerVisual, IProfileConsumer>(consumer1);
                case IHeightNode heightNode:
                    return _heightNodeLayer.GetObjectInfo<HeightNodeVisual, IHeightNode>(heightNode);
            }
            return null;
        }
        #endregion

        #region FindTool
        /// <summary>
        /// Results are concatenated in a fixed order, stations first and pipelines last, so a
        /// caller taking the first hit prefers stations; end points are not searched and the list
        /// is returned read-only.
        /// </summary>
        public IEnumerable<IIreneObject> GetAllIntersectingIreneObjectsByPixel(Rect searchBox_px)
        {
            var assets = new List<IIreneObject>();

            // order might needs refining
            assets.AddRange(_stationLayer.GetIntersectingIreneObjectsForShownLayerByPixel(searchBox_px));
            assets.AddRange(_nodeConsumerLayer.GetIntersectingIreneObjectsForShownLayerByPixel(searchBox_px));
            assets.AddRange(_profileConsumerLayer.GetIntersectingIreneObjectsForShownLayerByPixel(searchBox_px));
            assets.AddRange(_valveLayer.GetIntersectingIreneObjectsForShownLayerByPixel(searchBox_px));
            assets.AddRange(_heightNodeLayer.GetIntersectingIreneObjectsForShownLayerByPixel(searchBox_px));
            assets.AddRange(_pipelineLayer.GetIntersectingIreneObjectsForShownLayerByPixel(searchBox_px));

            return new System.Collections.ObjectModel.ReadOnlyCollection<IIreneObject>(assets);
        }
        /// <summary>
        /// Geographic-point variant; its order puts valves before consumers, unlike the
        /// pixel-rectangle search.
        /// </summary>
        public IEnumerable<IIreneObject> SelectIreneObjectsByPointInBoundingBox(GeoPointD selectedCoordinate)
        {
            var assets = new List<IIreneObject>();

            assets.AddRange(_stationLayer.SelectIreneObjectsByPointInBoundingBoxForShownLayer(selectedCoordinate));
            assets.AddRange(_valveLayer.SelectIreneObjectsByPointInBoundingBoxForShownLayer(selectedCoordinate));
            assets.AddRange(_nodeConsumerLayer.SelectIreneObjectsByPointInBoundingBoxForShownLayer(selectedCoordinate));
            assets.AddRange(_profileConsumerLayer.SelectIreneObjectsByPointInBoundingBoxForShownLayer(selectedCoordinate));
            assets.AddRange(_heightNodeLayer.SelectIreneObjectsByPointInBoundingBoxForShownLayer(selectedCoordinate));
            assets.AddRange(_pipelineLayer.SelectIreneObjectsByPointInBoundingBoxForShownLayer(selectedCoordinate));

            return new System.Collections.ObjectModel.ReadOnlyCollection<IIreneObject>(assets);
        }
        /// <summary>
        /// Same layer order as the geographic variant but tested against a pixel point.
        /// </summary>
        public IEnumerable<IIreneObject> SelectIreneObjectsByPointInBoundingBoxByPixel(Point selectedCoordinate)
        {
            var assets = new List<IIreneObject>();

            assets.AddRange(_stationLayer.SelectIreneObjectsByPointInBoundingBoxForShownLayerByPixel(selectedCoordinate));
            assets.AddRange(_valveLayer.SelectIreneObjectsByPointInBoundingBoxForShownLayerByPixel(selectedCoordinate));
            assets.AddRange(_nodeConsumerLayer.SelectIreneObjectsByPointInBoundingBoxForShownLayerByPixel(selectedCoordinate));
            assets.AddRange(_profileConsumerLayer.SelectIreneObjectsByPointInBoundingBoxForShownLayerByPixel(selectedCoordinate));
            assets.AddRange(_heightNodeLayer.SelectIreneObjectsByPointInBoundingBoxForShownLayerByPixel(selectedCoordinate));
            assets.AddRange(_pipelineLayer.SelectIreneObjectsByPointInBoundingBoxForShownLayerByPixel(selectedCoordinate));

            return new System.Collections.ObjectModel.ReadOnlyCollection<IIreneObject>(assets);
        }
        #endregion
        /// <summary>
        /// Each theme is taken from the main grid only if this sub-grid is active and the main grid
        /// has one, otherwise a per-sub-grid None theme is made; pipelines always start with a None
        /// theme built from all sub-grids.
        /// </summary>
        private void ConstructAllLayers()
        {
            var stationTheme = _isActive && _mainGridLayer.GetActiveStationTheme() != null ? _mainGridLayer.GetActiveStationTheme() : new StationNoneTheme(_subGrid);
            _stationLayer = new StationLayer(_subGrid, _subGrid.Stations, stationTheme, _isActive);

            var consumerTheme = _isActive && _mainGridLayer.GetActiveConsumerTheme() != null ? _mainGridLayer.GetActiveConsumerTheme() : new ConsumerNoneTheme(_subGrid);
            _nodeConsumerLayer = new NodeConsumerLayer(_subGrid.Consumers, consumerTheme, _isActive);
            _profileConsumerLayer = new ProfileConsumerLayer(_subGrid.ProfileConsumers, consumerTheme, _isActive);

            var theme = new PipelineNoneTheme(_subGrid, _mainGridLayer.Grid.SubGrids);
            // Strictly above 100000 Pa shows all diameters: 400000 gives true, exactly 100000
            // gives false.
            _pipelineLayer = new PipelineLayer(_subGrid.Pipelines, theme, _isActive) { ShowAllDiametersAlways = _subGrid.NominalPressure_Pa > 100000d };

            _valveLayer = new ValveLayer(_subGrid.Valves, _isActive);
            _heightNodeLayer = new HeightNodeLayer(_subGrid.HeightNodes, _isActive);

            var endPointTheme = _isActive && _mainGridLayer.GetActiveEndPointTheme() != null ? _mainGridLayer.GetActiveEndPointTheme() : new EndPointNoneTheme(_subGrid);
            _endPointLayer = new EndPointLayer(endPointTheme, _isActive);

            // This order is the drawing order once AddLayersToVisuals copies it into _visuals.
            _allLayers.Add(_heightNodeLayer); 
            _allLayers.Add(_nodeConsumerLayer);
            _allLayers.Add(_profileConsumerLayer);
            _allLayers.Add(_pipelineLayer);
            _allLayers.Add(_endPointLayer);
            _allLayers.Add(_valveLayer);
            _allLayers.Add(_stationLayer);
        }
        private void AddLayersToVisuals()
        {
            foreach (AbstractLayer layer in _allLayers)
            {
                _visuals.Add(layer);
            }
        }

        #region overrides and casting offers
        protected override int VisualChildrenCount => _visuals.Count;
        protected override Visual GetVisualChild(int index)
        {
            // Rejects indexes outside 0..Count-1 with ArgumentOutOfRangeException.
            if (index < 0 || index >= _visuals.Count)
            {
                throw new System.ArgumentOutOfRangeException(nameof(index));
            }

            return _visuals[index];
        }
        #endregion

        #region Serialisation

        /// <summary>
        /// Hands each layer the sub-grid's current collections; the end point layer receives
        /// nothing here.
        /// </summary>
        internal void UpdateObjects()
        {
            _pipelineLayer.UpdateObjects(_subGrid.Pipelines);
            _stationLayer.UpdateObjects(_subGrid.Stations);
            _nodeConsumerLayer.UpdateObjects(_subGrid.Consumers);
            _profileConsumerLayer.UpdateObjects(_subGrid.ProfileConsumers);
            _valveLayer.UpdateObjects(_subGrid.Valves);
            _heightNodeLayer.UpdateObjects(_subGrid.HeightNodes);
        }

        #endregion
        #region event hookup
        /// <summary>
        /// Static, so one value applies to every instance; 0.30 until the OpacityWhenInactive
        /// setter changes it.
        /// </summary>
        private static double _opacityWhenInactive = 0.30;
        /// <summary>
        /// Holds UpdateOpacity of every constructed instance not yet cleaned up.
        /// </summary>
        private static System.Action opacityChanged;
        #endregion

    }
}
