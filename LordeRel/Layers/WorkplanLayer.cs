/*
 * Holds work plans in a layer that starts out not drawn. Updates and redraws draw according to
 * ShowLayer rather than the active flag.
 */
using ZaldeRex;
using ZaldeRex.Operations;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LordeRel.Layers;
public class WorkplanLayer : AbstractLayer
{
    public WorkplanLayer(IList<IWorkplan> workplans, bool isActive) : base(null, isActive)
    {
        Add(workplans);
        _showLayer = false; // by default work plans are not drawn
    }

    public async override Task UpdateVisuals(bool isActive, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        // The active flag is stored, but ShowLayer alone decides the drawing below.
        IsActive = isActive;
        await UpdateLayer(ShowLayer, token).ConfigureAwait(false);
    }
    public async Task ReDraw(CancellationToken token)
            => await UpdateLayer(ShowLayer, token).ConfigureAwait(false);

}
