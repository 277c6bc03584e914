using System;
using System.IO;
using System.Linq;
using System.Xml;
using DalvaNex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The grid file: what XMLExport writes XmlImport reads back the same, and the schema check
    /// refuses a file that is not a grid.
    /// </summary>
    // XMLExport keeps the saved file open in the static Form1.mainXMLfile, so these tests do not
    // run at the same time.
    [Collection("Form1.mainXMLfile")]
    public class ModelFileTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "dnx-model-" + Guid.NewGuid().ToString("N"));

        public ModelFileTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // The export keeps the saved file open as the program's main file.
            Form1.mainXMLfile?.Close();
            Form1.mainXMLfile = null;
            Directory.Delete(_dir, true);
        }

        internal static Grid Read(string file)
        {
            var grid = new Grid();
            using (var reader = XmlReader.Create(file, XmlImport.Settings))
                XmlImport.ReadGrid(reader, grid);
            grid.UpdateCoordinates();
            return grid;
        }

        /// <summary>
        /// The grid as File > Save writes it (its text in xml) and File > Open reads it back.
        /// </summary>
        internal static Grid SavedAndOpened(Grid grid, out string xml)
        {
            string file = Path.GetTempFileName();
            try
            {
                new XMLExport(file, grid, false);
                Form1.mainXMLfile?.Close();
                Form1.mainXMLfile = null;
                xml = File.ReadAllText(file);
                return Read(file);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SavedGridReadsBackTheSame()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            // The energy values follow the volumes with the gas's heating value (MJ/m³, 3.6 MJ a kWh).
            EnergyTools.UpdateEnergyValues(sg);
            Assert.Equal(10000 * sg.selectedGas.Hi / 3.6, sg.Stations[0].Qmax_E, 6);
            string file = Path.Combine(_dir, "grid.xml");
            new XMLExport(file, grid, false);
            Assert.Equal(0, XMLValidate.Validate(file, @"\xsd\IUF_XML.xsd", null, null));

            var back = Read(file);
            var sg2 = back.SubGrids.Single();
            Assert.Equal("Test", sg2.Municipality);
            Assert.Equal(100, sg2.NominalPressure.mbar, 6);
            Assert.Equal(new[] { "L1", "L2" }, sg2.Pipelines.Select(p => p.Code).OrderBy(c => c));
            Assert.Equal(2000, sg2.Pipelines.Sum(p => p.length.m), 6);
            Assert.Equal(0.1, sg2.Stations.Single(s => s.Code == "S2").p.bar, 6);
            Assert.Equal(2000, sg2.Stations.Single(s => s.Code == "S2").Position.X, 6);
            Assert.Equal(60, sg2.Consumers.Single(c => c.Code == "C1").q.m3h, 6);

            // Saving what was read gives the same file.
            string again = Path.Combine(_dir, "again.xml");
            Form1.mainXMLfile?.Close();
            new XMLExport(again, back, false);
            Form1.mainXMLfile?.Close();
            Assert.Equal(File.ReadAllText(file), File.ReadAllText(again));
        }

        [Fact]
        public void GridFileWithAnElementTheReaderDoesNotKnowStillOpens()
        {
            SubGrid sg;
            string file = Path.Combine(_dir, "extra.xml");
            new XMLExport(file, ModelCalculationTests.SmallGrid(out sg), false);
            Form1.mainXMLfile?.Close();
            Form1.mainXMLfile = null;
            File.WriteAllText(file, File.ReadAllText(file).Replace("</Grid>", "<Extra>1</Extra></Grid>"));
            Assert.Equal(0, XMLValidate.Validate(file, @"\xsd\IUF_XML.xsd", null, null));

            // Read on a thread of its own, so that a reader turning on the element fails the test
            // instead of hanging it.
            Grid back = null;
            var thread = new System.Threading.Thread(() => back = Read(file)) { IsBackground = true };
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(20)), "the grid file was not read within 20 s");
            Assert.Equal(new[] { "L1", "L2" }, back.SubGrids.Single().Pipelines.Select(p => p.Code).OrderBy(c => c));
        }

        /// <summary>
        /// Results that hold the profile customers' connections but no capacity results, as
        /// TelviLia's XmlExport writes them once its capacity results are out of date: every
        /// connection is read, though the profile customers are not in EAN order.
        /// </summary>
        [Fact]
        public void ConnectionsWithoutCapacityResultsReadBackForEveryProfileCustomer()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            sg.Add(new DebietProfile { name = "Flow A" }, false);
            string connections = "";
            foreach (string code in new[] { "P3", "P1", "P2" })
            {
                sg.Add(new ProfileConsumer(ModelCalculationTests.At(900, 0)) { Code = code, Cdef = sg.largeCustomerDefinitions[0], Profile = sg.DebietProfiles[0] }, false);
                connections += "<ProfileCust><EAN>" + code + "</EAN><Position srsName=\"urn:opengis:def:crs:EPSG::28992\"><gml:pos>900 0</gml:pos></Position><Automatic>true</Automatic></ProfileCust>";
            }
            string file = Path.Combine(_dir, "connections.xml");
            new XMLExport(file, grid, false);
            Form1.mainXMLfile?.Close();
            Form1.mainXMLfile = null;
            File.WriteAllText(file, File.ReadAllText(file).Replace("</SubGrid>",
                "<Results><Connections><Timestamp>2024-01-01T00:00:00.000</Timestamp><Comment />" + connections + "</Connections></Results></SubGrid>"));

            var back = Read(file).SubGrids.Single();
            Assert.Equal(new[] { "P1", "P2", "P3" }, back.ProfileConsumers.Where(pc => pc.Autoconnected).Select(pc => pc.Code).OrderBy(c => c));
        }

        /// <summary>
        /// Green+ results saved with the grid: every hour and every error condition reads back,
        /// not only the first of each.
        /// </summary>
        [Fact]
        public void SavedGreenResultsReadBackWithEveryHourAndErrorCondition()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            var error = new GreenPlus.ErrorCondition { Id = "E1" };
            error.Stations.Add(sg.Stations[0]);
            sg.ErrorConditions.Add(error);
            sg.ValidCalculationResults = true;
            sg.greenPlusResults = new GreenPlus.Results { TimeStamp = new DateTime(2024, 1, 1) };
            foreach (int t in new[] { -5, 0, 5 })
            {
                sg.greenPlusResults.Hours.Add(new GreenPlus.HourlyResult { Temp = new Temperature { Celsius = t }, HourlyData = sg.GetCapacityResult() });
                sg.greenPlusResults.ErrorConditionData.Add(new GreenPlus.ErrorResult { Temp = new Temperature { Celsius = t }, ErrorConditionData = error, HourlyData = sg.GetCapacityResult() });
            }
            string file = Path.Combine(_dir, "green.xml");
            new XMLExport(file, grid, true);
            Form1.mainXMLfile?.Close();
            Form1.mainXMLfile = null;

            var results = Read(file).SubGrids.Single().greenPlusResults;
            Assert.Equal(new[] { -5.0, 0, 5 }, results.Hours.Select(h => h.Temp.Celsius));
            Assert.Equal(new[] { -5.0, 0, 5 }, results.ErrorConditionData.Select(e => e.Temp.Celsius));
        }

        [Fact]
        public void FileThatIsNoGridFailsTheValidation()
        {
            string file = Path.Combine(_dir, "other.xml");
            File.WriteAllText(file, "<?xml version=\"1.0\"?><Network><Version>52</Version></Network>");
            Assert.NotEqual(0, XMLValidate.Validate(file, @"\xsd\IUF_XML.xsd", null, null));

            string broken = Path.Combine(_dir, "broken.xml");
            File.WriteAllText(broken, "<?xml version=\"1.0\"?><WorkplanData><Workplan>");
            Assert.NotEqual(0, XmlImport.ReadWorkplanData(broken, new WorkplanData()));
        }
    }
}
