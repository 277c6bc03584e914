/*
 * Turns netDxf polyline vertices or 3D vectors into cartesian GeoPointD lists, copying X and Y
 * without scaling and dropping Z and bulge values.
 */
using ZaldeRex;
using netDxf.Entities;
using netDxf;

namespace IreneCADImport.DXF
{
    internal class DXFHelpers
    {
        internal static List<GeoPointD> ConvertVertices(List<Polyline2DVertex> vertexes)
        {
            return [.. vertexes.Select(v => new GeoPointD(v.Position.X, v.Position.Y, eCoordinateSystem.cartesian))];
        }

        internal static List<GeoPointD> ConvertVertices(List<Vector3> vertexes)
        {
            return [.. vertexes.Select(v => new GeoPointD(v.X, v.Y, eCoordinateSystem.cartesian))];
        }
    }
}
