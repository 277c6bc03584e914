/*
 * Reads a DWG file with ACadSharp and keeps only its lightweight polylines. It groups them by
 * layer name and builds one sub-grid of pipelines per layer. Sub-grids that contain at least one
 * pipeline are added to the caller's grid. IsFileOk only tests whether the file exists, and
 * ReadGridFromDWGFile opens the file on its own.
 */
using ZaldeRex;
using IreneCADImport.Properties;
using ACadSharp.IO;
using ACadSharp.Entities;

namespace IreneCADImport.DWG
{
    public class DWGImport
    {
        /// <summary>
        /// Always returns a non-null sub-grid named after the layer key. Every open polyline
        /// becomes a pipeline and closed ones are skipped, so the result can be empty.
        /// </summary>
        private static SubGrid? GetSubgridFromLayer(IGrouping<string, LwPolyline> layer)
        {
            Console.WriteLine(string.Format(Resources.IMPORTCAD_ProcessLayer, layer.Key));

            var sub = new SubGridBuilder().UseDefaults().Build();
            sub.NomPresId = layer.Key;
            sub.Municipality = "DWG IMPORT";

            // The first default material, or null if the list is empty, is shared by every
            // pipeline in this layer.
            var mtrl = sub.Materials.FirstOrDefault();

            foreach (var item in layer)
            {
                if (!item.IsClosed)
                {
                    // The numbers come from the count before the add, so the first pipeline gets
                    // 1, "IMPORT 1" and "DWG import 1".
                    var pl = new Pipeline() { Idx = sub.Pipelines.Count + 1, Code = $"IMPORT {sub.Pipelines.Count + 1}", Name = $"DWG import {sub.Pipelines.Count + 1}" };
                    pl.Material = mtrl;
                    pl.Coordinates = DWGHelpers.ConvertVertices(item);
                    pl.Year = DateTime.Now.Year;
                    // A polyline with fewer than two vertices gets length 0.
                    pl.Length_m = Helpers.CalculateLength(pl.Coordinates);
                    pl.Bounds = new GeoRectangleD(pl.Coordinates);
                    
                    sub.Add(pl);
                }
            }
            return sub;
        }

        public static bool IsFileOk(string fileName)
        {
            if (!File.Exists(fileName))
            {
                Console.WriteLine(string.Format(Resources.IMPORTCAD_FileNotFound, fileName));
                return false;
            }
            return true;
        }

        public static async Task<bool> ReadGridFromDWGFile(string fileName, IGrid grid, IProgress<string>? progress)
        {
            using (Stream stream = File.OpenRead(fileName))
            {
                progress?.Report(string.Format(Resources.IMPORTCAD_Read, fileName));

                // The parse runs on a thread-pool thread while the stream stays open inside the
                // using block. ConfigureAwait(true) resumes on the captured context.
                var doc = await Task.Run(() => DwgReader.Read(stream)).ConfigureAwait(true);
                
                progress?.Report(Resources.IMPORTCAD_GetPolylines);
                var polylines = doc.Entities.OfType<LwPolyline>().ToList();

                progress?.Report(Resources.IMPORTCAD_GroupPolylinesByLayer);
                // Layer names that differ only in case, such as "Water" and "WATER", fall into one
                // group and one sub-grid.
                var groups = polylines.GroupBy(pl => pl.Layer.Name, StringComparer.OrdinalIgnoreCase);

                progress?.Report(Resources.IMPORTCAD_CreateSubGridPerLayer);
                foreach (var group in groups)
                {
                    var sg = GetSubgridFromLayer(group);
                    // Layers with no open polylines add nothing to the grid.
                    if (sg != null && sg.Pipelines.Any())
                    {
                        grid.SubGrids.Add(sg);
                    }
                }
            }
            progress?.Report(fileName + " imported");
            // Returns true if the grid holds any sub-grid, including ones it held before this
            // call.
            return grid.SubGrids.Any();
        }
    }
}
