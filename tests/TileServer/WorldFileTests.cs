/*
 * Checks that a tile's world file is written with the expected six values, then indexed to XML and
 * read back through a map server that returns it only for an overlapping view. The tile is written
 * before the index is saved, and the server is built after that, on the same directory.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using TileServer;
using Xunit;
using ZaldeRex;
using WorldFile = TileServer.WorldFile;

namespace Tests.TileServerLibrary
{
    public class WorldFileTests
    {
        [Fact]
        public void TileWorldFileIsWrittenIndexedAndServedBack()
        {
            // A fresh unique directory keeps runs apart.
            var dir = Path.Combine(Path.GetTempPath(), "zr-worldfile-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // A 256 x 256 tile from (1000, 2000) to (1256, 1744): one unit a pixel, north up.
                var png = Path.Combine(dir, "tile.png");
                File.WriteAllBytes(png, new byte[0]);
                var tile = new WorldFile(new GeoPointD(1000, 2000, eCoordinateSystem.EPSG28992),
                    new GeoPointD(1256, 1744, eCoordinateSystem.EPSG28992), new GSize(256, 256), png);
                tile.WriteInfoFile();
                // The pixel width is (1256 - 1000) / 256 = 1 and the pixel height is (1744 - 2000)
                // / 256 = -1, followed by the top-left corner.
                Assert.Equal(new[] { "1", "0", "0", "-1", "1000", "2000" },
                    File.ReadAllLines(Path.Combine(dir, "tile.pgw")));
                Assert.Equal(new GeoRectangleD(1000, 1744, 256, 256, eCoordinateSystem.EPSG28992), tile.GeoBounds);

                WorldFile.SaveWorldFilesToXml(Path.Combine(dir, "WorldFileIndex.xml"), new List<WorldFile> { tile });
                var server = new GeoMapServerBase("local", dir, eCoordinateSystem.EPSG28992);
                // The view spans 1200–1300 by 1700–1800, which overlaps the tile's 1000–1256 by
                // 1744–2000.
                var inView = server.GetTilesAsync(new GeoRectangleD(1200, 1700, 100, 100, eCoordinateSystem.EPSG28992), new System.Windows.Size(800, 600), CancellationToken.None).Result;
                var read = Assert.Single(inView);
                Assert.Equal(png, read.FileName);
                Assert.Equal(tile.GeoBounds, read.GeoBounds);
                Assert.Equal(-1, read.PixelHeight);
                Assert.Empty(server.GetTilesAsync(new GeoRectangleD(5000, 5000, 10, 10, eCoordinateSystem.EPSG28992), new System.Windows.Size(800, 600), CancellationToken.None).Result);
            }
            finally
            {
                // The recursive delete also removes the .pgw and index files.
                Directory.Delete(dir, true);
            }
        }
    }
}
