/*
 * Holds a map cell's visuals in sublayers that are found or created by index or by
 * case-insensitive name. A SubLayer is a WPF element whose children are real Visuals; it also
 * keeps a second list of theme-drawn map items, and its queries search both lists by type and by a
 * geographic rectangle. SubLayerList owns the cell's bounds and its ordered sublayers. Its static
 * clone helpers copy pipelines, stations, consumers, valves, marked objects and end points into
 * other sublayers. The Add methods and clone helpers set DrawingNotFinished on the sublayer they
 * write to, and most changes go through AsyncUtils.DispatcherIfNecessary.
 */
using ZaldeRex;
using EllaDex;
using ZaldeRex.Model.GeoObjects;
using LordeRel.Interface;
using LordeRel.Utilities;
using LordeRel.Visuals;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.Layers;

public class SubLayer : FrameworkElement
{
    /// <summary>
    /// WPF child collection; only these entries are counted by VisualChildrenCount and returned by
    /// GetVisualChild.
    /// </summary>
    protected readonly VisualCollection _visuals;
    /// <summary>
    /// The map visuals of this cell; they are no WPF visuals, a theme draws them into _visuals.
    /// </summary>
    private readonly List<IIreneDrawingVisual> _items = [];
    /// <summary>
    /// Set to true by SubLayerList's Add methods and by every clone helper on the sublayer it
    /// writes to.
    /// </summary>
    public bool DrawingNotFinished = true;
    public double FirstLimit;
    public double SecondLimit;
    private readonly string _subLayerName;

    /// <summary>
    /// Leaves SubLayerName null; AddNecessarySubLayers creates its index-based sublayers with this
    /// constructor.
    /// </summary>
    public SubLayer() => _visuals = new VisualCollection(this);

    public string SubLayerName => _subLayerName;

    public SubLayer(string name)
    {
        _subLayerName = name;
        _visuals = new VisualCollection(this);
    }

    public bool IsEmpty()
    {
        bool isempty = false;
        // The result is written inside the lambda, so the value returned is only the computed one
        // if DispatcherIfNecessaryFast has run the lambda by the time it returns. Otherwise the
        // initial false is returned.
        AsyncUtils.DispatcherIfNecessaryFast(() => isempty = _visuals.Count == 0 && _items.Count == 0);
        return isempty;
    }

    public void Clear() => AsyncUtils.DispatcherIfNecessary(() => { _visuals.Clear(); _items.Clear(); });

    /// <summary>
    /// Unlike RemoveVisual, this adds directly rather than through AsyncUtils. It returns the WPF
    /// child count after the add.
    /// </summary>
    public int AddVisual(Visual v)
    {
        _visuals.Add(v);
        return _visuals.Count;
    }

    public void RemoveVisual(Visual v) => AsyncUtils.DispatcherIfNecessary(() => _visuals.Remove(v));

    /// <summary>
    /// Returns the item count after the add; the WPF child count is not affected.
    /// </summary>
    public int AddVisual(IIreneDrawingVisual v)
    {
        _items.Add(v);
        return _items.Count;
    }

    public void RemoveVisual(IIreneDrawingVisual v) => AsyncUtils.DispatcherIfNecessary(() => _items.Remove(v));

    /// <summary>
    /// The map visuals, which DrawTheme draws.
    /// </summary>
    internal IReadOnlyList<IIreneDrawingVisual> Items => _items;

    public void SetLimits(double firstLimit, double secondLimit)
    {
        FirstLimit = firstLimit;
        SecondLimit = secondLimit;
    }

    /// <summary>
    /// Yields WPF children of type T first and then matching items, so a caller sees both stores as
    /// one sequence.
    /// </summary>
    internal IEnumerable<T> GetVisuals<T>() => _visuals.OfType<T>().Concat(_items.OfType<T>());

    /// <summary>
    /// Looks only in the WPF children, not in _items. It returns the first visual whose IreneItem
    /// equals item, or default when there is none.
    /// </summary>
    internal T GetVisual<T, K>(K item) where T : IIreneVisual => _visuals.OfType<T>().Where(s => s.IreneItem.Equals(item)).FirstOrDefault();

    /// <summary>
    /// A visual counts as inside when the centre of its WorldBounds lies in bounds, so a large
    /// visual that only overlaps the rectangle is left out.
    /// </summary>
    internal IEnumerable<T> GetVisualsInsideBounds<T>(GeoRectangleD bounds) where T : IIreneDrawingVisual => GetVisuals<T>().Where(v => bounds.Contains(v.WorldBounds.Centre));

    /// <summary>
    /// Pipelines use intersection rather than a centre test, so a pipe that crosses the rectangle
    /// is included even if its middle lies outside.
    /// </summary>
    internal IEnumerable<PipelineVisual> GetPipelineVisualsIntersectsWith(GeoRectangleD bounds) => GetVisuals<PipelineVisual>().Where(l => bounds.IntersectsWith(l.Pipeline.Bounds));
    /// <summary>
    /// OrderByDescending on a bool puts intersecting pipelines (true) first. The sort is stable, so
    /// each group keeps its original order, and nothing is filtered out.
    /// </summary>
    internal IEnumerable<PipelineVisual> GetPipelineVisualsOrderedByBounds(GeoRectangleD bounds) => GetVisuals<PipelineVisual>().OrderByDescending(v => bounds.IntersectsWith(v.Pipeline.Bounds));

    internal IEnumerable<VisualText> GetTextVisualsInsideBounds(GeoRectangleD bounds) => GetVisuals<VisualText>().Where(l => bounds.Contains(l.Label.Location));
    /// <summary>
    /// Materialised with ToList, so callers can remove the returned visuals without changing the
    /// sequence they are iterating.
    /// </summary>
    internal IEnumerable<VisualText> GetTextVisualsForIreneObject(IIreneObject io) => GetVisuals<VisualText>().Where(v => v.Label.Instance.Equals(io)).ToList();

    protected override int VisualChildrenCount => _visuals.Count;

    protected override Visual GetVisualChild(int index)
    {
        if (index < 0 || index >= _visuals.Count)
        {
            throw new ArgumentOutOfRangeException(nameof(index));
        }

        return _visuals[index];
    }
}

/// <summary>
/// Sublayer for labels; ShowText is toggled by name through SubLayerList.SetLayerShowText.
/// </summary>
public class SubLayerForText(string name) : SubLayer(name)
{
    public bool ShowText { get; set; }
    public bool HasLabels => GetLabels.Any();
    public IEnumerable<VisualText> GetLabels => GetVisuals<VisualText>();

    // remove all texts for IreneObject
    public void RemoveVisual(IIreneObject io)
    {
        foreach (var v in GetTextVisualsForIreneObject(io).ToList())
        {
            base.RemoveVisual(v);
        }
    }
}

/// <summary>
/// Keeps its own SubLayers list of text sublayers alongside the base list.
/// </summary>
public class SubLayerForTextList(GeoRectangleD bounds) : SubLayerList(bounds)
{
    public List<SubLayerForText> SubLayers = [];

    /// <summary>
    /// Matches names case-insensitively. A missing layer is created with AddSubLayerForTextByName,
    /// which puts it in the base list, and it is then added to this list as well, so it appears in
    /// both.
    /// </summary>
    public override SubLayer GetSubLayerByNameAddIfNotExists(string layerName)
    {
        var l = SubLayers.FirstOrDefault(l => l.SubLayerName.Equals(layerName, StringComparison.OrdinalIgnoreCase));
        if (l is null)
        {
            l = AddSubLayerForTextByName(layerName);
            SubLayers.Add(l);
        }

        return l;
    }

    /// <summary>
    /// Finds or creates the text sublayer named like subLayer and adds a fresh VisualText for each
    /// label whose location lies inside bounds. The layer is assigned inside the lambda, so the
    /// returned value depends on that lambda having run.
    /// </summary>
    public SubLayer AddTextClones(SubLayer subLayer, GeoRectangleD bounds)
    {
        SubLayer? layer = null;
        AsyncUtils.DispatcherIfNecessary(() =>
        {
            layer = GetSubLayerByNameAddIfNotExists(subLayer.SubLayerName);
            layer.DrawingNotFinished = true;
            foreach (VisualText v in subLayer.GetTextVisualsInsideBounds(bounds))
            {
                layer.AddVisual(new VisualText(v.LabelTypeName, v.Label));
            }
        });

        return layer;
    }

    /// <summary>
    /// Snapshot of the text sublayers still flagged for drawing. It is taken with ToList, so later
    /// flag changes do not alter it.
    /// </summary>
    internal IList<SubLayerForText> GetNotFinishedLayers => SubLayers.Where(sl => sl.DrawingNotFinished).ToList();
    /// <summary>
    /// Unlike GetSubLayerByNameAddIfNotExists, this compares names case-sensitively.
    /// </summary>
    internal List<SubLayerForText> GetLayersByName(string layerName) => SubLayers.Where(sl => sl.SubLayerName.Equals(layerName)).ToList();
}

public class SubLayerList
{
    private readonly IList<SubLayer> _subLayers = [];

    private GeoRectangleD _bounds;
    public SizeD BoundSize = new(4000, 4000);

    public SubLayerList(GeoRectangleD bounds)
    {
        _bounds = bounds;
        // Replaces the 4000 by 4000 initial value with the width and height of bounds.
        BoundSize = new SizeD(bounds.W, bounds.H);
    }

    public void ChangeCoordinateSystem(eCoordinateSystem coordinateSystem)
    {
        // Converts the bounds only when the coordinate system differs, so a repeated call with the
        // same system leaves them untouched.
        if (!_bounds.CS.Equals(coordinateSystem))
        {
            _bounds = _bounds.ToCS(coordinateSystem);
        }
    }

    /// <summary>
    /// Each read copies the list, so a caller iterating it does not see sublayers added during the
    /// iteration.
    /// </summary>
    public IReadOnlyList<SubLayer> SubLayers => _subLayers.ToList().AsReadOnly();

    public GeoRectangleD Bounds => _bounds;

    public int Count => _subLayers.Count;

    public SubLayer GetFirstSubLayer
    {
        get
        {
            // Ensures index 0 exists, so an empty list gains one unnamed sublayer before First is
            // called.
            AddSubLayerByIndexIfNotExists(0);
            return _subLayers.First();
        }
    }

    // Clear all layers
    public void Clear()
    {
        foreach (var subLayer in SubLayers)
        {
            subLayer.Clear();
        }
    }

    /// <summary>
    /// True when no sublayer reports content, including when the list has no sublayers at all.
    /// </summary>
    public bool IsEmpty() => !_subLayers.Any(l => !l.IsEmpty());

    // adds visual to the sublayer, returns the number of visuals in the sublayer
    public int Add(Visual v, int layerindex)
    {
        // Grows the list so the index exists. For example, with Count 2 and index 4, three unnamed
        // sublayers are added and Count becomes 5.
        AddNecessarySubLayers(layerindex);

        // Keeps the index at most Count - 1. A negative index adds no sublayers and passes through
        // unchanged to the indexer.
        layerindex = Math.Min(layerindex, _subLayers.Count - 1);
        SubLayers[layerindex].DrawingNotFinished = true;

        return SubLayers[layerindex].AddVisual(v);
    }

    // adds visual to the sublayer, returns the number of visuals in the sublayer
    public int Add(Visual v, string name)
    {
        // Name matching is case-insensitive, so "Pipes" and "pipes" reach the same sublayer.
        SubLayer l = GetSubLayerByNameAddIfNotExists(name);
        l.DrawingNotFinished = true;

        return l.AddVisual(v);
    }

    /// <summary>
    /// The returned sublayer keeps the source's name but is not added to any SubLayerList; the
    /// caller decides where it goes. The same holds for the other Create*CloneLayer methods.
    /// </summary>
    public static SubLayer CreatePipelineCloneLayer(SubLayer fromSubLayer, GeoRectangleD bounds)
    {
        SubLayer toLayer = null;

        AsyncUtils.DispatcherIfNecessary(() =>
        {
            toLayer = new(fromSubLayer.SubLayerName) { DrawingNotFinished = true };
            AddPipelineClones(fromSubLayer, toLayer, bounds);
        });

        return toLayer;
    }

    public static void AddPipelineClones(SubLayer fromSubLayer, SubLayer toSubLayer, GeoRectangleD bounds)
    {
        AsyncUtils.DispatcherIfNecessary(() =>
        {
            toSubLayer.DrawingNotFinished = true;
            // Each clone is a new PipelineVisual built from the same Pipeline, so the copy and the
            // source share the model object but not the visual.
            foreach (PipelineVisual v in fromSubLayer.GetPipelineVisualsIntersectsWith(bounds))
            {
                toSubLayer.AddVisual(new PipelineVisual(v.Pipeline));
            }
        });
    }

    public static SubLayer CreateStationCloneLayer(SubLayer fromSubLayer, GeoRectangleD bounds)
    {
        SubLayer toLayer = null;

        AsyncUtils.DispatcherIfNecessary(() =>
        {
            toLayer = new(fromSubLayer.SubLayerName) { DrawingNotFinished = true };
            AddStationClones(fromSubLayer, toLayer, bounds);
        });

        return toLayer;
    }

    public static void AddStationClones(SubLayer fromSubLayer, SubLayer toSubLayer, GeoRectangleD bounds)
    {
        AsyncUtils.DispatcherIfNecessary(() =>
        {
            toSubLayer.DrawingNotFinished = true;
            // Stations, consumers and profile consumers are selected by the centre of their world
            // bounds, one type after another, so their order in the target follows this type
            // order.
            foreach (StationVisual v in fromSubLayer.GetVisualsInsideBounds<StationVisual>(bounds))
            {
                toSubLayer.AddVisual(new StationVisual(v.Station));
            }

            foreach (ConsumerVisual v in fromSubLayer.GetVisualsInsideBounds<ConsumerVisual>(bounds))
            {
                toSubLayer.AddVisual(new ConsumerVisual(v.Consumer));
            }

            foreach (ProfileConsumerVisual v in fromSubLayer.GetVisualsInsideBounds<ProfileConsumerVisual>(bounds))
            {
                toSubLayer.AddVisual(new ProfileConsumerVisual(v.ProfileConsumer));
            }
        });
    }

    public static SubLayer CreateMarkedObjectCloneLayer(SubLayer fromSubLayer, GeoRectangleD bounds)
    {
        SubLayer toLayer = null;

        AsyncUtils.DispatcherIfNecessary(() =>
        {
            toLayer = new(fromSubLayer.SubLayerName) { DrawingNotFinished = true };
            AddMarkedObjectClones(fromSubLayer, toLayer, bounds);
        });

        return toLayer;
    }

    public static void AddMarkedObjectClones(SubLayer fromSubLayer, SubLayer toSubLayer, GeoRectangleD bounds)
    {
        AsyncUtils.DispatcherIfNecessary(() =>
        {
            toSubLayer.DrawingNotFinished = true;
            // Copies every MarkedObjectVisual of the source by passing the existing visual to the
            // new one's constructor.
            foreach (MarkedObjectVisual v in fromSubLayer.GetVisuals<MarkedObjectVisual>())
            {
                toSubLayer.AddVisual(new MarkedObjectVisual(v));
            }
        });
    }

    public static SubLayer CreateValveCloneLayer(SubLayer fromSubLayer, GeoRectangleD bounds)
    {
        SubLayer toLayer = null;

        AsyncUtils.DispatcherIfNecessary(() =>
        {
            toLayer = new(fromSubLayer.SubLayerName) { DrawingNotFinished = true };
            AddValveClones(fromSubLayer, toLayer, bounds);
        });

        return toLayer;
    }
    public static void AddValveClones(SubLayer fromSubLayer, SubLayer toSubLayer, GeoRectangleD bounds)
    {
        AsyncUtils.DispatcherIfNecessary(() =>
        {
            toSubLayer.DrawingNotFinished = true;
            foreach (ValveVisual v in fromSubLayer.GetVisualsInsideBounds<ValveVisual>(bounds))
            {
                toSubLayer.AddVisual(new ValveVisual(v.Valve));
            }
        });
    }

    public static SubLayer CreateEndPointCloneLayer(SubLayer fromSubLayer, GeoRectangleD bounds)
    {
        SubLayer toLayer = null;

        AsyncUtils.DispatcherIfNecessary(() =>
        {
            toLayer = new(fromSubLayer.SubLayerName) { DrawingNotFinished = true };
            AddEndPointClones(fromSubLayer, toLayer, bounds);
        });

        return toLayer;
    }

    public static void AddEndPointClones(SubLayer fromSubLayer, SubLayer toSubLayer, GeoRectangleD bounds)
    {
        AsyncUtils.DispatcherIfNecessary(() =>
        {
            toSubLayer.DrawingNotFinished = true;
            // Copies every EndPointVisual of the source with its brush, location and scale.
            foreach (EndPointVisual v in fromSubLayer.GetVisuals<EndPointVisual>())
            {
                toSubLayer.AddVisual(new EndPointVisual(v.Brush, v.Location, v.Scale));
            }
        });
    }

    public virtual SubLayer GetSubLayerByNameAddIfNotExists(string layerName)
    {
        SubLayer subLayer = GetSubLayerByName(layerName);
        // A missing name is appended as a plain SubLayer, not a SubLayerForText;
        // SubLayerForTextList overrides this to create text sublayers.
        subLayer ??= AddSubLayerByName(layerName);

        return subLayer;
    }

    // mark all sublayers as not finished drawing
    public void SetAllSubLayersToNotFinishedDrawing()
    {
        foreach (SubLayer subLayer in SubLayers)
        {
            subLayer.DrawingNotFinished = true;
        }
    }

    public void SetLimitsForSubLayer(int subLayerIndex, double firstLimit, double secondLimit)
    {
        AddSubLayerByIndexIfNotExists(subLayerIndex).SetLimits(firstLimit, secondLimit);
    }

    /// <summary>
    /// Missing indexes are filled with unnamed sublayers, so setting limits for index 3 on an empty
    /// list creates four sublayers.
    /// </summary>
    public SubLayer AddSubLayerByIndexIfNotExists(int index)
    {
        if (!LayerExists(index))
        {
            AddNecessarySubLayers(index);
        }

        return SubLayers[index];
    }

    public SubLayer GetSubLayerByName(string layerName)
    {
        SubLayer subLayer = null;

        AsyncUtils.DispatcherIfNecessary(() => subLayer = _subLayers.FirstOrDefault(l => l.SubLayerName.Equals(layerName, StringComparison.OrdinalIgnoreCase)));

        return subLayer;
    }

    /// <summary>
    /// Case-sensitive, unlike GetSubLayerByName, and evaluated lazily over the live list.
    /// </summary>
    public IEnumerable<SubLayer> GetSubLayersByName(string layerName) => _subLayers.Where(sl => sl.SubLayerName.Equals(layerName));

    private SubLayer AddSubLayerByName(string layerName)
    {
        SubLayer subLayer = new(layerName);
        _subLayers.Add(subLayer);

        return subLayer;
    }

    public SubLayerForText GetSubLayerForTextByName(string layerName) => _subLayers.OfType<SubLayerForText>().FirstOrDefault(l => l.SubLayerName.Equals(layerName, StringComparison.OrdinalIgnoreCase));
    public IEnumerable<SubLayerForText> GetSubLayersForTextByName(string layerName) => _subLayers.OfType<SubLayerForText>().Where(l => l.SubLayerName.Equals(layerName, StringComparison.OrdinalIgnoreCase));
    /// <summary>
    /// Passes StringComparer.OrdinalIgnoreCase to Contains, so each name in layerNames matches
    /// regardless of case.
    /// </summary>
    public IEnumerable<SubLayerForText> GetSubLayersForTextByNames(string[] layerNames) => _subLayers.OfType<SubLayerForText>().Where(l => layerNames.Contains(l.SubLayerName, StringComparer.OrdinalIgnoreCase));
    public IEnumerable<SubLayerForText> GetSubLayersForTextExcludingName(string layerName) => _subLayers.OfType<SubLayerForText>().Where(l => !l.SubLayerName.Equals(layerName, StringComparison.OrdinalIgnoreCase));
    public IEnumerable<SubLayerForText> GetSubLayersForTextExcludingNames(string[] layerNames) => _subLayers.OfType<SubLayerForText>().Where(l => !layerNames.Contains(l.SubLayerName, StringComparer.OrdinalIgnoreCase));
    public SubLayerForText AddSubLayerForTextByName(string layerName)
    {
        SubLayerForText subLayer = new(layerName);
        _subLayers.Add(subLayer);

        return subLayer;
    }

    private bool LayerExists(int index) => Count > index;

    private void AddNecessarySubLayers(int layerindex)
    {
        // Zero or negative when the index already exists, and then no sublayer is added.
        int count = layerindex + 1 - Count;
        for (int i = 0; i < count; i++)
        {
            AsyncUtils.DispatcherIfNecessary(() => _subLayers.Add(new SubLayer()));
        }
    }

    internal void SetLayerShowText(string layerName, bool show)
    {
        foreach (SubLayerForText l in GetSubLayersForTextByName(layerName))
        {
            l.ShowText = show;
        }
    }
}

public static class SubLayerListExtensions
{
    /// <summary>
    /// Returns the first list whose bounds contain centre once centre is converted into that list's
    /// coordinate system, or null when none does.
    /// </summary>
    public static SubLayerList SubLayerListContainingSkipEmptyCells(this IReadOnlyList<SubLayerList> sl, GeoPointD centre)
    {
        return sl.FirstOrDefault(sll =>
        {
            GeoRectangleD bounds = sll.Bounds;
            return bounds.Contains(centre.ToCS(sll.Bounds.CS));
        });
    }
}
