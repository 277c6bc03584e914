/*
 * Keeps stations and supplier consumers in a map layer and redraws them through the theme. The
 * constructor fills the shared _objects collection, and UpdateObjects swaps out every entry whose
 * value is of the requested kind for the new objects. UpdateVisuals recalculates the theme's scale
 * limit from the station's on-screen size, then asks the base layer to redraw; DrawBitmap passes
 * non-empty visual sets to the theme.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using ZaldeRex;
using ZaldeRex.Enums;
using LordeRel.Themes;

namespace LordeRel.Layers;

public sealed class StationLayer : AbstractLayer
{
    private const double PLIMIT = 8.0;
    public const string ProfileSupplierLayerName = "profilesupplierlayer";
    public const string StationLayerName = "stationlayer";
    public const string SupplierLayerName = "supplierlayer";

    public StationLayer(ISubGrid subGrid, IEnumerable<IStation> stations, Theme theme, bool isActive)
        : base(theme, isActive)
    {
        Add(stations.OrderByDescending(s => s.State).ThenBy(s => s.Pset_Pa).OfType<IIreneObject>());
        Add(subGrid.Consumers.Where(c => c.IsSupplier).OfType<IIreneObject>());
        Add(subGrid.ProfileConsumers.Where(p => p.IsSupplier).OfType<IIreneObject>());
    }

    public override void UpdateObjects<T>(IEnumerable<T> objects)
    {
        IList<IIreneObject> list = new List<IIreneObject>();
        // Only IStation, INodeConsumer and IProfileConsumer are matched; for any other T the list
        // stays empty, so nothing is removed and the new objects are added alongside the old ones.
        switch (typeof(T))
        {
            case var cls when cls == typeof(IStation):
                list = new List<IIreneObject>(_objects.Where(kv => kv.Value is IStation).Select(kv => kv.Key));
                break;
            case var cls when cls == typeof(INodeConsumer):
                list = new List<IIreneObject>(_objects.Where(kv => kv.Value is INodeConsumer).Select(kv => kv.Key));
                break;
            case var cls when cls == typeof(IProfileConsumer):
                list = new List<IIreneObject>(_objects.Where(kv => kv.Value is IProfileConsumer).Select(kv => kv.Key));
                break;
        }

        // The matching keys are copied into a list first, so the query over _objects finishes
        // before any entries are removed.
        foreach (var obj in list)
        {
            _objects.TryRemove(obj, out _);
        }

        Add(objects);
    }

    public override double ZoomScaling => 1.0;

    public override async Task UpdateVisuals(bool isActive, CancellationToken token)
    {
        // Checking before IsActive and the theme change means a cancelled call leaves both
        // untouched.
        token.ThrowIfCancellationRequested();

        IsActive = isActive;
        var stationPixelSize = GetStationPixelSize();
        _theme.ScaleLimit = GetScaleLimit(stationPixelSize);

        await UpdateLayer(ShowLayer, token).ConfigureAwait(false);
    }

    protected override void DrawBitmap(GeoPointD bottomLeft, DrawingContext dc, IEnumerable<IIreneDrawingVisual>? evisuals, CancellationToken token)
    {
        // A null, empty or cancelled set returns without drawing.
        if (evisuals is null || !evisuals.Any() || token.IsCancellationRequested)
        {
            return;
        }

        _theme.DrawBitmap(dc, bottomLeft, evisuals, token, 1.0);
    }

    private double GetScaleLimit(double stationPixelSize)
    {
        // Smaller stations give a higher limit: a station 2 pixels wide gives 8 / 2 = 4, but this
        // is capped at MaxScaleValue, so a maximum of 3 yields 3.
        return Math.Min(Math.Round(PLIMIT / stationPixelSize, 0), _theme.MaxScaleValue);
    }

    private double GetStationPixelSize()
    {
        return DrawUtils.DiagonalLengthToPixels(StationVisual.SizeStation);
    }
}
