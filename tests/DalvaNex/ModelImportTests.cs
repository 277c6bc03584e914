/*
 * Writes small fixed-width IUF files, converts each with ReadIUFFile.ConvertIUFtoXML as the -i/-o
 * command line does, and reads the resulting grid XML back with XmlImport to check municipality,
 * pressures, pipeline, station, profile and year temperatures. Record and Coordinates build the
 * 64-character lines, with fields at fixed columns and a two-character suffix at the end. Each
 * test instance works in its own temporary directory, which Dispose removes after closing
 * Form1.mainXMLfile.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using DalvaNex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// IUF import: a small IUF file written here converts to a grid XML file (the -i job).
    /// </summary>
    // XMLExport keeps the saved file open in the static Form1.mainXMLfile, so these tests do not
    // run at the same time.
    [Collection("Form1.mainXMLfile")]
    public class ModelImportTests : IDisposable
    {
        /// <summary>
        /// The GUID makes the directory unique per instance, so both tests can write net.iuf and
        /// net.xml without touching each other's files.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "dnx-iuf-" + Guid.NewGuid().ToString("N"));

        public ModelImportTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // The static file is closed and cleared before the directory is deleted, so no stream
            // is left holding a file inside it.
            Form1.mainXMLfile?.Close();
            Form1.mainXMLfile = null;
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// A 64-character IUF record: the fields at their columns, the suffix in the last two.
        /// </summary>
        static string Record(string prefix, string suffix, params object[] fields)
        {
            // Starting from spaces leaves every column that no field covers blank, as the
            // fixed-width format expects.
            char[] line = new string(' ', 64).ToCharArray();
            prefix.CopyTo(0, line, 0, prefix.Length);
            // The fields come in pairs of a column (boxed int) and a value; for example 14,
            // "Testdorp" fills columns 14 to 21.
            for (int i = 0; i < fields.Length; i += 2)
            {
                string text = fields[i + 1].ToString();
                text.CopyTo(0, line, (int)fields[i], text.Length);
            }
            // The suffix must have at least two characters; it always fills columns 62 and 63,
            // overwriting any field that reached them.
            suffix.CopyTo(0, line, 62, 2);
            return new string(line);
        }

        /// <summary>
        /// Coordinates in mm, nine digits each.
        /// </summary>
        static string Coordinates(string suffix, params long[] xy)
        {
            // Each point adds "X" and "Y" with nine zero-padded digits, so two points take 2 + 40
            // = 42 characters before padding to 62; for example 155000000 mm becomes X155000000,
            // which is 155000 m.
            string s = "04";
            for (int i = 0; i < xy.Length; i += 2)
                s += string.Format("X{0:D9}Y{1:D9}", xy[i], xy[i + 1]);
            return s.PadRight(62) + suffix;
        }

        [Fact]
        public void IufFileConvertsToGridXml()
        {
            string iuf = Path.Combine(_dir, "net.iuf");
            File.WriteAllLines(iuf, new[]
            {
                Record("08RGA", "  ", 14, "Testdorp", 24, "100MBAR", 32, " 0", 34, "100", 42, " 0"),
                Record("08RGK", "  ", 14, "Aardgas", 22, "0.644", 34, "0.0000110", 52, "25"),
                Record("08RGM", "  ", 14, "PE", 24, "110", 34, "100", 44, "0.01"),
                Record("03TGL", "00", 14, "PE", 24, "110", 32, " 0", 38, "1990"),
                Record("03", "01", 12, "L1"),
                Coordinates("01", 155000000, 463000000, 155300000, 463400000),
                Record("03TGS", "00", 12, " 1", 14, "4", 22, " 0", 24, "100", 34, "1500", 42, " 0", 44, "0", 52, " 0"),
                Record("03", "01", 2, "Station Noord", 52, "S1"),
                Coordinates("  ", 155000000, 463000000),
                Record("99END", "  "),
            });
            string xml = Path.Combine(_dir, "net.xml");
            // The arguments are the same pairs the command line passes: -i for the IUF file and -o
            // for the XML file.
            ReadIUFFile.ConvertIUFtoXML(new[] { "-i", iuf, "-o", xml });
            Form1.mainXMLfile?.Close();

            // Zero means the converted file passes the grid schema, the same check the other file
            // tests use.
            Assert.Equal(0, XMLValidate.Validate(xml, @"\xsd\IUF_XML.xsd", null, null));
            var grid = new Grid();
            using (var reader = XmlReader.Create(xml, XmlImport.Settings))
                XmlImport.ReadGrid(reader, grid);
            var sg = grid.SubGrids.Single();
            Assert.Equal("Testdorp", sg.Municipality);
            Assert.Equal(100, sg.NominalPressure.mbar, 6);
            // The minimal pressure comes from the "25" in column 52 of the RGK record.
            Assert.Equal(25, sg.minimalPressure.mbar, 6);
            var pipe = sg.Pipelines.Single();
            Assert.Equal("L1", pipe.Code);
            Assert.Equal("PE 110", pipe.material.name);
            // The pipeline runs from (155000, 463000) to (155300, 463400) in metres, so its length
            // is sqrt(300² + 400²) = 500.
            Assert.Equal(500, pipe.length.m, 6);
            var station = sg.Stations.Single();
            Assert.Equal("S1", station.Code);
            Assert.Equal(4, station.pin.bar, 6);
            Assert.Equal(100, station.p.mbar, 6);
            Assert.Equal(1500, station.qmax.m3h, 6);
            // OriginalPosition keeps the file's coordinate in metres, here 155000000 mm divided by
            // 1000.
            Assert.Equal(155000, station.OriginalPosition.X, 6);
        }

        /// <summary>
        /// An RGB record after RGA, a flow profile and year temperatures followed by the pipelines:
        /// the RGB record stopped every later reader, the profile's three values all came from its
        /// first field, and the temperatures were dropped.
        /// </summary>
        [Fact]
        public void IufRgbProfileAndYearTemperaturesAreRead()
        {
            string iuf = Path.Combine(_dir, "net.iuf");
            File.WriteAllLines(iuf, new[]
            {
                Record("08RGA", "  ", 14, "Testdorp", 24, "100MBAR", 32, " 0", 34, "100", 42, " 0"),
                Record("08RGB", "  "),
                Record("08RGK", "  ", 14, "Aardgas", 22, "0.644", 34, "0.0000110", 52, "25"),
                Record("08RGM", "  ", 14, "PE", 24, "110", 34, "100", 44, "0.01"),
                Record("08RGP", "  ", 5, "Flow A"),
                Record("  ", "01", 2, "1", 12, "2", 22, "3", 32, "202401010000"),
                Record("08RGJ", "  ", 5, "4.5", 15, "202401010000"),
                Record("08RGJ", "  ", 5, "5.5", 15, "202401010100"),
                Record("03TGL", "00", 14, "PE", 24, "110", 32, " 0", 38, "1990"),
                Record("03", "01", 12, "L1"),
                Coordinates("01", 155000000, 463000000, 155300000, 463400000),
                Record("99END", "  "),
            });
            string xml = Path.Combine(_dir, "net.xml");
            ReadIUFFile.ConvertIUFtoXML(new[] { "-i", iuf, "-o", xml });
            Form1.mainXMLfile?.Close();

            var grid = new Grid();
            using (var reader = XmlReader.Create(xml, XmlImport.Settings))
                XmlImport.ReadGrid(reader, grid);
            var sg = grid.SubGrids.Single();
            Assert.Equal(25, sg.minimalPressure.mbar, 6);
            Assert.Equal("L1", sg.Pipelines.Single().Code);
            var value = sg.DebietProfiles.Single().profileValues.Single();
            // The three values sit at columns 2, 12 and 22 of the record after RGP, so 1, 2 and 3
            // show that each one is read from its own field.
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, new[] { value.rer, value.tst, value.top });
            // Both RGJ records land in one year-temperature set, in file order: 4.5 and then 5.5.
            Assert.Equal(new[] { 4.5, 5.5 }, sg.yearTemperatures.Single().YearTemperatureValues.Select(v => v.Temperature.Celsius));
        }
    }
}
