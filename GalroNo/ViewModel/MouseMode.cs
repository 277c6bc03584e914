/*
 * Lists mouse interaction modes: selecting, placing objects, moving, extending pipelines, drawing
 * fences and window zoom.
 */
namespace GalroNo.ViewModel;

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
