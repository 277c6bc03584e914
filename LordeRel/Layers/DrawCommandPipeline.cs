/*
 * Immutable description of one pipeline draw: the visual, its move vector, layer opacity and
 * scale.
 */
using System.Windows.Media;
using System.Windows;

namespace LordeRel.Layers;
internal sealed class DrawCommandPipeline {
  public required PipelineVisual Visual { get; init; }
  public required Vector Move { get; init; }
  public required double OpacityLayer { get; init; }
  public required double Scale { get; init; }
}
