namespace LordeRel.Layers
{
  using ZaldeRex;
  using LordeRel.Themes;
  using LordeRel.Visuals;
  using IreneTransformations;
  using EllaDex;
  using System;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Media;
  using System.Windows;
  using System.Threading;
  using System.Threading.Tasks;

  /// <summary>
  /// class to create a layer representing evaluated nodes or endpoints in a network like e.g. in a heat supply solve result
  /// </summary>
  public class EndPointLayer : AbstractLayer
  {
    private const double PLIMIT = 20d;

    /// <summary>
    /// Keyed by position, so repeated end points at the same coordinates get only one visual.
    /// </summary>
    private readonly ConcurrentDictionary<GeoPointD, EndPointVisual> _endPoints = new ConcurrentDictionary<GeoPointD, EndPointVisual>();

    public EndPointLayer(EndPointTheme theme, bool isActive) : base(theme, isActive)
    {
    }

    public override Theme CurrentTheme
    {
      get => _theme;
      set
      {
        if (_theme != value)
        {
          AsyncUtils.DispatcherIfNecessary(() =>
              _theme = value);
        }
      }
    }

    public void Add(GeoPointD point1, GeoPointD point2)
    {
      Add(point1);
      Add(point2);
    }

    private void Add(GeoPointD point)
    {
      // Each end point starts with a default black brush at scale 1; the theme sets how it looks
      // when the visuals are updated.
      _endPoints.TryAdd(point, new EndPointVisual(Brushes.Black, point, 1d));
    }

    public void Remove()
    {
      _endPoints.Clear();
    }

    public override async Task UpdateVisuals(bool isActive, CancellationToken token)
    {
      ((EndPointTheme)_theme)?.AddEndPointVisuals(_endPoints, IreneDraw.ViewBounds);
      IsActive = isActive;
      await UpdateLayer(ShowLayer, token).ConfigureAwait(false);
    }

    public override Task UpdateLayer(bool show, CancellationToken token)
    {
      // With no end points an empty bitmap is drawn, so the previous end points disappear.
      if (_endPoints.IsEmpty)
        return DrawBitmap(new List<IreneDrawingVisual>(), show, token);

      foreach (var endpoint in _endPoints.Values)
      {
        endpoint.Visible = false;
      }

      // OfType keeps only IreneDrawingVisual entries, and ToList lets the base draw pass count and
      // slice them.
      var evisuals = _endPoints.Values.OfType<IreneDrawingVisual>().Where(value => value.WorldBounds.IntersectsWith(IreneDraw.ViewBounds)).ToList();
      return DrawBitmap(evisuals, show, token);
    }

    /// <summary>
    /// draws the end points through the current theme, scaled to the tolerance if a tolerance theme is set
    /// </summary>
    /// <param name="bottomLeft"></param>
    /// <param name="dc"></param>
    /// <param name="evisuals"></param>
    protected override void DrawBitmap(GeoPointD bottomLeft, DrawingContext dc, IEnumerable<IIreneDrawingVisual> evisuals, CancellationToken token)
    {
      if (evisuals == null || !evisuals.Any() || token.IsCancellationRequested)
        return;

      double scale = 1;
      if (CurrentTheme is EndPointToleranceTheme evtheme)
      {
        // Converts the tolerance from metres to pixels, relative to the node's base size. For
        // example, a tolerance of 10 m at 0.5 m per pixel with NodeSize 4 gives a scale of 5.
        scale = evtheme.Tolerance / Transformations.MetersPerPixel / EndPointVisual.NodeSize;
      }

      // The theme draws instead of each visual drawing itself, so the per-element cancellation
      // checks in the base class do not apply here.
      _theme.DrawBitmap(dc, bottomLeft, evisuals, token, scale);
    }
  }
}
