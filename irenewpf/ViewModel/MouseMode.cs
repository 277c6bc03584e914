/*
 * Enumerates fourteen mouse modes: Select first as default value 0, then placement modes for each
 * object kind, then moving, pipeline extension, fence drawing and window zoom.
 */
namespace irenewpf.ViewModel
{
    public enum MouseMode
    {
        Select,
        PlaceStation,
        PlaceCompressor,
        PlaceValve,
        PlacePipe,
        PlaceProfileConsumer,
        PlaceConsumer,
        PlaceSupplier,
        PlaceHeightNode,
        PlaceNote,
        MoveObject,
        ExtendPipeline,
        DrawFence,
        ZoomWindow
    }
}
