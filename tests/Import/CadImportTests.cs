/*
 * Writes small DXF and DWG files to the temp folder and imports them into a Grid. WriteDxf wraps
 * the entity text in a HEADER section that carries the $ACADVER version and an ENTITIES section.
 * LwPolyline and Polyline3D build the entities as DXF group-code and value lines. Each test
 * deletes its files in finally, so a failed assertion leaves none behind.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IreneCADImport.DWG;
using IreneCADImport.DXF;
using Xunit;
using ZaldeRex;

namespace Tests.Import
{
    public class CadImportTests
    {
        private static string WriteDxf(string version, params string[] entities)
        {
            // A GUID in the name keeps tests from sharing a file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dxf");
            File.WriteAllText(file,
                "0\nSECTION\n2\nHEADER\n9\n$ACADVER\n1\n" + version + "\n0\nENDSEC\n" +
                "0\nSECTION\n2\nENTITIES\n" + string.Concat(entities) + "0\nENDSEC\n0\nEOF\n");
            return file;
        }

        private static string LwPolyline(string layer, int flags, params double[] xy)
        {
            // Group code 8 is the layer, 90 the vertex count (half the number of coordinates) and
            // 70 the flags, where 1 marks a closed polyline.
            string s = "0\nLWPOLYLINE\n8\n" + layer + "\n90\n" + (xy.Length / 2) + "\n70\n" + flags + "\n";
            for (int i = 0; i < xy.Length; i += 2)
            {
                // Invariant formatting writes a decimal point whatever the culture, so 3.5 is
                // never written as 3,5.
                s += FormattableString.Invariant($"10\n{xy[i]}\n20\n{xy[i + 1]}\n");
            }
            return s;
        }

        /// <summary>
        /// An old-style POLYLINE on layer Water with flag 8 (3D), two VERTEX entities and a SEQEND;
        /// its one leg is 30.5 long.
        /// </summary>
        private const string Polyline3D =
            "0\nPOLYLINE\n8\nWater\n66\n1\n70\n8\n" +
            "0\nVERTEX\n8\nWater\n10\n0.0\n20\n0.0\n30\n5.0\n70\n32\n" +
            "0\nVERTEX\n8\nWater\n10\n0.0\n20\n30.5\n30\n5.0\n70\n32\n" +
            "0\nSEQEND\n8\nWater\n";

        [Fact]
        public async Task DxfLayersBecomeSubgridsOfOpenPolylines()
        {
            string file = WriteDxf("AC1015",
                LwPolyline("Gas", 0, 0, 0, 3, 4, 3, 10),
                LwPolyline("GAS", 1, 0, 0, 10, 0, 10, 10),
                Polyline3D);
            try
            {
                var grid = new Grid();
                Assert.True(await DXFImport.ReadGridFromDxfFileEx(file, grid, null));

                // The layers "Gas" and "GAS" end up in one subgrid; together with Water that makes
                // two.
                Assert.Equal(2, grid.SubGrids.Count);
                var gas = grid.SubGrids.Single(sg => sg.NomPresId == "Gas");
                // Both polylines were written to that layer, yet one pipe comes out, and it is the
                // open one. Its legs (0,0)-(3,4) of 5 and (3,4)-(3,10) of 6 give the 11 m.
                var pipe = Assert.Single(gas.Pipelines);
                Assert.Equal(3, pipe.Coordinates.Count);
                Assert.Equal(11, pipe.Length_m, 9);

                var water = grid.SubGrids.Single(sg => sg.NomPresId == "Water");
                Assert.Equal(30.5, Assert.Single(water.Pipelines).Length_m, 9);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void OldDxfVersionIsRefused()
        {
            string oldFile = WriteDxf("AC1009", LwPolyline("Gas", 0, 0, 0, 1, 1));
            string newFile = WriteDxf("AC1015", LwPolyline("Gas", 0, 0, 0, 1, 1));
            try
            {
                // The two files differ only in their header version: AC1009 is refused and AC1015
                // accepted.
                Assert.False(DXFImport.IsVersionOk(oldFile));
                Assert.True(DXFImport.IsVersionOk(newFile));
            }
            finally
            {
                File.Delete(oldFile);
                File.Delete(newFile);
            }
        }

        [Fact]
        public async Task DwgFileGivesNotSupportedError()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dwg");
            // Six header bytes are enough for IsFileOk, yet reading the file throws
            // NotSupportedException.
            File.WriteAllBytes(file, new byte[] { 0x41, 0x43, 0x31, 0x30, 0x33, 0x32 });
            try
            {
                Assert.True(DWGImport.IsFileOk(file));
                await Assert.ThrowsAsync<NotSupportedException>(() => DWGImport.ReadGridFromDWGFile(file, new Grid(), null));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
