using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalvaNex;
using DalvaNex.GeoObjects;
using DalvaNex.GridViewForms;
using DalvaNex.ImportExport;
using NetTopologySuite.IO.Esri;
using Xunit;
using EntLib = Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Tests
{
    /// <summary>
    /// The program's jobs that run on the stand-ins of stubs/: shapefile export, entry validation,
    /// profile fitting, the background map index, and the column filter of the assets grids.
    /// </summary>
    [Collection("Windows")]
    public class StubsTests
    {
        static string NewTempFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dnx-stubs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void EsriExportWritesStationsThatAShapefileReaderReadsBack()
        {
            string dir = NewTempFolder();
            var grid = new Grid();
            var subGrid = new SubGrid { Municipality = "Utrecht", NomPresId = "3" };
            grid.SubGrids.Add(subGrid);
            subGrid.Stations.Add(new Station(new GeoPointD(155000.0, 463000.0, Conversion.eCoordinateSystem.EPSG28992)) { Code = "ST1", Name = "Noord" });
            subGrid.Stations.Add(new Station(new GeoPointD(156000.0, 464500.0, Conversion.eCoordinateSystem.EPSG28992)) { Code = "ST2", Name = "Zuid" });
            subGrid.Add(new LargeCustomerDefinition { name = "K1" }, false);
            subGrid.Add(new ProfileConsumer(new GeoPointD(155900.0, 463000.4, Conversion.eCoordinateSystem.EPSG28992))
            {
                Code = "P1", Cdef = subGrid.largeCustomerDefinitions[0], Connection = new GeoPointD(155900.125, 463000.0, Conversion.eCoordinateSystem.EPSG28992),
                timeStamp = new DateTime(2026, 12, 17, 15, 30, 0)
            }, false);

            ModelExportTests.UnderCulture("en-US", () => DalvaNex.ImportExport.ESRIExport.Export(grid, dir, new ProjectionZalrimexEPSG28992()));

            var features = Shapefile.ReadAllFeatures(Path.Combine(dir, "Utrecht_3_stations.shp")).ToList();
            Assert.Equal(2, features.Count);
            Assert.Equal("POINT (156000 464500)", features[1].Geometry.AsText());
            Assert.Equal("ST2", features[1].Attributes["Code"]);
            Assert.Equal("Zuid", features[1].Attributes["Name"]);
            // ordinary RD coordinates, and an afternoon time, are longer than 20 characters
            var customer = Shapefile.ReadAllFeatures(Path.Combine(dir, "Utrecht_3_profileconsumers.shp")).Single();
            Assert.Equal("155900.125 : 463000.000 - EPSG28992", customer.Attributes["Connection"]);
            Assert.Equal("12/17/2026 3:30:00 PM", customer.Attributes["TimeStamp"]);
            // no pipelines, no pipeline file
            Assert.False(File.Exists(Path.Combine(dir, "Utrecht_3_pipelines.shp")));
        }

        [Fact]
        public void SupplierValidatorWantsAPositivePmaxAndOneOfTheSupplies()
        {
            // Pmax has an exclusive lower bound; Verify, a self-validation, wants one supply filled in
            Assert.True(EntLib.Validation.Validate(new SupplierValidator { AnnualSupply = 0, PeakSupply = 10, MaxPressure = 1 }, "Group1").IsValid);
            Assert.False(EntLib.Validation.Validate(new SupplierValidator { AnnualSupply = 10, PeakSupply = 10, MaxPressure = 0 }, "Group1").IsValid);
            Assert.False(EntLib.Validation.Validate(new SupplierValidator { AnnualSupply = 0, PeakSupply = 0, MaxPressure = 1 }, "Group1").IsValid);
        }

        [Fact]
        public void GenerateProfileFitsAnHourToTheDemandItWasMadeFrom()
        {
            // demand of weekday 8:00 from a known hour: base 0.2, full 0.8 between -12 and 18 °C
            var known = new ProfileHour(8) { Sfbase = 0.2, Sfmax = 0.8, Tmin = new Temperature { Celsius = -12 }, Tmax = new Temperature { Celsius = 18 } };
            var gp = new GenerateProfile();
            gp.Data.Clear();
            var monday = new DateTime(2017, 3, 6, 8, 0, 0);
            for (int i = 0; i < 14; i++)
            {
                double t = -10 + 2 * i;
                gp.Data.Add(new GenerateProfile.DemandValue { D = monday.AddDays(7 * i), T = t, Q = known.Sf(new Temperature { Celsius = t }) * gp.Peak });
            }

            GenerateProfile.Calculate(gp.DebietProfile);

            ProfileHour fitted = gp.DebietProfile.DayDefinitions.Single(d => d.Id == "Weekday").Hours[8];
            foreach (var dv in gp.Data)
                Assert.InRange(fitted.Sf(new Temperature { Celsius = dv.T }) * gp.Peak, dv.Q - 2, dv.Q + 2);
            gp.Data.Clear();
        }

        [Fact]
        public void BackgroundMapIndexTakesTheImageSizeFromTheFile()
        {
            string dir = NewTempFolder();
            string image = Path.Combine(dir, "tile.png");
            using (var bmp = new Bitmap(3, 2))
                bmp.Save(image, ImageFormat.Png);
            File.WriteAllLines(BackgroundMap.GetWorldFileName(image), new[] { "1", "0", "0", "-1", "155000", "463000" });

            var map = new BackgroundMap();
            map.CreateIndexFile(dir);

            var worldFiles = (List<WorldFile>)typeof(BackgroundMap).GetField("_worldFiles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(map);
            WorldFile wf = Assert.Single(worldFiles);
            Assert.Equal(3, wf.Width);
            Assert.Equal(2, wf.Height);
            Assert.True(File.Exists(Path.Combine(dir, "WorldFileIndex.xml")));
        }

        [Fact]
        public void AssetsFormPipelineFilterShowsTheRowsOfThePickedMaterialOnly()
        {
            var grid = new Grid();
            var sg = new SubGrid { NomPresId = "100 mbar", selectedGas = Gas.FromDefaultGas() };
            grid.Add(sg);
            grid.ActiveSubGrid = sg;
            var pe = new MaterialDiameter { name = "PE 110", materialFamily = new MaterialFamily { name = "PE" } };
            var steel = new MaterialDiameter { name = "St 100", materialFamily = new MaterialFamily { name = "St" } };
            foreach (var material in new[] { pe, steel, pe })
            {
                var pipe = new Pipeline { Parent = sg, material = material };
                pipe.AddCoordinate(new GeoPointD(0, 0, Conversion.eCoordinateSystem.EPSG28992));
                pipe.AddCoordinate(new GeoPointD(300, 400, Conversion.eCoordinateSystem.EPSG28992));
                sg.Pipelines.Add(pipe);
            }

            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            // opened as the Assets... menu item opens it, on the grid the program holds
            FormsAssetsBulkTests.InAssetsWindow(grid, (form, field) =>
            {
                var pipelines = (DataGridView)field("dgvPipelines");
                int column = pipelines.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "materialName").Index;
                Func<string[]> visible = () => pipelines.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => (string)r.Cells[column].Value).ToArray();
                Assert.Equal(3, visible().Length);

                // a right click on the material header (the grid's own event) lists its values; pick steel
                typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", flags).Invoke(pipelines, new object[] {
                    new DataGridViewCellMouseEventArgs(column, -1, 1, 1, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0)) });
                // the menu it opens has no name: name the other nameless strips until FindToolStrip comes to it
                var others = new List<ToolStrip>();
                ToolStrip menu;
                while (!((menu = ToolStripManager.FindToolStrip("")) is ContextMenuStrip && menu.Visible)) { menu.Name = "other"; others.Add(menu); }
                others.ForEach(t => t.Name = "");
                Assert.Equal(new[] { "(Alle)", "PE 110", "St 100" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
                menu.Items[2].PerformClick();
                Assert.Equal(new[] { "St 100" }, visible());

                // the form turns the filters off when it rebinds
                typeof(AssetsForm).GetMethod("DeactivateFilters", flags).Invoke(form, null);
                Assert.Equal(3, visible().Length);
            });
        }
    }
}
