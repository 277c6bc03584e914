using System;
using System.IO;
using System.Linq;
using DalvaNex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The DXF and report exports of the grid.
    /// </summary>
    public class ModelExportTests
    {
        [Fact]
        public void DxfHoldsThePipelinesAndStationsInsideTheRectangle()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            // The symbol and text sizes follow the view, one pixel to a metre here.
            ViewInterface.MyPictureBox = new System.Windows.Forms.PictureBox { Width = 800, Height = 600 };
            ViewInterface.TotalImage = new System.Drawing.Bitmap(800, 600);
            typeof(ViewInterface).GetMethod("InitMatrix", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            string file = Path.GetTempFileName();
            try
            {
                using (var w = new StreamWriter(file))
                    grid.ExportToDXF(w, RectangleD.FromLTRB(-10, -10, 600, 10), Conversion.eCoordinateSystem.EPSG28992);
                string[] lines = File.ReadAllLines(file);
                Assert.Equal("SECTION", lines[1]);
                Assert.Equal("EOF", lines.Last());
                // Both pipelines cross the rectangle; of the point objects only S1 and C1 lie in it.
                Assert.Equal(4, lines.Count(l => l == "LWPOLYLINE"));
                Assert.Equal(2, lines.Count(l => l == "Test_L"));
                Assert.Equal(1, lines.Count(l => l == "Test_S"));
                Assert.Equal(1, lines.Count(l => l == "Test_C"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ReportIsASpreadsheetWithARowPerPipelineAndStation()
        {
            SubGrid sg;
            ModelCalculationTests.SmallGrid(out sg);
            string file = Path.GetTempFileName();
            try
            {
                var report = new Report { FileName = file, ExportMains = true, ExportStations = true };
                report.Export(sg);

                var doc = System.Xml.Linq.XDocument.Load(file);
                System.Xml.Linq.XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
                var cells = doc.Descendants(ss + "Data").Select(d => d.Value).ToList();
                Assert.Contains("L1", cells);
                Assert.Contains("L2", cells);
                Assert.Contains("S1", cells);
                Assert.Contains("S2", cells);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
