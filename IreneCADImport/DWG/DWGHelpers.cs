/*
 * Converts ACadSharp polyline vertices into cartesian GeoPointD lists, keeping only X and Y.
 */
using ACadSharp.Entities;
using ZaldeRex;

namespace IreneCADImport.DWG
{
    internal class DWGHelpers
    {
        internal static List<GeoPointD> ConvertVertices(LwPolyline pl)
        {
            return [.. pl.Vertices.Select(v => new GeoPointD(v.Location.X, v.Location.Y, eCoordinateSystem.cartesian))];
        }

        /// <summary>
        /// Unlike the LwPolyline overload, this divides X and Y by 1000, so a vertex at X 2500
        /// becomes 2.5.
        /// </summary>
        internal static List<GeoPointD> ConvertVertices(Polyline2D pl)
        {
            return [.. pl.Vertices.Select(v => new GeoPointD(v.Location.X / 1000, v.Location.Y / 1000, eCoordinateSystem.cartesian))];
        }

        /// <summary>
        /// Uses the same division by 1000 as the Polyline2D overload, and the Z value is not
        /// carried over.
        /// </summary>
        internal static List<GeoPointD> ConvertVertices(Polyline3D pl)
        {
            return [.. pl.Vertices.Select(v => new GeoPointD(v.Location.X / 1000, v.Location.Y / 1000, eCoordinateSystem.cartesian))];
        }
    }
}
