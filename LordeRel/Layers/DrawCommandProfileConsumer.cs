/*
 * Immutable description of one profile consumer draw: the visual, its offset, layer opacity and
 * scale.
 */
using System.Windows.Media;
using System.Windows;

namespace LordeRel.Layers;
internal sealed class DrawCommandProfileConsumer {
  public required ProfileConsumerVisual Visual { get; init; }
  public required Vector Offset { get; init; }
  public required double OpacityLayer { get; init; }
  public required double Scale { get; init; }
}
