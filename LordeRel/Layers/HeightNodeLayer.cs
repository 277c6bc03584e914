/*
 * A layer built from height nodes added at construction, where UpdateVisuals stores the active
 * flag and then redraws.
 */
using ZaldeRex;

namespace LordeRel.Layers;

public class HeightNodeLayer : AbstractLayer
{
    public HeightNodeLayer(IList<IHeightNode> heightNodes, bool isActive) : base(null!, isActive) 
    {
        Add(heightNodes);
    }

    public override async Task UpdateVisuals(bool isActive, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();

        IsActive = isActive;

        // UpdateVisuals passes ShowLayer here, while ReDraw passes IsActive.
        await UpdateLayer(ShowLayer, token).ConfigureAwait(false);
    }

    public async Task ReDraw(CancellationToken token)
    {
        await UpdateLayer(IsActive, token).ConfigureAwait(false);
    }
}
