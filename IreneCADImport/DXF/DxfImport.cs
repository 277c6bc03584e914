/*
 * Loads a DXF file with netDxf and merges its 2D and 3D polylines. It groups them by layer name,
 * ignoring case, and turns each layer into a sub-grid of pipelines added to the caller's grid.
 * IsFileOk checks that the file exists and then checks the header version. The reader does not
 * call these checks itself.
 */
using ZaldeRex;
using IreneCADImport.Properties;
using netDxf;
using netDxf.Entities;
using netDxf.Header;
using netDxf.Tables;

namespace IreneCADImport.DXF
{
    public class DXFImport
    {
        /// <summary>
        /// Always returns a non-null sub-grid named after the layer key. Only open Polyline2D or
        /// Polyline3D entities with at least two vertices become pipelines.
        /// </summary>
        private static SubGrid? GetSubgridFromLayer(IGrouping<string, EntityObject> layer)
        {
            Console.WriteLine(string.Format(Resources.IMPORTCAD_ProcessLayer, layer.Key));

            var sub = new SubGridBuilder().UseDefaults().Build();
            sub.NomPresId = layer.Key;
            sub.Municipality = "DXF IMPORT";

            // The first default material, or null if there is none, is shared by every pipeline in
            // the layer.
            var mtrl = sub.Materials.FirstOrDefault();

            foreach (var item in layer)
            {
                // The list starts empty, so closed polylines and other entity types fail the count
                // test below and are skipped.
                var geo = new List<GeoPointD>();

                if (item is Polyline2D pl2d && !pl2d.IsClosed)
                {
                    geo = DXFHelpers.ConvertVertices(pl2d.Vertexes);
                }
                else if (item is Polyline3D pl3d && !pl3d.IsClosed)
                {
                    geo = DXFHelpers.ConvertVertices(pl3d.Vertexes);
                }

                // A one-vertex polyline is also rejected here, so every stored pipeline has at
                // least one segment.
                if (geo.Count > 1)
                {
                    // Idx, Code and Name use the count before the add, so the numbering starts at
                    // 1.
                    var pl = new Pipeline() { Idx = sub.Pipelines.Count + 1, Code = $"IMPORT {sub.Pipelines.Count + 1}", Name = $"DXF import {sub.Pipelines.Count + 1}" };
                    pl.Material = mtrl;
                    pl.Coordinates = geo;
                    pl.Year = DateTime.Now.Year;
                    pl.Length_m = Helpers.CalculateLength(pl.Coordinates);
                    pl.Bounds = new GeoRectangleD(pl.Coordinates);

                    sub.Add(pl);
                }
            }
            return sub;
        }

        /// <summary>
        /// Checks run in order: existence first, then the version, because the version check reads
        /// the file.
        /// </summary>
        public static bool IsFileOk(string fileName)
        {
            if (!File.Exists(fileName))
            {
                Console.WriteLine("File not found: " + fileName);
                return false;
            }
            
            if (!IsVersionOk(fileName)) return false;

            return true;
        }

        public static bool IsVersionOk(string fileName)
        {
            // The version is read from the file header without loading the whole document. Any
            // version whose enum value is below 13 is rejected.
            DxfVersion vers = DxfDocument.CheckDxfFileVersion(fileName);
            if (vers < (DxfVersion)13)
            {
                Console.WriteLine($"DXF version ({vers}) is to old to process for: {fileName}");
                return false;
            }
            return true;
        }

        public static async Task<bool> ReadGridFromDxfFileEx(string fileName, IGrid grid, IProgress<string>? progress)
        {
            progress?.Report(string.Format(Resources.IMPORTCAD_Read, fileName));
            // The load runs on a thread-pool thread, and the plain await resumes on the captured
            // context.
            var dxf = await Task.Run(() => DxfDocument.Load(fileName));

            progress?.Report(Resources.IMPORTCAD_GetPolylines);
            IEnumerable<Polyline2D> polylines2d = dxf.Entities.Polylines2D;
            IEnumerable<Polyline3D> polylines3d = dxf.Entities.Polylines3D;

            progress?.Report(Resources.IMPORTCAD_ConvertingPolylines);
            // 2D polylines come before 3D ones, so within a layer the 2D pipelines get the lower
            // numbers.
            var polys = polylines2d.Cast<EntityObject>().Concat(polylines3d.Cast<EntityObject>());

            progress?.Report(Resources.IMPORTCAD_GroupPolylinesByLayer);
            // Case-insensitive grouping merges layers such as "Pipe" and "PIPE" into one sub-grid.
            var layers = polys.GroupBy(e => e.Layer.Name, StringComparer.OrdinalIgnoreCase);

            progress?.Report(Resources.IMPORTCAD_CreateSubGridPerLayer);
            foreach (var layer in layers)
            {
                var sg = GetSubgridFromLayer(layer);
                if (sg != null && sg.Pipelines.Any())
                {
                    grid.SubGrids.Add(sg);
                }
            }
            progress?.Report(fileName + " imported");
            // Returns true if the grid holds any sub-grid, including ones it held before this
            // call.
            return grid.SubGrids.Any();
        }

    }
}
