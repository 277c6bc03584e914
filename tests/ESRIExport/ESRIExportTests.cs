using System.Collections.Generic;
using System.IO;
using System.Linq;
using ESRIExport.Projections;
using NetTopologySuite.IO.Esri;
using Xunit;
using ZaldeRex;
using ZaldeRex.Enums;

namespace Tests.ESRIExportLibrary
{
    public class ESRIExportTests
    {
        /// <summary>
        /// Exports a grid of one subgrid ("Utrecht", 100 mbar) that fill adds objects to, into a new folder.
        /// </summary>
        static string Export(System.Action<Grid, SubGrid> fill)
        {
            var dir = Path.Combine(Path.GetTempPath(), "zr-esri-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var grid = new Grid();
            var sg = new SubGridBuilder().UseDefaults().WithMunicipality("Utrecht").WithNomPresId("100mbar").Build();
            sg.Parent = grid;
            grid.SubGrids.Add(sg);
            fill(grid, sg);
            new global::ESRIExport.ESRIExport(new ProjectionZalrimexMapInfoEPSG28992()).Save(grid, dir);
            return dir;
        }

        [Fact]
        public void SmallGridIsExportedAsShapefilesThatReadBack()
        {
            // Web mercator in the model; the export writes RD coordinates.
            var a = new GeoPointD(155000, 463000, eCoordinateSystem.EPSG28992);
            var b = new GeoPointD(155120, 463050, eCoordinateSystem.EPSG28992);
            string dir = null;
            Tests.ModelExportTests.UnderCulture("en-US", () => dir = Export((grid, sg) =>
            {
                sg.Add(new Pipeline
                {
                    Idx = 7, Code = "L7", Name = "Main", Material = sg.Materials[0], Length_m = 130, State = ePipelineState.InService,
                    Coordinates = new List<GeoPointD> { a.ToCS(eCoordinateSystem.EPSG3857), b.ToCS(eCoordinateSystem.EPSG3857) }
                });
                grid.PostIts.Add(new PostIt { ShortText = "Check", FullText = "Valve to be replaced", Position = b });
                sg.Add(new ProfileConsumer
                {
                    Code = "P1", FlowProfile = new FlowProfile { Name = "G1" }, LargeCustomerDefinition = new LargeCustomerDefinition { Name = "K1" },
                    Position = a.ToCS(eCoordinateSystem.EPSG3857), Connection = a,
                    Timestamp = new System.DateTime(2026, 12, 17, 15, 30, 0)
                });
            }));
            try
            {
                Assert.StartsWith("PROJCS[\"RD_New\"", File.ReadAllText(Path.Combine(dir, "Utrecht_100mbar_pipelines.prj")));
                var pipe = Assert.Single(Shapefile.ReadAllFeatures(Path.Combine(dir, "Utrecht_100mbar_pipelines.shp")));
                var line = pipe.Geometry.Coordinates;
                Assert.Equal(2, line.Length);
                Assert.Equal(155000, line[0].X, 0);
                Assert.Equal(463050, line[1].Y, 0);
                Assert.Equal("L7", pipe.Attributes["Id"]);
                Assert.Equal("Default 101", pipe.Attributes["Material"]);
                Assert.Equal("In gebruik", pipe.Attributes["State"]);
                Assert.False(File.Exists(Path.Combine(dir, "Utrecht_100mbar_stations.shp")));

                var note = Assert.Single(Shapefile.ReadAllFeatures(Path.Combine(dir, "irene_postits.shp")));
                Assert.Equal(155120, note.Geometry.Coordinate.X, 6);
                Assert.Equal("Valve to be replaced", note.Attributes["LongText"]);

                // Ordinary RD coordinates with separators, and an afternoon time, are longer than 20 characters.
                var customer = Assert.Single(Shapefile.ReadAllFeatures(Path.Combine(dir, "Utrecht_100mbar_profileconsumers.shp")));
                Assert.Equal("(155,000.000, 463,000.000)", customer.Attributes["Connection"]);
                Assert.Equal("12/17/2026 3:30:00 PM", customer.Attributes["TimeStamp"]);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void StationsLayerReadsBack()
        {
            var dir = Export((grid, sg) => sg.Add(new Station
            {
                Idx = 3, Code = "S3", Name = "Feed", Pinnom_Pa = 800000, Pset_Pa = 10000, Qmax_m3h = 500,
                Position = new GeoPointD(155000, 463000, eCoordinateSystem.EPSG28992).ToCS(eCoordinateSystem.EPSG3857)
            }));
            try
            {
                // dBase field names ignore case: the units of pin and calcPin must differ in more than case.
                var station = Assert.Single(Shapefile.ReadAllFeatures(Path.Combine(dir, "Utrecht_100mbar_stations.shp")));
                Assert.Equal(155000, station.Geometry.Coordinate.X, 0);
                Assert.Equal("S3", station.Attributes["Code"]);
                Assert.Equal("Pa", station.Attributes["pin_Unit"]);
                Assert.Equal("Pa", station.Attributes["cPin_Unit"]);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
