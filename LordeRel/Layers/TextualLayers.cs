/*
 * Keeps the text labels drawn over a grid: object IDs and names, note texts and the values of
 * active themes, each held in its own named TextLayer. The Fill methods rebuild a layer's labels
 * from the current sub-grid, the grid or a theme, and the Refresh and UpdateLayer methods then add
 * each layer to the visuals or remove it. That choice depends on the shared static FontSize and
 * each layer's own minimum size. Add, Delete and Update route single objects through nested
 * services, which patch the matching layers by object type and keep one flag for end-point theme
 * refreshes. Theme setters and ChangeSubGrid only store their value, so callers must fill and
 * refresh afterwards.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Windows;
using ZaldeRex;
using ZaldeRex.Operations;
using LordeRel.Themes;
using IreneTransformations;
using EllaDex;

namespace LordeRel.Layers;
/// <summary>
/// A layer that owns the text layers and decides which of them are drawn; labels are built by the
/// static GetLabel methods and patched by the nested Add, Delete and Update services.
/// </summary>
public class TextualLayers : AbstractLayer
{
    /// <summary>
    /// Maximum label widths handed to ValueItem.MaxWidth: note labels use the first, station and
    /// supplier labels the second, valve labels the third.
    /// </summary>
    private const int MaxWidthPostItText = 1000000;
    private const int MaxWidthStationText = 500000;
    private const int MaxWidthConsumerText = 1000;
    /// <summary>
    /// FontSize ignores any value outside this range, both ends included.
    /// </summary>
    private const int minFontSize = 1;
    private const int maxFontSize = 64;

    /// <summary>
    /// Layer names serve as keys in _textLayers and as the cases of GetTextLayerByName, so each
    /// name must stay unique.
    /// </summary>
    private const string PipelineThemeLayer = "calculationpipeline";
    private const string StationThemeLayer = "calculationstation";
    private const string ConsumerThemeLayer = "calculationconsumer";
    private const string ProfileConsumerThemeLayer = "calculationprofileconsumer";
    private const string EndPointThemeLayer = "calculationendpoint";
    private const string PipelineIDLayer = "pipelineid";
    private const string StationIDLayer = "stationid";
    private const string SupplierIDLayer = "supplierid";
    private const string ConsumerIDLayer = "consumerid";
    private const string ProfileConsumerIDLayer = "profileconsumerid";
    private const string ValveIDLayer = "valveid";
    private const string HeightNodeIDLayer = "heightnodeid";
    private const string WorkplanIDLayer = "workplanid";
    private const string NoteIDLayer = "noteid";
    /// <summary>
    /// Static, so one font size is shared by every TextualLayers instance; it is compared with each
    /// layer's MinimumFontSize when deciding what to draw.
    /// </summary>
    private static int _fontSize = 10;
    /// <summary>
    /// Raised only when FontSize actually changes to a value inside its range.
    /// </summary>
    public static event Action? TextualLayerFontsizeChanged;
    /// <summary>
    /// Drops every subscriber at once; a static event keeps its handlers reachable for as long as
    /// the type lives, so owners call this when they go away.
    /// </summary>
    public static void CleanUpTextualLayerFontsizeChanged()
    {
        TextualLayerFontsizeChanged = null;
    }

    /// <summary>
    /// Divides the pixel threshold in MustResizeZoomed: 30 / 5.0 gives 6 pixels.
    /// </summary>
    private readonly double TextScaling = 5.0;

    /// <summary>
    /// Name-keyed lookup of the same TextLayer instances held in the fields below; the UpdateLayer
    /// and AnimateLayer loops and the name-based methods go through this dictionary.
    /// </summary>
    private readonly ConcurrentDictionary<string, TextLayer> _textLayers = new();
    /// <summary>
    /// Set by CreateTextLayers and never reassigned to null, which is what the null-forgiving
    /// accesses in the Show properties and Fill methods rely on.
    /// </summary>
    private TextLayer?
        _pipelineThemeText,
        _stationThemeText,
        _consumerThemeText,
        _profileConsumerThemeText,
        _endPointThemeText,
        _pipelineIDText,
        _stationIDText,
        _supplierIDText,
        _consumerIDText,
        _profileConsumerIDText,
        _valveIDText,
        _heightNodeIDText,
        _workplanIDText,
        _noteIDText;
    /// <summary>
    /// Created in the constructor after the layers exist; UpdateService reuses the same add and
    /// delete instances so the end-point flag in DeleteService is shared.
    /// </summary>
    private readonly DeleteService _deleteService;
    private readonly UpdateService _updateService;
    private readonly AddService _addService;
    private readonly IGrid _grid;
    private ISubGrid? _subGrid;
    private Theme? _activePipelineTheme;
    private Theme? _activeStationTheme;
    private Theme? _activeConsumerTheme;
    private Theme? _activeEndPointTheme;


    /// <summary>
    /// Starts on the grid's first sub-grid, or none when the grid has no sub-grids.
    /// </summary>
    public TextualLayers(IGrid grid)
        : base(null, false)
    {
        _grid = grid;
        _subGrid = _grid.SubGrids.FirstOrDefault();
        // Names handed to the base layer; ProfileConsumerThemeLayer isn't among them, though it
        // still has a TextLayer in _textLayers.
        _layerNames = new List<string>
        {
            PipelineThemeLayer,
            StationThemeLayer,
            ConsumerThemeLayer,
            EndPointThemeLayer,
            PipelineIDLayer,
            StationIDLayer,
            SupplierIDLayer,
            ConsumerIDLayer,
            ProfileConsumerIDLayer,
            ValveIDLayer,
            HeightNodeIDLayer,
            WorkplanIDLayer,
            NoteIDLayer
        };

        _showLayer = true;

        // Layers are created before the services, and UpdateService is built last because it takes
        // the add and delete services.
        CreateTextLayers();
        _addService = new AddService(this);
        _deleteService = new DeleteService(this);
        _updateService = new UpdateService(_addService, _deleteService);
    }

    /// <summary>
    /// Builds the fourteen TextLayers and registers each under its name;
    /// ConcurrentDictionary.TryAdd keeps an existing entry, so a repeated call replaces the fields
    /// while the dictionary keeps the earlier layers.
    /// </summary>
    public void CreateTextLayers()
    {
        _noteIDText = new TextLayer(IsActive, NoteIDLayer);
        _textLayers.TryAdd(NoteIDLayer, _noteIDText);

        _pipelineThemeText = new TextLayer(IsActive, PipelineThemeLayer);
        _textLayers.TryAdd(PipelineThemeLayer, _pipelineThemeText);

        _stationThemeText = new TextLayer(IsActive, StationThemeLayer);
        _textLayers.TryAdd(StationThemeLayer, _stationThemeText);

        // MinimumFontSizeFactor feeds each layer's MinimumFontSize, which UpdateLayer compares
        // with FontSize; layers without the initializer keep TextLayer's default factor.
        _consumerThemeText = new TextLayer(IsActive, ConsumerThemeLayer)
        {
            MinimumFontSizeFactor = 8.0
        };
        _textLayers.TryAdd(ConsumerThemeLayer, _consumerThemeText);

        _profileConsumerThemeText = new TextLayer(IsActive, ProfileConsumerThemeLayer)
        {
            MinimumFontSizeFactor = 8.0
        };
        _textLayers.TryAdd(ProfileConsumerThemeLayer, _profileConsumerThemeText);

        _endPointThemeText = new TextLayer(IsActive, EndPointThemeLayer)
        {
            MinimumFontSizeFactor = 16.0
        };
        _textLayers.TryAdd(EndPointThemeLayer, _endPointThemeText);

        _pipelineIDText = new TextLayer(IsActive, PipelineIDLayer);
        _textLayers.TryAdd(PipelineIDLayer, _pipelineIDText);

        _stationIDText = new TextLayer(IsActive, StationIDLayer);
        _textLayers.TryAdd(StationIDLayer, _stationIDText);

        _supplierIDText = new TextLayer(IsActive, SupplierIDLayer)
        {
            MinimumFontSizeFactor = 1.0
        };
        _textLayers.TryAdd(SupplierIDLayer, _supplierIDText);

        _consumerIDText = new TextLayer(IsActive, ConsumerIDLayer)
        {
            MinimumFontSizeFactor = 8.0
        };
        _textLayers.TryAdd(ConsumerIDLayer, _consumerIDText);

        _profileConsumerIDText = new TextLayer(IsActive, ProfileConsumerIDLayer)
        {
            MinimumFontSizeFactor = 8.0
        };
        _textLayers.TryAdd(ProfileConsumerIDLayer, _profileConsumerIDText);

        _valveIDText = new TextLayer(IsActive, ValveIDLayer)
        {
            MinimumFontSizeFactor = 16.0
        };
        _textLayers.TryAdd(ValveIDLayer, _valveIDText);

        _heightNodeIDText = new TextLayer(IsActive, HeightNodeIDLayer);
        _textLayers.TryAdd(HeightNodeIDLayer, _heightNodeIDText);

        _workplanIDText = new TextLayer(IsActive, WorkplanIDLayer)
        {
            MinimumFontSizeFactor = 0.5
        };
        _textLayers.TryAdd(WorkplanIDLayer, _workplanIDText);

    }

    public ISubGrid? SubGrid
    {
        get => _subGrid;
        set => _subGrid = value;
    }

    /// <summary>
    /// Only swaps the stored sub-grid; no labels are rebuilt until a Fill or SetSubLayer method
    /// runs.
    /// </summary>
    public void ChangeSubGrid(ISubGrid? subGrid)
    {
        if (SubGrid != subGrid)
        {
            SubGrid = subGrid;
        }
    }

    /// <summary>
    /// Rejects values equal to the current size or outside 1..64: setting 0 or 65 leaves it
    /// unchanged, while moving from 10 to 12 stores 12 and raises TextualLayerFontsizeChanged.
    /// </summary>
    public static int FontSize
    {
        get => _fontSize;
        set
        {
            if (_fontSize != value && value >= minFontSize && value <= maxFontSize)
            {
                _fontSize = value;
                TextualLayerFontsizeChanged?.Invoke();
            }
        }
    }

    /// <summary>
    /// Each Show property reads and writes the flag on its own TextLayer; the setter does nothing
    /// when the value is unchanged, and drawing only follows on the next UpdateLayer or Refresh.
    /// </summary>
    public bool ShowPipelineThemeText
    {
        get => _pipelineThemeText!.ShowLayer;
        set
        {
            if (_pipelineThemeText!.ShowLayer != value)
            {
                _pipelineThemeText.ShowLayer = value;
                SetLayersShowText(PipelineThemeLayer, value);
            }
        }
    }

    public bool ShowStationThemeText
    {
        get => _stationThemeText!.ShowLayer;
        set
        {
            if (_stationThemeText!.ShowLayer != value)
            {
                _stationThemeText.ShowLayer = value;
                SetLayersShowText(StationThemeLayer, value);
            }
        }
    }

    /// <summary>
    /// The getter reads only the consumer theme layer, while the setter switches the consumer and
    /// the profile-consumer theme layers together.
    /// </summary>
    public bool ShowConsumerThemeText
    {
        get => _consumerThemeText!.ShowLayer;
        set
        {
            if (_consumerThemeText!.ShowLayer != value)
            {
                _consumerThemeText.ShowLayer = value;
                SetLayersShowText(ConsumerThemeLayer, value);

                _profileConsumerThemeText!.ShowLayer = value;
                SetLayersShowText(ProfileConsumerThemeLayer, value);
            }
        }
    }

    public bool ShowEndPointThemeText
    {
        get => _endPointThemeText!.ShowLayer;
        set
        {
            if (_endPointThemeText!.ShowLayer != value)
            {
                _endPointThemeText.ShowLayer = value;
                SetLayersShowText(EndPointThemeLayer, value);
            }
        }
    }

    public bool ShowPipelineID
    {
        get => _pipelineIDText!.ShowLayer;
        set
        {
            if (_pipelineIDText!.ShowLayer != value)
            {
                _pipelineIDText.ShowLayer = value;
                SetLayersShowText(PipelineIDLayer, value);
            }
        }
    }

    public bool ShowStationID
    {
        get => _stationIDText!.ShowLayer;
        set
        {
            if (_stationIDText!.ShowLayer != value)
            {
                _stationIDText.ShowLayer = value;
                SetLayersShowText(StationIDLayer, value);
            }
        }
    }

    public bool ShowSupplierID
    {
        get => _supplierIDText!.ShowLayer;
        set
        {
            if (_supplierIDText!.ShowLayer != value)
            {
                _supplierIDText.ShowLayer = value;
                SetLayersShowText(SupplierIDLayer, value);
            }
        }
    }
    public bool ShowConsumerID
    {
        get => _consumerIDText!.ShowLayer;
        set
        {
            if (_consumerIDText!.ShowLayer != value)
            {
                _consumerIDText.ShowLayer = value;
                SetLayersShowText(ConsumerIDLayer, value);
            }
        }
    }

    public bool ShowProfileConsumerID
    {
        get => _profileConsumerIDText!.ShowLayer;
        set
        {
            if (_profileConsumerIDText!.ShowLayer != value)
            {
                _profileConsumerIDText.ShowLayer = value;
                SetLayersShowText(ProfileConsumerIDLayer, value);
            }
        }
    }

    public bool ShowValveID
    {
        get => _valveIDText!.ShowLayer;
        set
        {
            if (_valveIDText!.ShowLayer != value)
            {
                _valveIDText.ShowLayer = value;
                SetLayersShowText(ValveIDLayer, value);
            }
        }
    }
    public bool ShowHeightNodeID
    {
        get => _heightNodeIDText!.ShowLayer;
        set
        {
            if (_heightNodeIDText!.ShowLayer != value)
            {
                _heightNodeIDText.ShowLayer = value;
                SetLayersShowText(HeightNodeIDLayer, value);
            }
        }
    }

    public bool ShowWorkplanID
    {
        get => _workplanIDText!.ShowLayer;
        set
        {
            if (_workplanIDText!.ShowLayer != value)
            {
                _workplanIDText.ShowLayer = value;
                SetLayersShowText(WorkplanIDLayer, value);
            }
        }
    }

    /// <summary>
    /// Controls the note layer, which UpdateLayer draws even when FontSize is at or below its
    /// minimum font size.
    /// </summary>
    public bool ShowPostItID
    {
        get => _noteIDText!.ShowLayer;
        set
        {
            if (_noteIDText!.ShowLayer != value)
            {
                _noteIDText.ShowLayer = value;
                SetLayersShowText(NoteIDLayer, value);
            }
        }
    }

    /// <summary>
    /// Setting a theme only stores it; the theme layers change on the next Fill or SetSubLayer
    /// theme call, and AddService reads the stored theme for new objects.
    /// </summary>
    public Theme? ActivePipelineTheme
    {
        get => _activePipelineTheme;
        set
        {
            if (_activePipelineTheme != value)
            {
                _activePipelineTheme = value;
            }
        }
    }

    public Theme? ActiveStationTheme
    {
        get => _activeStationTheme;
        set
        {
            if (_activeStationTheme != value)
            {
                _activeStationTheme = value;
            }
        }
    }

    public Theme? ActiveConsumerTheme
    {
        get => _activeConsumerTheme;
        set
        {
            if (_activeConsumerTheme != value)
            {
                _activeConsumerTheme = value;
            }
        }
    }

    public Theme? ActiveEndPointTheme
    {
        get => _activeEndPointTheme;
        set
        {
            if (_activeEndPointTheme != value)
            {
                _activeEndPointTheme = value;
            }
        }
    }
    /// <summary>
    /// Hides and removes one layer from the visuals on the dispatcher; null names, unknown names
    /// and an uninitialised visual tree are silently ignored.
    /// </summary>
    public async Task HideTextLayer(string? layerName)
    {
        if (layerName == null || !IsVisualsInitialized)
        {
            return;
        }
        AsyncUtils.DispatcherIfNecessaryFast(() =>
        {
            _textLayers.TryGetValue(layerName, out var textLayer);
            if (textLayer != null)
            {
                textLayer.ShowLayer = false;
                RemoveLayer(textLayer, true);
            }
        });
        // The dispatched work isn't tied to the returned task; this await only completes the async
        // method.
        await Task.CompletedTask.ConfigureAwait(false);
    }

    /// <summary>
    /// Theme layers are filled first, then ID layers; the ID part is skipped entirely when no
    /// sub-grid is set.
    /// </summary>
    public async Task FillSubLayerSubGridText()
    {
        await FillSubLayerSubGridThemeText().ConfigureAwait(false);
        await FillSubLayerSubGridIDText().ConfigureAwait(false);
    }

    public async Task FillSubLayerSubGridThemeText()
    {
        await FillPipelineThemeText().ConfigureAwait(false);
        await FillStationThemeText().ConfigureAwait(false);
        await FillConsumerThemeText().ConfigureAwait(false);
        await FillEndPointThemeText().ConfigureAwait(false);
    }

    /// <summary>
    /// Every ID fill below dereferences SubGrid, so this null check guards all of them; workplan
    /// and note labels come from the grid rather than the sub-grid.
    /// </summary>
    public async Task FillSubLayerSubGridIDText()
    {
        if (SubGrid != null)
        {
            await FillPipelineIDText().ConfigureAwait(false);
            await FillStationIDText().ConfigureAwait(false);
            await FillSupplierIDText().ConfigureAwait(false);
            await FillValveIDText().ConfigureAwait(false);
            await FillConsumerIDText().ConfigureAwait(false);
            await FillProfileConsumerIDText().ConfigureAwait(false);
            await FillHeightNodeIDText().ConfigureAwait(false);
            await FillWorkplanIDText().ConfigureAwait(false);
            await FillNoteIDText().ConfigureAwait(false);
        }
    }

    /// <summary>
    /// A null theme passes null labels on to UpdateList.
    /// </summary>
    private Task FillPipelineThemeText()
    {
        var labels = ActivePipelineTheme?.GetValues();
        return _pipelineThemeText!.UpdateList(labels);
    }

    private Task FillStationThemeText()
    {
        var labels = ActiveStationTheme?.GetValues();
        return _stationThemeText!.UpdateList(labels);
    }

    /// <summary>
    /// Splits one theme's values by exact runtime type: labels of objects whose type is
    /// ProfileConsumer go to the profile-consumer theme layer, and the rest, including subclasses,
    /// go to the consumer theme layer.
    /// </summary>
    private Task FillConsumerThemeText()
    {
        var labels = ActiveConsumerTheme?.GetValues();
        var labelsProfileConsumers = labels?.Where(lbl => lbl.Instance.GetType() == typeof(ProfileConsumer)).ToList();
        _profileConsumerThemeText!.UpdateList(labelsProfileConsumers);
        var labelsConsumers = labels?.Where(lbl => lbl.Instance.GetType() != typeof(ProfileConsumer)).ToList();
        return _consumerThemeText!.UpdateList(labelsConsumers);
    }

    private Task FillEndPointThemeText()
    {
        var labels = ActiveEndPointTheme?.GetValues();
        return _endPointThemeText!.UpdateList(labels);
    }

    private Task FillPipelineIDText()
    {
        var labels = GetLabels(SubGrid!.Pipelines);
        return _pipelineIDText!.UpdateList(labels);
    }

    private Task FillStationIDText()
    {
        var labels = GetLabels(SubGrid!.Stations);
        return _stationIDText!.UpdateList(labels);
    }

    /// <summary>
    /// Supplier labels from profile consumers come first, then those from consumers; appending
    /// works because GetLabels returns a List.
    /// </summary>
    private Task FillSupplierIDText()
    {
        var labels = GetLabels(SubGrid!.ProfileConsumers.Where(s => s.IsSupplier));
        foreach (var label in GetLabels(SubGrid!.Consumers.Where(s => s.IsSupplier)))
        {
            labels.Add(label);
        }
        return _supplierIDText!.UpdateList(labels);
    }


    private Task FillConsumerIDText()
    {
        var labels = GetLabels(SubGrid!.Consumers.Where(c => c.IsConsumer));
        return _consumerIDText!.UpdateList(labels);
    }

    private Task FillProfileConsumerIDText()
    {
        var labels = GetLabels(SubGrid!.ProfileConsumers.Where(pc => pc.IsConsumer));
        return _profileConsumerIDText!.UpdateList(labels);
    }

    private Task FillValveIDText()
    {
        var labels = GetLabels(SubGrid!.Valves);
        return _valveIDText!.UpdateList(labels);
    }

    private Task FillHeightNodeIDText()
    {
        var labels = GetLabels(SubGrid!.HeightNodes);
        return _heightNodeIDText!.UpdateList(labels);
    }

    /// <summary>
    /// Workplans come from the whole grid, so this layer doesn't change with the selected sub-grid.
    /// </summary>
    private Task FillWorkplanIDText()
    {
        var labels = GetLabels(_grid.Workplans);
        return _workplanIDText!.UpdateList(labels);
    }

    private Task FillNoteIDText()
    {
        var labels = GetLabels(_grid.PostIts);
        return _noteIDText!.UpdateList(labels);
    }

    #region SubLayers

    /// <summary>
    /// Re-evaluates every layer with show set to true, so each layer's own ShowLayer flag, font
    /// size check and label count decide what is drawn.
    /// </summary>
    public async Task Refresh(CancellationToken token)
    {
        await UpdateLayer(true, token);
    }
    /// <summary>
    /// Same as the other overload, but for one layer; an unknown name reaches the private
    /// UpdateLayer as null and is skipped.
    /// </summary>
    public async Task Refresh(string layerName, CancellationToken token)
    {
        await UpdateLayer(true, layerName, token);
    }

    #region Set
    /// <summary>
    /// End-point theme labels are rebuilt and refreshed along with pipeline theme labels.
    /// </summary>
    public async Task SetSubLayerPipelineThemeText(CancellationToken token)
    {
        await FillPipelineThemeText().ConfigureAwait(false);
        await FillEndPointThemeText().ConfigureAwait(false);
        await Refresh(PipelineThemeLayer, token).ConfigureAwait(false);
        await Refresh(EndPointThemeLayer, token).ConfigureAwait(false);
    }

    public async Task SetSubLayerStationThemeText(CancellationToken token)
    {
        await FillStationThemeText().ConfigureAwait(false);
        await Refresh(StationThemeLayer, token).ConfigureAwait(false);
    }

    /// <summary>
    /// One fill covers both consumer theme layers, so both are refreshed.
    /// </summary>
    public async Task SetSubLayerConsumerThemeText(CancellationToken token)
    {
        await FillConsumerThemeText().ConfigureAwait(false);
        await Refresh(ConsumerThemeLayer, token).ConfigureAwait(false);
        await Refresh(ProfileConsumerThemeLayer, token).ConfigureAwait(false);
    }

    public async Task SetSubLayerEndPointThemeText(CancellationToken token)
    {
        await FillEndPointThemeText().ConfigureAwait(false);
        await Refresh(EndPointThemeLayer, token).ConfigureAwait(false);
    }

    /// <summary>
    /// Refreshes the ID layers in sequence; the consumer step also covers profile consumers.
    /// </summary>
    public async Task SetSublayerAllIDText(CancellationToken token)
    {
        await SetSubLayerPipelineIDText(token).ConfigureAwait(false);
        await SetSubLayerStationIDText(token).ConfigureAwait(false);
        await SetSubLayerSupplierIDText(token).ConfigureAwait(false);
        await SetSubLayerConsumerIDText(token).ConfigureAwait(false);
        await SetSubLayerValveIDText(token).ConfigureAwait(false);
        await SetSubLayerHeightNodeIDText(token).ConfigureAwait(false);
        await SetSubLayerWorkplanIDText(token).ConfigureAwait(false);
        await SetSubLayerNoteIDText(token).ConfigureAwait(false);
    }

    public async Task SetSubLayerPipelineIDText(CancellationToken token)
    {
        await FillPipelineIDText().ConfigureAwait(false);
        await Refresh(PipelineIDLayer, token).ConfigureAwait(false);
    }

    public async Task SetSubLayerStationIDText(CancellationToken token)
    {
        await FillStationIDText().ConfigureAwait(false);
        await Refresh(StationIDLayer, token).ConfigureAwait(false);
    }

    public async Task SetSubLayerSupplierIDText(CancellationToken token)
    {
        await FillSupplierIDText().ConfigureAwait(false);
        await Refresh(SupplierIDLayer, token).ConfigureAwait(false);
    }

    public async Task SetSubLayerConsumerIDText(CancellationToken token)
    {
        await FillConsumerIDText().ConfigureAwait(false);
        await FillProfileConsumerIDText().ConfigureAwait(false);
        await Refresh(ConsumerIDLayer, token).ConfigureAwait(false);
        await Refresh(ProfileConsumerIDLayer, token).ConfigureAwait(false);
    }

    public async Task SetSubLayerValveIDText(CancellationToken token)
    {
        await FillValveIDText().ConfigureAwait(false);
        await Refresh(ValveIDLayer, token).ConfigureAwait(false);
    }

    public async Task SetSubLayerHeightNodeIDText(CancellationToken token)
    {
        await FillHeightNodeIDText().ConfigureAwait(false);
        await Refresh(HeightNodeIDLayer, token).ConfigureAwait(false);
    }

    public async Task SetSubLayerWorkplanIDText(CancellationToken token)
    {
        await FillWorkplanIDText().ConfigureAwait(false);
        await Refresh(WorkplanIDLayer, token).ConfigureAwait(false);
    }

    public async Task SetSubLayerNoteIDText(CancellationToken token)
    {
        await FillNoteIDText().ConfigureAwait(false);
        await Refresh(NoteIDLayer, token).ConfigureAwait(false);
    }
    #endregion

    #region GetLabels

    /// <summary>
    /// Builds one label per pipeline carrying its material name, placed above the line at the
    /// pipeline's centre and angle, with the same length-based MaxWidth as GetLabel.
    /// </summary>
    public static IList<ValueItem> GetPipelineMaterialNames(IEnumerable<IPipeline> pipeLines)
    {
        // Fails fast on a null sequence instead of failing inside the loop.
        if (pipeLines == null) throw new ArgumentNullException(nameof(pipeLines));
        var labels = new List<ValueItem>();
        foreach (var pipeLine in pipeLines)
        {
            (double angle, var center, var direction) = DrawUtils.AngleAndCenterOfPipeline(pipeLine);

            labels.Add(new ValueItem(pipeLine)
            {
                Text = pipeLine.Material.Name,
                Angle = angle,
                Location = center.ToCS(Transformations.CSdisplay),
                Direction = direction,
                LabelPosition = eLabelPosition.above,
                MaxWidth = Conversion.Distance_mm(pipeLine.Coordinates) / 1000d
            });
        }
        return labels;
    }
    #endregion

    #endregion

    #region private methods for updating
    /// <summary>
    /// Sets the visibility flag on the layer found by name; unknown names are ignored.
    /// </summary>
    private void SetLayersShowText(string layerName, bool show)
    {
        var layer = GetTextLayerByName(layerName);
        if (layer is not null)
        {
            layer.ShowLayer = show;
        }
    }

    /// <summary>
    /// Labels that are null or have no text are dropped before reaching a layer, so theme values
    /// without text never appear.
    /// </summary>
    private Task AddNewLabelToLayer(string layerName, ValueItem? label)
    {
        if (label is null || label.Text is null)
        {
            return Task.CompletedTask;
        }

        var textLayer = GetTextLayerByName(layerName);
        textLayer?.Add(label);

        return Task.CompletedTask;
    }
    #endregion

    #region public methods for modification
    /// <summary>
    /// Only objects whose parent is the current sub-grid are added, except notes, which are always
    /// added; SubGrid is assumed non-null here.
    /// </summary>
    public void Add<T>(T asset) where T : IIreneObject
    {
        _addService.Add(asset, SubGrid!);
    }

    public void Add<T>(IList<T> assets) where T : IIreneObject
    {
        _addService.Add(assets, SubGrid!);
    }

    /// <summary>
    /// The base layer is cleared first, then every text layer's labels.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        ClearAllTextLayers();
    }

    /// <summary>
    /// Empties the labels of each registered layer but keeps the layers and their visibility flags.
    /// </summary>
    public void ClearAllTextLayers()
    {
        foreach (var textLayer in _textLayers.Values)
        {
            textLayer.Clear();
        }
    }

    /// <summary>
    /// An unknown name leaves all layers untouched.
    /// </summary>
    public void ClearTextLayer(string layerName)
    {
        _textLayers.TryGetValue(layerName, out var textLayer);
        if (textLayer is not null)
        {
            textLayer.Clear();
        }
    }

    /// <summary>
    /// Removes the named layer from the visuals on the dispatcher without clearing its labels.
    /// </summary>
    public void RemoveTextLayerFromVisuals(string layerName)
    {
        AsyncUtils.DispatcherIfNecessary(() =>
        {
            _textLayers.TryGetValue(layerName, out var textLayer);
            RemoveLayer(textLayer!, true);
        });
    }

    /// <summary>
    /// Removes the labels belonging to one object from the named layer; a null object or unknown
    /// layer name does nothing.
    /// </summary>
    private void RemoveObjectLabelsFromLayer(string layerName, IIreneObject? item)
    {
        if (item is null)
        {
            return;
        }

        var textLayer = GetTextLayerByName(layerName);
        textLayer?.Remove(item);
    }

    /// <summary>
    /// Clears all text layers only when the deleted sub-grid is the one currently shown.
    /// </summary>
    public void Delete(ISubGrid subGrid)
    {
        _deleteService.Delete(subGrid);
    }

    /// <summary>
    /// After a single delete the end-point flag is checked here; the list overload does the same
    /// inside DeleteService.
    /// </summary>
    public void Delete<T>(T asset) where T : IIreneObject
    {
        _deleteService.Delete(asset);
        _deleteService.UpdateEndPointThemeText();
    }

    public void Delete<T>(IList<T> assets) where T : IIreneObject
    {
        _deleteService.Delete(assets);
    }

    /// <summary>
    /// Removes the object's labels and adds them again from its current state, then refreshes
    /// end-point theme text if a pipeline was involved.
    /// </summary>
    public void Update<T>(T asset) where T : IIreneObject
    {
        _updateService.Update(asset, SubGrid!);
    }


    #endregion

    #region private methods

    /// <summary>
    /// Maps a layer name to its field; any other string yields null, which callers treat as no-op.
    /// </summary>
    private TextLayer? GetTextLayerByName(string layerName)
    {
        return layerName switch
        {
            PipelineThemeLayer => _pipelineThemeText,
            StationThemeLayer => _stationThemeText,
            ConsumerThemeLayer => _consumerThemeText,
            ProfileConsumerThemeLayer => _profileConsumerThemeText,
            EndPointThemeLayer => _endPointThemeText,
            PipelineIDLayer => _pipelineIDText,
            StationIDLayer => _stationIDText,
            SupplierIDLayer => _supplierIDText,
            ConsumerIDLayer => _consumerIDText,
            ProfileConsumerIDLayer => _profileConsumerIDText,
            ValveIDLayer => _valveIDText,
            HeightNodeIDLayer => _heightNodeIDText,
            NoteIDLayer => _noteIDText,
            WorkplanIDLayer => _workplanIDText,
            _ => null
        };
    }

    /// <summary>
    /// One label per pipeline, each built by the pipeline overload of GetLabel.
    /// </summary>
    private static IList<ValueItem> GetLabels(IEnumerable<IPipeline> pipeLines)
    {
        var labels = new List<ValueItem>();
        foreach (var pipeLine in pipeLines)
        {
            labels.Add(GetLabel(pipeLine));
        }
        return labels;
    }
    /// <summary>
    /// Each item goes through the type switch in GetLabel(IIreneObject), so mixed collections get
    /// type-specific labels.
    /// </summary>
    private static IList<ValueItem> GetLabels(IEnumerable<IIreneObject> items)
    {
        var labels = new List<ValueItem>();
        foreach (var item in items)
        {
            labels.Add(GetLabel(item));
        }
        return labels;
    }

    /// <summary>
    /// Pipeline labels lie along the line: the angle and centre come from DrawUtils, the text sits
    /// below and centred, and MaxWidth is the Conversion.Distance_mm result divided by 1000, so
    /// 2500 becomes 2.5.
    /// </summary>
    private static ValueItem GetLabel(IPipeline pipe)
    {
        (double angle, var center, var direction) = DrawUtils.AngleAndCenterOfPipeline(pipe);
        return new ValueItem(pipe)
        {
            Text = GetLabelText(pipe),
            Angle = angle,
            RenderSimple = false,
            Location = center.ToCS(Transformations.CSdisplay),
            Direction = direction,
            LabelPosition = eLabelPosition.below,
            MaxWidth = Conversion.Distance_mm(pipe.Coordinates) / 1000d,
            Centered = true
        };
    }

    /// <summary>
    /// Cases are tested in order, so an object matching several interfaces gets the first matching
    /// label; any other type gets a plain top-right label at its position with no width limits.
    /// </summary>
    private static ValueItem GetLabel(IIreneObject item)
    {
        return item switch
        {
            IPipeline pipe => GetLabel(pipe),
            IStation station => GetLabel(station),
            INodeConsumer nodeConsumer => GetLabel(nodeConsumer),
            IProfileConsumer profileConsumer => GetLabel(profileConsumer),
            IPostIt postIt => GetLabel(postIt),
            IValve valve => GetLabel(valve),
            _ => new ValueItem(item)
            {
                Text = GetLabelText(item),
                Location = item.Position.ToCS(Transformations.CSdisplay),
                LabelPosition = eLabelPosition.topright,
                RenderSimple = true,
            },
        };
    }

    /// <summary>
    /// Station labels sit top-right of the symbol with a fixed maximum width of 500000 and a
    /// scaling limit of 50.
    /// </summary>
    private static ValueItem GetLabel(IStation item)
    {
        return new ValueItem(item)
        {
            Text = GetLabelText(item),
            Location = item.Position.ToCS(Transformations.CSdisplay),
            LabelPosition = eLabelPosition.topright,
            MaxWidth = MaxWidthStationText,
            ObjectSize = StationVisual.SizeStation,
            LimitScaling = 50.0,
            MaxTextWidthCharacters = 10.0,
            RenderSimple = true,
        };
    }

    /// <summary>
    /// For consumers MaxWidth grows with flow: Q_m3h of 4 gives max(2, 0.1) = 2 times
    /// ConsumerVisual.Size, and 0 gives 0.1 times it; non-consumers use the station width, the
    /// supplier size and a scaling limit of 50.
    /// </summary>
    private static ValueItem GetLabel(INodeConsumer item)
    {
        return new ValueItem(item)
        {
            Text = GetLabelText(item),
            Location = item.Position.ToCS(Transformations.CSdisplay),
            LabelPosition = eLabelPosition.topright,
            MaxWidth = item.IsConsumer ? Math.Max(item.Q_m3h * 0.5, 0.1) * ConsumerVisual.Size : MaxWidthStationText,
            ObjectSize = item.IsConsumer ? ConsumerVisual.Size : ProfileConsumerVisual.SizeProfileSupplier,
            LimitScaling = item.IsConsumer ? 1.0 : 50.0,
            MaxTextWidthCharacters = 10.0,
            RenderSimple = true,
        };
    }

    /// <summary>
    /// Same width rule as node consumers, but consumers are sized with the profile-consumer symbol.
    /// </summary>
    private static ValueItem GetLabel(IProfileConsumer item)
    {
        return new ValueItem(item)
        {
            Text = GetLabelText(item),
            Location = item.Position.ToCS(Transformations.CSdisplay),
            LabelPosition = eLabelPosition.topright,
            MaxWidth = item.IsConsumer ? Math.Max(item.Q_m3h * 0.5, 0.1) * ConsumerVisual.Size : MaxWidthStationText,
            ObjectSize = item.IsConsumer ? ProfileConsumerVisual.SizeProfileConsumer : ProfileConsumerVisual.SizeProfileSupplier,
            LimitScaling = item.IsConsumer ? 1.0 : 50.0,
            MaxTextWidthCharacters = 10.0,
            RenderSimple = true,

        };
    }

    /// <summary>
    /// Notes show their short text below the point on a text background, with the widest limits of
    /// all labels.
    /// </summary>
    private static ValueItem GetLabel(IPostIt item)
    {
        return new ValueItem(item)
        {
            Text = item.ShortText,
            Location = item.Position.ToCS(Transformations.CSdisplay),
            LabelPosition = eLabelPosition.below,
            LimitScaling = 500.0,
            MaxWidth = MaxWidthPostItText,
            MaxTextWidthCharacters = 10.0,
            RenderSimple = true,
            TextBackground = true
        };
    }

    /// <summary>
    /// Valve labels use the consumer text width limit and the valve symbol size, with the smallest
    /// scaling limit, 0.5.
    /// </summary>
    private static ValueItem GetLabel(IValve item)
    {
        return new ValueItem(item)
        {
            Text = GetLabelText(item),
            Location = item.Position.ToCS(Transformations.CSdisplay),
            LabelPosition = eLabelPosition.topright,
            MaxWidth = MaxWidthConsumerText,
            ObjectSize = ValveVisual.Size,
            LimitScaling = 0.5,
            MaxTextWidthCharacters = 10.0,
            RenderSimple = true,

        };
    }


    /// <summary>
    /// Combines name and code: name "A" with code "7" gives "A [7]", a name alone gives "A", a code
    /// alone gives "7", and whitespace in both gives an empty string.
    /// </summary>
    private static string GetLabelText(IIreneObject item)
    {
        string text = string.Empty;
        if (!string.IsNullOrWhiteSpace(item.Name))
        {
            text = string.IsNullOrWhiteSpace(item.Code) ? item.Name : $"{item.Name} [{item.Code}]";
        }
        else if (!string.IsNullOrWhiteSpace(item.Code))
        {
            text = item.Code;
        }
        return text;
    }

    /// <summary>
    /// True once a valve symbol's diagonal exceeds 30 / TextScaling = 6 pixels at the current zoom.
    /// </summary>
    protected override bool MustResizeZoomed()
    {
        var valveDiagonalInPixels = DrawUtils.DiagonalLengthToPixels(ValveVisual.Size);
        return valveDiagonalInPixels > 30d / TextScaling;
    }

    /// <summary>
    /// Fixed at 1.0, so zoom doesn't scale this layer through the base class.
    /// </summary>
    public override double ZoomScaling => 1.0;

    /// <summary>
    /// Updates layers one after another in dictionary order, each awaited before the next.
    /// </summary>
    public override async Task UpdateLayer(bool show, CancellationToken token)
    {
        foreach (var textLayer in _textLayers.Values)
        {
            await UpdateLayer(show, textLayer, token).ConfigureAwait(false);
        }
    }

    public async Task UpdateLayer(bool show, string layerName, CancellationToken token)
    {
        _textLayers.TryGetValue(layerName, out var textLayer);
        await UpdateLayer(show, textLayer!, token).ConfigureAwait(false);
    }

    /// <summary>
    /// Applies the current animation matrix of Transformations to each layer in turn.
    /// </summary>
    public async Task AnimateLayer()
    {
        foreach(var layer in _textLayers.Values)
        {
            await layer.AnimateLayer(Transformations.AnimationMatrix).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// A layer is drawn only when show and its own ShowLayer are both true, it has labels, and
    /// FontSize is above its minimum font size, the note layer being exempt from the size check;
    /// every other case removes it.
    /// </summary>
    private async Task UpdateLayer(bool show, TextLayer layer, CancellationToken token)
    {
        if (layer is null)
        {
            return;
        }

        // Example: with a minimum font size of 12 and FontSize 10, lowFontSize is true, so only
        // the note layer could still be shown.
        var lowFontSize = FontSize <= layer.MinimumFontSize();


        if (show && layer.ShowLayer && (!lowFontSize || layer == _noteIDText))
        {
            if (layer.LabelsCount > 0)
            {
                await layer.UpdateLayer(layer.ShowLayer, token).ConfigureAwait(false);
                AddLayer(layer);
                return; 
            }
        }

        // Reached for hidden, empty and too-small layers alike, so the layer is removed whenever
        // it isn't drawn.
        RemoveLayer(layer, true);
    }
    #endregion

    /// <summary>
    /// Routes a newly added object's labels to the matching ID layer and, when a theme is active,
    /// to the matching theme layer.
    /// </summary>
    private class AddService(TextualLayers textualLayers)
    {
        private readonly TextualLayers _textualLayers = textualLayers;

        /// <summary>
        /// Types not listed are ignored; the first matching case wins, so INodeConsumer is tried
        /// before IProfileConsumer.
        /// </summary>
        public void Add<T>(T obj) where T : IIreneObject
        {
            switch (obj)
            {
                case IPipeline pipe:
                    AddPipeline(pipe);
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
                case IHeightNode heightnode:
                    AddHeightNode(heightnode);
                    break;
                case IWorkplan workplan:
                    AddWorkplan(workplan);
                    break;
                case IPostIt postIt:
                    AddPostIt(postIt);
                    break;
            }
        }

        public void Add<T>(T obj, ISubGrid activeSubGrid) where T : IIreneObject
        {
            // Notes bypass the sub-grid filter; any other object must have a parent equal to the
            // active sub-grid, and a null parent would throw.
            if (obj is IPostIt postIt)
            {
                AddPostIt(postIt);
            }
            else if (obj.Parent!.Equals(activeSubGrid))
            {
                Add(obj);
            }
        }

        /// <summary>
        /// Adds without the sub-grid filter.
        /// </summary>
        public void Add<T>(IList<T> assets) where T : IIreneObject
        {
            foreach (var asset in assets)
            {
                Add(asset);
            }
        }

        public void Add<T>(IList<T> assets, ISubGrid activeSubGrid) where T : IIreneObject
        {
            foreach (var asset in assets)
            {
                Add(asset, activeSubGrid);
            }
        }

        /// <summary>
        /// The theme label comes from the active pipeline theme as is, while the ID label is built
        /// by GetLabel.
        /// </summary>
        private void AddPipeline(IPipeline item)
        {
            if (_textualLayers.ActivePipelineTheme != null)
            {
                var label = _textualLayers.ActivePipelineTheme.GetValueItem(item);
                _textualLayers.AddNewLabelToLayer(PipelineThemeLayer, label);
            }
            _textualLayers.AddNewLabelToLayer(PipelineIDLayer, GetLabel(item));
        }

        private void AddStation(IStation item)
        {
            if (_textualLayers.ActiveStationTheme != null)
            {
                var label = _textualLayers.ActiveStationTheme.GetValueItem(item);
                // Theme labels are moved above the symbol, which keeps them apart from the
                // top-right ID labels.
                label.LabelPosition = eLabelPosition.above;
                label.ObjectSize = StationVisual.SizeStation;

                _textualLayers.AddNewLabelToLayer(StationThemeLayer, label);
            }
            _textualLayers.AddNewLabelToLayer(StationIDLayer, GetLabel(item));
        }

        /// <summary>
        /// Consumers feed the consumer ID and theme layers; any other node consumer counts as a
        /// supplier and uses the supplier ID layer and the station theme.
        /// </summary>
        private void AddNodeConsumer(INodeConsumer item)
        {
            if (item.IsConsumer)
            {
                _textualLayers.AddNewLabelToLayer(ConsumerIDLayer, GetLabel(item));
                if (_textualLayers.ActiveConsumerTheme != null)
                {
                    var label = _textualLayers.ActiveConsumerTheme.GetValueItem(item);
                    label.LabelPosition = eLabelPosition.above;
                    label.ObjectSize = ConsumerVisual.Size;

                    _textualLayers.AddNewLabelToLayer(ConsumerThemeLayer, label);
                }
            }
            else
            {
                _textualLayers.AddNewLabelToLayer(SupplierIDLayer, GetLabel(item));
                if (_textualLayers.ActiveStationTheme != null)
                {
                    var label = _textualLayers.ActiveStationTheme.GetValueItem(item);
                    label.LabelPosition = eLabelPosition.above;
                    label.ObjectSize = ProfileConsumerVisual.SizeProfileSupplier;

                    _textualLayers.AddNewLabelToLayer(StationThemeLayer, label);
                }
            }
        }

        /// <summary>
        /// Consumers go to the profile-consumer layers; suppliers follow the same route as
        /// node-consumer suppliers.
        /// </summary>
        private void AddProfileConsumer(IProfileConsumer item)
        {
            if (item.IsConsumer)
            {
                if (_textualLayers.ActiveConsumerTheme != null)
                {
                    var label = _textualLayers.ActiveConsumerTheme.GetValueItem(item);
                    label.LabelPosition = eLabelPosition.above;
                    label.ObjectSize = ProfileConsumerVisual.SizeProfileSupplier;

                    _textualLayers.AddNewLabelToLayer(ProfileConsumerThemeLayer, label);
                }
                _textualLayers.AddNewLabelToLayer(ProfileConsumerIDLayer, GetLabel(item));
            }
            else
            {
                _textualLayers.AddNewLabelToLayer(SupplierIDLayer, GetLabel(item));
                if (_textualLayers.ActiveStationTheme != null)
                {
                    var label = _textualLayers.ActiveStationTheme.GetValueItem(item);
                    label.LabelPosition = eLabelPosition.above;
                    label.ObjectSize = ProfileConsumerVisual.SizeProfileSupplier;

                    _textualLayers.AddNewLabelToLayer(StationThemeLayer, label);
                }
            }
        }

        private void AddValve(IValve item)
        {
            _textualLayers.AddNewLabelToLayer(ValveIDLayer, GetLabel(item));
        }

        private void AddHeightNode(IHeightNode item)
        {
            _textualLayers.AddNewLabelToLayer(HeightNodeIDLayer, GetLabel(item));
        }

        private void AddWorkplan(IWorkplan item)
        {
            _textualLayers.AddNewLabelToLayer(WorkplanIDLayer, GetLabel(item));
        }

        private void AddPostIt(IPostIt item)
        {
            _textualLayers.AddNewLabelToLayer(NoteIDLayer, GetLabel(item));
        }
    }

    /// <summary>
    /// Removes an object's labels from the same layers AddService writes to, and remembers pipeline
    /// deletions so end-point theme text can be rebuilt once afterwards.
    /// </summary>
    private class DeleteService(TextualLayers textualLayers)
    {
        private readonly TextualLayers _textualLayers = textualLayers;
        /// <summary>
        /// Set by DeletePipeline and cleared by UpdateEndPointThemeText, so a batch of deletes
        /// triggers at most one end-point refill.
        /// </summary>
        private bool _arePipelinesDeleted;

        public bool ArePipelinesDeleted()
        {
            return _arePipelinesDeleted;
        }

        public void Delete(ISubGrid subGrid)
        {
            if (_textualLayers._subGrid == subGrid)
            {
                _textualLayers.ClearAllTextLayers();
            }
        }

        /// <summary>
        /// Mirrors the dispatch of AddService.Add; theme layers are only touched when the matching
        /// theme is active.
        /// </summary>
        public void Delete<T>(T asset) where T : IIreneObject
        {
            switch (asset)
            {
                case IPipeline pipe:
                    DeletePipeline(pipe);
                    break;
                case IStation station:
                    DeleteStation(station);
                    break;
                case INodeConsumer nodeConsumer:
                    DeleteNodeConsumer(nodeConsumer);
                    break;
                case IProfileConsumer profileConsumer:
                    DeleteProfileConsumer(profileConsumer);
                    break;
                case IValve valve:
                    DeleteValve(valve);
                    break;
                case IWorkplan workplan:
                    DeleteWorkplan(workplan);
                    break;
                case IHeightNode heightnode:
                    DeleteHeightNode(heightnode);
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
            // One end-point refresh for the whole list instead of one per pipeline.
            UpdateEndPointThemeText();
        }

        /// <summary>
        /// Refills end-point theme labels only if a pipeline was deleted and an end-point theme is
        /// active; the flag is reset in every case.
        /// </summary>
        public void UpdateEndPointThemeText()
        {
            if (_arePipelinesDeleted && _textualLayers.ActiveEndPointTheme != null)
            {
                _textualLayers.FillEndPointThemeText();
            }
            _arePipelinesDeleted = false;
        }

        /// <summary>
        /// Pipelines change end points, so the flag marks that end-point theme text needs
        /// refilling.
        /// </summary>
        private void DeletePipeline(IPipeline item)
        {
            _arePipelinesDeleted = true;
            if (_textualLayers.ActivePipelineTheme != null)
            {
                _textualLayers.RemoveObjectLabelsFromLayer(PipelineThemeLayer, item);
            }
            _textualLayers.RemoveObjectLabelsFromLayer(PipelineIDLayer, item);
        }

        private void DeleteStation(IStation item)
        {
            if (_textualLayers.ActiveStationTheme != null)
            {
                _textualLayers.RemoveObjectLabelsFromLayer(StationThemeLayer, item);
            }
            _textualLayers.RemoveObjectLabelsFromLayer(StationIDLayer, item);
        }

        /// <summary>
        /// Uses the object's current IsConsumer value to pick the layers, matching the route
        /// AddNodeConsumer took.
        /// </summary>
        private void DeleteNodeConsumer(INodeConsumer item)
        {
            if (item.IsConsumer)
            {
                _textualLayers.RemoveObjectLabelsFromLayer(ConsumerIDLayer, item);
                if (_textualLayers.ActiveConsumerTheme != null)
                {
                    _textualLayers.RemoveObjectLabelsFromLayer(ConsumerThemeLayer, item);
                }
            }
            else
            {
                _textualLayers.RemoveObjectLabelsFromLayer(SupplierIDLayer, item);
                if (_textualLayers.ActiveStationTheme != null)
                {
                    _textualLayers.RemoveObjectLabelsFromLayer(StationThemeLayer, item);
                }

            }
        }

        private void DeleteProfileConsumer(IProfileConsumer item)
        {
            if (item.IsConsumer)
            {
                _textualLayers.RemoveObjectLabelsFromLayer(ProfileConsumerIDLayer, item);
                if (_textualLayers.ActiveConsumerTheme != null)
                {
                    _textualLayers.RemoveObjectLabelsFromLayer(ProfileConsumerThemeLayer, item);
                }
            }
            else
            {
                _textualLayers.RemoveObjectLabelsFromLayer(SupplierIDLayer, item);
                if (_textualLayers.ActiveStationTheme != null)
                {
                    _textualLayers.RemoveObjectLabelsFromLayer(StationThemeLayer, item);
                }

            }
        }

        private void DeleteValve(IValve item)
        {
            _textualLayers.RemoveObjectLabelsFromLayer(ValveIDLayer, item);
        }

        private void DeleteHeightNode(IHeightNode item)
        {
            _textualLayers.RemoveObjectLabelsFromLayer(HeightNodeIDLayer, item);
        }

        private void DeleteWorkplan(IWorkplan item)
        {
            _textualLayers.RemoveObjectLabelsFromLayer(WorkplanIDLayer, item);
        }

        private void DeletePostIt(IPostIt postIt)
        {
            _textualLayers.RemoveObjectLabelsFromLayer(NoteIDLayer, postIt);
        }
    }

    /// <summary>
    /// Replaces an object's labels by deleting and re-adding them through the shared services.
    /// </summary>
    private class UpdateService(AddService addService, DeleteService deleteService)
    {
        private readonly AddService _addService = addService;
        private readonly DeleteService _deleteService = deleteService;

        public void Update<T>(T asset, ISubGrid activeSubGrid) where T : IIreneObject
        {
            // Deleting first prevents duplicate labels; if the object is no longer in the active
            // sub-grid, the add step skips it and its labels stay removed.
            _deleteService.Delete(asset);
            _addService.Add(asset, activeSubGrid);
            _deleteService.UpdateEndPointThemeText();
        }
    }
}
