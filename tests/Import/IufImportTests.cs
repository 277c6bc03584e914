/*
 * Builds IUF files from fixed-width 64-character records and checks what IUF.ReadFile makes of
 * them. The area record becomes one subgrid, and a pipeline with its material, a station and a
 * consumer each come with a 04 coordinate record after them. Log collects the messages ReadFile
 * reports, so a test can assert on them. Two tests change the written lines: one inserts a record
 * the reader must skip, the other shortens one so that it is reported with its line number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IUFImport;
using Xunit;

namespace Tests.Import
{
    public class IufImportTests
    {
        private class Log : IProgress<string>
        {
            public readonly List<string> Lines = new List<string>();
            /// <summary>
            /// Report only appends, so Lines keeps the order in which ReadFile reported.
            /// </summary>
            public void Report(string value) => Lines.Add(value);
        }

        // An IUF record: 64 characters, each field at its column.
        private static string Rec(string start, string end, params (int col, string text)[] fields)
        {
            // Starts from 64 spaces. Start goes at column 0, each field at its column, and end is
            // right-aligned, so "01" fills columns 62 and 63. A field running past column 63 makes
            // CopyTo throw.
            var line = new string(' ', 64).ToCharArray();
            start.CopyTo(0, line, 0, start.Length);
            foreach (var (col, text) in fields)
            {
                text.CopyTo(0, line, col, text.Length);
            }
            end.CopyTo(0, line, 64 - end.Length, end.Length);
            return new string(line);
        }

        private static string WriteIuf(string pipelineSecondLine = null)
        {
            // The pipeline's 03TGL record and its second line, which carries the code L1, are
            // followed by a 04 record. Its two points, X155000000 and X155100000, make up the 100
            // m pipe asserted below.
            var lines = new List<string>
            {
                Rec("08RGA", "", (14, "Dorp"), (24, "NET1"), (32, "00"), (34, "100"), (42, "00")),
                Rec("08RGM", "", (14, "PE"), (24, "110"), (34, "97.4"), (44, "0.01"), (54, "0.01")),
                Rec("03TGL", "00", (14, "PE"), (24, "110"), (32, "03"), (38, "1990")),
                pipelineSecondLine ?? Rec("03", "01", (12, "L1")),
                Rec("04X155000000Y463000000X155100000Y463000000", "01"),
                Rec("03TGS", "00", (12, "01"), (14, "8"), (22, "00"), (24, "100"), (34, "500"), (52, "00")),
                Rec("03", "01", (2, "Station A"), (52, "S1")),
                Rec("04X155000000Y463000000", "01"),
                Rec("03TGG", "", (7, "Bakkerij"), (22, "C1"), (42, "10"), (57, "0")),
                Rec("04X155050000Y463010000", "01"),
            };
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".iuf");
            File.WriteAllLines(file, lines);
            return file;
        }

        [Fact]
        public void IufFileBecomesGridWithOneSubgrid()
        {
            string file = WriteIuf();
            try
            {
                var grid = IUF.ReadFile(file, new Log());

                var sub = Assert.Single(grid.SubGrids);
                Assert.Equal("Dorp", sub.Municipality);
                Assert.Equal("NET1", sub.NomPresId);
                Assert.Equal(10000, sub.NominalPressure_Pa, 6);

                var pipe = Assert.Single(sub.Pipelines);
                Assert.Equal("L1", pipe.Code);
                Assert.Equal("PE 110", pipe.Material.Name);
                Assert.Equal(2, pipe.Coordinates.Count);
                Assert.Equal(100, pipe.Length_m, 3);

                var station = Assert.Single(sub.Stations);
                Assert.Equal("S1", station.Code);
                // The 8 and the 100 in the station's 03TGS record come out as 800000 and 10000 Pa.
                Assert.Equal(800000, station.Pinnom_Pa, 6);
                Assert.Equal(10000, station.Pset_Pa, 6);

                var consumer = Assert.Single(sub.Consumers);
                Assert.Equal("C1", consumer.Code);
                Assert.Equal(10, consumer.Q_m3h, 6);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RgbRecordAfterRgaIsSkipped()
        {
            string file = WriteIuf();
            try
            {
                var lines = File.ReadAllLines(file).ToList();
                // Inserted straight after the 08RGA record; the material in the 08RGM record that
                // follows must still be read.
                lines.Insert(1, Rec("08RGB", ""));
                File.WriteAllLines(file, lines);

                var sub = Assert.Single(IUF.ReadFile(file, new Log()).SubGrids);
                Assert.Equal("PE 110", Assert.Single(sub.Pipelines).Material.Name);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void BrokenRecordIsReportedWithItsLine()
        {
            // Dropping the first character leaves the pipeline's second line, the file's fourth,
            // with 63 characters.
            string file = WriteIuf(Rec("03", "01", (12, "L1")).Substring(1));
            try
            {
                var log = new Log();
                var grid = IUF.ReadFile(file, log);

                // The broken record costs the pipeline, but the rest of the file still makes a
                // subgrid, and the fault goes to the log instead of being thrown.
                Assert.Empty(grid.SubGrids.Single().Pipelines);
                Assert.Contains("Line 4: a record has 64 characters, this line has 63.", log.Lines);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
