using System.Collections.Concurrent;
using System.Windows.Media;

namespace LordeRel.Utilities;

/// <summary>
/// Represents a composite key used to uniquely identify a platform pen based on style, brush, thickness, line cap, and
/// dash style properties.
/// </summary>
/// <remarks>StyledPenKey is typically used as a dictionary key when caching or reusing <see
/// cref="System.Windows.Media.Pen"/> objects to avoid redundant pen creation. Two StyledPenKey instances are considered
/// equal if all their corresponding stylistic properties match. This struct is suitable for use in collections that
/// require value-based equality semantics.</remarks>
public readonly struct StyledPenKey(SolidColorBrush brush, double thickness, PenLineCap cap, DashStyle style)
    : IEquatable<StyledPenKey> {
  /// <summary>
  /// Only colour and opacity are taken from the brush, so two distinct brush instances with equal
  /// values map to the same key.
  /// </summary>
  public readonly Color Color = brush.Color;
  public readonly double Opacity = brush.Opacity;
  public readonly double Thickness = thickness;
  public readonly PenLineCap Cap = cap;
  /// <summary>
  /// DashStyle is compared with ==, which is reference equality, so only the same DashStyle
  /// instance (for example a shared DashStyles member) matches.
  /// </summary>
  public readonly DashStyle Style = style;

  public bool Equals(StyledPenKey other) =>
      Color == other.Color &&
      Opacity == other.Opacity &&
      Thickness == other.Thickness &&
      Cap == other.Cap &&
      Style == other.Style;
  public override int GetHashCode() =>
      HashCode.Combine(Color, Opacity, Thickness, Cap, Style);

  public override bool Equals(object? obj) => obj is StyledPenKey key && Equals(key);

  public static bool operator ==(StyledPenKey left, StyledPenKey right) => left.Equals(right);

  public static bool operator !=(StyledPenKey left, StyledPenKey right) => !(left == right);
}

public partial class PenCacheManager<TKey> where TKey : IEquatable<TKey> {
  private readonly ConcurrentDictionary<TKey, Pen> _cache = [];
  private readonly int _maxCacheSize;
  public PenCacheManager(int maxCacheSize = 100) {
    if (maxCacheSize <= 0)
      throw new ArgumentException("Max cache size must be greater than zero.", nameof(maxCacheSize));
    _maxCacheSize = maxCacheSize;
  }

  public Pen GetOrCreate(TKey key) {
    if (_cache.TryGetValue(key, out Pen? pen))
      return pen;
    // When the cache is full it is emptied wholesale rather than evicting single entries; pens
    // already handed out stay valid, but the next requests rebuild them.
    if (_cache.Count >= _maxCacheSize)
      _cache.Clear();
    // GetOrAdd can run CreatePen more than once for the same key under contention; only one result
    // is kept, so CreatePen must have no side effects that matter.
    return _cache.GetOrAdd(key, k => CreatePen(k));
  }

  public void Clear() => _cache.Clear();

  /// <summary>
  /// A frozen pen in the key's colour, opacity and thickness; a styled key also gives the line
  /// caps and the dash style.
  /// </summary>
  private static Pen CreatePen(TKey key) {
    Pen pen = key switch {
      StyledPenKey s => new Pen(new SolidColorBrush(s.Color) { Opacity = s.Opacity }, s.Thickness) {
        StartLineCap = s.Cap, EndLineCap = s.Cap, DashStyle = s.Style ?? DashStyles.Solid },
      PenKey p => new Pen(new SolidColorBrush(p.Color) { Opacity = p.Opacity }, p.Thickness),
      _ => throw new NotSupportedException($"No pen for a key of type {typeof(TKey).Name}.")
    };
    pen.Freeze();
    return pen;
  }
}
