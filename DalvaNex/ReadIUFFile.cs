/*
 * Reads one or more fixed-width IUF text files and turns their records into objects of a SubGrid
 * that is then added to a Grid; it can also convert IUF files to an XML export from command-line
 * arguments. ReadFile opens the file and calls one reader per record type in a fixed order. Each
 * reader takes the line already in hand, handles every consecutive line with its prefix, and
 * leaves the first other line for the next reader. Errors go to a shared log form and can be
 * copied to a StreamWriter. Static state carries the pressure unit, the schematic flag, the line
 * counter and the large-consumption categories from early records to later ones, so one ReadFile
 * call must finish before another starts.
 */
using EGIS.ShapeFileLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DalvaNex
{
    /// <summary>
    /// Holds no instance data: all state lives in the static fields below and is reset or
    /// overwritten at the start of each ReadFile call and by the record readers it drives.
    /// </summary>
    public static class ReadIUFFile
    {
        /// <summary>
        /// Filled by ReadRGV from the RGV records and searched by name in ReadTGGRecord. It is
        /// cleared at each ReadRGV, so categories from one file never reach the consumers of
        /// another.
        /// </summary>
        private static List<Consumption> largeConsumptions = new List<Consumption>();
        /// <summary>
        /// Shared error sink for every reader. ReadFile replaces it with a new form for each file
        /// and closes and disposes it before returning, so its text only lives for one call.
        /// </summary>
        private static XMLLogForm logForm = new XMLLogForm();
       
        /// <summary>
        /// Set from the RGA record and used by ReadRGA and ReadRGKRecord to decide whether pressure
        /// fields are in bar or mbar.
        /// </summary>
        private static bool _bar; //false=mbar, true=bar
        /// <summary>
        /// Set from the RGA record; when true, ReadTGLRecord takes pipeline lengths from the file
        /// and does not compute them from coordinates.
        /// </summary>
        private static bool _schematical;
        /// <summary>
        /// Counts the lines read by ReadLine since the last reset, so error messages can report the
        /// line where a problem was found.
        /// </summary>
        private static long _lineNr;
        /// <summary>
        /// Read-only view of the current line counter, so code outside this class can see how far
        /// the reader got.
        /// </summary>
        public static long LineNr { get => _lineNr; }

            /// <summary>
            /// Returns true only when the file was read and the resulting SubGrid was added to the
            /// grid; on any exception the grid is left without the new SubGrid and false is
            /// returned. Log, when not null, receives every line from the log form whether the read
            /// succeeded or not.
            /// </summary>
            public static bool ReadFile(string fileName, Grid grid, StreamWriter Log)
        {
            bool result = false;
            // The SubGrid is filled record by record and only handed to the grid after all readers
            // and checks have passed.
            SubGrid subGrid = new SubGrid() { Parent = grid };

            // log naar forms trekken
            logForm = new XMLLogForm();
            // The form is shown while the file is read so errors are visible as they are added.
            logForm.Show();
            try
            {
               
                // FileShare.Read lets other readers keep the file open; a missing file raises
                // FileNotFoundException, handled in the catch below.
                using (StreamReader sr = new StreamReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    // The readers must run in this order, since each one expects the line left in
                    // hand by the previous reader and later records depend on earlier ones, such
                    // as materials for pipelines, regulators for stations and consumption
                    // categories for consumers.
                    _lineNr = 0;
                    string line = "";

                    //read all single records
                    ReadRGA(subGrid, sr, ref line);
                    ReadRGK(subGrid, sr, ref line);
                    ReadRGM(subGrid, sr, ref line);
                    ReadRGV(subGrid, sr, ref line);
                    ReadRGR(subGrid, sr, ref line);
                    ReadRGP(subGrid, sr, ref line);
                    ReadRGJ(subGrid, sr, ref line);

                    ReadTGL(subGrid, sr, ref line);
                    ReadTGS(subGrid, sr, ref line);
                    ReadTGA(subGrid, sr, ref line);
                    ReadTGG(subGrid, sr, ref line);
                    ReadTGH(subGrid, sr, ref line);
                    // Profile consumers refer to flow profiles by code, so TGP records are only
                    // read when RGP records produced at least one profile.
                    if (subGrid.HasProfiles())
                        ReadTGP(subGrid, sr, ref line);
                }       //Sr disposable
                // Both values come only from the RGA record, so a null here means no RGA record
                // was found and the file is rejected by throwing into the catch below.
                if (subGrid.Municipality == null || subGrid.NomPresId == null)
                {
                    throw new Exception(string.Format(Properties.Messages.ReadIUFFile2, Path.GetFileName(fileName))); //'{0}' cannot be read as an IUF file
                }

                subGrid.Pipelines.Exists(delegate (Pipeline p) { return p.material == null; });

                //voeg het standaard gas toe en maak dit aan de active
                Gas g = Gas.FromDefaultGas();
                // The default gas gets its compressibility from the same nominal and minimal
                // pressures as the gases read from RGK records.
                g.CalculateCompressibility(subGrid.NominalPressure, subGrid.minimalPressure);
                // The gas returned by Gases.Add is the one kept and selected, not necessarily the
                // instance passed in.
                g = grid.Gases.Add(g);
                subGrid.selectedGas = g;

                //voeg het subGrid nu toe aan het grid
                grid.Add(subGrid);
                // Reached only when nothing above threw, so false is returned for every failure
                // path.
                result = true;
            }
            catch (Exception ex)
            {
                // FileNotFoundException derives from IOException, so it must be tested first to
                // get its own message.
                if (ex is FileNotFoundException)
                {
                    logForm.AddError(
                        string.Format(Properties.Messages.ReadIUFFile4, Path.GetFileName(fileName))
                        //'{0}' does not exist
                    );
                }
                else if (ex is IOException)
                {
                    logForm.AddError(
                        string.Format(Properties.Messages.ReadIUFFile1, Path.GetFileName(fileName))
                        //'{0}' cannot be read.It is possible the file is already open or is a read-only file.
                    );
                }
                else if (ex is ObjectDisposedException)
                {   //do nothing because this file can not be imported 
                    // No message is logged for this case; the method simply returns false.
                    result = false;
                }
                else logForm.AddError(ex.Message);
            }

            // The log form's text is copied before the form is closed, because closing and
            // disposing it discards that text.
            if (Log != null)
            {
                foreach (var line in logForm.GetText())
                {
                    Log.WriteLine(line);
                }
            }
            // The form is closed and disposed on every path, whether the read succeeded or not.
            logForm.Close();
            logForm.Dispose();

            return result;
        }

        /// <summary>
        /// Copies count characters starting at the zero-based index and trims the result, so a
        /// field of spaces yields an empty string. The index range must lie within the line,
        /// otherwise indexing throws; ReadLine only passes on 64-character lines and the fields
        /// used stay within that width.
        /// </summary>
        static string GetStringPart(int index, int count, string line)
        {
            string s = string.Empty;
            for (int i = 0; i < count; i++)
            {
                s += line[index + i];
            }
            return s.Trim();
        }

        /// <summary>
        /// A field that is empty or not a valid integer yields 0, since the TryParse result is
        /// ignored; callers therefore treat 0 as both the parsed value and the value for a missing
        /// field.
        /// </summary>
        static int GetIntPart(int index, int count, string line)
        {
            string s = GetStringPart(index, count, line);
            int result;
            int.TryParse(s, out result);
            return result;
        }

        /// <summary>
        /// Parsed with the en-US culture, so the decimal separator is a point whatever the machine
        /// settings are; an empty or unparsable field yields 0. For example "  12.50 " becomes
        /// 12.5.
        /// </summary>
        static double GetDoublePart(int index, int count, string line)
        {
            string s = GetStringPart(index, count, line);
            double result;
            CultureInfo cultureInfo = new CultureInfo("en-US", false);
            double.TryParse(s, NumberStyles.Number, cultureInfo, out result);
            return result;
        }

        /// <summary>
        /// Moves the underlying stream back to the start; DiscardBufferedData is needed because
        /// otherwise the reader would keep returning characters it had already buffered from the
        /// old position.
        /// </summary>
        static void RewindFile(StreamReader sr)
        {
            sr.BaseStream.Position = 0;
            sr.DiscardBufferedData();
            _lineNr = 0;
        }

        /// <summary>
        /// Returns true only for a line of exactly 64 characters. At end of file or on a wrong
        /// length, line is set to an empty string and false is returned, so callers' StartsWith
        /// checks fail and their loops end.
        /// </summary>
        private static bool ReadLine(StreamReader sr, ref string line)
        {
            line = sr.ReadLine();
            if (line == null)
            {
                line = "";
                return false;
            }
            _lineNr++;
            // Every record is a fixed 64-character line; a wrong length is logged with its line
            // number but does not stop the file from being read.
            if (line.Length != 64)
            {
                logForm.AddError(string.Format(Properties.Messages.ReadIUFFile13, _lineNr) +                               //line nr="
                                 string.Format(Properties.Messages.ReadIUFFile12, line.Length) //' The length (= {0}) of the line does not equal 64'
                                );
                line = "";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Skips any lines before the first 08RGA line and reads only that one. When it returns,
        /// the line after RGA (or after an RGB line) is in hand for ReadRGK.
        /// </summary>
        private static void ReadRGA(SubGrid subGrid, StreamReader sr, ref string line)
        {
            while (!sr.EndOfStream)
            {
                if (ReadLine(sr, ref line))
                {
                    // Lines that are not RGA, including lines rejected by ReadLine, are passed
                    // over while searching.
                    if (line.StartsWith("08RGA"))
                    {
                        subGrid.Municipality = GetStringPart(14, 8, line);
                        subGrid.NomPresId = GetStringPart(24, 8, line);

                        // A unit flag of 1 means the pressures in this file are in bar; any other
                        // value, including an empty field read as 0, means mbar.
                        _bar = GetIntPart(32, 2, line) == 1;
                        if (_bar)
                            subGrid.NominalPressure.bar = GetDoublePart(34, 8, line);
                        else
                            subGrid.NominalPressure.mbar = GetDoublePart(34, 8, line);

                        // This is a default of 40 percent of the nominal pressure, for example
                        // 10000 Pa nominal gives 4000 Pa; ReadRGKRecord overwrites it with the
                        // value from each RGK record.
                        subGrid.minimalPressure.Pa = subGrid.NominalPressure.Pa * 0.4;

                        // A flag of 1 marks the file as schematic; any other value leaves lengths
                        // to be computed from coordinates.
                        _schematical = GetIntPart(42, 2, line) == 1;

                        // This consumes the line after RGA so that ReadRGK starts with a line in
                        // hand; an RGB record there is skipped.
                        ReadLine(sr, ref line);//inlezen template
                        // At most one RGB line is skipped here; its fields are not used.
                        if (line.StartsWith("08RGB"))
                            ReadLine(sr, ref line);

                        // Leaves the loop after the first RGA record, so any later RGA lines are
                        // not treated as header records.
                        break;//>>RGA  can only excist once
                    }
                }
            }
        }

        /// <summary>
        /// Builds a gas from one RGK line and, as a side effect, sets the subgrid's minimal
        /// pressure in the unit chosen by the RGA flag; with several RGK records, the last one
        /// decides the minimal pressure.
        /// </summary>
        private static Gas ReadRGKRecord(SubGrid subGrid, string line)
        {
            Gas result = new Gas();
            result.Name = GetStringPart(14, 8, line);
            // The density field is multiplied by Gas.sm_air before it is stored.
            result.DichtheidNormaalCondities = GetDoublePart(22, 10, line) * Gas.sm_air;
            result.DynamischeViscositeit = GetDoublePart(34, 12, line);
            if (_bar)
                subGrid.minimalPressure.bar = GetDoublePart(52, 10, line);
            else
                subGrid.minimalPressure.mbar = GetDoublePart(52, 10, line);

            // Compressibility is computed with the minimal pressure just read, so it must come
            // after the assignment above.
            result.CalculateCompressibility(subGrid.NominalPressure, subGrid.minimalPressure);

            return result;
        }

        /// <summary>
        /// Adds one gas for each consecutive RGK line. The loop condition checks the stream, not
        /// the line in hand, so a matching line that is the last line of the file ends the loop
        /// without being processed; the same holds for the other record loops below.
        /// </summary>
        private static void ReadRGK(SubGrid subGrid, StreamReader sr, ref string line)
        {
            while (!sr.EndOfStream)
            {
                // A non-RGK line is left in line for the next reader.
                if (line.StartsWith("08RGK"))
                {
                    Gas g = ReadRGKRecord(subGrid, line);
                    subGrid.Add(((object)g), false);
                    ReadLine(sr, ref line);
                }
                else break;
            }
        }

        /// <summary>
        /// Builds a material and diameter entry from one RGM line; its name is the family name
        /// followed by the outside diameter in mm, which ReadTGLRecord later looks up by name and
        /// diameter.
        /// </summary>
        private static MaterialDiameter ReadRGMRecord(string line, Pressure pressure)
        {
            MaterialDiameter result = new MaterialDiameter();
            result.materialFamily = new MaterialFamily() { name = GetStringPart(14, 8, line) };
            result.outsideDiameter.mm = GetDoublePart(24, 8, line);
            result.insideDiameter.mm = GetDoublePart(34, 8, line);
            double barrovalue = GetDoublePart(44, 8, line);
            double mbarrovalue = GetDoublePart(54, 8, line);
            // Of the two roughness columns, the one at column 54 is used when the nominal pressure
            // is 1 bar or more, and the one at column 44 otherwise; for example 4 bar uses column
            // 54 and 100 mbar uses column 44.
            result.roughness.mm = (pressure.bar >= 1.0) ? mbarrovalue : barrovalue;
            result.name = string.Format("{0} {1}", result.FamilyName, result.outsideDiameter.mm);
            return result;
        }

        /// <summary>
        /// Adds one material entry for each consecutive RGM line, passing the nominal pressure that
        /// decides which roughness column is used.
        /// </summary>
        private static void ReadRGM(SubGrid subGrid, StreamReader sr, ref string line)
        {
            while (!sr.EndOfStream)
            {
                if (line.StartsWith("08RGM"))
                {
                    var mat = ReadRGMRecord(line, subGrid.NominalPressure);
                    subGrid.Add(((object)mat), false);
                    ReadLine(sr, ref line);
                }
                else break;
            }
        }



        /// <summary>
        /// Reads one consumption category from an RGV line; the name becomes the key used by
        /// small-customer definitions and large-consumer lookups.
        /// </summary>
        private static Consumption ReadRGVRecord(string line)
        {
            Consumption result = new Consumption();
            result.name = GetStringPart(12, 6, line);
            // Only the letter G in column 18 marks a large consumption; any other character,
            // including a space, does not.
            result.isLargeConsumption = GetStringPart(18, 1, line) == "G";
            result.aansluitWaarde = GetDoublePart(22, 9, line);
            result.description = GetStringPart(31, 20, line);
            return result;
        }

        /// <summary>
        /// Non-large categories with a positive value become small-customer definitions named with
        /// the prefix "IUF_". Every category with a positive value is also stored in
        /// largeConsumptions, which ReadTGGRecord later searches.
        /// </summary>
        private static void ReadRGV(SubGrid subGrid, StreamReader sr, ref string line)
        {
            // Cleared here so categories from an earlier file do not match consumers of the
            // current one.
            largeConsumptions.Clear();
            while (!sr.EndOfStream)
            {
                if (line.StartsWith("08RGV"))
                {
                    Consumption cons = ReadRGVRecord(line);
                    // Categories with a value of zero or less, or with an unparsable value, are
                    // dropped entirely.
                    if (cons.aansluitWaarde > 0.0)
                    {
                        if (!cons.isLargeConsumption)
                        {
                            subGrid.Add(
                                (object)new SmallCustomerDefinition()
                                {
                                    // The id is one more than the current number of small-customer
                                    // definitions. The base flow is one tenth of the maximum,
                                    // rounded to 3 decimals, so a value of 1.5 gives a maximum of
                                    // 1.5 and a base of 0.15 m3/h.
                                    id = subGrid.smallCustomerDefinitions.Count + 1,
                                    name = "IUF_" + cons.name,
                                    qmax = new Flow() { m3h = cons.aansluitWaarde },
                                    qbase = new Flow() { m3h = Math.Round(cons.aansluitWaarde / 10.0, 3) }
                                }
                                , false);
                        }
                        // The flag is reset for every stored category; ReadTGGRecord sets it again
                        // when a consumer refers to the category.
                        cons.isLargeConsumption = false;
                        largeConsumptions.Add(cons);
                    }
                    ReadLine(sr, ref line);
                }
                else break;
            }
        }

        /// <summary>
        /// Reads a regulator header line followed by table lines with two values each, up to and
        /// including a line ending in "01". The regulator is only added when that closing line is
        /// found; otherwise an error is logged.
        /// </summary>
        private static void ReadRGRRecord(StreamReader sr, string line, SubGrid subGrid)
        {
            bool summerSet = false;
            bool hasValveFlowPositionTable = false;
            Regulator regulator = new Regulator();
            regulator.idx = GetIntPart(5, 7, line);
            regulator.name = GetStringPart(12, 14, line);
            // A missing or zero index is logged as a format error, but the regulator is still
            // read.
            if (regulator.idx <= 0)
                logForm.AddError(
                    string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr
                    + string.Format(Properties.Messages.ReadIUFFile22)//unexpected file format
                    );

            // Values above 1 are taken as percentages and scaled to fractions, for example 85
            // becomes 0.85, while 0.85 stays as it is.
            double value = GetDoublePart(26, 6, line);
            if (value > 1)
                value = value / 100.0;
            regulator.AC = value;

            value = GetDoublePart(32, 6, line);
            if (value > 1)
                value = value / 100.0;
            regulator.VpAC = value;

            regulator.KG = GetDoublePart(38, 6, line);
            regulator.nominalCapacity.m3h = GetDoublePart(44, 6, line);
            regulator.nominalInletPressure.bar = GetDoublePart(50, 6, line);
            regulator.nominalOutletPressure.mbar = GetDoublePart(56, 6, line);

            // Each following valid line is read as one table row; a line rejected by ReadLine ends
            // the table without the closing marker, so the regulator is not added.
            while (!sr.EndOfStream)
            {
                if (!ReadLine(sr, ref line))
                    break;
                // The table is cleared once, before the first row is added, so rows are not
                // appended to any entries the new Regulator already holds.
                if (!summerSet)
                {
                    summerSet = true;
                    regulator.ValvePositionFlowTable.Clear();
                }
                // Each row holds two values from 10-character fields at columns 2 and 12; values
                // above 1 are scaled from percentages, so 50 becomes 0.5.
                double[] d = new double[2];
                d[0] = GetDoublePart(2, 10, line);
                d[1] = GetDoublePart(12, 10, line);
                if (d[0] > 1.0) d[0] /= 100.0;
                if (d[1] > 1.0) d[1] /= 100.0;
                regulator.ValvePositionFlowTable.Add(d);
                // The last two characters mark continuation: "01" closes the table, any other
                // ending means more rows follow.
                if (line.EndsWith("01"))
                {
                    hasValveFlowPositionTable = true;
                    break;
                }
            }
            // Regulators become available to stations through subGrid.FindRegulator in
            // ReadTGSRecord.
            if (hasValveFlowPositionTable)
                subGrid.Add((object)regulator, false);
            else
                logForm.AddError(
                        string.Format(Properties.Messages.ReadIUFFile13, _lineNr) + //line nr 
                        string.Format(Properties.Messages.ReadIUFFile14, regulator.name)// valvepositonflow table missing for '{0}'
                        );
        }

        /// <summary>
        /// Each call to ReadRGRRecord consumes the header and its table lines; the ReadLine after
        /// it fetches the line following the closing "01" line.
        /// </summary>
        private static void ReadRGR(SubGrid subGrid, StreamReader sr, ref string line)
        {
            while (!sr.EndOfStream)
            {
                if (line.StartsWith("08RGR"))
                {
                    ReadRGRRecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Reads a flow profile header and its value lines up to a line ending in "01"; the profile
        /// is added only when that line is found. Profile consumers look profiles up by name in
        /// ReadTGPRecord.
        /// </summary>
        private static void ReadRGPRecord(StreamReader sr, string line, SubGrid subGrid)
        {
            bool hasProfileValues = false;
            string dateTimeFormat = "yyyyMMddHHmm";
            DebietProfile debietProfile = new DebietProfile();
            debietProfile.name = GetStringPart(5, 8, line);
            while (!sr.EndOfStream)
            {
                if (!ReadLine(sr, ref line))
                    break;
                ProfileValue p = new ProfileValue();

                // The three values are read from consecutive 10-character fields starting at column 2.
                p.rer = GetDoublePart(2, 10, line);
                p.tst = GetDoublePart(12, 10, line);
                p.top = GetDoublePart(22, 10, line);
                // ParseExact throws FormatException on a date that does not match yyyyMMddHHmm;
                // that exception is not caught here, so it reaches the catch in ReadFile and the
                // whole file read fails.
                p.dateUTC = DateTime.ParseExact(GetStringPart(32, 12, line), dateTimeFormat, null);

                debietProfile.profileValues.Add(p);
                // As with regulator tables, "01" at the end marks the last value line of this
                // profile.
                if (line.EndsWith("01"))
                {
                    hasProfileValues = true;
                    break;
                }
            }
            if (hasProfileValues)
                subGrid.Add((object)debietProfile, false);
            else
                logForm.AddError(
                        string.Format(Properties.Messages.ReadIUFFile13, _lineNr) + //line nr 
                        string.Format(Properties.Messages.ReadIUFFile15, debietProfile.name)// profiles missing for '{0}'
                        );
        }

        /// <summary>
        /// Reads consecutive RGP headers, each followed by its own value lines.
        /// </summary>
        private static void ReadRGP(SubGrid subGrid, StreamReader sr, ref string line)
        {
            while (!sr.EndOfStream)
            {
                if (line.StartsWith("08RGP"))
                {
                    
                    ReadRGPRecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else break;
            }
        }

        /// <summary>
        /// A temperature value with its time, read from columns 5 and 15; as in ReadRGPRecord, a
        /// malformed date throws and ends the whole file read.
        /// </summary>
        private static YearTemperatureValue ReadRGJRecord(string line)
        {
            string dateTimeFormat = "yyyyMMddHHmm";
            YearTemperatureValue yearTemperatureValue = new YearTemperatureValue();
            yearTemperatureValue.Temperature.Celsius = GetDoublePart(5, 10, line);
            // The time string must match yyyyMMddHHmm exactly, for example 202001011200 for 12:00
            // on the first day of a year.
            yearTemperatureValue.UTC = DateTime.ParseExact(GetStringPart(15, 12, line), dateTimeFormat, null);
            return yearTemperatureValue;
        }

        /// <summary>
        /// Collects all consecutive RGJ lines into one year-temperature set with a fixed name and
        /// index 1.
        /// </summary>
        private static void ReadRGJ(SubGrid subGrid, StreamReader sr, ref string line)
        {
            YearTemperature yearTemperature = new YearTemperature();
            yearTemperature.Name = "De Bilt";
            yearTemperature.idx = 1;

            while (!sr.EndOfStream)
            {
                if (line.StartsWith("08RGJ"))
                {
                    yearTemperature.YearTemperatureValues.Add(ReadRGJRecord(line));
                    ReadLine(sr, ref line);
                }
                else
                {
                    // When no RGJ line was present, nothing is added, so an empty set never enters
                    // the subgrid on this path.
                    if (yearTemperature.YearTemperatureValues.Count > 0)
                        subGrid.Add(((object)yearTemperature), false);
                    return;
                }
            }
            subGrid.Add(((object)yearTemperature), false);
            // Rewinding puts the reader back at the start so that the profile pass (TGP) can scan
            // the file again; it also resets the line counter. It runs only when the stream ends
            // while still inside RGJ records. If a non-RGJ line stops the loop first, the method
            // adds the values read so far and returns early, without a rewind.
            RewindFile(sr);    //rewind for entering the temperature in profile
        }

        //GEOInformatie = 04: Precisie = 2 (dm)
        private static Point ReadCoordinate(String currentLine, ref int i)
        {
            // An empty Point, with X and Y 0, is returned when no complete coordinate is found;
            // callers check IsEmpty and skip it.
            Point point = new Point();
            string xString = string.Empty, yString = string.Empty;

            // Scans forward from i for the X marker, stopping before the two-character
            // continuation marker at the end of the line.
            while (!currentLine[i].Equals('X'))   //zoeken naar begin coordinaat
            {
                i++;
                if (i >= currentLine.Length - 2) //192 - 07
                    return point;  //end of line
            }

            // Takes the 9 characters after the X marker as the X value, leaving i on its last
            // character.
            for (int j = 0; j != 9; j++)   //lezen van X
                xString += currentLine[++i].ToString();


            // Scans from the end of the X value for the Y marker with the same end-of-line limit.
            while (!currentLine[i].Equals('Y'))   //zoeken naar einde X coordinaat
            {
                i++;
                if (i >= currentLine.Length - 2)
                    return point;  //end of line
            }

            for (int j = 0; j != 9; j++) //lezen van Y
                yString += currentLine[++i].ToString();


            // Moves i past the last Y digit, so a second call on the same line continues with the
            // next coordinate pair.
            i++;    //uit de X...Y... wordt uit dit stukje de Y... uit de volgende range gelezen

            // Convert.ToInt32 throws FormatException if the 9 characters are not a number, which
            // ends the whole file read through ReadFile's catch. Callers divide by 1000, so
            // X001234567 becomes 1234.567.
            point.X = Convert.ToInt32(xString);
            point.Y = Convert.ToInt32(yString);

            return point;
        }

        //RGC = 03
        private static void ReadTGLRecord(StreamReader sr, string line, SubGrid subGrid)
        {
            // Reads a pipeline from a group of lines: a header ending in "00", a data line ending
            // in "01", then coordinate lines starting with "04" up to one ending in "01". It
            // returns without adding anything when the first two lines are malformed, and adds the
            // pipeline only when it has at least two coordinates.
            Pipeline pipeline = new Pipeline() { Parent = subGrid };
            bool hasCoordinates = false;
            // The header must begin with "03" and end with "00"; ReadTGL has already checked the
            // "03TGL" prefix.
            if (line.StartsWith("03") && line.EndsWith("00"))
            {
                string materialName = GetStringPart(14, 8, line);
                Length diameter = new Length();
                diameter.mm = GetDoublePart(24, 8, line);
                // The material is matched on family name and outside diameter, the same two values
                // that make up the names built in ReadRGMRecord. A failed match is logged but the
                // pipeline is still read.
                pipeline.material = subGrid.materials.Find(materialName, diameter);
                if (pipeline.material == null)
                    logForm.AddError(
                        string.Format(Properties.Messages.ReadIUFFile13, _lineNr) //line nr= {0}
                        + string.Format(Properties.Messages.ReadIUFFile5, materialName, diameter.mm, pipeline.Code)// '{0} {1}mm' for line '{2}'
                    );

                // State codes 0 to 3 are mapped as listed; any other value, including an empty
                // field read as 0, gives InService.
                switch (GetIntPart(32, 2, line))    //0- InGereed, 1- buitenGereed, 2=DeAanleg,3=OTB
                {                                   //0- In service, 1- Out of service, 2=In construction, 3=Design
                    case 0: pipeline.state = Pipeline.eState.InService; break;
                    case 1: pipeline.state = Pipeline.eState.OutOfService; break;
                    case 2: pipeline.state = Pipeline.eState.Projected; break;
                    case 3: pipeline.state = Pipeline.eState.Design; break;
                    default: pipeline.state = Pipeline.eState.InService; break;
                }
                pipeline.year = GetIntPart(38, 4, line);
                //kleinverbruiksgroep
                string smallCategory = GetStringPart(42, 6, line);
                int numberOfSmallCategory = GetIntPart(48, 4, line);
                // The header carries two small-customer groups and the data line a third;
                // AddSmallCustomer ignores groups with a count of 0.
                AddSmallCustomer(subGrid, pipeline, smallCategory, numberOfSmallCategory);

                smallCategory = GetStringPart(52, 6, line);
                numberOfSmallCategory = GetIntPart(58, 4, line);
                AddSmallCustomer(subGrid, pipeline, smallCategory, numberOfSmallCategory);

            }
            else
                return; //pipeline record missing, end of procedure
            // ReadLine must come first, so the data line is fetched and checked before any field
            // of it is used.
            if (ReadLine(sr, ref line) && line.StartsWith("03") && line.EndsWith("01"))   //Pipeline data
            {
                string smallCategory = GetStringPart(2, 6, line);
                int numberOfSmallCategory = GetIntPart(8, 4, line);
                AddSmallCustomer(subGrid, pipeline, smallCategory, numberOfSmallCategory);

                pipeline.Code = GetStringPart(12, 10, line);
                pipeline.Name = pipeline.Code; //name in source file not existend
                // Only schematic files take the length from the file; for others the length is
                // computed from the coordinates below.
                if (_schematical)
                    pipeline.length.m = GetDoublePart(22, 10, line);
            }
            else
                return; //pipeline data missing, end of procedure

            // Coordinate lines are read while they start with "04"; a line that does not, or a
            // rejected line, ends the loop without setting hasCoordinates.
            while (!sr.EndOfStream && ReadLine(sr, ref line) && line.StartsWith("04"))   //pipeline cooordinates
            {
                int lineIndex = 0;
                // One line may hold several X…Y… pairs; each call to ReadCoordinate moves
                // lineIndex forward, and the loop stops at the two-character continuation marker.
                while (lineIndex < line.Length - 2)
                {
                    var p = ReadCoordinate(line.ToUpper(), ref lineIndex);
                    if (!p.IsEmpty)
                        pipeline.AddCoordinate(new GeoObjects.GeoPointD(p.X / 1000.0, p.Y / 1000.0, Conversion.eCoordinateSystem.EPSG28992));
                }
                if (line.EndsWith("01"))
                {
                    hasCoordinates = true;
                    break;  //laatste regel gevonden
                }
            }

            // Only a group closed by a line ending in "01" counts; a pipeline with fewer than two
            // points is logged instead of added.
            if (hasCoordinates)
            {
                if (pipeline.Coordinates.Count()>1)
                {
                    // A length of zero from the file, or the default length, is replaced by the
                    // length computed from the coordinates, but only for non-schematic files.
                    if (pipeline.length.m == 0 && !_schematical)
                        pipeline.length.m = pipeline.CalculateLength().m;
                    subGrid.Add((object)pipeline, false);
                }
                else
                    logForm.AddError(
                        string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                        + string.Format(Properties.Messages.ReadIUFFile16, pipeline.Code) + string.Format(" {0}", Properties.Messages.ReadIUFFile23)//';line '{0}'
                        // no coordinates for pipeline '{0}'
                        );
            }
            else
                logForm.AddError(
                    string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                     + string.Format(Properties.Messages.ReadIUFFile16, pipeline.Code)//'{0}' record missing for pipeline '{0}'
                    );
        }

        /// <summary>
        /// Adds a group of aantal small customers of the given category to the pipeline. A count of
        /// 0 is ignored, an empty category with a non-zero count is logged, and the definition is
        /// looked up with the prefix "IUF_" used when ReadRGV created it.
        /// </summary>
        private static void AddSmallCustomer(SubGrid subGrid, Pipeline item, string categorie, int aantal)
        {
            if (aantal == 0)
                return;
            if (string.IsNullOrEmpty(categorie))
            {
                logForm.AddError(
                    string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                    + string.Format(Properties.Messages.ReadIUFFile6, item.Code)//'no kvg-reference for pipeline '{0}' while number of verbruikers not equal to '0'
                );
            }
            else
            {
                // An unknown category is logged and the group is dropped, while the pipeline
                // itself is kept.
                var smallCustomerDefinition = subGrid.FindSCDefinition("IUF_" + categorie);
                if (smallCustomerDefinition != null)
                    item.AddSmallCustomer(new SmallCustomer() { smallCustomerDefinition = smallCustomerDefinition, count = aantal });
                else
                {
                    logForm.AddError(
                    string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                    + string.Format(Properties.Messages.ReadIUFFile7, categorie, item.Code)//'kvg '{0}' not found for pipeline '{1}'
                );
                }
            }
        }

        /// <summary>
        /// Reads consecutive TGL groups; each record call consumes its header, data and coordinate
        /// lines, and the ReadLine after it fetches the next line.
        /// </summary>
        private static void ReadTGL(SubGrid subGrid, StreamReader sr, ref string line)
        {
            while (!sr.EndOfStream)
            {
                if (line.StartsWith("03TGL"))
                {
                    ReadTGLRecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else return;
            }
        }

        /// <summary>
        /// Reads a station from a header line ending in "00", a data line ending in "01" and one
        /// "04" coordinate line. It is added only when all three lines are present.
        /// </summary>
        private static void ReadTGSRecord(StreamReader sr, string line, SubGrid subGrid)
        {
            Station newStation = new Station();
            bool hasCoordinate = false;
            int regid = 0;

            if (line.StartsWith("03") && line.EndsWith("00"))
            {
                // A flag of 1 marks the inlet pressure as bar. Without it, a value below 10 is
                // still taken as bar and anything else as mbar, so 8 gives 8 bar and 100 gives 100
                // mbar.
                bool bValue = GetIntPart(12, 2, line) == 1;//station pressure in bar
                double pressureValue = GetDoublePart(14, 8, line);
                if (bValue)
                    newStation.pin.bar = pressureValue;
                else
                {
                    if (pressureValue < 10)
                        newStation.pin.bar = pressureValue;
                    else
                        newStation.pin.mbar = pressureValue;
                }
                // The outlet pressure follows the same rule as the inlet pressure, using its own
                // flag at column 22.
                bValue = GetIntPart(22, 2, line) == 1;//station pout in bar
                double poutValue = GetDoublePart(24, 8, line);
                if (bValue)
                    newStation.p.bar = poutValue;
                else
                {
                    if (poutValue < 10)
                        newStation.p.bar = poutValue;
                    else
                        newStation.p.mbar = poutValue;
                }
                newStation.qmax.m3h = GetDoublePart(34, 8, line);     //miximaal debiet volgens kenmerk
                // A zero or unparsable capacity is replaced by the fixed large value on the next
                // line, so the station is not limited to zero flow.
                if (newStation.qmax.m3h == 0)
                    newStation.qmax.m3h = 999999;

                // Only a flag of 1 marks the station as limited to its maximum; any other value
                // leaves it open.
                newStation.Limited = GetIntPart(42, 2, line) == 1 ? Station.eStationLimited.limitedMax : Station.eStationLimited.open;
                regid = GetIntPart(44, 8, line);
                newStation.regulator = subGrid.FindRegulator(regid);
                // The number is cast straight to the state enum, so values outside its members are
                // kept as they are.
                newStation.State = (Station.eStationState)GetIntPart(52, 2, line);
            }
            else
            {
                logForm.AddError(
                    string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                    + string.Format(Properties.Messages.ReadIUFFile17, newStation.Code)//'{0} record missing for station '{0}'
                );
                return;  //station record missing, end of procedure
            }
            // ReadLine must come first, so the data line is fetched and checked before any field
            // of it is used.
            if (ReadLine(sr, ref line) && line.StartsWith("03") && line.EndsWith("01"))      //station data
                {
                newStation.Name = GetStringPart(2, 31, line);
                string sValue = GetStringPart(33, 15, line);
                newStation.Code = GetStringPart(52, 10, line);
                // The code from column 52 is used first; when it is blank, the 15-character value
                // at column 33 becomes the code.
                if (string.IsNullOrWhiteSpace(newStation.Code))
                    if (!string.IsNullOrWhiteSpace(sValue))
                        newStation.Code = sValue;
                // A non-blank value other than "0" is also put in front of the name, separated by
                // a space.
                if (!string.IsNullOrWhiteSpace(sValue) && sValue != "0")    //consument.Code opsplitsen met breekteken uit het consumentycode
                    newStation.Name = sValue + " " + newStation.Name;
                if (newStation.regulator == null && regid != 0)
                    logForm.AddError(
                        string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                        + string.Format(Properties.Messages.ReadIUFFile8, regid, newStation.Code)//regulator '{0}' not found for station '{1}'
                    );
            }
            else
            {
                logForm.AddError(
                    string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                    + string.Format(Properties.Messages.ReadIUFFile17, newStation.Code)//'{0} record missing for station '{0}'
                );
                return;  //station data missing, end of procedure
            }
            // Only the first X…Y… pair on the coordinate line is used; a line without one still
            // counts as coordinates, leaving the position unset.
            if (ReadLine(sr, ref line) && line.StartsWith("04"))   //station cooordinates
            {
                int lineIndex = 0;
                {
                    var p = ReadCoordinate(line.ToUpper(), ref lineIndex);
                    if (!p.IsEmpty)
                        newStation.OriginalPosition = new GeoObjects.GeoPointD(p.X / 1000.0, p.Y / 1000.0, Conversion.eCoordinateSystem.EPSG28992);
                }
                hasCoordinate = true;
            }

            if (hasCoordinate)
                subGrid.Add((object)newStation, false);
            else
                logForm.AddError(
                   string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                   + string.Format(Properties.Messages.ReadIUFFile17, newStation.Code)//'{0} record missing for station '{0}'
               );
        }

        /// <summary>
        /// Unlike the other loops, the line must also end in "00", so only header lines start a
        /// station record.
        /// </summary>
        private static void ReadTGS(SubGrid subGrid, StreamReader sr, ref string line)
        {
            while (!sr.EndOfStream)
            {
                if (line.StartsWith("03TGS") && line.EndsWith("00"))
                {
                    ReadTGSRecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else break;
            }
        }

        /// <summary>
        /// Reads a valve from its header line and the next "04" line; the valve is added only when
        /// that coordinate line is present.
        /// </summary>
        private static void ReadTGARecord(StreamReader sr, string line, SubGrid subGrid)
        {
            Valve newValve = new Valve();
            bool hasCoordinates = false;
            // The state number is cast straight to the valve state enum.
            newValve.state = (Valve.eState)GetIntPart(12, 2, line);
            newValve.Code = GetStringPart(22, 10, line);
            newValve.Name = newValve.Code;
            // Only the first X…Y… pair on the coordinate line is used.
            if (ReadLine(sr, ref line) && line.StartsWith("04"))   //valve cooordinates
            {
                int lineIndex = 0;
                {
                    var p = ReadCoordinate(line.ToUpper(), ref lineIndex);
                    if (!p.IsEmpty)
                        newValve.OriginalPosition = new GeoObjects.GeoPointD(p.X / 1000.0, p.Y / 1000.0, Conversion.eCoordinateSystem.EPSG28992);
                }
                hasCoordinates = true;
            }

            if (hasCoordinates)
                subGrid.Add((object)newValve, false);
            else
                logForm.AddError(
                    string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                     + string.Format(Properties.Messages.ReadIUFFile18, newValve.Code)//'{0} record missing for valve '{0}'
                );
        }

        /// <summary>
        /// Reads consecutive TGA groups; each record call consumes two lines.
        /// </summary>
        private static void ReadTGA(SubGrid subGrid, StreamReader sr, ref string line)
        {
            while (!sr.EndOfStream)
            {
                if (line.StartsWith("03TGA"))
                {
                    ReadTGARecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Reads a large consumer. Its process and heat categories are looked up in
        /// largeConsumptions to compute a flow and to find or create a matching large-customer
        /// definition. It is added only when a coordinate line follows and the flow is above zero.
        /// </summary>
        private static void ReadTGGRecord(StreamReader sr, string line, SubGrid subGrid)
        {
            Consumer newConsumer = new Consumer();
            bool hasCoordinates = false;
            string aansluittingCode = string.Empty;

            newConsumer.Name = GetStringPart(7, 15, line);
            newConsumer.Code = GetStringPart(22, 10, line);
            // A blank code is replaced by the name, so the consumer always has an identifier when
            // the name is present.
            if (string.IsNullOrWhiteSpace(newConsumer.Code))
                newConsumer.Code = newConsumer.Name;

            //alle aankomende verbruikers hebben een record, i.c.m. kwg en het aantal dan is dat het jaarverbruk
            //er is dan geen aansluitwaarde maar wordt uit het jaarverbruik berekend
            string codeProces = GetStringPart(32, 6, line);
            double aantalProcess = GetDoublePart(42, 5, line);
            string codeWarmte = GetStringPart(47, 6, line);
            double aantalWarmte = GetDoublePart(57, 5, line);

            // With both counts zero no flow is computed here, so the check on q further down
            // decides whether the consumer is kept.
            if ((aantalProcess + aantalWarmte) > 0)
            {
                // Categories are matched on exact name equality; name is never null, since
                // GetStringPart always returns a string.
                Consumption aansluitingProcess = largeConsumptions.Find(delegate (Consumption cons) { return cons.name.Equals(codeProces); });
                Consumption aansluitingWarmte = largeConsumptions.Find(delegate (Consumption cons) { return cons.name.Equals(codeWarmte); });
                if (aansluitingProcess == null && aansluitingWarmte == null)
                {
                    if (!string.IsNullOrEmpty(codeProces) && aansluitingProcess == null)
                    {
                        logForm.AddError(
                            string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                        + string.Format(Properties.Messages.ReadIUFFile9, codeProces, newConsumer.Code)//kvg reference '{0}' not found for customer '{1}'
                    );
                    }
                    if (!string.IsNullOrEmpty(codeWarmte) && aansluitingWarmte == null)
                    {
                        logForm.AddError(
                            string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                            + string.Format(Properties.Messages.ReadIUFFile9, codeWarmte, newConsumer.Code)//kvg reference '{0}' not found for customer '{1}'
                        );
                    }
                    if (string.IsNullOrEmpty(codeProces) && string.IsNullOrEmpty(codeWarmte))
                    {
                        logForm.AddError(
                            string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                            + string.Format(Properties.Messages.ReadIUFFile10, newConsumer.Code)//kvg '{0} record missing for customer '{0}'
                        );
                    }
                }

                // A category that was not found counts as a value of 1 in the sums below.
                double aansluitWaardeProcess = 1;
                double aansluitWaardeWarmte = 1;

                if (aansluitingProcess != null)
                {
                    aansluitingProcess.isLargeConsumption = true;       //Definition occured in data
                    aansluitWaardeProcess = aansluitingProcess.aansluitWaarde;
                }
                if (aansluitingWarmte != null)
                {
                    aansluitingWarmte.isLargeConsumption = true;       //Definition occured in data
                    aansluitWaardeWarmte = aansluitingWarmte.aansluitWaarde;
                }

                // A process category whose value is 0 is also treated as 1.
                if (aansluitWaardeProcess == 0)
                    aansluitWaardeProcess = 1.0;

                // Example: 2 process units at 10 and 3 heat units at 5 give som 35 and aantal 5,
                // so sfmax is 7. The base takes heat at one tenth: (20 + 1.5) / 5 = 4.3.
                double som = aantalProcess * aansluitWaardeProcess + aantalWarmte * aansluitWaardeWarmte;
                double aantal = (aantalProcess + aantalWarmte);
                double sfmax = som / aantal;
                double sfbase = (aantalProcess * aansluitWaardeProcess + 0.1 * aantalWarmte * aansluitWaardeWarmte) / aantal;

                LargeCustomerDefinition largeCustomerDefinition;
                string dname = "IUF";       //aanmaken jaarverbruikersprofiel

                // With only a heat category that has a positive value, the definition is shared by
                // name, IUF_W plus the category. Otherwise an existing definition is reused when
                // FindLCDefinition finds one for sfmax and sfbase with 0.5 tolerance, and a new
                // one named with _P and _W parts is created only when none is found.
                if (aansluitingProcess == null && aansluitingWarmte != null && aansluitingWarmte.aansluitWaarde > 0)  //only heat
                {
                    dname += "_W" + aansluitingWarmte.name;
                    largeCustomerDefinition = subGrid.largeCustomerDefinitions.Find(delegate (LargeCustomerDefinition lcd) { return lcd.name == dname; });
                    if (largeCustomerDefinition == null)
                    {
                        largeCustomerDefinition = new LargeCustomerDefinition() { name = dname, sfmax = sfmax, sfbase = sfbase };
                        subGrid.Add((object)largeCustomerDefinition, false);
                    }
                }
                else
                {
                    //controleren of deze verbruiksgroep in het grid al voorkomt ( stel tolerantieniveau
                    largeCustomerDefinition = subGrid.FindLCDefinition(sfmax, sfbase, 0.5);

                    if (largeCustomerDefinition == null)      //aanmaken jaarverbruikersprofiel
                    {
                        // Each part is added only for a category that was found and has a positive
                        // value, so the name can stay "IUF" when neither qualifies.
                        if (aansluitingProcess != null && aansluitingProcess.aansluitWaarde > 0)		//for nature production the kwg is P
                            dname += "_P" + aansluitingProcess.name;
                        if (aansluitingWarmte != null && aansluitingWarmte.aansluitWaarde > 0)
                            dname += "_W" + aansluitingWarmte.name;

                        largeCustomerDefinition = new LargeCustomerDefinition() { name = dname, sfmax = sfmax, sfbase = sfbase };
                        subGrid.Add((object)largeCustomerDefinition, false);
                    }
                }
                newConsumer.largeCustomerDefinition = largeCustomerDefinition;
                // The flow is the unit count scaled by the ratio of this consumer's sfmax to the
                // definition's, rounded to 1 decimal. A newly created definition gives a ratio of
                // 1, so 5 units give 5.0; a reused one with sfmax 7.2 gives 5 × 7 / 7.2 ≈ 4.9.
                newConsumer.q = new Flow() { m3h = Math.Round(aantal * (sfmax / largeCustomerDefinition.sfmax), 1) };  //m3/h
            }
            // Only the first X…Y… pair on the coordinate line is used.
            if (ReadLine(sr, ref line) && line.StartsWith("04"))   //consument cooordinates
            {
                int lineIndex = 0;
                {
                    var p = ReadCoordinate(line.ToUpper(), ref lineIndex);
                    if (!p.IsEmpty)
                        newConsumer.OriginalPosition = new GeoObjects.GeoPointD(p.X / 1000.0, p.Y / 1000.0, Conversion.eCoordinateSystem.EPSG28992);
                }
                hasCoordinates = true;
            }

            // A consumer without a positive flow is logged with the same message as one without
            // coordinates.
            if (hasCoordinates && newConsumer.q.m3h > 0)
                subGrid.Add((object)newConsumer, false);
            else
                logForm.AddError(
                   string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                   + string.Format(Properties.Messages.ReadIUFFile19, newConsumer.Code)//'{0} record missing for customer '{0}'
               );
        }

        /// <summary>
        /// Reads consecutive TGG groups; each record call consumes two lines.
        /// </summary>
        private static void ReadTGG(SubGrid subGrid, StreamReader sr, ref string line)
        {
            while (!sr.EndOfStream)
            {
                if (line.StartsWith("03TGG"))
                {
                    ReadTGGRecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else break;
            }
        }

        /// <summary>
        /// Reads a profile consumer: a header with code, yearly volume, profile code, peak flow and
        /// pipeline id, then one "04" line that can hold two coordinate pairs. It is added only
        /// when that line is present.
        /// </summary>
        private static void ReadTGPRecord(StreamReader sr, string line, SubGrid subGrid)
        {
            ProfileConsumer newProfileConsumer = new ProfileConsumer();
            bool hasCoordinates = false;
            newProfileConsumer.Code = GetStringPart(5, 18, line);
            newProfileConsumer.syc.m3y = GetDoublePart(23, 10, line);
            string profileCode = GetStringPart(33, 8, line);
            // The profile is found by the code read from column 33; a missing profile is logged
            // but the consumer is still read.
            newProfileConsumer.Profile = subGrid.FindDebietProfile(profileCode);
            if (newProfileConsumer.Profile == null)
                logForm.AddError(
                    string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                    + string.Format(Properties.Messages.ReadIUFFile11, profileCode)//Verbruiksprofiel '{0}' not found
                );
            newProfileConsumer.PeakConsumption.m3h = GetDoublePart(41, 10, line);
            newProfileConsumer.pipelineId = GetStringPart(51, 10, line);
            // The first pair on this line is the consumer's position and the second one, when
            // present, the connection point.
            if (ReadLine(sr, ref line) && line.StartsWith("04"))   //2e lijn van type 04: connectionpoint op pipeline
            {
                int lineIndex = 0;
                {
                    var p = ReadCoordinate(line.ToUpper(), ref lineIndex);
                    if (!p.IsEmpty)
                        newProfileConsumer.OriginalPosition = new GeoObjects.GeoPointD(p.X / 1000.0, p.Y / 1000.0, Conversion.eCoordinateSystem.EPSG28992);
                }
                // The second pair is only sought when the first call stopped before the
                // continuation marker.
                if(lineIndex< line.Length-2)
                {
                    var p = ReadCoordinate(line.ToUpper(), ref lineIndex);
                    if (!p.IsEmpty)
                        newProfileConsumer.Connection = new GeoObjects.GeoPointD(p.X / 1000.0, p.Y / 1000.0, Conversion.eCoordinateSystem.EPSG28992);
                }
                hasCoordinates = true;
            }

            if (hasCoordinates)
                subGrid.Add((object)newProfileConsumer, false);
            else
                logForm.AddError(
                    string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                    + string.Format(Properties.Messages.ReadIUFFile20, newProfileConsumer.Code)//no geo data for profile '{0}'
                );
        }

        /// <summary>
        /// Only called when the subgrid has profiles; reads consecutive TGP groups, each consuming
        /// two lines.
        /// </summary>
        private static void ReadTGP(SubGrid subGrid, StreamReader sr, ref string line)
        {
            while (!sr.EndOfStream)
            {
                if (line.StartsWith("03TGP"))
                {
                    ReadTGPRecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else break;
            }
        }

        /// <summary>
        /// Reads a height node from its header line and the next "04" line, using its name as its
        /// code; it is added only when that coordinate line is present.
        /// </summary>
        private static void ReadTGHRecord(StreamReader sr, string line, SubGrid subGrid)
        {
            HeightNode newHeightNode = new HeightNode();
            bool hasCoordinates = false;
            string sValue = string.Empty;

            newHeightNode.height.m = GetDoublePart(12, 5, line);
            newHeightNode.Name = GetStringPart(22, 10, line);
            newHeightNode.Code = newHeightNode.Name;

            if (ReadLine(sr, ref line) && line.StartsWith("04"))   //height node cooordinates
            {
                int lineIndex = 0;
                {
                    var p = ReadCoordinate(line.ToUpper(), ref lineIndex);
                    if (!p.IsEmpty)
                        newHeightNode.OriginalPosition = new GeoObjects.GeoPointD(p.X / 1000.0, p.Y / 1000.0, Conversion.eCoordinateSystem.EPSG28992);
                }
                hasCoordinates = true;
            }

            if (hasCoordinates)
                subGrid.Add((object)newHeightNode, false);
            else
                logForm.AddError(
                   string.Format(Properties.Messages.ReadIUFFile13, _lineNr)//line nr 
                   + string.Format(Properties.Messages.ReadIUFFile21, newHeightNode.Code)//'{0} record missing for height node '{0}'
               );
        }

        /// <summary>
        /// Reads consecutive TGH groups; each record call consumes two lines.
        /// </summary>
        private static void ReadTGH(SubGrid subGrid, StreamReader sr, ref string line)
        {
            while (!sr.EndOfStream)
            {
                if (line.StartsWith("03TGH"))
                {
                    ReadTGHRecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else break;
            }
        }

        //Conversion.exe voor IUF files
        public static void ConvertIUFtoXML(string[] arg)
        {
            // Expected arguments are "-i" followed by input files, then optionally "-o" with an
            // output file, then optionally +l, +l0 or +l1 with an optional log file name; flag
            // matching ignores case. For example "-i net1 net2 -o out.xml +l" reads net1.iuf and
            // net2.iuf, writes out.xml and logs to net1.log.
            int i = 0;
            int len = arg.Length;

            List<string> filenames = new List<string>();
            string logFile = "";                   //-l log met zelfde naam als eerste input bestand
            string xmlFile = String.Empty;

            // Skips every argument up to and including the first "-i"; without "-i" the index
            // reaches the end, no files are collected and the method returns.
            while (i < len && arg[i++].ToLower() != "-i") { }

            // Input names are collected until an argument starting with "-" or "+".
            while (i < len && (!arg[i].StartsWith("-") && !arg[i].StartsWith("+")))
            {
                //make sure input file has .iuf as extension
                if (arg[i].StartsWith("\""))
                {
                    arg[i] = arg[i].Trim('\"');
                }
                // The extension is replaced by .iuf whatever was given, so "net1.txt" and "net1"
                // both become net1.iuf.
                arg[i] = Path.ChangeExtension(arg[i], "iuf");
                filenames.Add(arg[i++]);
            }

            // Nothing is converted without at least one input file.
            if (filenames.Count <= 0)
                return;

            // The output name is only taken when it follows "-o" and does not start with "-" or
            // "+"; otherwise it stays empty and is derived below.
            if ((i < len) && (arg[i].ToLower() == "-o") && (++i < len) && (!arg[i].StartsWith("-") && !arg[i].StartsWith("+")))
                xmlFile = arg[i++];       //- outputfile exists

            if (i < len)
            {
                // The log name defaults to the first input file; the three forms of the flag are
                // handled alike here.
                if (arg[i].ToLower() == "+l" || arg[i].ToLower() == "+l0" || arg[i].ToLower() == "+l1")                       //+l, +l0 or +l1 -> there is a log file, +l1=debug log
                {
                    logFile = filenames[0];
                    // An argument after the flag that does not start with "+" is taken as the log
                    // file name; its extension is then set to .log.
                    if (++i < len && !arg[i].StartsWith("+"))   //+L exists
                        logFile = arg[i];
                    logFile = Path.ChangeExtension(logFile, "log");    //nieuwe log file samenstellen
                }
            }
            // Without -o, the output is the first input name with an .xml extension.
            if (string.IsNullOrEmpty(xmlFile))
            {
                xmlFile = filenames[0];
                xmlFile = Path.ChangeExtension(xmlFile, "xml");    //nieuwe xml file samenstellen
            }

            //IUF file converteren
            Grid grid = new Grid();
            System.IO.StreamWriter logWriter = null;
            if (!String.IsNullOrEmpty(logFile))
                logWriter = new System.IO.StreamWriter(logFile);
            // All input files are read into the same grid, each as its own SubGrid; a file that
            // fails is reported on the console and the rest are still read.
            foreach (var filename in filenames)
            {
                if (!ReadIUFFile.ReadFile(filename, grid, logWriter))
                    Console.WriteLine(string.Format(Properties.Messages.ReadIUFFile3, filename));       //File '{0}' not found - stop execution
            }

            if (logWriter != null)
            {
                logWriter.Close();
                logWriter.Dispose();
            }

            // The export runs through the XMLExport constructor; the instance is not kept
            // afterwards.
            XMLExport xmlDalvaNex = new XMLExport(xmlFile, grid, false);
        }
    }
}
