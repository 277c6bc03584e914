using System.Collections.Concurrent;
using System.Windows.Media;

namespace LordeRel.Utilities;

/// <summary>
/// Static, shared caches of frozen brushes keyed by color and opacity, and of pens keyed by PenKey.
/// The pen cache holds at most 200 entries.
/// </summary>
public static class RenderCache {
  private static readonly ConcurrentDictionary<BrushKey, SolidColorBrush> _brushes = [];
  private static readonly PenCacheManager<PenKey> _pens = new(maxCacheSize: 200);

  // Created on first request and frozen, so the brush can be shared across threads.
  public static SolidColorBrush GetBrush(Color color, double opacity) =>
      _brushes.GetOrAdd(new BrushKey(color, opacity), static key => {
        SolidColorBrush brush = new(key.Color) { Opacity = key.Opacity };
        brush.Freeze();
        return brush;
      });

  /// <summary>
  /// The pen is created from the key's color, opacity and thickness and frozen by PenCacheManager.
  /// </summary>
  public static Pen GetPen(Brush brush, double thickness) => _pens.GetOrCreate(new PenKey(brush, thickness));

  private readonly record struct BrushKey(Color Color, double Opacity);
}
