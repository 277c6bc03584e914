/*
 * Maps an input rectangle to the first fixed bounding rectangle that contains it, picking a
 * candidate list by the input's coordinate system. FindBound scans the EPSG28992 or EPSG3857 list
 * in order and stops at the first match, so list order decides which candidate wins when several
 * contain the input. Inputs in any other system, or that no candidate contains, get an empty
 * rectangle in the input's own system. DefaultBounds gives a fixed EPSG28992 rectangle that is
 * built apart from the lists.
 */
using System.Collections.Generic;

namespace ZaldeRex;

public static class PredefinedBounds
{
    public static GeoRectangleD FindBound( GeoRectangleD bounds )
    {
        // Only candidates in the input's own coordinate system are tried, and CS holds one value,
        // so at most one of the two loops runs.
        if( bounds.CS == eCoordinateSystem.EPSG28992 )
        {
            foreach( var cbounds in _predefinedGeoBounds28992 )
            {
                // The first match is returned, so an earlier entry shadows any later entry that
                // also contains the input.
                if( cbounds.Contains( bounds ) )
                {
                    return cbounds;
                }
            }
        }
        if( bounds.CS == eCoordinateSystem.EPSG3857 )
        {
            foreach( var cbounds in _predefinedGeoBounds3857 )
            {
                if( cbounds.Contains( bounds ) )
                {
                    return cbounds;
                }
            }
        }

        // Reached for unmatched inputs and for other coordinate systems, so callers get an empty
        // rectangle rather than null.
        return GeoRectangleD.CreateEmptyRect( bounds.CS );
    }

    /// <summary>
    /// The property is expression-bodied, so each read builds a new GeoRectangleD instead of
    /// sharing one instance.
    /// </summary>
    public static GeoRectangleD DefaultBounds => new GeoRectangleD( 196415.05, 466445.09, 1000, 1000, eCoordinateSystem.EPSG28992 );

    /// <summary>
    /// FindBound scans this list top to bottom for EPSG28992 inputs, so adding or reordering
    /// entries changes which rectangle is returned.
    /// </summary>
    private static readonly IList<GeoRectangleD> _predefinedGeoBounds28992 =
    [
        new GeoRectangleD( new GeoPointD( 646.36, 308975.28, eCoordinateSystem.EPSG28992 ), new GeoPointD( 276050.82, 636456.31, eCoordinateSystem.EPSG28992 ) ),
        new GeoRectangleD( new GeoPointD( -7000, 289000, eCoordinateSystem.EPSG28992 ), new GeoPointD( 300000, 629000, eCoordinateSystem.EPSG28992 ) ),
        new GeoRectangleD( new GeoPointD( -1132019.06, -638171.4, eCoordinateSystem.EPSG28992 ), new GeoPointD( 501038.06, 408650.03, eCoordinateSystem.EPSG28992 ) ),
        new GeoRectangleD( new GeoPointD( -1903155.8, -1430561.28, eCoordinateSystem.EPSG28992 ), new GeoPointD( 558641.54, 4250655.2, eCoordinateSystem.EPSG28992 ) ),
        new GeoRectangleD( new GeoPointD( -1239150.74, -1343375.7, eCoordinateSystem.EPSG28992 ), new GeoPointD( 1100185.16, 2802325.65, eCoordinateSystem.EPSG28992 ) ),
        new GeoRectangleD( new GeoPointD( 1908206.03, -51013341.68, eCoordinateSystem.EPSG28992 ), new GeoPointD( 228119.43, 5602663.93, eCoordinateSystem.EPSG28992 ) )
    ];

    /// <summary>
    /// Plays the same role for EPSG3857 inputs, with the same first-match ordering rule.
    /// </summary>
    private static readonly IList<GeoRectangleD> _predefinedGeoBounds3857 =
    [
        new GeoRectangleD( new GeoPointD( 356222.37, 6577190.19, eCoordinateSystem.EPSG3857 ), new GeoPointD( 803726.73, 7113543.39, eCoordinateSystem.EPSG3857 ) ),
        new GeoRectangleD( new GeoPointD( 345152.4, 6545311.66, eCoordinateSystem.EPSG3857 ), new GeoPointD( 843682.19, 7099832.05, eCoordinateSystem.EPSG3857 ) ),
        new GeoRectangleD( new GeoPointD( -1097610.18, 5034491.86, eCoordinateSystem.EPSG3857 ), new GeoPointD( 1155496.31, 6720955.5, eCoordinateSystem.EPSG3857 ) ),
        new GeoRectangleD( new GeoPointD( -1792243.8, 3879386.79, eCoordinateSystem.EPSG3857 ), new GeoPointD( 4472817.14, 18990863.52, eCoordinateSystem.EPSG3857 ) ),
        new GeoRectangleD( new GeoPointD( -1064214.32, 4147585.55, eCoordinateSystem.EPSG3857 ), new GeoPointD( 3516582.7, 11474461.21, eCoordinateSystem.EPSG3857 ) ),
        new GeoRectangleD( new GeoPointD( -20026376.44, -15538711.64, eCoordinateSystem.EPSG3857 ), new GeoPointD( 20026376.34, 18807214.3, eCoordinateSystem.EPSG3857 ) )
    ];
}
