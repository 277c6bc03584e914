/*
 * Hosts the drawing layers of one grid as the visual children of a WPF element: one SubGridLayer
 * per sub-grid, plus a workplan layer and a post-it layer. It routes adds, deletes, selection
 * queries, theme changes and redraws to the right layer. Initialize reads ActiveSubGrid, so that
 * must be set first; it builds the layers and then orders them so inactive sub-grid layers come
 * first, the active one after them, and workplans and notes last. Selected themes are kept here
 * and given only to the active layer, while inactive layers get the None themes. The refresh
 * methods copy the four scaling flags onto each layer's active themes, reset limits or refresh
 * legends, draw on thread-pool tasks and then raise the static legend events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ZaldeRex;
using LordeRel.Themes;
using IreneTransformations;
using EllaDex;
using ZaldeRex.Operations;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Threading;

namespace LordeRel.Layers
{
    public class MainGridLayer : FrameworkElement
    {
        /// <summary>
        /// The grid passed to the constructor, or null after Clear.
        /// </summary>
        public IGrid Grid => _grid;
        /// <summary>
        /// The four legend events are static, so every handler hears refreshes from any instance.
        /// Each is raised only after its matching theme refresh has drawn the active sub-grid
        /// layer.
        /// </summary>
        public static event Action UpdatePipelineLegend;
        public static event Action UpdateStationLegend;
        public static event Action UpdateEndPointLegend;
        public static event Action UpdateConsumerLegend;


        #region EndGUI
        /// <summary>
        /// The four scaling setters only store the flag; nothing is redrawn. The value reaches the
        /// layers' active themes at the next RefreshVisibleLayers or the matching Refresh...Theme
        /// call.
        /// </summary>
        public bool PipelineScaling
        {
            get => _pipelineScaling;
            set
            {
                if (_pipelineScaling != value)
                {
                    _pipelineScaling = value;
                }
            }
        }

        public bool StationScaling
        {
            get => _stationScaling;
            set
            {
                if (_stationScaling != value)
                {
                    _stationScaling = value;
                }
            }
        }

        public bool ConsumerScaling
        {
            get => _consumerScaling;
            set
            {
                if (_consumerScaling != value)
                {
                    _consumerScaling = value;
                }
            }
        }

        public bool EndPointScaling
        {
            get => _endPointScaling;
            set
            {
                if (_endPointScaling != value)
                {
                    _endPointScaling = value;
                }
            }
        }
        #endregion

        #region Layer Opacity
        /// <summary>
        /// Static and forwarded to SubGridLayer.OpacityWhenInactive, so one value is shared by
        /// every instance and every inactive sub-grid layer.
        /// </summary>
        public static double OpacityInactiveLayers
        {
            get => SubGridLayer.OpacityWhenInactive;
            set => SubGridLayer.OpacityWhenInactive = value;
        }
        #endregion

        /// <summary>
        /// The VisualCollection is created with this element as its parent. UpdateService is built
        /// from the same add and delete services, so an update takes exactly the add and delete
        /// paths. The layer map is a ConcurrentDictionary because it is also enumerated inside
        /// Task.Run work started by the refresh methods.
        /// </summary>
        public MainGridLayer(IGrid grid)
        {
            _visuals = new VisualCollection(this);
            _grid = grid;

            _addService = new AddService(this);
            _deleteService = new DeleteService(this);
            _updateService = new UpdateService(_addService, _deleteService);

            _subGridLayers = new ConcurrentDictionary<ISubGrid, SubGridLayer>();
        }

        /// <summary>
        /// Each sub-grid layer gets CleanUpBeforeDestruction before the map is emptied. The
        /// workplan and post-it layers are emptied but kept as objects. Afterwards both the grid
        /// and the active sub-grid are null.
        /// </summary>
        public void Clear()
        {
            _visuals.Clear();
            foreach (var layer in _subGridLayers)
            {
                layer.Value.CleanUpBeforeDestruction();
            }
            _subGridLayers.Clear();
            _workplanLayer.Clear();
            _postItLayer.Clear();

            _activeSubGrid = null;
            _grid = null;
        }

        /// <summary>
        /// The order is required: OrderLayersInVisuals adds the objects that the two earlier steps
        /// create.
        /// </summary>
        public void Initialize()
        {
            InitializeSubGridLayers();
            InitializeTopLevelLayers();
            OrderLayersInVisuals();
        }

        /// <summary>
        /// The active sub-grid's layer is built first with isActive true, so SetTheme gives it the
        /// selected themes. Every other sub-grid gets an inactive layer with the None themes. Here
        /// the active sub-grid is skipped by Equals, while ChangeActiveSubGrid compares by
        /// reference.
        /// </summary>
        private void InitializeSubGridLayers()
        {
            // first handle active SubGrid
            var activeSubGrid = ActiveSubGrid;
            var layer = new SubGridLayer(activeSubGrid, isActive: true, mainGridLayer: this);
            SetTheme(layer);
            AddSubGridLayer(activeSubGrid, layer);
            // then handle all others
            foreach (var subGrid in _grid.SubGrids.Where(subGrid => !subGrid.Equals(ActiveSubGrid)))
            {
                layer = new SubGridLayer(subGrid, isActive: false, mainGridLayer: this);
                SetTheme(layer);
                AddSubGridLayer(subGrid, layer);
            }
        }

        /// <summary>
        /// TryAdd keeps an existing entry: if the sub-grid already has a layer, the new one is not
        /// stored and the ignored return value is false.
        /// </summary>
        private void AddSubGridLayer(ISubGrid subGrid, SubGridLayer layer)
        {
            _subGridLayers.TryAdd(subGrid, layer);
        }

        /// <summary>
        /// Both top-level layers are built from the grid's own workplan and post-it collections.
        /// </summary>
        private void InitializeTopLevelLayers()
        {
            _workplanLayer = new WorkplanLayer(_grid.Workplans, true);
            _postItLayer = new PostItLayer(_grid.PostIts, true);
        }

        #region Layer Update on SubGrid Change
        /// <summary>
        /// A sub-grid without a layer is skipped. Otherwise the layer's UpdateObjects runs on the
        /// thread pool, and ConfigureAwait(false) lets the caller resume off the captured context.
        /// </summary>
        public async Task UpdateLayerObjects(ISubGrid subGrid)
        {
            var sglayer = GetSubGridLayer(subGrid);
            if (sglayer is null) return;

            await Task.Run(
                   () => sglayer.UpdateObjects())
                    .ConfigureAwait(false);
        }
        #endregion

        #region add, delete, update items in grid and layer

        /// <summary>
        /// The public Add, Delete and Update overloads are thin forwards to the nested services,
        /// which do the type dispatch.
        /// </summary>
        public void Add(ISubGrid subGrid)
        {
            _addService.Add(subGrid);
        }

        public void Add<T>(T asset) where T : IIreneObject
        {
            _addService.Add(asset);
        }

        public void Add<T>(IList<T> assets) where T : IIreneObject
        {
            _addService.Add(assets);
        }

        public void Delete(ISubGrid subGrid)
        {
            _deleteService.Delete(subGrid);
        }

        public void Delete<T>(T asset) where T : IIreneObject
        {
            _deleteService.Delete(asset);
        }

        public void Delete<T>(IList<T> assets) where T : IIreneObject
        {
            _deleteService.Delete(assets);
        }

        public void Update(IIreneObject asset)
        {
            _updateService.Update(asset);
        }

        /// <summary>
        /// Places new objects into the layer that owns them, chosen by the object's runtime type
        /// and, for network assets, by its Parent sub-grid.
        /// </summary>
        private class AddService
        {
            private readonly MainGridLayer _mainGridLayer;

            public AddService(MainGridLayer mainGridLayer)
            {
                _mainGridLayer = mainGridLayer;
            }

            /// <summary>
            /// The new layer is inactive and gets no SetTheme call here. It is stored in the map at
            /// once, while its visual is added through AsyncUtils.DispatcherIfNecessary. Being
            /// appended, it sits after the workplan and post-it layers in _visuals until
            /// OrderLayersInVisuals runs again.
            /// </summary>
            public void Add(ISubGrid subGrid)
            {
                var newSubGridLayer = new SubGridLayer(subGrid, isActive: false, _mainGridLayer);
                _mainGridLayer.AddSubGridLayer(subGrid, newSubGridLayer);

                AsyncUtils.DispatcherIfNecessary(() => { _mainGridLayer._visuals.Add(newSubGridLayer); });
            }

            /// <summary>
            /// The switch tests the runtime type in case order. The six network asset interfaces go
            /// to the sub-grid layer of asset.Parent, and workplans and post-its go to their
            /// top-level layers. Any other IIreneObject is ignored without error.
            /// </summary>
            public void Add<T>(T asset) where T : IIreneObject
            {
                switch (asset)
                {
                    case IPipeline:
                    case IStation:
                    case INodeConsumer:
                    case IProfileConsumer:
                    case IValve:
                    case IHeightNode:
                        AddToLayers(asset);
                        break;
                    case IWorkplan workplan:
                        AddWorkplan(workplan);
                        break;
                    case IPostIt note:
                        AddPostIt(note);
                        break;
                }
            }

            /// <summary>
            /// Each element goes through the single-item Add, so the switch sees each element's
            /// runtime type, not T.
            /// </summary>
            public void Add<T>(IList<T> assets) where T : IIreneObject
            {
                foreach (var asset in assets)
                {
                    Add(asset);
                }
            }

            /// <summary>
            /// If the parent is null or has no layer, GetSubGridLayer returns null and the asset is
            /// dropped.
            /// </summary>
            private void AddToLayers<T>(T asset) where T : IIreneObject
            {
                var current = _mainGridLayer.GetSubGridLayer(asset.Parent);
                if (current is null) return;
                current.Add(asset);
            }

            private void AddWorkplan(IWorkplan workplan)
            {
                _mainGridLayer._workplanLayer.Add(workplan);
            }

            private void AddPostIt(IPostIt note)
            {
                _mainGridLayer._postItLayer.Add(note);
            }
        }

        /// <summary>
        /// Mirror of AddService: removes objects from the layer that owns them, chosen the same
        /// way.
        /// </summary>
        private class DeleteService
        {
            private readonly MainGridLayer _mainGridLayer;

            public DeleteService(MainGridLayer mainGridLayer)
            {
                _mainGridLayer = mainGridLayer;
            }

            /// <summary>
            /// The layer is looked up before its map entry is removed. The visual removal goes
            /// through AsyncUtils.DispatcherIfNecessaryFast, while the map entry is dropped
            /// straight after, on the calling thread.
            /// </summary>
            public void Delete(ISubGrid subGrid)
            {
                var current = _mainGridLayer.GetSubGridLayer(subGrid);
                AsyncUtils.DispatcherIfNecessaryFast(() => { _mainGridLayer._visuals.Remove(current); });

                _mainGridLayer._subGridLayers.TryRemove(subGrid, out _);
            }

            /// <summary>
            /// Uses the same six-interface case list as AddService.Add. The null-conditional makes
            /// a missing parent layer a no-op, and types outside the cases are ignored.
            /// </summary>
            public void Delete<T>(T asset) where T : IIreneObject
            {
                switch (asset)
                {
                    case IPipeline:
                    case IStation:
                    case INodeConsumer:
                    case IProfileConsumer:
                    case IValve:
                    case IHeightNode:
                        _mainGridLayer.GetSubGridLayer(asset.Parent)?.Remove(asset);
                        break;
                    case IWorkplan workplan:
                        DeleteWorkplan(workplan);
                        break;
                    case IPostIt postIt:
                        DeletePostIt(postIt);
                        break;
                }
            }

            public void Delete<T>(IList<T> assets) where T : IIreneObject
            {
                foreach (var asset in assets)
                {
                    Delete(asset);
                }
            }

            private void DeleteWorkplan(IWorkplan workplan)
            {
                _mainGridLayer._workplanLayer.Remove(workplan);
            }

            private void DeletePostIt(IPostIt postIt)
            {
                _mainGridLayer._postItLayer.Remove(postIt);
            }
        }

        /// <summary>
        /// An update is a remove followed by an add, so the object is redrawn from scratch. Both
        /// steps read asset.Parent as it is at call time.
        /// </summary>
        private class UpdateService
        {
            private readonly AddService _addService;
            private readonly DeleteService _deleteService;

            public UpdateService(AddService addService, DeleteService deleteService)
            {
                _addService = addService;
                _deleteService = deleteService;
            }

            /// <summary>
            /// The delete has to come first; reversed, the freshly added entry would be the one
            /// removed.
            /// </summary>
            public void Update(IIreneObject asset)
            {
                _deleteService.Delete(asset);
                _addService.Add(asset);
            }
        }
        #endregion

        /// <summary>
        /// Notes are drawn at a constant scale of 1.0.
        /// </summary>
        public static double GetNoteScale => 1.0;

        /// <summary>
        /// The first test is on the exact type PostIt. A subclass of PostIt falls through to the
        /// second test, which it fails, so it returns null. Workplans and any other type also
        /// return null. Only the six network asset types are looked up in their parent's sub-grid
        /// layer.
        /// </summary>
        internal IIreneObjectInfo GetObjectInfo(IIreneObject ireneObject)
        {
            if (ireneObject.GetType().Equals(typeof(PostIt)))
                return ireneObject is IPostIt postIt
                    ? _postItLayer.GetObjectInfo<NoteVisual, IPostIt>(postIt)
                    : null;

            var layer = (ireneObject is IPipeline || ireneObject is IStation || ireneObject is IValve
                         || ireneObject is INodeConsumer || ireneObject is IProfileConsumer || ireneObject is IHeightNode)
                ? GetSubGridLayer(ireneObject.Parent)
                : null;

            return layer?.GetObjectInfo(ireneObject);
        }

        /// <summary>
        /// Returns null when there is no active sub-grid or it has no layer.
        /// </summary>
        internal SubGridLayer GetSubGridLayerForActiveSubGrid()
        {
            return GetSubGridLayer(ActiveSubGrid);
        }

        /// <summary>
        /// The null check comes before TryGetValue because a ConcurrentDictionary lookup with a
        /// null key throws ArgumentNullException.
        /// </summary>
        public SubGridLayer GetSubGridLayer(ISubGrid subGrid)
        {
            return subGrid != null && _subGridLayers.TryGetValue(subGrid, out SubGridLayer layer)
                ? layer
                : null;
        }

        /// <summary>
        /// The setter only stores the reference. It does not change IsActive, themes or visual
        /// order; ChangeActiveSubGrid does all of that and uses this setter.
        /// </summary>
        public ISubGrid ActiveSubGrid
        {
            get => _activeSubGrid;
            set => _activeSubGrid = value;
        }


        /// <summary>
        /// Selektion aller Objekte im einem festen Radius um den Selektionspunkt
        /// </summary>
        /// <param name="selectedCoordinate">Selektionspunkt</param>
        /// <param name="selectionTolerance_px">Breite im Pixel</param>
        /// <returns></returns>
        public IEnumerable<IIreneObject> GetIreneObjectsWithinToleranceOfSelectedPointByPixel(Point selectedCoordinate, double selectionTolerance_px)
        {
            // The search area is a pixel square centred on the point (see
            // GetBoundingBoxSelectionToleranceByPixels). It is tested against every sub-grid
            // layer, active or not, and the post-it layer, but not the workplan layer. The HashSet
            // drops objects reported twice and does not keep any order.
            var boundingBox = GetBoundingBoxSelectionToleranceByPixels(selectedCoordinate, selectionTolerance_px);

            var result = new List<IIreneObject>();

            result.AddRange(_subGridLayers.Values.SelectMany(layer => layer.GetAllIntersectingIreneObjectsByPixel(boundingBox)));

            result.AddRange(_postItLayer.GetIntersectingIreneObjectsByPixel(boundingBox));

            return new HashSet<IIreneObject>(result);
        }

        /// <summary>
        /// The pixel tolerance is scaled by Transformations.MetersPerPixel and 1000, with a floor
        /// of 100. For example, 2 px at MetersPerPixel 0.01 gives 20, which is raised to 100. With
        /// 5 px at 0.05 the result is 250.
        /// </summary>
        public static GeoRectangleD GetBoundingBoxSelectionTolerance(GeoPointD location, double selectionTolerance_px)
        {
            var selectionToleranceMeter = Math.Max(selectionTolerance_px * Transformations.MetersPerPixel * 1000.0, 100);
            return ZaldeRex.Conversion.BoundingBox(location, selectionToleranceMeter);
        }
        /// <summary>
        /// Builds a square of side 2 × tolerance around the point: (100, 50) with tolerance 5 gives
        /// Rect(95, 45, 10, 10). A negative tolerance gives a negative width, which the WPF Rect
        /// constructor rejects with an ArgumentException.
        /// </summary>
        public static Rect GetBoundingBoxSelectionToleranceByPixels(Point location, double selectionTolerance_px)
        {
            return new Rect(location.X - selectionTolerance_px,
                location.Y - selectionTolerance_px,
                2.0 * selectionTolerance_px,
                2.0 * selectionTolerance_px);
        }

        /// <summary>
        /// Same merge pattern as the pixel tolerance search: all sub-grid layers plus the post-it
        /// layer, with duplicates removed by the HashSet. Here the test uses a geographic point.
        /// </summary>
        public IEnumerable<IIreneObject> SelectIreneObjectsByPointInBoundingBox(GeoPointD selectedCoordinate)
        {
            var result = new List<IIreneObject>();

            result.AddRange(_subGridLayers.Values.SelectMany(layer => layer.SelectIreneObjectsByPointInBoundingBox(selectedCoordinate)));

            result.AddRange(_postItLayer.SelectIreneObjectsByPointInBoundingBox(selectedCoordinate));

            return new HashSet<IIreneObject>(result);
        }

        /// <summary>
        /// Pixel-coordinate version of the point query above, with the same layers and the same
        /// de-duplication.
        /// </summary>
        public IEnumerable<IIreneObject> SelectIreneObjectsByPointInBoundingBoxByPixel(Point selectedCoordinate)
        {
            var result = new List<IIreneObject>();

            result.AddRange(_subGridLayers.Values.SelectMany(layer => layer.SelectIreneObjectsByPointInBoundingBoxByPixel(selectedCoordinate)));

            result.AddRange(_postItLayer.SelectIreneObjectsByPointInBoundingBoxByPixel(selectedCoordinate));

            return new HashSet<IIreneObject>(result);
        }

        /// <summary>
        /// WPF draws later visual children on top. OrderBy on IsActive puts false before true, so
        /// inactive sub-grid layers are drawn first, the active one over them, then workplans, then
        /// notes on top. The order among inactive layers follows the ConcurrentDictionary
        /// enumeration, which is unspecified.
        /// </summary>
        private void OrderLayersInVisuals()
        {
            AsyncUtils.DispatcherIfNecessaryFast(() =>
            {
                _visuals.Clear();
                foreach (var layer in _subGridLayers.Values.OrderBy(layer => layer.IsActive))
                {
                    _visuals.Add(layer);
                }
                _visuals.Add(_workplanLayer);
                _visuals.Add(_postItLayer);
            });
        }

        /// <summary>
        /// Does nothing for null or for the current sub-grid by reference. The new sub-grid must
        /// already have a layer, or setting IsActive on the null lookup throws. IsActive is changed
        /// before each SetTheme call because SetTheme chooses selected or None themes from that
        /// flag. The method runs synchronously and returns a completed task.
        /// </summary>
        public Task ChangeActiveSubGrid(ISubGrid activeSubGrid)
        {
            if (!ReferenceEquals(ActiveSubGrid, activeSubGrid) && activeSubGrid != null)
            {
                // make the old one unactive and deactivate it's theme
                var activeSubGridLayer = GetSubGridLayerForActiveSubGrid();
                if (activeSubGridLayer != null)
                {
                    activeSubGridLayer.IsActive = false;
                    SetTheme(activeSubGridLayer);
                }

                // make the new one active
                ActiveSubGrid = activeSubGrid;
                // The new active layer is given the selected themes once it is marked active.
                activeSubGridLayer = GetSubGridLayer(activeSubGrid);
                activeSubGridLayer.IsActive = true;
                SetTheme(activeSubGridLayer);

                OrderLayersInVisuals();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Active layers get themes built from the four selected themes through ThemeUtilities.
        /// Inactive layers get None themes, with the consumer and end-point ones still passed
        /// through the ThemeUtilities factories, and the pipeline None theme is also given all
        /// sub-grids. Both branches read _grid, so this needs a grid.
        /// </summary>
        private void SetTheme(SubGridLayer subGridLayer)
        {
            ThemesList themesList;
            if (subGridLayer.IsActive)
            {
                themesList = new ThemesList(ThemeUtilities.NewPipeLineTheme(_selectedPipelineTheme, _grid, subGridLayer.SubGrid),
                    ThemeUtilities.NewConsumerTheme(_selectedConsumerTheme, subGridLayer.SubGrid),
                    ThemeUtilities.NewStationTheme(_selectedStationTheme, subGridLayer.SubGrid),
                    ThemeUtilities.NewEndPointTheme(_selectedEndPointTheme, subGridLayer));
            }
            else
            {
                themesList = new ThemesList(new PipelineNoneTheme(subGridLayer.SubGrid, _grid.SubGrids),
                    ThemeUtilities.NewConsumerTheme(new ConsumerNoneTheme(subGridLayer.SubGrid), subGridLayer.SubGrid),
                    new StationNoneTheme(subGridLayer.SubGrid),
                    ThemeUtilities.NewEndPointTheme(new EndPointNoneTheme(subGridLayer.SubGrid), subGridLayer));
            }
            subGridLayer.SetThemes(themesList);
        }

        /// <summary>
        /// The scaling flags are copied onto every layer before any drawing starts. Workplans,
        /// notes and each sub-grid layer then refresh in parallel thread-pool tasks. Cancellation
        /// is checked before each layer task is queued. WhenAll surfaces the first fault or
        /// cancellation only after all tasks have ended.
        /// </summary>
        public async Task RefreshVisibleLayers(CancellationToken token)
        {
            if (_subGridLayers == null) return;

            foreach (var sgLayer in _subGridLayers.Values)
            {
                sgLayer.ActivePipelineTheme.Scaling = PipelineScaling;
                sgLayer.ActiveConsumerTheme.Scaling = ConsumerScaling;
                sgLayer.ActiveStationTheme.Scaling = StationScaling;
                sgLayer.ActiveEndPointTheme.Scaling = EndPointScaling;
            }

            var tasks = new List<Task>()
            {
                Task.Run(() => RefreshWorkplans(token), token),
                Task.Run(() => RefreshNotes(token), token)
            };

            foreach (var sgLayer in _subGridLayers.Values)
            {
                token.ThrowIfCancellationRequested();
                tasks.Add(Task.Run(() => sgLayer.Refresh(token), token));
            }
            await Task.WhenAll(tasks).ConfigureAwait(false);
        }
        /// <summary>
        /// Runs one layer at a time, awaiting each: sub-grid layers first, then notes and
        /// workplans, which share Transformations.AnimationMatrix.
        /// </summary>
        public async Task AnimateLayer()
        {
            foreach (var layer in _subGridLayers.Values)
            {
                await layer.AnimateLayer().ConfigureAwait(false);
            }
            await _postItLayer.AnimateLayer(Transformations.AnimationMatrix).ConfigureAwait(false);
            await _workplanLayer.AnimateLayer(Transformations.AnimationMatrix).ConfigureAwait(false);
        }

        /// <summary>
        /// Passes the flag to every sub-grid layer; with no layer map it does nothing.
        /// </summary>
        public void SetFlowDirection(bool flowdirection)
        {
            if (_subGridLayers is null) return;

            foreach (var layer in _subGridLayers.Values)
            {
                layer.SetFlowDirection(flowdirection);
            }
        }

        #region Theme properties
        /// <summary>
        /// The change test is by reference. A null value is replaced by a new PipelineNoneTheme, so
        /// repeated null assignments create a new None theme each time. Only the active layer
        /// receives the theme. If the active end-point theme is an EndPointNodeTheme, it is then
        /// pointed at the active pipeline theme so the two stay linked.
        /// </summary>
        internal Theme SelectedPipelineTheme
        {
            get => _selectedPipelineTheme;
            set
            {
                if (!ReferenceEquals(_selectedPipelineTheme, value))
                {
                    _selectedPipelineTheme = value ?? new PipelineNoneTheme(ActiveSubGrid, _grid.SubGrids);
                    GetSubGridLayerForActiveSubGrid()?.SetPipelineTheme(_selectedPipelineTheme);

                    var pipelineTheme = GetActivePipelineTheme();
                    if (GetActiveEndPointTheme() is EndPointNodeTheme nodeTheme)
                        nodeTheme.CurrentPipelineTheme = pipelineTheme;
                }
            }
        }

        /// <summary>
        /// Uses the active layer's own theme when there is one, otherwise the stored selection. The
        /// other three GetActive...Theme methods follow the same rule.
        /// </summary>
        public Theme GetActivePipelineTheme()
        {
            var layer = GetSubGridLayerForActiveSubGrid();
            return layer is null ? _selectedPipelineTheme : layer.ActivePipelineTheme;
        }

        /// <summary>
        /// This function checks whether the number of theme colors link to the slider is different from the
        /// the thememanager entry and updates all continuous color themes. It returns therefore true if a possible
        /// update is needed.
        /// </summary>
        /// <returns>true if an update is needed</returns>
        public bool UpdateNumberOfThemeColorsForAllLayers()
        {
            var refreshneeded = false;
            if (_subGridLayers != null)
            {
                // refresh all subgrids, not only active
                foreach (var sgLayer in _subGridLayers.Values)
                {
                    if (sgLayer.ActivePipelineTheme.GetType().BaseType == typeof(ContiniousTheme) ||
                        sgLayer.ActivePipelineTheme.GetType().BaseType == typeof(GradedTheme))
                    {
                        sgLayer.ActivePipelineTheme.ThemeColors.NumberOfColors = ThemeUtilities.NumberOfThemeColors;
                        refreshneeded = true;
                    }

                    if (sgLayer.ActiveStationTheme.GetType().BaseType == typeof(ContiniousTheme) ||
                        sgLayer.ActiveStationTheme.GetType().BaseType == typeof(GradedTheme))
                    {
                        sgLayer.ActiveStationTheme.ThemeColors.NumberOfColors = ThemeUtilities.NumberOfThemeColors;
                        refreshneeded = true;
                    }

                    if (sgLayer.ActiveConsumerTheme.GetType().BaseType == typeof(ContiniousTheme) ||
                        sgLayer.ActiveConsumerTheme.GetType().BaseType == typeof(GradedTheme))
                    {
                        sgLayer.ActiveConsumerTheme.ThemeColors.NumberOfColors = ThemeUtilities.NumberOfThemeColors;
                        refreshneeded = true;
                    }

                    if (sgLayer.ActiveEndPointTheme.GetType().BaseType == typeof(ContiniousTheme) ||
                        sgLayer.ActiveEndPointTheme.GetType().BaseType == typeof(GradedTheme))
                    {
                        sgLayer.ActiveEndPointTheme.ThemeColors.NumberOfColors = ThemeUtilities.NumberOfThemeColors;
                        refreshneeded = true;
                    }
                }
            }
            return refreshneeded;
        }

        /// <summary>
        /// Same pattern as SelectedPipelineTheme, with a ConsumerNoneTheme for null and no link to
        /// the end-point theme.
        /// </summary>
        internal Theme SelectedConsumerTheme
        {
            get => _selectedConsumerTheme;
            set
            {
                if (!ReferenceEquals(_selectedConsumerTheme, value))
                {
                    _selectedConsumerTheme = value ?? new ConsumerNoneTheme(ActiveSubGrid);
                    GetSubGridLayerForActiveSubGrid()?.SetConsumerTheme(_selectedConsumerTheme);
                }
            }
        }

        public Theme GetActiveConsumerTheme()
        {
            var layer = GetSubGridLayerForActiveSubGrid();
            return layer is null ? _selectedConsumerTheme : layer.ActiveConsumerTheme;
        }

        /// <summary>
        /// Same pattern, with a StationNoneTheme for null.
        /// </summary>
        internal Theme SelectedStationTheme
        {
            get => _selectedStationTheme;
            set
            {
                if (!ReferenceEquals(_selectedStationTheme, value))
                {
                    _selectedStationTheme = value ?? new StationNoneTheme(ActiveSubGrid);
                    GetSubGridLayerForActiveSubGrid()?.SetStationTheme(_selectedStationTheme);
                }
            }
        }

        public Theme GetActiveStationTheme()
        {
            var layer = GetSubGridLayerForActiveSubGrid();
            return layer is null ? _selectedStationTheme : layer.ActiveStationTheme;
        }

        /// <summary>
        /// Same pattern, with an EndPointNoneTheme for null. This setter does not touch the
        /// pipeline link; RefreshEndPointTheme and SelectedPipelineTheme set it.
        /// </summary>
        internal EndPointTheme SelectedEndPointTheme
        {
            get => _selectedEndPointTheme;
            set
            {
                if (!ReferenceEquals(_selectedEndPointTheme, value))
                {
                    _selectedEndPointTheme = value ?? new EndPointNoneTheme(ActiveSubGrid);
                    GetSubGridLayerForActiveSubGrid()?.SetEndPointTheme(_selectedEndPointTheme);
                }
            }
        }

        public EndPointTheme GetActiveEndPointTheme()
        {
            var layer = GetSubGridLayerForActiveSubGrid();
            return layer is null ? _selectedEndPointTheme : layer.ActiveEndPointTheme;
        }
        #endregion

        /// <summary>
        /// This function is a shortcut to refresh the selected themes of all layers and all subgrid layers.
        /// it uses the other methods
        /// </summary>
        /// <returns></returns>
        public async Task RefreshThemes(bool refreshInactive, bool resetLimits, CancellationToken token)
        {
            // Runs the four refreshes one after another. The end-point refresh comes last so a
            // node end-point theme picks up the pipeline theme that was just refreshed. The
            // consumer refresh does not take refreshInactive.
            await RefreshPipelineTheme(refreshInactive, resetLimits, token).ConfigureAwait(false);
            await RefreshStationTheme(refreshInactive, resetLimits, token).ConfigureAwait(false);
            await RefreshConsumerTheme(resetLimits, token).ConfigureAwait(false);
            await RefreshEndPointTheme(token).ConfigureAwait(false);
        }

        /// <summary>
        /// Refreshes only the active layer's pipeline and station themes, and only when they are
        /// calculated themes. The consumer refresh always runs, and the end-point refresh is gated
        /// on the pipeline theme.
        /// </summary>
        public async Task RefreshCalculationThemes(bool resetLimits, CancellationToken token)
        {
            await RefreshPipelineCalculationThemes(resetLimits, token).ConfigureAwait(false);
            await RefreshStationCalculationThemes(resetLimits, token).ConfigureAwait(false);
            await RefreshConsumerCalculationTheme(resetLimits, token).ConfigureAwait(false);
            await RefreshEndPointCalculationTheme(token).ConfigureAwait(false);
        }

        private async Task RefreshPipelineCalculationThemes(bool resetLimits, CancellationToken token)
        {
            if (GetActivePipelineTheme().CalculatedTheme)
            {
                await RefreshPipelineTheme(false /*just refresh active*/, resetLimits, token).ConfigureAwait(false);
            }
        }

        private async Task RefreshConsumerCalculationTheme(bool resetLimits, CancellationToken token)
        {
            // because consumer can have pressure in subgrids we cannot only refresh active as we miss 
            // to display the lowest inlet pressures
            await RefreshConsumerTheme(resetLimits, token).ConfigureAwait(false);
        }

        private async Task RefreshStationCalculationThemes(bool resetLimits, CancellationToken token)
        {
            if (GetActiveStationTheme().CalculatedTheme)
            {
                await RefreshStationTheme(false /*just refresh active*/, resetLimits, token).ConfigureAwait(false);
            }
        }

        private async Task RefreshEndPointCalculationTheme(CancellationToken token)
        {
            // The gate is the pipeline theme's CalculatedTheme, not the end-point theme's.
            if (GetActivePipelineTheme().CalculatedTheme)
            {
                await RefreshEndPointTheme(token).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Scaling is copied to every layer before the null check, so it is applied even with no
        /// active sub-grid. The active layer is drawn and the legend event raised before any
        /// inactive layer, and inactive layers are then processed one at a time. The legend event
        /// fires even if the active sub-grid has no layer.
        /// </summary>
        internal async Task RefreshPipelineTheme(bool refreshInactive, bool resetLimits, CancellationToken token)
        {
            // refresh all subgrids, not only active
            foreach (var sgLayer in _subGridLayers.Values)
            {
                sgLayer.ActivePipelineTheme.Scaling = PipelineScaling;
            }
            if (_activeSubGrid is null) return;

            // refresh active subgrids first
            var currentSubGridLayer = GetSubGridLayerForActiveSubGrid();
            await RefreshPipelineForActiveSubGridLayer(currentSubGridLayer, isActive: true, resetLimits, token)
                    .ConfigureAwait(false);
            UpdatePipelineLegend?.Invoke();

            if (refreshInactive)
            {
                // refresh all but active subgrid
                foreach (var sgLayer in _subGridLayers.Where(kv => !kv.Key.Equals(_activeSubGrid)).Select(kv => kv.Value))
                {
                    await RefreshPipelineForActiveSubGridLayer(sgLayer, isActive: false, resetLimits, token)
                        .ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Only the active sub-grid's layer is actually redrawn here. The consumer legend event is
        /// raised even when there is no such layer.
        /// </summary>
        internal async Task RefreshConsumerTheme(bool resetLimits, CancellationToken token)
        {
            // Consumer might have more than one nodepressure if networks are closed by valves;
            // Therefore we must refresh all consumers
            var layer = GetSubGridLayerForActiveSubGrid();
            if (layer is not null)
            {
                layer.ActiveConsumerTheme.Scaling = ConsumerScaling;
                await RefreshConsumersForActiveSubGridLayer(resetLimits, token).ConfigureAwait(false);
            }
            UpdateConsumerLegend?.Invoke();
        }

        /// <summary>
        /// Unlike the pipeline refresh, scaling is copied per layer inside
        /// RefreshStationsForActiveSubGridLayer. With no active sub-grid it returns before the
        /// legend event.
        /// </summary>
        internal async Task RefreshStationTheme(bool refreshInactive, bool resetLimits, CancellationToken token)
        {
            if (_activeSubGrid is null) return;

            // refresh active subgrids first
            var currentSubGridLayer = GetSubGridLayerForActiveSubGrid();
            await RefreshStationsForActiveSubGridLayer(currentSubGridLayer, isActive: true, resetLimits, token)
                    .ConfigureAwait(false);
            UpdateStationLegend?.Invoke();

            if (refreshInactive)
            {
                // refresh all but active subgrid
                foreach (var sgLayer in _subGridLayers.Where(kv => !kv.Key.Equals(_activeSubGrid)).Select(kv => kv.Value))
                {
                    await RefreshStationsForActiveSubGridLayer(sgLayer, isActive: false, resetLimits, token)
                        .ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Runs on the thread pool, and the layers are refreshed one after another.
        /// </summary>
        internal Task RefreshHeightNodes()
        {
            return Task.Run(RefreshHeightNodesForAllSubGridLayers);
        }

        /// <summary>
        /// Returns a completed task when the post-it layer has not been created yet.
        /// </summary>
        internal Task RefreshNotes(CancellationToken token)
        {
            return _postItLayer?.UpdateVisuals(true, token) ?? Task.CompletedTask;
        }

        internal async Task RefreshEndPointTheme(CancellationToken token)
        {
            if (GetActiveEndPointTheme() == null) return;

            var currentSubGridLayer = GetSubGridLayerForActiveSubGrid();

            if (currentSubGridLayer != null)
            {
                currentSubGridLayer.ActiveEndPointTheme.Scaling = EndPointScaling;
                // The exact-type test skips subclasses of EndPointNodeTheme. When a layer exists,
                // GetActiveEndPointTheme returns that layer's theme, so the cast is of the same
                // object that passed the test.
                if (GetActiveEndPointTheme().GetType() == typeof(EndPointNodeTheme))
                {
                    ((EndPointNodeTheme)currentSubGridLayer.ActiveEndPointTheme).CurrentPipelineTheme = currentSubGridLayer.ActivePipelineTheme;
                }
                await RefreshEndPointsForActiveSubGridLayer(token).ConfigureAwait(false);
                UpdateEndPointLegend?.Invoke();
            }
        }

        /// <summary>
        /// Accepts any layer despite the name; isActive is passed on to the draw calls. The supply
        /// recalculation is keyed on the active pipeline theme, so it runs again for every inactive
        /// layer when RefreshPipelineTheme loops with resetLimits true. ConfigureAwait(true)
        /// resumes on the captured context. Resetting limits and refreshing the legend are
        /// alternatives, applied to both the pipeline and end-point themes. The two draws then run
        /// in parallel.
        /// </summary>
        public async Task RefreshPipelineForActiveSubGridLayer(SubGridLayer sgl, bool isActive, bool resetLimits, CancellationToken token)
        {
            if (sgl != null)
            {
                token.ThrowIfCancellationRequested();
                sgl.ActivePipelineTheme.Scaling = PipelineScaling;
                if (GetActivePipelineTheme() is PipelineSupplyTheme && resetLimits)
                {
                    await Task.Run(() => PipelineSupplyTheme.ReCalculateSupply())
                        .ConfigureAwait(true);
                }
                if (resetLimits)
                {
                    sgl.ActivePipelineTheme.ResetLimits();
                    sgl.ActiveEndPointTheme.ResetLimits();
                }
                else
                {
                    token.ThrowIfCancellationRequested();
                    sgl.ActivePipelineTheme.RefreshLegend();
                    sgl.ActiveEndPointTheme.RefreshLegend();
                }
                await Task.WhenAll(
                    new List<Task>
                    {
                        Task.Run(() => sgl.DrawPipelineTheme(isActive, token), token),
                        Task.Run(() => sgl.DrawEndPointTheme(isActive, token), token)
                    }).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Always draws the active layer with isActive true. The draw is awaited without
        /// ConfigureAwait, so it resumes on the captured context.
        /// </summary>
        public async Task RefreshConsumersForActiveSubGridLayer(bool resetLimits, CancellationToken token)
        {
            if (_activeSubGrid is null) return;

            var sgl = GetSubGridLayerForActiveSubGrid();
            if (sgl != null)
            {

                if (resetLimits)
                {
                    token.ThrowIfCancellationRequested();
                    sgl.ActiveConsumerTheme.ResetLimits();
                }
                else
                {
                    token.ThrowIfCancellationRequested();
                    sgl.ActiveConsumerTheme.RefreshLegend();
                }
                await sgl.DrawConsumerTheme(isActive: true, token);
            }
        }

        /// <summary>
        /// resetLimits != false is the same as resetLimits. Limits and legend are touched only for
        /// the active layer; inactive layers are only redrawn on the thread pool.
        /// </summary>
        public async Task RefreshStationsForActiveSubGridLayer(SubGridLayer sgl, bool isActive, bool resetLimits, CancellationToken token)
        {
            if (sgl != null)
            {
                token.ThrowIfCancellationRequested();
                sgl.ActiveStationTheme.Scaling = StationScaling;
                if (isActive && resetLimits != false)
                {
                    token.ThrowIfCancellationRequested();
                    sgl.ActiveStationTheme.ResetLimits();
                }
                else if (isActive)
                {
                    token.ThrowIfCancellationRequested();
                    sgl.ActiveStationTheme.RefreshLegend();
                }
                await Task.Run(() =>
                    sgl.DrawStationTheme(isActive, token), token)
                          .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Layers are refreshed one at a time, each awaited before the next.
        /// </summary>
        public async Task RefreshValves(CancellationToken token)
        {
            foreach (var subGridLayer in _subGridLayers.Values)
            {
                await subGridLayer.RefreshValves(token).ConfigureAwait(false);
            }
        }

        private async Task RefreshHeightNodesForAllSubGridLayers()
        {
            foreach (var subGridLayer in _subGridLayers.Values)
            {
                await subGridLayer.RefreshHeightNodes().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The active end-point theme's limits are always reset, before the layer is even looked
        /// up, so this path never keeps earlier limits.
        /// </summary>
        public async Task RefreshEndPointsForActiveSubGridLayer(CancellationToken token)
        {
            if (_activeSubGrid is null) return;

            GetActiveEndPointTheme()?.ResetLimits();
            var sgl = GetSubGridLayerForActiveSubGrid();
            if (sgl != null)
            {
                await sgl.DrawEndPointTheme(isActive: true, token).ConfigureAwait(false);
            }
        }
        /// <summary>
        /// Returns without work when the workplan layer does not exist yet.
        /// </summary>
        public async Task RefreshWorkplans(CancellationToken token)
        {
            if (_workplanLayer is not null)
                await _workplanLayer?.ReDraw(token);
        }

        #region Visual
        /// <summary>
        /// WPF renders and hit-tests the children held in _visuals through these two overrides; the
        /// indices follow the order set by OrderLayersInVisuals.
        /// </summary>
        protected override int VisualChildrenCount => _visuals.Count;

        protected override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= _visuals.Count)
                throw new ArgumentOutOfRangeException(nameof(index));

            return _visuals[index];
        }
        #endregion

        #region Privat fields
        /// <summary>
        /// Scaling flags for the four theme kinds, copied onto the layer themes at refresh time.
        /// </summary>
        private bool _pipelineScaling;
        private bool _stationScaling;
        private bool _consumerScaling;
        private bool _endPointScaling;

        /// <summary>
        /// The grid and the active sub-grid are null after Clear. The two top-level layers are null
        /// until Initialize.
        /// </summary>
        private readonly VisualCollection _visuals;
        private IGrid _grid;
        private ISubGrid _activeSubGrid;
        private readonly ConcurrentDictionary<ISubGrid, SubGridLayer> _subGridLayers;
        private PostItLayer _postItLayer;
        private WorkplanLayer _workplanLayer;

        /// <summary>
        /// Theme choices for the active layer. Inactive layers are given None themes instead of
        /// these.
        /// </summary>
        private Theme _selectedPipelineTheme;
        private Theme _selectedConsumerTheme;
        private Theme _selectedStationTheme;
        private EndPointTheme _selectedEndPointTheme;

        /// <summary>
        /// The update service wraps the same add and delete instances.
        /// </summary>
        private readonly AddService _addService;
        private readonly DeleteService _deleteService;
        private readonly UpdateService _updateService;

        #endregion
    }
}
