using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DalvaNex;
using DalvaNex.GeoObjects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The DXF, report and PDF exports of the grid. They draw through ViewInterface, which the
    /// windows share, so they run with the windows.
    /// </summary>
    [Collection("Windows")]
    public class ModelExportTests
    {
        [Fact]
        public void DxfHoldsThePipelinesAndStationsInsideTheRectangle()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            // The symbol and text sizes follow the view, one pixel to a metre here.
            ViewInterface.MyPictureBox = new PictureBox { Width = 800, Height = 600 };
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

        [Fact]
        public void ReportKeepsNamesWithAnAmpersandOrAngleBrackets()
        {
            SubGrid sg;
            ModelCalculationTests.SmallGrid(out sg);
            sg.Municipality = "Dorp & Stad";
            sg.Pipelines[0].Code = "L<1>";
            string file = Path.GetTempFileName();
            try
            {
                new Report { FileName = file, ExportMains = true }.Export(sg);

                var cells = System.Xml.Linq.XDocument.Load(file).Descendants().Where(d => d.Name.LocalName == "Data").Select(d => d.Value).ToList();
                Assert.Contains("Dorp & Stad", cells);
                Assert.Contains("L<1>", cells);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A planned pipeline of two legs saves each point of its trajectory (the second point
        /// made the writer throw, so the work plan was not saved).
        /// </summary>
        [Fact]
        public void WorkplanPipelineToBuildKeepsEveryPointOfItsTrajectory()
        {
            var action = new WorkplanAction(null, ModelCalculationTests.At(0, 0)) { Ad = WorkplanAction.eActionDescriptor.ConstructPipeline };
            var dataType = typeof(WorkplanAction).GetNestedType("ConstructPipelineData", System.Reflection.BindingFlags.NonPublic);
            action.ActionData = Activator.CreateInstance(dataType, true);
            Action<string, object> set = (name, value) => dataType.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(action.ActionData, value);
            set("MatDiam", ModelCalculationTests.PE110());
            set("L", new Length { m = 200 });
            set("Trajectory", new System.Collections.Generic.List<GeoPointD> { ModelCalculationTests.At(100, 0), ModelCalculationTests.At(100, 100) });
            set("Consumers", new System.Collections.Generic.List<Tuple<SmallCustomerDefinition, double>>());

            var text = new StringWriter();
            using (var writer = System.Xml.XmlWriter.Create(text))
            {
                writer.WriteStartElement("Action");
                writer.WriteAttributeString("xmlns", "gml", null, "http://www.opengis.net/gml");
                XMLExport.WriteWorkplanAction(writer, action);
                writer.WriteEndElement();
            }
            var trajectory = System.Xml.Linq.XElement.Parse(text.ToString()).Element("ConstructPipeline").Element("Trajectory");
            Assert.Equal("urn:opengis:def:crs:EPSG::28992", (string)trajectory.Attribute("srsName"));
            Assert.Equal(new[] { "100 0", "100 100" }, trajectory.Elements().Select(e => e.Value));
        }

        /// <summary>
        /// A grid saved under the Finnish locale, where a comma is the decimal separator and a point
        /// the time separator, opens again with a profile consumer's maximum pressure as set (it
        /// was written "150000,5" and the timestamps "00.00.00", which the reader refuses).
        /// </summary>
        [Fact]
        public void GridSavedUnderAFinnishLocaleOpensWithItsPmax()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            sg.Add(new DebietProfile { name = "Flow A" }, false);
            var pc = new ProfileConsumer(ModelCalculationTests.At(900, 0)) { Code = "P1", Cdef = sg.largeCustomerDefinitions[0], Profile = sg.DebietProfiles[0] };
            pc.Pmax.Pa = 150000.5;
            sg.Add(pc, false);

            string xml;
            Grid read = null;
            UnderCulture("fi-FI", () => read = ModelFileTests.SavedAndOpened(grid, out xml));
            Assert.Equal(new[] { "L1", "L2" }, read.SubGrids.Single().Pipelines.Select(p => p.Code).OrderBy(c => c));
            Assert.Equal(150000.5, read.SubGrids.Single().ProfileConsumers.Single().Pmax.Pa);
        }

        /// <summary>
        /// An hour in which a profile consumer was not supplied saves that state, also while the
        /// consumer is supplied now (the state was left out by the consumer's present state).
        /// </summary>
        [Fact]
        public void HourlyResultSavesTheProfileConsumerStateOfItsHour()
        {
            SubGrid sg;
            ModelCalculationTests.SmallGrid(out sg);
            var pc = new ProfileConsumer(ModelCalculationTests.At(900, 0)) { Code = "P1", Cdef = sg.largeCustomerDefinitions[0] };
            sg.Add(pc, false);
            var hour = sg.GetCapacityResult();
            hour.ProfileConsumerResults[pc].Cs = GreenPlus.eState.notSupplying;

            var text = new StringWriter();
            using (var writer = System.Xml.XmlWriter.Create(text))
            {
                writer.WriteStartElement("HourlyData");
                XMLExport.WriteHourlyData(writer, hour);
                writer.WriteEndElement();
            }
            var saved = System.Xml.Linq.XElement.Parse(text.ToString()).Element("ProfileCustomers").Element("ProfileCust");
            Assert.Equal("notSupplying", (string)saved.Element("State"));
        }

        /// <summary>
        /// The temperature of a GreenPlus error result saved where a comma is the decimal
        /// separator is a number the reader takes (it was written "-2,5").
        /// </summary>
        [Fact]
        public void GreenPlusErrorResultTemperatureSavedUnderACommaLocaleIsAnXmlNumber()
        {
            SubGrid sg;
            ModelCalculationTests.SmallGrid(out sg);
            var errorResult = new GreenPlus.ErrorResult { Temp = new Temperature { Celsius = -2.5 }, ErrorConditionData = new GreenPlus.ErrorCondition { Idx = 1 }, HourlyData = sg.GetCapacityResult() };

            var text = new StringWriter();
            UnderCulture("nl-NL", () =>
            {
                using (var writer = System.Xml.XmlWriter.Create(text))
                {
                    writer.WriteStartElement("ErrorConditions");
                    XMLExport.WriteGreenPlusErrorResult(writer, errorResult);
                    writer.WriteEndElement();
                }
            });
            Assert.Equal(-2.5, System.Xml.XmlConvert.ToDouble(System.Xml.Linq.XElement.Parse(text.ToString()).Element("Temp").Value));
        }

        /// <summary>
        /// Runs the action with the thread's culture set to the named one, and sets the culture
        /// back after it.
        /// </summary>
        internal static void UnderCulture(string name, Action action)
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(name);
            try
            {
                action();
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PdfHoldsTheMapPictureOnItsPage()
        {
            SubGrid sg;
            int mapWidth;
            string file = Path.Combine(Path.GetTempPath(), "dnx-pdf-" + Guid.NewGuid().ToString("N") + ".pdf");
            using (new Form1())
            using (var timer = new Timer { Interval = 50 })
            {
                // The grid as the program holds it once read, drawn into the map picture.
                ViewInterface.MyGrid = ModelCalculationTests.SmallGrid(out sg);
                Form1.MainXMLFileName = "net.xml";
                ViewInterface.FitView();
                mapWidth = ViewInterface.TotalImage.Width;

                // The export asks for the calculator's name in a modal dialog; then it opens the file in a
                // viewer, and where none is installed it says so in a message box.
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (form is PdfDialog)
                            form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                        else if (form.Modal)
                            form.Close();
                    }
                };
                timer.Start();
                // Messages the windows of earlier tests left in the queue would end the dialog at once.
                Application.DoEvents();
                new PdfExport(file);
            }
            try
            {
                var doc = PdfSharp.Pdf.IO.PdfReader.Open(file, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
                Assert.Equal(1, doc.PageCount);
                var page = doc.Pages[0];
                Assert.Equal(PdfSharp.PageOrientation.Landscape, page.Orientation);
                var xobjects = page.Resources.Elements.GetDictionary("/XObject");
                var images = xobjects.Elements.Values.OfType<PdfSharp.Pdf.Advanced.PdfReference>()
                                     .Select(r => (PdfSharp.Pdf.PdfDictionary)r.Value)
                                     .Where(x => x.Elements.GetName("/Subtype") == "/Image").ToList();
                // The map is as wide as the picture box; the legends are the other images.
                Assert.Contains(images, i => i.Elements.GetInteger("/Width") == mapWidth);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
