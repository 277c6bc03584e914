/*
 * Keeps a set of highlighted network objects, each paired with a MarkedObjectVisual in a given
 * color, and draws the ones in view into one layer visual. Callers mark objects through Add and
 * flag them through the UpdateToDeleted and UpdateToUnDeleted overloads, while Show, Hide and
 * UpdateMarkings decide whether and what is drawn. MarkedObjectsChanged is raised whenever
 * ShowLayer flips, and again on every Show call.
 */
using ZaldeRex;
using IreneTransformations;
using EllaDex;
using System.Threading.Tasks;

namespace LordeRel.Layers
{
    public class MarkedObjectsLayer : AbstractLayer
    {
        private readonly IreneDraw _idraw;
        /// <summary>
        /// Set to null by CleanUpBeforeDestruction so its subscribers are released.
        /// </summary>
        public Action? MarkedObjectsChanged;

        #region Public Constructors

        public MarkedObjectsLayer(IreneDraw idraw, bool isActive)
        : base(null, isActive)
        {
            _idraw = idraw;
            // The layer visual spans the total drawing bounds, converted to device coordinates and
            // anchored at their centre.
            layerVisual = new LayerVisual(Transformations.WorldToDeviceRect(IreneDraw.TotalBounds), Transformations.WorldToDevicePoint(IreneDraw.TotalBounds.Centre));
        }

        #endregion Public Constructors

        #region Public Properties

        public override bool ShowLayer
        {
            get => _showLayer;
            set
            {
                if (_showLayer != value)
                {
                    _showLayer = value;
                    MarkedObjectsChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// When true, UpdateLayer draws only marks whose parent is the active subgrid.
        /// </summary>
        public bool OnlyForActivSubGrid { get; set; } = true;

        #endregion Public Properties

        #region Public Methods

        public override void Clear()
        {
            base.Clear();
            ClearVisuals();
        }

        public void CleanUpBeforeDestruction()
        {
            Clear();
            MarkedObjectsChanged = null;
        }

        /// <summary>
        /// Every branch creates the same visual with the given color; TryAdd leaves an existing
        /// entry in place, so marking an object twice keeps its first color.
        /// </summary>
        public void Add(ZaldeRex.IIreneObject ireneObject, System.Windows.Media.Color clr)
        {
            switch (ireneObject)
            {
                case IPipeline:
                    _objects.TryAdd(ireneObject, new Visuals.MarkedObjectVisual(ireneObject, clr, 1, _idraw));
                    break;

                case IStation:
                    _objects.TryAdd(ireneObject, new Visuals.MarkedObjectVisual(ireneObject, clr, 1, _idraw));
                    break;

                default:
                    _objects.TryAdd(ireneObject, new Visuals.MarkedObjectVisual(ireneObject, clr, 1, _idraw));
                    break;
            }
        }

        public void UpdateToDeleted<T>(T asset) where T : IIreneObject
        {
            // Objects that are null or not marked are ignored; only the flag on the existing
            // visual changes and nothing is redrawn here.
            if (asset != null
            && _objects.TryGetValue(asset, out var visual)
            && visual is Visuals.MarkedObjectVisual v)
            {
                v.Deleted = true;
            }
        }

        public void UpdateToDeleted<T>(IList<T> assets) where T : IIreneObject
        {
            foreach (var asset in assets)
            {
                UpdateToDeleted(asset);
            }
        }

        public void UpdateToUnDeleted<T>(T asset) where T : IIreneObject
        {
            if (asset != null
            && _objects.TryGetValue(asset, out var visual)
            && visual is Visuals.MarkedObjectVisual v)
            {
                v.Deleted = false;
            }
        }

        public void UpdateToUnDeleted<T>(IList<T> assets) where T : IIreneObject
        {
            foreach (var asset in assets)
            {
                UpdateToUnDeleted(asset);
            }
        }

        /// <summary>
        /// ShowLayer's setter already raises the event when it flips; the call below fires it even
        /// when the layer was already shown, before the redraw.
        /// </summary>
        public async Task Show(CancellationToken token)
        {
            if (!ShowLayer)
            {
                ShowLayer = true;
            }
            MarkedObjectsChanged?.Invoke();
            await UpdateMarkings(token).ConfigureAwait(false);
        }

        public Task UpdateMarkings(CancellationToken token)
        {
            return UpdateLayer(ShowLayer, token);
        }

        /// <summary>
        /// Visibility is reset on all visuals first, then only marks that intersect the view, and
        /// by default belong to the active subgrid, are passed to the base drawing.
        /// </summary>
        public override Task UpdateLayer(bool show, CancellationToken token)
        {
            ResetAllVisualsToNotVisible();
            IEnumerable<IIreneDrawingVisual> list;
            if (OnlyForActivSubGrid)
            {
                list = _objects.Where(p => p.Key.Parent.Equals(IreneDraw.ActiveSubGrid) && p.Value.WorldBounds.IntersectsWith(IreneDraw.ViewBounds)).Select(p => p.Value);
            }
            else //allow all
            {
                list = _objects.Values.Where(v => v.WorldBounds.IntersectsWith(IreneDraw.ViewBounds));
            }
            return DrawBitmap(list, show, token);
        }

        /// <summary>
        /// Always clears the drawn visual, even when the layer was already hidden.
        /// </summary>
        public void Hide()
        {
            if (ShowLayer)
            {
                ShowLayer = false;
                MarkedObjectsChanged?.Invoke();
            }
            ClearVisuals();
        }

        public override void ClearVisuals()
        {
            // Removal goes through the dispatcher helper because layerVisual is owned by the UI
            // thread.
            AsyncUtils.DispatcherIfNecessary(() =>
            {
                RemoveLayer(layerVisual, true);
            }
            );
        }

        public bool IsMarked(IIreneObject item)
        {
            return _objects.ContainsKey(item);
        }

        /// <summary>
        /// Intersect yields distinct objects in the order of the marked set, compared by their
        /// default equality.
        /// </summary>
        public IList<IIreneObject> GetMarkedObjectsFromList(IEnumerable<IIreneObject> list)
        {
            List<IIreneObject> marked = [];
            marked.AddRange(_objects.Keys.Intersect(list));
            return marked;
        }

        /// <summary>
        /// Marks are redrawn through UpdateMarkings, so the general per-layer update does nothing
        /// here.
        /// </summary>
        public override Task UpdateVisuals(bool isActive, CancellationToken token)
        {
            return Task.CompletedTask;
        }

        public bool HasMarkings()
        {
            return !_objects.IsEmpty;
        }

        public override double ZoomScaling => 1; // no scaling on markings

        #endregion Public Methods
    }
}
