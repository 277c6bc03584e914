/*
 * Draws post-it notes with no theme and no zoom scaling.
 */
using ZaldeRex;

namespace LordeRel.Layers
{
    public class PostItLayer : AbstractLayer
    {
        public PostItLayer(IList<IPostIt> postIts, bool isActive)
            : base(null, isActive)
        {
            Add(postIts);
        }

        #region Public Methods

        public override async Task UpdateVisuals(bool isActive, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // Always redraws with show set to true, whatever ShowLayer holds.
            await UpdateLayer(true, token).ConfigureAwait(false);
        }

        public override double ZoomScaling => 1; // no scaling on post-its

        #endregion Public Methods
    }
}
