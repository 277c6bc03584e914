using ZaldeRex;
using LordeRel.Layers;
using LordeRel.Themes;
using IreneServices;
using IreneTransformations;
using EllaDex;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LordeRel;

/// <summary>
/// The map canvas. Its statics are what every layer and visual reads while drawing: the part of
/// the map on screen, the extent of the whole network, the active sub-grid and the background.
/// An instance draws one grid: its sub-grid layers (MainGridLayer) with their themes, the theme
/// texts, the marked objects and the fence. The services change the grid through it
/// (IDrawingSurface).
/// </summary>
public class IreneDraw : FrameworkElement, IDrawingSurface
{
    /// <summary>
    /// Factor by which a highlight pen is wider than the pen of the object it marks.
    /// </summary>
    public static double HiLitePaddingFactor { get; set; } = 3;

    /// <summary>
    /// Canvas background; text and grid lines take its contrast colour.
    /// </summary>
    public static SolidColorBrush BackgroundColor { get; set; } = Brushes.White;

    /// <summary>
    /// Extent of the whole network in world coordinates; layer bitmaps span it.
    /// </summary>
    public static GeoRectangleD TotalBounds { get; set; } = GeoRectangleD.CreateEmptyRect(Transformations.CSdisplay);

    /// <summary>
    /// The part of the map on screen, in world coordinates.
    /// </summary>
    public static GeoRectangleD ViewBounds => Transformations.DeviceToWorldGeoRectangleD(new Rect(Transformations.DeviceSize));

    public static ISubGrid ActiveSubGrid { get; set; }

    /// <summary>
    /// Number of colours of the graded and continuous themes (6 to 20).
    /// </summary>
    public static int NumberOfThemeColors
    {
        get => ThemeUtilities.NumberOfThemeColors;
        set => ThemeUtilities.NumberOfThemeColors = value;
    }

    /// <summary>
    /// Side of the square shown around a location the map is centred on, in millimetres.
    /// </summary>
    private const double LocationViewSize_mm = 200_000;

    private readonly VisualCollection _visuals;
    private readonly FenceLayer _fenceLayer = new(new Transformations());
    private readonly MarkedObjectsLayer _markedObjectsLayer;
    private MainGridLayer _mainGridLayer;
    private TextualLayers _textualLayers;
    private IGrid _grid;

    public IreneDraw()
    {
        _visuals = new VisualCollection(this);
        _markedObjectsLayer = new MarkedObjectsLayer(this, true);
    }

    /// <summary>
    /// The grid on the map. Setting it builds the layers of its sub-grids, the first sub-grid (or
    /// ActiveSubGrid, when it is one of them) being the active one, in the active themes (the None
    /// themes until one is chosen), and draws the whole grid in the element.
    /// </summary>
    public IGrid Grid
    {
        get => _grid;
        set
        {
            _mainGridLayer?.Clear();
            _markedObjectsLayer.Clear();
            _grid = value;
            _mainGridLayer = null;
            _textualLayers = null;
            if (_grid != null)
            {
                // The layers take the grid's extent and the view when they are made.
                TotalBounds = DrawUtils.CalculateBounds(_grid);
                FitView();
                var activeSubGrid = _grid.SubGrids.Contains(ActiveSubGrid) ? ActiveSubGrid : _grid.SubGrids.FirstOrDefault();
                _mainGridLayer = new MainGridLayer(_grid)
                {
                    ActiveSubGrid = activeSubGrid,
                    SelectedPipelineTheme = ActivePipelineTheme ?? new PipelineNoneTheme(activeSubGrid, _grid.SubGrids),
                    SelectedConsumerTheme = ActiveConsumerTheme ?? new ConsumerNoneTheme(activeSubGrid),
                    SelectedStationTheme = ActiveStationTheme ?? new StationNoneTheme(activeSubGrid),
                    SelectedEndPointTheme = new EndPointNoneTheme(activeSubGrid),
                };
                _mainGridLayer.Initialize();
                _textualLayers = new TextualLayers(_grid);
                _textualLayers.ChangeSubGrid(_mainGridLayer.ActiveSubGrid);
            }
            OrderLayersInVisuals();
            if (HasSize) RefreshAllLayers(true, true);
        }
    }

    /// <summary>
    /// Themes in use; station and consumer symbols take their size from them.
    /// </summary>
    public Theme ActiveStationTheme { get; set; }

    public Theme ActiveConsumerTheme { get; set; }

    /// <summary>
    /// The pipeline theme in use; RefreshPipelineTheme puts it on the map.
    /// </summary>
    public Theme ActivePipelineTheme { get; set; }

    public bool ShowPipelineThemeText { get; set; }

    public bool ShowStationThemeText { get; set; }

    /// <summary>
    /// Whether pipeline widths and station symbols grow with their theme value.
    /// </summary>
    public bool ShowPipelineScaling { get; set; }

    public bool ShowStationScaling { get; set; }

    /// <summary>
    /// The fence points, in the order they were drawn.
    /// </summary>
    public IList<GeoPointD> FenceCoordinates => _fenceLayer.Coordinates;

    #region themes
    /// <summary>
    /// Draws the active sub-grid's pipelines in ActivePipelineTheme. refreshScale false keeps the
    /// limits of the legend and only redraws the colouring.
    /// </summary>
    public async Task RefreshPipelineTheme(bool refreshScale = true)
    {
        if (_mainGridLayer == null) return;

        _mainGridLayer.PipelineScaling = ShowPipelineScaling;
        _mainGridLayer.SelectedPipelineTheme = ActivePipelineTheme;
        await _mainGridLayer.RefreshPipelineTheme(false, refreshScale, CancellationToken.None).ConfigureAwait(false);
        await RefreshPipelineThemeText().ConfigureAwait(false);
    }

    /// <summary>
    /// Draws the stations in ActiveStationTheme; forceRefresh also recomputes the limits and
    /// redraws the inactive sub-grids.
    /// </summary>
    public async Task RefreshStationTheme(bool forceRefresh = false)
    {
        if (_mainGridLayer == null) return;

        _mainGridLayer.StationScaling = ShowStationScaling;
        _mainGridLayer.SelectedStationTheme = ActiveStationTheme;
        await _mainGridLayer.RefreshStationTheme(forceRefresh, forceRefresh, CancellationToken.None).ConfigureAwait(false);
        await RefreshStationThemeText().ConfigureAwait(false);
    }

    /// <summary>
    /// Shows or hides the values of the pipeline theme beside the pipelines.
    /// </summary>
    public async Task RefreshPipelineThemeText()
    {
        if (_textualLayers == null) return;

        _textualLayers.ActivePipelineTheme = _mainGridLayer.GetActivePipelineTheme();
        _textualLayers.ShowPipelineThemeText = ShowPipelineThemeText;
        if (ShowPipelineThemeText)
        {
            await _textualLayers.SetSubLayerPipelineThemeText(CancellationToken.None).ConfigureAwait(false);
        }
    }

    public async Task RefreshStationThemeText()
    {
        if (_textualLayers == null) return;

        _textualLayers.ActiveStationTheme = _mainGridLayer.GetActiveStationTheme();
        _textualLayers.ShowStationThemeText = ShowStationThemeText;
        if (ShowStationThemeText)
        {
            await _textualLayers.SetSubLayerStationThemeText(CancellationToken.None).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Redraws the themes that show calculation results, with new limits.
    /// </summary>
    public void RefreshCalculationThemes()
    {
        if (_mainGridLayer == null) return;

        _ = RunAndRedrawTexts(_mainGridLayer.RefreshCalculationThemes(true, CancellationToken.None));
    }

    /// <summary>
    /// Redraws every layer; refreshThemes also recomputes the themes of the inactive sub-grids,
    /// resetLimits the limits of their legends.
    /// </summary>
    public void RefreshAllLayers(bool resetLimits, bool refreshThemes)
    {
        if (_mainGridLayer == null) return;

        _ = RunAndRedrawTexts(RefreshAllLayersAsync(resetLimits, refreshThemes));
    }

    private async Task RefreshAllLayersAsync(bool resetLimits, bool refreshThemes)
    {
        await _mainGridLayer.RefreshThemes(refreshThemes, resetLimits, CancellationToken.None).ConfigureAwait(false);
        await _mainGridLayer.RefreshVisibleLayers(CancellationToken.None).ConfigureAwait(false);
        await _markedObjectsLayer.UpdateMarkings(CancellationToken.None).ConfigureAwait(false);
        _fenceLayer.Refresh();
    }

    /// <summary>
    /// Colours the sub-grid's pipelines by their share of the gas that source feeds in.
    /// </summary>
    public async Task UpdateSupplyTheme(IIreneObject source, ISubGrid subGrid)
    {
        if (source == null || subGrid == null) return;

        await Task.Run(() => PipelineSupplyTheme.CalculateSupply(source, subGrid)).ConfigureAwait(false);
        await RefreshPipelineTheme().ConfigureAwait(false);
    }

    private async Task RunAndRedrawTexts(Task refresh)
    {
        await refresh.ConfigureAwait(false);
        await RefreshPipelineThemeText().ConfigureAwait(false);
        await RefreshStationThemeText().ConfigureAwait(false);
    }
    #endregion

    #region objects
    public bool IsMarked(IIreneObject item) => _markedObjectsLayer.IsMarked(item);

    public void AddVisual(IIreneObject item) => _mainGridLayer?.Add(item);

    public void RemoveVisual(IIreneObject item) => _mainGridLayer?.Delete(item);

    public void UpdateVisual(IIreneObject item) => _mainGridLayer?.Update(item);

    /// <summary>
    /// Builds the layer of a sub-grid anew, e.g. after it was added to the grid or filled.
    /// </summary>
    public async Task ResetSubGridLayer(ISubGrid subGrid)
    {
        if (_mainGridLayer == null || subGrid == null) return;

        if (_mainGridLayer.GetSubGridLayer(subGrid) != null)
        {
            _mainGridLayer.Delete(subGrid);
        }
        _mainGridLayer.Add(subGrid);
        await _mainGridLayer.UpdateLayerObjects(subGrid).ConfigureAwait(false);
    }

    public void RemoveSubGridLayer(ISubGrid subGrid) => _mainGridLayer?.Delete(subGrid);

    /// <summary>
    /// Brings the object into view: a pipeline whole, any other object in the middle.
    /// </summary>
    public void LocateObject(IIreneObject item)
    {
        if (item is IPipeline pipeline && !pipeline.Bounds.IsEmpty)
        {
            Transformations.FitView(pipeline.Bounds, 0.1);
            Redraw();
        }
        else if (item != null)
        {
            CenterAndZoomOnLocation(item.Position);
        }
    }

    /// <summary>
    /// Marks the object in the highlight colour, the marks made before staying.
    /// </summary>
    public void HiLiteObject(IIreneObject item)
    {
        if (item == null) return;

        _markedObjectsLayer.Add(item, Colors.Red);
        _ = _markedObjectsLayer.Show(CancellationToken.None);
    }

    public void CenterAndZoomOnLocation(GeoPointD position)
    {
        if (position.IsInvalid) return;

        Transformations.FitView(Conversion.BoundingBox(position, LocationViewSize_mm), 0);
        Redraw();
    }
    #endregion

    /// <summary>
    /// The map as a picture of dpi dots per inch, e.g. for a report; call it on the map's thread.
    /// </summary>
    public RenderTargetBitmap CreateImage(int dpi)
    {
        double scale = dpi / 96.0;
        var bitmap = new RenderTargetBitmap(
            Math.Max(1, (int)(ActualWidth * scale)), Math.Max(1, (int)(ActualHeight * scale)), dpi, dpi, PixelFormats.Pbgra32);
        var background = new DrawingVisual();
        using (var dc = background.RenderOpen())
        {
            dc.DrawRectangle(BackgroundColor, null, new Rect(0, 0, ActualWidth, ActualHeight));
        }
        bitmap.Render(background);
        bitmap.Render(this);
        return bitmap;
    }

    private bool HasSize => RenderSize.Width >= 1 && RenderSize.Height >= 1;

    /// <summary>
    /// Shows the whole grid in the element; until the element has a size there is nothing to fit.
    /// </summary>
    private void FitView()
    {
        if (HasSize) Transformations.InitializeMatrix(RenderSize, TotalBounds);
    }

    /// <summary>
    /// The first size shows the whole grid; a later one keeps the centre of the view.
    /// </summary>
    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
    {
        base.OnRenderSizeChanged(sizeInfo);
        if (_mainGridLayer == null || !HasSize) return;

        if (sizeInfo.PreviousSize.Width >= 1 && sizeInfo.PreviousSize.Height >= 1)
        {
            Transformations.DeviceSize = RenderSize;
            Redraw();
        }
        else
        {
            FitView();
            RefreshAllLayers(true, true);
        }
    }

    private void Redraw()
    {
        if (_mainGridLayer == null) return;

        _ = RefreshAllLayersAsync(false, false);
    }

    private void OrderLayersInVisuals()
    {
        AsyncUtils.DispatcherIfNecessaryFast(() =>
        {
            _visuals.Clear();
            if (_mainGridLayer != null) _visuals.Add(_mainGridLayer);
            if (_textualLayers != null) _visuals.Add(_textualLayers);
            _visuals.Add(_markedObjectsLayer);
            _visuals.Add(_fenceLayer.Layer);
        });
    }

    protected override int VisualChildrenCount => _visuals.Count;

    protected override Visual GetVisualChild(int index) => _visuals[index];
}
