using System.Collections.Generic;

using ZaldeRex;

namespace LordeRel;

/// <summary>
/// <para>
/// Contains commonly used bounding rectangles.
/// </para>
/// </summary>
public static class PredefinedBounds
{
  /// <summary>
  /// <para>
  /// Searches for a matching bounding rectangle for given <paramref name="bounds"/>.
  /// </para>
  /// <para>
  /// Returns the first bounding rectangle containing given <paramref name="bounds"/> or
  /// an empty bounding rectangle if a match is not found.
  /// </para>
  /// </summary>
  /// <param name="bounds">A geographical rectangle.</param>
  /// <remarks>
  /// <para>
  /// The Dutch terrestrial coordinate reference system has little space outside the EEZ
  /// bounding rectangle, which is expanded.
  /// A few other predefined bounding rectangles are added.
  /// </para>
  /// </remarks>
  public static GeoRectangleD FindBound(GeoRectangleD bounds)
  {
    // Only bounds in the same coordinate system as a list are tested against it. Mixing systems
    // would compare numbers on unrelated grids.
    if (bounds.CS == eCoordinateSystem.RD_New)
    {
      // The first rectangle that contains the bounds wins, so list order decides which extent is
      // returned when several contain the same area.
      foreach(var b in _predefinedGeoBounds28992)
        if (b.Contains(bounds)) { return b; }
    }
    if (bounds.CS == eCoordinateSystem.WGS84_Web_Mercator)
    {
      foreach(var b in _predefinedGeoBounds3857)
        if (b.Contains(bounds)) { return b; }
    }
    // Any other coordinate system, or an area no entry contains, ends here. The empty rectangle
    // keeps the caller's coordinate system.
    return GeoRectangleD.CreateEmptyRect(bounds.CS);
  }

  /// <summary>
  /// A new instance is built on every access, so callers can change it without affecting later
  /// reads.
  /// </summary>
  public static GeoRectangleD DefaultBounds
    => new(196415.05, 466445.09, 1000, 1000, eCoordinateSystem.RD_New);

  /// <summary>
  /// Entries are tried in list order, so inserting a new entry ahead of others changes which extent
  /// earlier matches return. Every point must be RD_New, since FindBound picks this list only for
  /// RD_New input.
  /// </summary>
  private static readonly IList<GeoRectangleD> _predefinedGeoBounds28992 =
    [
      // All Dutch
      new(new GeoPointD(646.36, 308975.28, eCoordinateSystem.RD_New),
          new GeoPointD(276050.82, 636456.31, eCoordinateSystem.RD_New)),
      // Indicative anchor range
      new(new GeoPointD(-7000, 289000, eCoordinateSystem.RD_New),
          new GeoPointD(300000, 629000, eCoordinateSystem.RD_New)),
      // North West European shelf
      new(new GeoPointD(-1132019.06, -638171.40, eCoordinateSystem.RD_New),
          new GeoPointD(501038.06, 408650.03, eCoordinateSystem.RD_New)),
      // North West European seas
      new(new GeoPointD(-1903155.81, -1430561.28, eCoordinateSystem.RD_New),
          new GeoPointD(558641.54, 4250655.20, eCoordinateSystem.RD_New)),
      // European Seas
      new(new GeoPointD(-1239150.74, -1343375.70, eCoordinateSystem.RD_New),
          new GeoPointD(1100185.16, 2802325.65, eCoordinateSystem.RD_New)),
      // Greenland and Iceland
      new(new GeoPointD(1908206.03, -51013341.68, eCoordinateSystem.RD_New),
          new GeoPointD(228119.43, 5602663.93, eCoordinateSystem.RD_New)),
    ];

  /// <summary>
  /// Tried in list order like the RD_New list. Every point must be WGS84_Web_Mercator to match the
  /// coordinate system this list is chosen for.
  /// </summary>
  private static readonly IList<GeoRectangleD> _predefinedGeoBounds3857 =
    [
      // All Dutch
      new(new GeoPointD(356222.37, 6577190.19, eCoordinateSystem.WGS84_Web_Mercator),
          new GeoPointD(803726.73, 7113543.39, eCoordinateSystem.WGS84_Web_Mercator)),
      // Indicative anchor range
      new(new GeoPointD(345152.40, 6545311.66, eCoordinateSystem.WGS84_Web_Mercator),
          new GeoPointD(843682.19, 7099832.05, eCoordinateSystem.WGS84_Web_Mercator)),
      // North West European shelf
      new(new GeoPointD(-1097610.18, 5034491.86, eCoordinateSystem.WGS84_Web_Mercator),
          new GeoPointD(1155496.31, 6720955.50, eCoordinateSystem.WGS84_Web_Mercator)),
      // North West European seas
      new(new GeoPointD(-1792243.80, 3879386.79, eCoordinateSystem.WGS84_Web_Mercator),
          new GeoPointD(4472817.14, 18990863.52, eCoordinateSystem.WGS84_Web_Mercator)),
      // European Seas 
      new(new GeoPointD(-1064214.32, 4147585.55, eCoordinateSystem.WGS84_Web_Mercator),
          new GeoPointD(3516582.70, 11474461.21, eCoordinateSystem.WGS84_Web_Mercator)),
      // Shetlands
      new(new GeoPointD(-20026376.44, -15538711.64, eCoordinateSystem.WGS84_Web_Mercator),
          new GeoPointD(20026376.34, 18807214.30, eCoordinateSystem.WGS84_Web_Mercator)),
    ];
}
