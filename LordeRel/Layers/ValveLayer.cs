/*
 * Builds a layer from a list of valves and decides on each update whether to draw it. The layer is
 * drawn only when it is active and the valve symbol is small enough on the map; otherwise the
 * layer visual is removed.
 */
using ZaldeRex;
using Serilog;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using IreneTransformations;
using System;

namespace LordeRel.Layers;
public class ValveLayer : AbstractLayer
{
    private const double SIZELIMIT = 40; // size of symbol
    public ValveLayer(IList<IValve> valves, bool isActive) : base(null, isActive) =>
        Add(valves);
    public async override Task UpdateVisuals(bool isActive, CancellationToken token)
    {
        // Cancellation is checked before IsActive changes, so a cancelled call leaves the state
        // untouched.
        token.ThrowIfCancellationRequested();
        IsActive = isActive;
        if (ShowSubLayer())
            await UpdateLayer(true, token).ConfigureAwait(false);
        else
            RemoveLayer(layerVisual, true);
    }
    public async Task ReDraw(CancellationToken token)
            => await UpdateLayer(IsActive, token).ConfigureAwait(false);

    /// <summary>
    /// Example: Size 10 at 3 meters per pixel gives 30, below 40, so the layer shows; at 5 it gives
    /// 50 and is removed.
    /// </summary>
    private bool ShowSubLayer()
    {
        if (!IsActive)
            return false;
        // if symbol size smalle then threshold show layer
        return ((ValveVisual.Size * Transformations.MetersPerPixel) < SIZELIMIT);
    }
}
