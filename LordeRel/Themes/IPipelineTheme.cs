/*
 * Internal contract for drawing a PipelineVisual at a given zoom scaling.
 */
namespace LordeRel.Themes
{
    internal interface IPipelineTheme
    {
        void Draw(PipelineVisual pipelineVisual, double zoomScaling);
    }
}
