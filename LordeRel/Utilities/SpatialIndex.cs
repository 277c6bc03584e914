using ZaldeRex;

namespace LordeRel.Utilities;

/// <summary>
/// A simple grid-based spatial index for accelerating geometric hit-testing.
/// The index is rebuilt lazily after <see cref="Invalidate"/> is called.
///
/// When a query rectangle covers roughly a third of the indexed extent, the grid walk stops paying off - most cells get
/// visited anyway, and a straightforward scan of every item is faster. <see cref="Query"/> detects that case and returns
/// every item instead.
/// </summary>
public sealed class SpatialIndex<T> where T : class {
  private const int TARGET_CELLS_PER_AXIS = 128;
  private const double MIN_CELL_SIZE = 1.0;
  private const int MAX_CELLS_PER_ITEM = 256;
  /// <summary>
  /// Below this item count no grid is built, and Query returns every item.
  /// </summary>
  private const int MIN_ITEMS_FOR_INDEX = 128;

  // A query rectangle covering a third or more of the indexed extent is scanned linearly: at that
  // size the grid walk visits most cells anyway and yields most items per query.
  private const double FULL_SCAN_AREA_FRACTION = 1.0 / 3.0;

  private readonly object _lock = new();
  private readonly Dictionary<(int, int), List<T>> _cells = [];
  private readonly List<T> _overflow = [];
  private List<T> _items = [];
  private readonly Func<List<(T item, GeoRectangleD bounds)>> _snapshotProvider;
  /// <summary>
  /// Cell size scales with the larger side of the extent. For example, an extent of 12800 by 3000
  /// gives 12800 / 128 = 100 per cell; a small extent is clamped to 1.
  /// </summary>
  private double _cellSize = 1.0;
  private double _extentMinX;
  private double _extentMinY;
  private double _extentMaxX;
  private double _extentMaxY;
  private bool _dirty = true;

  public SpatialIndex(Func<List<(T item, GeoRectangleD bounds)>> snapshotProvider) =>
      _snapshotProvider = snapshotProvider;

  /// <summary>
  /// Marks the index as stale. The next call to Query will trigger a rebuild.
  /// </summary>
  public void Invalidate() {
    lock (_lock) {
      _dirty = true;
    }
  }

  /// <summary>
  /// Queries the index for all items whose bounding box intersects with the given rectangle.
  /// If the index is dirty, it is rebuilt first.
  ///
  /// A query rectangle covering roughly a third of the indexed extent degrades the grid walk into
  /// a full scan, so such queries return every item directly.
  /// </summary>
  public void Query(GeoRectangleD searchBox, List<T> results) {
    // A single lock covers both the rebuild and the read, so a query never sees a half-built grid.
    lock (_lock) {
      if (_dirty)
        Rebuild();

      // Small collections: grid overhead exceeds benefit, just return all items
      if (_items.Count < MIN_ITEMS_FOR_INDEX || searchBox.IsEmpty) {
        results.AddRange(_items);
        return;
      }

      (int minCol, int minRow) = CellOf(searchBox.X, searchBox.Y);
      (int maxCol, int maxRow) = CellOf(searchBox.X + searchBox.W, searchBox.Y + searchBox.H);

      // The grid walk visits (maxCol - minCol + 1) * (maxRow - minRow + 1) cells, but the cell
      // grid only ever has _cells.Count cells. When the query covers at least as many cells as
      // exist, walking every visited cell is strictly more work than a single linear pass - so
      // for small collections or large queries we simply hand back every item.
      if ((long)(maxCol - minCol + 1) * (maxRow - minRow + 1) >= _cells.Count ||
          CoversLargePartOfExtent(searchBox)) {
        results.AddRange(_items);
        return;
      }

      // Overflow items (empty bounds, or items spanning too many cells) are returned with every
      // grid query without any intersection test.
      results.AddRange(_overflow);
      // An item stored in several cells is reported only once per query.
      HashSet<T> seen = [];

      for (int col = minCol; col <= maxCol; col++)
        for (int row = minRow; row <= maxRow; row++) {
          if (!_cells.TryGetValue((col, row), out List<T>? cell))
            continue;

          foreach (T item in cell)
            if (seen.Add(item))
              results.Add(item);
        }
    }
  }

  private bool CoversLargePartOfExtent(GeoRectangleD searchBox) {
    // Clip the query box to the extent first - only the part that overlaps the indexed extent
    // decides whether the walk degrades into a full scan.
    double overlapW = Math.Min(searchBox.X + searchBox.W, _extentMaxX) -
                      Math.Max(searchBox.X, _extentMinX);
    double overlapH = Math.Min(searchBox.Y + searchBox.H, _extentMaxY) -
                      Math.Max(searchBox.Y, _extentMinY);
    if (overlapW <= 0 || overlapH <= 0)
      return false; // query outside the extent; the grid walk has no cells there anyway.

    double extentArea = (_extentMaxX - _extentMinX) * (_extentMaxY - _extentMinY);
    // A zero-area extent, such as a single point or a line, always counts as large, which forces a
    // full scan.
    if (extentArea <= 0)
      return true;

    return overlapW * overlapH >= extentArea * FULL_SCAN_AREA_FRACTION;
  }

  private void Rebuild() {
    _cells.Clear();
    _overflow.Clear();

    // The provider is called inside the lock, so it must not call back into this index.
    List<(T item, GeoRectangleD bounds)> entries = _snapshotProvider();
    using BenchmarkScope _ = new($"SpatialIndex.Rebuild ({entries.Count} objecten)");
    _items = new List<T>(entries.Count);
    // Dirty is cleared before the grid is filled; a throw later in this method would leave a
    // partial grid that is treated as current.
    _dirty = false;

    // Extent over all items with non-empty bounds; drives both the cell size and the
    // adaptive full-scan decision in Query.
    double minX = double.MaxValue, minY = double.MaxValue;
    double maxX = double.MinValue, maxY = double.MinValue;

    foreach ((T item, GeoRectangleD bounds) in entries) {
      _items.Add(item);
      if (bounds.IsEmpty)
        continue;

      if (bounds.X < minX) minX = bounds.X;
      if (bounds.Y < minY) minY = bounds.Y;
      if (bounds.X + bounds.W > maxX) maxX = bounds.X + bounds.W;
      if (bounds.Y + bounds.H > maxY) maxY = bounds.Y + bounds.H;
    }

    _extentMinX = minX;
    _extentMinY = minY;
    _extentMaxX = maxX;
    _extentMaxY = maxY;

    // Small sets keep only _items; Query checks the same threshold, so the empty grid is never
    // walked.
    if (_items.Count < MIN_ITEMS_FOR_INDEX)
      return;

    _cellSize = Math.Max(Math.Max(maxX - minX, maxY - minY) / TARGET_CELLS_PER_AXIS, MIN_CELL_SIZE);

    foreach ((T item, GeoRectangleD bounds) in entries) {
      if (bounds.IsEmpty) {
        _overflow.Add(item);
        continue;
      }

      (int minCol, int minRow) = CellOf(bounds.X, bounds.Y);
      (int maxCol, int maxRow) = CellOf(bounds.X + bounds.W, bounds.Y + bounds.H);

      // For example, with 100-unit cells an item 2000 by 2000 units covers 21 * 21 = 441 cells,
      // which is more than 256, so it goes to overflow instead of being copied into every cell.
      if ((long)(maxCol - minCol + 1) * (maxRow - minRow + 1) > MAX_CELLS_PER_ITEM) {
        _overflow.Add(item);
        continue;
      }

      for (int col = minCol; col <= maxCol; col++)
        for (int row = minRow; row <= maxRow; row++) {
          if (!_cells.TryGetValue((col, row), out List<T>? cell))
            _cells[(col, row)] = cell = [];
          cell.Add(item);
        }
    }
  }

  private (int col, int row) CellOf(double x, double y) => ((int)Math.Floor(x / _cellSize), (int)Math.Floor(y / _cellSize));
}
