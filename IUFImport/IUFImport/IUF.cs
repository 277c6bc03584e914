/*
 * Reads a fixed-width text file in which every valid line is exactly 64 characters, and builds a
 * Grid holding one SubGrid of gas, materials, customer definitions, regulators, profiles,
 * temperatures, pipelines, stations, valves, consumers and height nodes. ReadFile calls one
 * section reader per record kind in a fixed order, and all of them share a single StreamReader and
 * one ref line. Each section reader expects line to hold its first candidate record and leaves the
 * first non-matching line for the next reader. State parsed early, such as the pressure unit flag,
 * the schematic flag and the collected consumptions, is kept in static fields that later readers
 * rely on. Any exception while reading makes ReadFile report a message and return null.
 */
using ZaldeRex;
using ZaldeRex.Enums;
using ZaldeRex.Green;
using IreneIUFImport;
using TelviLia;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using UnitsConversion;
namespace IUFImport
{
    public class IUF
    {
        /// <summary>
        /// Units singleton used for every bar, millibar, Pascal and absolute-bar conversion below.
        /// </summary>
        private static readonly UnitsConversion.Units converter = UnitsConversion.Units.Instance;
        /// <summary>
        /// Filled by ReadRGV with every consumption whose value is above zero and looked up by name
        /// in ReadTGGRecord. It is static and is cleared only at the start of ReadRGV, so its
        /// contents outlive a ReadFile call.
        /// </summary>
        private static readonly List<Consumption> largeConsumptions = new List<Consumption>();
        /// <summary>
        /// Set from the RGA header; when true, the nominal pressure and the RGK minimal pressure
        /// are read as bar, otherwise as millibar.
        /// </summary>
        private static bool _bar;
        /// <summary>
        /// Set from the RGA header; when true, pipeline lengths come from the file instead of being
        /// computed from their coordinates.
        /// </summary>
        private static bool _schematical;

        /// <summary>
        /// Counts lines consumed by ReadLine. It is reset at the start of ReadFile and by
        /// RewindFile, and is placed in the progress messages to point at the line that caused a
        /// report.
        /// </summary>
        private static long _lineNr;
        public static long LineNr { get { return _lineNr; } }

        /// <summary>
        /// Progress sink for the current ReadFile call; every report is made with ?. so a null sink
        /// silently drops messages.
        /// </summary>
        private static IProgress<string> _progress;

        /// <summary>
        /// Returns the built grid, or null when the file is missing, unreadable, lacks the header
        /// values, or any parser throws (for example, a malformed date or coordinate). In every
        /// failure case the message is sent through progress rather than thrown to the caller.
        /// </summary>
        public static IGrid ReadFile(string fileName, IProgress<string> progress)
        {
            Grid grid = new Grid();
            // The default gas is cloned and registered first, so the grid has at least one gas
            // even when the file supplies none.
            IGas standaardGas = Grid.DefaultGas.DeepClone();
            standaardGas.Idx = grid.GetNextGasIdx();
            grid.Gases.Add(standaardGas);

            _progress = progress;
            _progress?.Report(string.Format("Read file:{0}", fileName));
            // All records are gathered into this one SubGrid; it is attached to the grid only
            // after every section has been read successfully.
            SubGrid subGrid = new SubGrid { Parent = grid, Color = grid.GetNextDefaultSubGridColor };
            try
            {
                using (StreamReader sr = new StreamReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    // The counter is reset before reading, because it is static and would
                    // otherwise continue from a previous file.
                    _lineNr = 0;
                    string currentLine = "";
                    // The order matters: RGK uses the pressures from RGA, TGL needs the materials
                    // from RGM and the small-customer definitions from RGV, TGS needs the
                    // regulators from RGR, TGG needs the consumptions from RGV, and TGP needs the
                    // profiles from RGP.
                    ReadRGA(subGrid, sr, ref currentLine);
                    ReadRGK(subGrid, sr, ref currentLine);
                    ReadRGM(subGrid, sr, ref currentLine);
                    ReadRGV(subGrid, sr, ref currentLine);
                    ReadRGR(subGrid, sr, ref currentLine);
                    ReadRGP(subGrid, sr, ref currentLine);
                    ReadRGJ(subGrid, sr, ref currentLine);
                    ReadTGL(subGrid, sr, ref currentLine);
                    ReadTGS(subGrid, sr, ref currentLine);
                    ReadTGA(subGrid, sr, ref currentLine);
                    ReadTGG(subGrid, sr, ref currentLine);
                    ReadTGH(subGrid, sr, ref currentLine);
                    // Profile consumers are read only when at least one flow profile was accepted,
                    // because each of them refers to a profile by name.
                    if (subGrid.FlowProfiles.Count > 0) { ReadTGP(subGrid, sr, ref currentLine); }
                }
                // Both values come only from the RGA record, so a file without one ends here. The
                // exception is caught by the general handler below, so the caller gets null and
                // the ReadIUFFile01 report.
                if (subGrid.Municipality == null || subGrid.NomPresId == null)
                { throw new Exception(string.Format(Messages.ReadIUFFile02, Path.GetFileName(fileName))); }
                // A null gas is possible only if ReadRGK never entered its loop because the stream
                // had already ended. In that case the cloned default gas is used.
                if (subGrid.Gas == null)
                {
                    subGrid.Gas = grid.Gases.FirstOrDefault();
                }
                else
                {
                    // The gas built from the file is given a fresh index as it is now added to
                    // grid.Gases, after the default gas.
                    subGrid.Gas.Idx = grid.GetNextGasIdx();
                    grid.Gases.Add(subGrid.Gas);
                }

                grid.InitializeSubGridResult(subGrid);
                grid.SubGrids.Add(subGrid);
                EnergyTools.UpdateEnergyValues(subGrid);
            }
            catch (FileNotFoundException)
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile04, Path.GetFileName(fileName)));
                // Each handler returns null, so callers must treat null as a failed import.
                return null;
            }
            catch (IOException)
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile01, Path.GetFileName(fileName)));
                return null;
            }
            catch (Exception)
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile01, Path.GetFileName(fileName)));
                return null;
            }
            // Coordinates read from the file are created with eCoordinateSystem.Rd, and the grid's
            // coordinate-system option is set to match.
            grid.CapacityOptions.CS = eCoordinateSystem.Rd;
            return grid;
        }

        /// <summary>
        /// Concatenates count characters starting at index and trims the result, for example "  PE
        /// " becomes "PE". A null line yields an empty string. A line shorter than index + count
        /// throws, which ReadLine prevents by accepting only 64-character lines.
        /// </summary>
        private static string GetstringPart(int index, int count, string line)
        {
            string result = string.Empty;
            if (line != null)
                for (int i = 0; i < count; i++) result += line[index + i];
            return result.Trim();
        }

        /// <summary>
        /// A field that is blank or not an integer yields 0, so callers cannot tell a zero in the
        /// file from a missing value.
        /// </summary>
        private static int GetIntPart(int index, int count, string line)
        {
            int.TryParse(GetstringPart(index, count, line), out var result);
            return result;
        }

        /// <summary>
        /// Parses with en-US rules, so "12.5" is 12.5 whatever the machine's culture is; a field
        /// that fails to parse yields 0.
        /// </summary>
        private static double GetDoublePart(int index, int count, string line)
        {
            CultureInfo cultureInfo = new CultureInfo("en-US", false);
            double.TryParse(GetstringPart(index, count, line), NumberStyles.Number, cultureInfo, out var result);
            return result;
        }

        /// <summary>
        /// Moves the reader back to the start of the file and resets the line counter. Used only by
        /// ReadRGJ when the stream ends inside its records.
        /// </summary>
        private static void RewindFile(StreamReader sr)
        {
            sr.BaseStream.Position = 0;
            // The StreamReader buffers ahead, so the buffer must be discarded after moving
            // BaseStream, or the next read would return stale buffered text.
            sr.DiscardBufferedData();
            _lineNr = 0;
        }

        /// <summary>
        /// Reads the next line into line and counts it. Returns true only for a line of exactly 64
        /// characters.
        /// </summary>
        private static bool ReadLine(StreamReader sr, ref string line)
        {
            line = sr.ReadLine();
            _lineNr++;
            // A short or long line, and the null returned at end of stream, are all reported and
            // replaced by "". As a result, no prefix check in the section readers matches them.
            if (line?.Length != 64)
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile12, line?.Length));
                line = "";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Scans forward, skipping any other lines, until the first 08RGA record, then reads
        /// nominal pressure, units and flags from it. Municipality and NomPresId stay null if no
        /// such record exists.
        /// </summary>
        private static void ReadRGA(SubGrid subGrid, StreamReader sr, ref string line)
        {
            _progress?.Report(Messages.STATUSBAR_ReadRGA);
            // Lines before the header are consumed without being examined, so the header need not
            // be the first line.
            while (!sr.EndOfStream)
            {
                // ReadLine runs first, so a line of the wrong length is reported and skipped
                // before the prefix test.
                if (ReadLine(sr, ref line) && line != null && line.StartsWith("08RGA"))
                {
                    subGrid.Municipality = GetstringPart(14, 8, line);
                    subGrid.NomPresId = GetstringPart(24, 8, line);
                    // A unit field of 1 means bar; any other value, including a blank field, means
                    // millibar for the RGA and RGK pressures.
                    _bar = GetIntPart(32, 2, line) == 1;

                    double val = GetDoublePart(34, 8, line);
                    subGrid.NominalPressure_Pa = _bar
                        ? UnitsConversion.Units.Convert(converter.Bar, converter.Pascal, val)
                        : UnitsConversion.Units.Convert(converter.Millibar, converter.Pascal, val);

                    // The minimal pressure defaults to 0.4 of nominal, for example 100 mbar =
                    // 10000 Pa gives 4000 Pa; an RGK record overrides it.
                    subGrid.MinimalPressure_Pa = subGrid.NominalPressure_Pa * 0.4;

                    // This flag is read later by ReadTGLRecord to decide where pipeline lengths
                    // come from.
                    _schematical = GetIntPart(42, 2, line) == 1;

                    // The line after RGA is left for ReadRGK; an RGB record there is skipped.
                    ReadLine(sr, ref line);
                    // line is "" after a failed ReadLine, so StartsWith is safe here even at end
                    // of stream.
                    if (line.StartsWith("08RGB"))
                    {
                        ReadLine(sr, ref line); //08RGB-record overslaan
                    }
                    break; //while lezen kan gestopt
                }
            }
        }

        /// <summary>
        /// Builds a gas from an RGK record. Its density is the field times 1.293, for example 0.6
        /// gives 0.7758. As a side effect, it replaces the subgrid's minimal pressure with the
        /// record's value in the units chosen by _bar.
        /// </summary>
        private static Gas ReadRGKRecord(SubGrid subGrid, string line)
        {
            Gas gas = new Gas
            {
                Idx = ((Grid)subGrid.Parent).GetNextGasIdx(),
                Name = $"{subGrid.NomPresId}_{GetstringPart(14, 8, line)}",
                Dens = GetDoublePart(22, 10, line) * 1.293,
                Visc = GetDoublePart(34, 12, line)
            };
            // The minimal pressure is set before Z is computed, because the compressibility call
            // below uses both the nominal and the minimal pressure.
            double val = GetDoublePart(52, 10, line);
            subGrid.MinimalPressure_Pa =
                _bar ? UnitsConversion.Units.Convert(converter.Bar, converter.Pascal, val) : UnitsConversion.Units.Convert(converter.Millibar, converter.Pascal, val);
            gas.Z = GasTools.Calculations.CompressibilityFactor(
                UnitsConversion.Units.Convert(converter.Pascal, converter.BarAbsolute, subGrid.NominalPressure_Pa),
                UnitsConversion.Units.Convert(converter.Pascal, converter.BarAbsolute, subGrid.MinimalPressure_Pa));
            return gas;
        }

        /// <summary>
        /// Fallback gas when no RGK record exists: it copies density and viscosity from
        /// Grid.DefaultGas and computes Z from this subgrid's pressures, so it can differ from the
        /// cloned default gas.
        /// </summary>
        private static Gas CreateGas(SubGrid subGrid)
        {
            return new Gas
            {
                Idx = ((Grid)subGrid.Parent).GetNextGasIdx(),
                Name = $"{subGrid.NomPresId}_{Grid.DefaultGas.Name}",
                Dens = Grid.DefaultGas.Dens,
                Visc = Grid.DefaultGas.Visc,
                Z = GasTools.Calculations.CompressibilityFactor(
                    UnitsConversion.Units.Convert(converter.Pascal, converter.BarAbsolute, subGrid.NominalPressure_Pa),
                    UnitsConversion.Units.Convert(converter.Pascal, converter.BarAbsolute, subGrid.MinimalPressure_Pa))
            };
        }

        /// <summary>
        /// Reads consecutive 08RGK records. Each one replaces subGrid.Gas, so only the last one is
        /// kept, and a gas is created from defaults when none is present.
        /// </summary>
        private static void ReadRGK(SubGrid subGrid, StreamReader sr, ref string line)
        {
            _progress?.Report(Messages.STATUSBAR_ReadRGK);
            while (!sr.EndOfStream)
            {
                // The first candidate is the line that ReadRGA left in line, not a freshly read
                // line.
                if (line != null && line.StartsWith("08RGK"))
                {
                    subGrid.Gas = ReadRGKRecord(subGrid, line);
                    ReadLine(sr, ref line);
                }
                else
                {
                    // ??= keeps a gas read from an RGK record and creates the default-based gas
                    // only when none was read.
                    subGrid.Gas ??= CreateGas(subGrid);
                    break;
                }
            }
        }

        /// <summary>
        /// Builds one material size from an RGM record, with diameters converted from millimetres
        /// to metres, for example 110 becomes 0.11.
        /// </summary>
        private static MaterialDiameter ReadRGMRecord(string line, double pressure)
        {
            MaterialDiameter materialDiameter = new MaterialDiameter
            {
                Family = new MaterialFamily
                {
                    Name = GetstringPart(14, 8, line)
                }
            };
            double val = GetDoublePart(24, 8, line);
            materialDiameter.OutsideDiameter_m = val / 1000; //mm
            materialDiameter.Diameter_m = GetDoublePart(34, 8, line) / 1000; //mm
            // The file gives two roughness values; a nominal pressure below 100000 Pa selects the
            // first one, so 10000 Pa uses the first and 800000 Pa uses the second.
            double wallageLP = GetDoublePart(44, 8, line);
            double wallageHP = GetDoublePart(54, 8, line);
            materialDiameter.Roughness_m = pressure < 100000 ? wallageLP / 1000 : wallageHP / 1000;
            materialDiameter.Name = $"{materialDiameter.Family.Name} {materialDiameter.OutsideDiameter_m * 1000}";
            return materialDiameter;
        }

        /// <summary>
        /// Collects consecutive 08RGM records, then sorts them and assigns indexes once the first
        /// non-RGM line is reached.
        /// </summary>
        private static void ReadRGM(SubGrid subGrid, StreamReader sr, ref string line)
        {
            _progress?.Report(Messages.STATUSBAR_ReadRGM);
            while (!sr.EndOfStream)
            {
                if (line != null && line.StartsWith("08RGM"))
                {
                    subGrid.Materials.Add(ReadRGMRecord(line, subGrid.NominalPressure_Pa));
                    ReadLine(sr, ref line);
                }
                else
                {
                    // The list is replaced by a new collection sorted by family name, then by
                    // inner diameter, before the indexes are assigned.
                    subGrid.Materials = new ObservableCollection<IMaterialDiameter>(subGrid.Materials.OrderBy(m => m.Family.Name).ThenBy(m => m.Diameter_m));
                    GenerateIndexAndAddMaterialFamily(subGrid);
                    break;
                }
            }
        }

        /// <summary>
        /// Numbers the materials and families. Each material gets a running index across all
        /// groups, and each distinct family name gets the next family index, shared by all of that
        /// family's materials.
        /// </summary>
        private static void GenerateIndexAndAddMaterialFamily(SubGrid subGrid)
        {
            // Materials are ordered by their display name, which is a string comparison. For
            // example, "PE 110", "PE 63" and "ST 100" get material indexes 1, 2 and 3 and family
            // indexes 1, 1 and 2.
            IEnumerable<IGrouping<string, IMaterialDiameter>> groups =
                from fam in subGrid.Materials.OrderBy(fam => fam.Name)
                group fam by fam.Family.Name;
            int fidx = 1;
            int midx = 1;
            foreach (IGrouping<string, IMaterialDiameter> group in groups)
            {
                foreach (IMaterialDiameter item in group)
                {
                    // Each material has its own MaterialFamily object from ReadRGMRecord, so the
                    // index is set on every one of them.
                    item.Idx = midx++;
                    item.Family.Idx = fidx;
                }

                // Only the first material's family object of each group is added to Families; the
                // family objects of the other members carry the same name and index but are not
                // added.
                subGrid.Families.Add(group.First().Family);
                fidx++;
            }
        }

        /// <summary>
        /// The second argument is true when the name field starts with "G". The value at column 22
        /// becomes AansluitWaarde, which is used as a maximum flow and as a multiplier.
        /// </summary>
        private static Consumption ReadRGVRecord(string line)
        {
            return new Consumption
                (GetstringPart(12, 6, line),
                GetstringPart(12, 1, line) == "G",
                GetDoublePart(22, 9, line),
                GetstringPart(31, 20, line)
                );
        }

        /// <summary>
        /// Reads consecutive 08RGV records. It turns those not flagged as large into small-customer
        /// definitions named "IUF_" plus the name, and stores every positive consumption for
        /// ReadTGGRecord.
        /// </summary>
        private static void ReadRGV(SubGrid subGrid, StreamReader sr, ref string line)
        {
            _progress?.Report(Messages.STATUSBAR_ReadRGV);
            // The list is static, so it is cleared here to drop the consumptions of a previously
            // imported file.
            largeConsumptions.Clear();
            while (!sr.EndOfStream)
            {
                if (line != null && line.StartsWith("08RGV"))
                {
                    Consumption elm = ReadRGVRecord(line);
                    // bij onbenut verbruik < 0 wordt gele kleur, vandaar > 0
                    if (elm.AansluitWaarde > 0)
                    {
                        // The base flow is a tenth of the maximum, rounded to three decimals; for
                        // example, 1.5 gives Qmax 1.5 and Qbase 0.15.
                        if (!elm.IsLargeConsumption)
                            subGrid.SmallCustomerDefinitions.Add(new SmallCustomerDefinition
                            {
                                Parent = subGrid,
                                Idx = subGrid.SmallCustomerDefinitions.Count + 1,
                                Name = "IUF_" + elm.Name,
                                Qmax_m3h = elm.AansluitWaarde,
                                Qbase_m3h = Math.Round(elm.AansluitWaarde / 10, 3)
                            });
                        // The flag is cleared for every stored entry, whether or not a
                        // small-customer definition was made; ReadTGGRecord sets it again on
                        // entries that a consumer actually uses.
                        elm.IsLargeConsumption = false;
                        largeConsumptions.Add(elm);
                    }

                    ReadLine(sr, ref line); //record overslaan
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Parses a regulator header and then its continuation lines, up to the one ending in "01".
        /// The regulator is added only if that closing line is reached.
        /// </summary>
        private static void ReadRGRRecord(StreamReader sr, string line, SubGrid subGrid)
        {
            bool vopFlag = false;
            bool done = false;
            Regulator regulator = new Regulator
            {
                Idx = GetIntPart(5, 7, line),
                Name = GetstringPart(12, 14, line)
            };
            // A missing or non-positive index is reported, but the regulator is still read;
            // stations look regulators up by this index.
            if (regulator.Idx <= 0)
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile22));
            }

            // Values above 1 are treated as percentages, so 85 becomes 0.85, while 0.85 stays as
            // it is.
            double val = GetDoublePart(26, 6, line);
            if (val > 1)
            {
                val = val / 100;
            }

            regulator.Accuracy = val;

            val = GetDoublePart(32, 6, line);
            if (val > 1)
            {
                val = val / 100;
            }

            regulator.ValvePositionAccuracy = val;

            regulator.KG = GetDoublePart(38, 6, line);
            regulator.NominalCapacity_m3h = GetDoublePart(44, 6, line);
            // The inlet pressure is always read as bar and the outlet pressure as millibar; _bar
            // does not apply here.
            regulator.NominalInletPressure_Pa = UnitsConversion.Units.Convert(converter.Bar, converter.Pascal, GetDoublePart(50, 6, line));
            regulator.NominalOutletPressure_Pa = UnitsConversion.Units.Convert(converter.Millibar, converter.Pascal, GetDoublePart(56, 6, line));

            // Continuation lines are not checked for a prefix; any 64-character line counts as a
            // table row until one ends in "01".
            while (!sr.EndOfStream)
            {
                if (!ReadLine(sr, ref line))
                {
                    break;
                }

                // The table is cleared once, before the first row, so only rows read from the file
                // remain in it.
                if (!vopFlag)
                {
                    vopFlag = true;
                    regulator.ValvePositionFlowTable.Clear();
                }

                // Each row is a pair, scaled like the accuracies: 40 becomes 0.4.
                double[] vopArray = new double[2];
                vopArray[0] = GetDoublePart(2, 10, line);
                vopArray[1] = GetDoublePart(12, 10, line);
                if (vopArray[0] > 1)
                {
                    vopArray[0] = vopArray[0] / 100;
                }

                if (vopArray[1] > 1)
                {
                    vopArray[1] = vopArray[1] / 100;
                }

                regulator.ValvePositionFlowTable.Add(vopArray);
                // The line ending in "01" is the last row; it is added to the table before the
                // loop stops.
                if (line != null && line.EndsWith("01"))
                { done = true; break; /*while lezen kan gestopt*/ }
            }

            // If a line of the wrong length or the end of the stream comes first, the regulator is
            // dropped and reported.
            if (done)
            {
                subGrid.Regulators.Add(regulator);
            }
            else
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile14, regulator.Name));
            }
        }

        /// <summary>
        /// Reads consecutive 08RGR records. Each record reader consumes its own rows, so the
        /// ReadLine here fetches the line after that regulator's last consumed line.
        /// </summary>
        private static void ReadRGR(SubGrid subGrid, StreamReader sr, ref string line)
        {
            _progress?.Report(Messages.STATUSBAR_ReadRGR);
            while (!sr.EndOfStream)
            {
                if (line != null && line.StartsWith("08RGR"))
                {
                    ReadRGRRecord(sr, line, subGrid);
                    // If the record reader stopped early, the line that stopped it is not examined
                    // again, because this call reads past it.
                    ReadLine(sr, ref line);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Parses a flow profile header and its value lines, up to the one ending in "01", and adds
        /// the profile only when that line is reached.
        /// </summary>
        private static void ReadRGPRecord(StreamReader sr, string line, SubGrid subGrid)
        {
            bool ok = false;
            string datformStr1;
            datformStr1 = "yyyyMMddHHmm";
            // The index is the count plus 1, taken before the add, so a dropped profile's index is
            // reused by the next one.
            FlowProfile profile = new FlowProfile
            {
                Parent = subGrid,
                Name = GetstringPart(5, 8, line),
                Idx = subGrid.FlowProfiles.Count + 1
            };

            while (!sr.EndOfStream)
            {
                if (!ReadLine(sr, ref line))
                {
                    break;
                }

                // The date field must be exactly 12 digits in yyyyMMddHHmm form; ParseExact throws
                // otherwise, which aborts the whole ReadFile and makes it return null.
                profile.ProfileValues.Add(new ProfileValue
                {
                    rer = GetDoublePart(2, 10, line),
                    tst = GetDoublePart(12, 10, line),
                    top = GetDoublePart(22, 10, line),
                    dateUTC = DateTime.ParseExact(GetstringPart(32, 12, line), datformStr1, null)
                });

                // Whether a line ends in "01" is checked after its values are stored, so the
                // closing line contributes one value.
                if (line != null && line.EndsWith("01"))
                { ok = true; break; }
            }

            if (ok)
            {
                subGrid.FlowProfiles.Add(profile);
            }
            else
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile15, profile.Name));
            }
        }

        /// <summary>
        /// Reads consecutive 08RGP records. ReadFile later uses the number of accepted profiles to
        /// decide whether to read TGP records.
        /// </summary>
        private static void ReadRGP(SubGrid subGrid, StreamReader sr, ref string line)
        {
            _progress?.Report(Messages.STATUSBAR_ReadRGP);
            while (!sr.EndOfStream)
            {
                if (line != null && line.StartsWith("08RGP"))
                {
                    ReadRGPRecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Parses one temperature value and its time, using the same 12-digit yyyyMMddHHmm format
        /// as the profile values; a malformed date throws and aborts the import.
        /// </summary>
        private static ZaldeRex.Green.Green.YearTemperatureValue ReadRGJRecord(string line)
        {
            string datformStr1 = "yyyyMMddHHmm";

            return new ZaldeRex.Green.Green.YearTemperatureValue
            {
                T_Celsius = GetDoublePart(5, 10, line),
                UTC = DateTime.ParseExact(GetstringPart(15, 12, line), datformStr1, null)
            };
        }

        /// <summary>
        /// Gathers consecutive 08RGJ records into a single temperature series with a fixed name and
        /// index 1.
        /// </summary>
        private static void ReadRGJ(SubGrid subGrid, StreamReader sr, ref string line)
        {
            _progress?.Report(Messages.STATUSBAR_ReadRGJ);
            ZaldeRex.Green.Green.YearTemperatures yt = new ZaldeRex.Green.Green.YearTemperatures
            {
                Name = "De Bilt",
                Idx = 1
            };
            while (!sr.EndOfStream)
            {
                if (line != null && line.StartsWith("08RGJ"))
                {
                    yt.YearTemperatureValues.Add(ReadRGJRecord(line));
                    ReadLine(sr, ref line);
                }
                else
                {
                    // When the section ends normally, the series is added only if it holds at
                    // least one value.
                    if (yt.YearTemperatureValues.Count > 0)
                    {
                        subGrid.YearTemperatures.Add(yt);
                    }

                    return;
                }
            }

            // This is reached only when the stream ends inside the RGJ records. The series is
            // added even if it is empty, and the reader is rewound to the start of the file with
            // the line counter reset.
            subGrid.YearTemperatures.Add(yt);
            RewindFile(sr);
        }

        //UTM X:999998x Y:9999999Y Blanks z

        private static GeoPointD ReadCoordinate(string currentLine, ref int i)
        {
            // Scans from i to the next 'X', takes the 9 characters after it as X, then scans to
            // the next 'Y' and takes 9 more as Y. It leaves i just past the Y digits, so repeated
            // calls walk along one line. Callers divide both values by 1000, so 155000000 becomes
            // 155000.
            if (currentLine != null)
            {
                string uX = string.Empty;
                string uY = string.Empty;
                // The bound check keeps the last two characters, the continuation marker, out of
                // the search. Running into them returns Invalid, which also ends the callers'
                // loops.
                while (currentLine[i].Equals('X') == false)
                {
                    i += 1;
                    if (i >= currentLine.Length - 2)
                    { return GeoPointD.Invalid; }
                }

                // Pre-increment starts at the character after 'X', and i ends on the ninth digit.
                for (int l = 0; l != 9; l++)
                {
                    uX += currentLine[++i];
                }

                // The Y search begins at the last X digit, so a 'Y' inside the X digits cannot be
                // matched.
                while (currentLine[i].Equals('Y') == false)
                {
                    i += 1;
                    if (i >= currentLine.Length - 2)
                    { return GeoPointD.Invalid; }
                }

                for (int l = 0; l != 9; l++)
                {
                    uY += currentLine[++i];
                }

                // i is moved past the last Y digit, so the next call starts searching after this
                // point.
                i += 1;
                return new GeoPointD(Convert.ToDouble(uX), Convert.ToDouble(uY));
            }
            else
            {
                // i is still advanced for a null line, so a caller's loop over i keeps
                // progressing.
                i += 1;
                return GeoPointD.Invalid;
            }
        }

        /// <summary>
        /// Builds a pipeline from a header ending in "00", a second line starting with "03" and
        /// ending in "01", and one or more coordinate lines starting with "04". It is added only
        /// when a coordinate line ending in "01" is reached and there are at least two points.
        /// </summary>
        private static void ReadTGLRecord(StreamReader sr, string line, SubGrid subGrid)
        {
            Pipeline pipeline = new Pipeline
            {
                Idx = subGrid.Pipelines.Count + 1,
                Coordinates = new List<GeoPointD>()
            };

            bool ok = false;
            // A header that does not end in "00" is dropped without a report; the calling loop
            // then reads the next line.
            if (line != null && line.StartsWith("03") && line.EndsWith("00"))
            {
                string materialName = GetstringPart(14, 8, line);
                double diameter_m = GetDoublePart(24, 8, line) / 1000; //mm
                // The material must match the family name, ignoring case, and be exactly equal in
                // outside diameter. For example, 110 mm matches only a material whose
                // OutsideDiameter_m is 0.11.
                pipeline.Material = subGrid.Materials.FirstOrDefault(mat => mat.Family.Name.Equals(materialName, StringComparison.OrdinalIgnoreCase) && ((MaterialDiameter)mat).OutsideDiameter_m.Equals(diameter_m));
                if (pipeline.Material == null)
                {
                    _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile05, materialName, diameter_m, pipeline.Code));
                }

                //Status van de leiding : 0: Planvorming, 1: ontwerp, 2:Uit bedrijf, 3: In bedrijf
                int pipState = GetIntPart(32, 2, line);
                // Status codes outside 0 to 3, including a blank field, become Dummy, the same as
                // 0.
                switch (pipState)
                {
                    case 0: pipeline.State = ePipelineState.Dummy; break;
                    case 1: pipeline.State = ePipelineState.Projected; break;
                    case 2: pipeline.State = ePipelineState.OutOfService; break;
                    case 3: pipeline.State = ePipelineState.InService; break;
                    default: pipeline.State = ePipelineState.Dummy; break;
                }

                // A missing or unreadable year gives 0.
                pipeline.Year = GetIntPart(38, 4, line);
                string aanvCategorie = GetstringPart(42, 6, line);
                int aantal = GetIntPart(48, 4, line);
                AddSmallCustomer(subGrid, pipeline, aanvCategorie, aantal);
                aanvCategorie = GetstringPart(52, 6, line);
                aantal = GetIntPart(58, 4, line);
                AddSmallCustomer(subGrid, pipeline, aanvCategorie, aantal);
            }
            else
            {
                return;
            }

            // Without a valid second line the pipeline is dropped silently, and that line is
            // skipped by the calling loop's next read.
            if (ReadLine(sr, ref line) && line != null && line.StartsWith("03") && line.EndsWith("01"))
            {
                string aanvCategorie = GetstringPart(2, 6, line);
                int aantal = GetIntPart(8, 4, line);
                AddSmallCustomer(subGrid, pipeline, aanvCategorie, aantal);

                pipeline.Code = GetstringPart(12, 10, line);
                pipeline.Name = pipeline.Code;
                // In schematic mode the length comes from the file; otherwise it stays 0 and is
                // computed from the points below.
                if (_schematical)
                {
                    pipeline.Length_m = GetDoublePart(22, 10, line);
                }
            }
            else
            {
                return;
            }

            // Every "04" line adds its points. A line that is not an "04" line, or that fails
            // ReadLine, ends the loop without ok, and the pipeline is reported and dropped.
            while (!sr.EndOfStream)
            {
                if (!ReadLine(sr, ref line) || line == null || !line.StartsWith("04"))
                {
                    break;
                }

                int i = 0;
                // Points are read until i reaches the last two characters. A line can hold several
                // points; each Invalid result simply moves i on.
                while (i < line.Length - 2)
                {
                    GeoPointD coordinate = ReadCoordinate(line.ToUpper(), ref i);
                    if (!coordinate.IsInvalid)
                    {
                        pipeline.Coordinates.Add(new GeoPointD(Convert.ToDouble(coordinate.X) / 1000, Convert.ToDouble(coordinate.Y) / 1000, eCoordinateSystem.Rd));
                    }
                }

                // The "01" marker closes the point list after this line's points have been added.
                if (line.EndsWith("01"))
                { ok = true; break; }
            }

            if (ok)
            {
                // A pipeline with fewer than two points has no usable geometry and is dropped with
                // a report.
                if (pipeline.Coordinates.Count > 1)
                {
                    // A length is computed only when none was read from the file and the file is
                    // not schematic; it is Distance_mm() of the points divided by 1000.
                    if (pipeline.Length_m == 0 && !_schematical)
                    {
                        pipeline.Length_m = pipeline.Coordinates.Distance_mm() / 1000;
                    }

                    pipeline.Bounds = new GeoRectangleD(pipeline.Coordinates);

                    subGrid.Add(pipeline);
                }
                else
                {
                    _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile16, pipeline.Code) + $" {Messages.ReadIUFFile23}");
                }
            }
            else
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile16, pipeline.Code));
            }
        }

        /// <summary>
        /// Links a count of small customers of a named category to the pipeline, using the
        /// definitions created by ReadRGV.
        /// </summary>
        private static void AddSmallCustomer(SubGrid subGrid, Pipeline item, string categorie, int aantal)
        {
            // A zero count, which includes a blank or unreadable count field, is skipped without a
            // report.
            if (aantal == 0)
            { return; }

            // A positive count with no category is reported, because no definition can be chosen.
            if (string.IsNullOrEmpty(categorie))
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile06, item.Code));
                return;
            }

            // The name is matched as "IUF_" plus the category, ignoring case, the same prefix that
            // ReadRGV gives its definitions.
            ISmallCustomerDefinition def = subGrid.SmallCustomerDefinitions.FirstOrDefault(def => def.Name.Equals($"IUF_{categorie}", StringComparison.OrdinalIgnoreCase));
            if (def != null)
            {
                // Every call adds a new entry, so the same category appearing twice on one
                // pipeline gives two entries.
                item.SmallConsumers.Add(new SmallConsumer
                {
                    SmallCustomerDefinition = def,
                    Count = aantal
                });
            }
            else
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile07, categorie, item.Code));
            }
        }

        /// <summary>
        /// Reads consecutive 03TGL records; each record reader consumes its own continuation and
        /// coordinate lines.
        /// </summary>
        private static void ReadTGL(SubGrid subGrid, StreamReader sr, ref string line)
        {
            _progress?.Report(Messages.STATUSBAR_ReadTGL);
            while (!sr.EndOfStream)
            {
                if (line != null && line.StartsWith("03TGL"))
                {
                    ReadTGLRecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a station from a header ending in "00", a name line ending in "01", and an "04"
        /// position line. The station is dropped and reported if either of the last two lines is
        /// missing.
        /// </summary>
        private static void ReadTGSRecord(StreamReader sr, string line, SubGrid subGrid)
        {
            Station node = new Station
            {
                Idx = subGrid.Stations.Count + 1
            };
            bool ok = false;
            int regulatoridx = 0;
            // ReadTGS already requires the "03TGS" prefix and the "00" ending, so this check only
            // matters if this method is called from elsewhere.
            if (line != null && line.StartsWith("03") && line.EndsWith("00"))
            {
                bool bar = GetIntPart(12, 2, line) == 1;
                double val = GetDoublePart(14, 8, line);
                // A pressure is read as bar when its flag is 1 or the value is below 10; otherwise
                // it is read as millibar. For example, 8 with flag 0 gives 800000 Pa, while 30
                // with flag 0 gives 3000 Pa.
                node.Pinnom_Pa = bar || val < 10 ? UnitsConversion.Units.Convert(converter.Bar, converter.Pascal, val) : UnitsConversion.Units.Convert(converter.Millibar, converter.Pascal, val);
                bar = GetIntPart(22, 2, line) == 1;
                val = GetDoublePart(24, 8, line);
                node.Pset_Pa = bar || val < 10 ? UnitsConversion.Units.Convert(converter.Bar, converter.Pascal, val) : UnitsConversion.Units.Convert(converter.Millibar, converter.Pascal, val);
                node.Qmax_m3h = GetDoublePart(34, 8, line);
                // A zero or unreadable maximum flow is replaced with 999999.
                if (node.Qmax_m3h == 0)
                {
                    node.Qmax_m3h = 999999;
                }

                // The limited state is set only if Calc already exists on a new Station.
                if (node.Calc != null) node.Calc.State = GetIntPart(42, 2, line) == 1 ? eStationLimited.QmaximumReached : eStationLimited.NotLimited;
                // The regulator is matched by the index read in ReadRGRRecord; 0 means none is
                // given, and no match leaves Regulator null.
                regulatoridx = GetIntPart(44, 8, line);
                node.Regulator = subGrid.Regulators.FirstOrDefault(reg => reg.Idx.Equals(regulatoridx));

                //Station status; 0: in topology, 1: on hold
                node.State = (eStationState)GetIntPart(52, 2, line);
                // An on-hold station that is not marked as limited is marked as ReducedArea
                // instead.
                if (node.State == eStationState.OnHold && node.Calc != null && node.Calc.State == eStationLimited.NotLimited)
                    node.Calc.State = eStationLimited.ReducedArea;
            }
            else
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile17, node.Code));
                return;
            }

            // The name line supplies the name, a road field and the code.
            if (ReadLine(sr, ref line) && line != null && line.StartsWith("03") && line.EndsWith("01"))
            {
                node.Name = GetstringPart(2, 31, line);
                string road = GetstringPart(33, 15, line);
                node.Code = GetstringPart(52, 10, line);
                // When the code is blank, the road field is used as the code.
                if (string.IsNullOrWhiteSpace(node.Code) && !string.IsNullOrWhiteSpace(road))
                {
                    node.Code = road;
                }

                // The road field is put in front of the name unless it is blank or "0", for
                // example "12" and "Main" give "12 Main".
                if (!string.IsNullOrWhiteSpace(road) && road != "0")
                {
                    node.Name = road + " " + node.Name;
                }

                // Only a non-zero index that found no regulator is reported; a zero index means no
                // regulator was requested.
                if (node.Regulator == null && regulatoridx != 0)
                {
                    _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile08, regulatoridx, node.Code));
                }
            }
            else
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile17, node.Code));
                return;
            }

            // Only one point is read. The station is accepted even if that point is invalid, in
            // which case Position is left unset.
            if (ReadLine(sr, ref line) && line != null && line.StartsWith("04"))
            {
                int i = 0;
                GeoPointD coordinate = ReadCoordinate(line.ToUpper(), ref i);
                if (!coordinate.IsInvalid)
                {
                    node.Position = new GeoPointD(Convert.ToDouble(coordinate.X) / 1000, Convert.ToDouble(coordinate.Y) / 1000, eCoordinateSystem.Rd);
                }

                ok = true;
            }

            if (ok)
            {
                subGrid.Add(node);
            }
            else
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile17, node.Code));
            }
        }

        /// <summary>
        /// Unlike the other section loops, this one also requires the header to end in "00".
        /// </summary>
        private static void ReadTGS(SubGrid subGrid, StreamReader sr, ref string line)
        {
            _progress?.Report(Messages.STATUSBAR_ReadTGS);
            while (!sr.EndOfStream)
            {
                // A 03TGS line without the "00" ending ends the station section.
                if (line != null && line.StartsWith("03TGS") && line.EndsWith("00"))
                {
                    ReadTGSRecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a valve from its header and a single "04" position line; the header's shape is
        /// not checked beyond the prefix that ReadTGA tests.
        /// </summary>
        private static void ReadTGARecord(StreamReader sr, string line, SubGrid subGrid)
        {
            Valve valve = new Valve
            {
                Idx = subGrid.Valves.Count + 1
            };
            bool ok = false;
            // The integer field is cast directly to eValveState, so a value outside the enum is
            // kept as it is.
            valve.State = (eValveState)GetIntPart(12, 2, line);
            valve.Code = GetstringPart(22, 10, line);
            valve.Name = valve.Code;
            // As with stations, an invalid point still counts as success and leaves Position
            // unset.
            if (ReadLine(sr, ref line) && line != null && line.StartsWith("04"))
            {
                int i = 0;
                GeoPointD coordinate = ReadCoordinate(line.ToUpper(), ref i);
                if (!coordinate.IsInvalid)
                {
                    valve.Position = new GeoPointD(Convert.ToDouble(coordinate.X) / 1000, Convert.ToDouble(coordinate.Y) / 1000, eCoordinateSystem.Rd);
                }

                ok = true;
            }

            if (ok)
            {
                subGrid.Add(valve);
            }
            else
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile18, valve.Code));
            }
        }

        /// <summary>
        /// Reads consecutive 03TGA records, two lines each.
        /// </summary>
        private static void ReadTGA(SubGrid subGrid, StreamReader sr, ref string line)
        {
            _progress?.Report(Messages.STATUSBAR_ReadTGA);
            while (!sr.EndOfStream)
            {
                if (line != null && line.StartsWith("03TGA"))
                {
                    ReadTGARecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a consumer from a header with two code/flow pairs and an "04" position line. It
        /// assigns or creates a large-customer definition from the matching consumptions and adds
        /// the consumer only if a positive flow results.
        /// </summary>
        private static void ReadTGGRecord(StreamReader sr, string line, SubGrid subGrid)
        {
            Consumer consumer = new Consumer
            {
                Idx = subGrid.Consumers.Count + 1
            };
            bool ok = false;
            string naam = string.Empty;
            // naam, declared above, is later rebuilt as the definition name.
            consumer.Name = GetstringPart(7, 15, line);
            consumer.Code = GetstringPart(22, 10, line);
            // A blank code falls back to the name.
            if (string.IsNullOrWhiteSpace(consumer.Code))
            {
                consumer.Code = consumer.Name;
            }

            // The two pairs each have a 6-character consumption code and a 5-character flow.
            string codeProces = GetstringPart(32, 6, line);
            double qProces = GetDoublePart(42, 5, line);
            string codeWarmte = GetstringPart(47, 6, line);
            double qWarmte = GetDoublePart(57, 5, line);
            // When both flows are zero, this block is skipped; Q_m3h is not set here, and the
            // consumer is added only if Q_m3h is above zero.
            if (qProces + qWarmte > 0)
            {
                // Codes are matched against the RGV consumptions, ignoring case. A blank code
                // cannot match, because only entries with a positive value are stored and the
                // lookup compares names.
                Consumption consProces = largeConsumptions.Find(cons => cons.Name.Equals(codeProces, StringComparison.OrdinalIgnoreCase));
                Consumption consWarmte = largeConsumptions.Find(cons => cons.Name.Equals(codeWarmte, StringComparison.OrdinalIgnoreCase));
                // Messages are issued only when neither code matched; a single unmatched code next
                // to a matched one is not reported.
                if (consProces == null && consWarmte == null)
                {
                    if (!string.IsNullOrEmpty(codeProces) && consProces == null)
                    {
                        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile09, codeProces, consumer.Code));
                    }

                    if (!string.IsNullOrEmpty(codeWarmte) && consWarmte == null)
                    {
                        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile09, codeWarmte, consumer.Code));
                    }

                    if (string.IsNullOrEmpty(codeProces) && string.IsNullOrEmpty(codeWarmte))
                    {
                        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile10, consumer.Code));
                    }
                }

                // A multiplier of 1 is used for any pair whose code did not match.
                double aansluitwaardeProces = 1;
                double aansluitwaardeWarmte = 1;
                if (consProces != null)
                {
                    consProces.IsLargeConsumption = true;
                    aansluitwaardeProces = consProces.AansluitWaarde;
                }

                if (consWarmte != null)
                {
                    consWarmte.IsLargeConsumption = true;
                    aansluitwaardeWarmte = consWarmte.AansluitWaarde;
                }

                // The process multiplier can be 0 only if a stored value is 0; it is forced back
                // to 1.
                if (aansluitwaardeProces == 0)
                {
                    aansluitwaardeProces = 1;
                }

                // Worked example: qProces 10 with multiplier 2 and qWarmte 30 with multiplier 4
                // give sfmax 140, q 40, sfbase 3.5 and sfbase10 (20 + 12) / 40 = 0.8. The division
                // is by q, which is above zero in this branch.
                double sfmax = qProces * aansluitwaardeProces + qWarmte * aansluitwaardeWarmte;
                double q_m3h = qProces + qWarmte;
                double sfbase = sfmax / q_m3h;
                double sfbase10 = (qProces * aansluitwaardeProces + 0.1 * qWarmte * aansluitwaardeWarmte) / q_m3h;

                naam = "IUF";
                ILargeCustomerDefinition lcd;
                // When only the second code matched with a positive value, the definition is
                // reused or created strictly by the name "IUF_W" plus that code.
                if (consProces == null && consWarmte != null && consWarmte.AansluitWaarde > 0)
                {
                    naam = naam + "_W" + consWarmte.Name;
                    lcd = subGrid.LargeCustomerDefinitions.FirstOrDefault(def => def.Name == naam);
                    if (lcd == null)
                    {
                        lcd = new LargeCustomerDefinition { Parent = subGrid, Name = naam, Sfmax = sfbase, Sfbase = sfbase10, Idx = subGrid.LargeCustomerDefinitions.Count + 1 };
                        subGrid.LargeCustomerDefinitions.Add(lcd);
                    }
                }
                else
                {
                    // Otherwise, any existing definition whose Sfmax/Sfbase lies within ±0.5
                    // percent of this ratio is reused. For example, the ratio 3.5 / 0.8 = 4.375
                    // accepts 4.353 to 4.397.
                    double ratio = sfbase / sfbase10;
                    double ratiomin = ratio * 0.995; // 1% verschil laten we toe
                    double ratiomax = ratio * 1.005;

                    // FirstOrDefault takes the earliest matching definition; that may be one made
                    // for a different consumption pair.
                    lcd = subGrid.LargeCustomerDefinitions.FirstOrDefault(def => def.Sfmax / def.Sfbase >= ratiomin && def.Sfmax / def.Sfbase <= ratiomax);
                    if (lcd == null)
                    {
                        if (consProces != null && consProces.AansluitWaarde > 0)
                        {
                            naam += "_P" + consProces.Name;
                        }

                        if (consWarmte != null && consWarmte.AansluitWaarde > 0)
                        {
                            naam += "_W" + consWarmte.Name;
                        }

                        lcd = new LargeCustomerDefinition { Parent = subGrid, Name = naam, Sfmax = sfbase, Sfbase = sfbase10, Idx = subGrid.LargeCustomerDefinitions.Count + 1 };
                        subGrid.LargeCustomerDefinitions.Add(lcd);
                    }
                }

                consumer.LargeCustomerDefinition = lcd;
                // The flow is scaled to the chosen definition. With a new definition Sfmax equals
                // sfbase, so Q is q (40 in the example), while a reused definition with Sfmax 3.6
                // gives round(40 × 3.5 / 3.6, 1) = 38.9.
                consumer.Q_m3h = Math.Round(q_m3h * (sfbase / lcd.Sfmax), 1);
            }

            // An invalid point still counts as a position line; Position is then left unset.
            if (ReadLine(sr, ref line) && line != null && line.StartsWith("04"))
            {
                int i = 0;
                GeoPointD coordinate = ReadCoordinate(line.ToUpper(), ref i);
                if (!coordinate.IsInvalid)
                {
                    consumer.Position = new GeoPointD(Convert.ToDouble(coordinate.X) / 1000, Convert.ToDouble(coordinate.Y) / 1000, eCoordinateSystem.Rd);
                }

                ok = true;
            }

            // Both a valid position line and a positive flow are required, so headers with both
            // flows zero are always reported and dropped.
            if (ok && consumer.Q_m3h > 0)
            {
                subGrid.Add(consumer);
            }
            else
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile19, consumer.Code));
            }
        }

        /// <summary>
        /// Reads consecutive 03TGG records, two lines each.
        /// </summary>
        private static void ReadTGG(SubGrid subGrid, StreamReader sr, ref string line)
        {
            _progress?.Report(Messages.STATUSBAR_ReadTGG);
            while (!sr.EndOfStream)
            {
                if (line != null && line.StartsWith("03TGG"))
                {
                    ReadTGGRecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a profile consumer that refers to a flow profile from RGP by name, with a
        /// position and an optional connection point on one "04" line.
        /// </summary>
        private static void ReadTGPRecord(StreamReader sr, string line, SubGrid subGrid)
        {
            ProfileConsumer profileConsumer = new ProfileConsumer();
            bool ok = false;
            profileConsumer.Code = GetstringPart(5, 18, line);
            profileConsumer.Qsyc_m3y = GetDoublePart(23, 10, line);
            string profielNaam = GetstringPart(33, 8, line);
            // The profile is matched ignoring case. A missing profile is reported, but the
            // consumer is still read, with FlowProfile null.
            profileConsumer.FlowProfile = subGrid.FlowProfiles.FirstOrDefault(p => p.Name.Equals(profielNaam, StringComparison.OrdinalIgnoreCase));
            if (profileConsumer.FlowProfile == null)
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile11, profielNaam));
            }

            profileConsumer.Qpeak_m3h = GetDoublePart(41, 10, line);
            profileConsumer.PipelineId = GetstringPart(51, 10, line);

            // The first point becomes Position. A second point is tried only if unread characters
            // remain before the two-character marker.
            if (ReadLine(sr, ref line) && line != null && line.StartsWith("04"))
            {
                int i = 0;
                GeoPointD coordinate = ReadCoordinate(line.ToUpper(), ref i);
                if (!coordinate.IsInvalid)
                {
                    profileConsumer.Position = new GeoPointD(Convert.ToDouble(coordinate.X) / 1000, Convert.ToDouble(coordinate.Y) / 1000, eCoordinateSystem.Rd);
                }

                // i was left just past the first point's Y digits by ReadCoordinate, so the second
                // search starts after it.
                if (i < line.Length - 2)
                {
                    coordinate = ReadCoordinate(line.ToUpper(), ref i);
                    if (!coordinate.IsInvalid)
                    {
                        profileConsumer.Connection = new GeoPointD(Convert.ToDouble(coordinate.X) / 1000, Convert.ToDouble(coordinate.Y) / 1000, eCoordinateSystem.Rd);
                    }
                }

                ok = true;
            }

            if (ok)
            {
                subGrid.Add(profileConsumer);
            }
            else
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile20, profileConsumer.Code));
            }
        }

        /// <summary>
        /// Reads consecutive 03TGP records; ReadFile calls it only when at least one flow profile
        /// exists.
        /// </summary>
        private static void ReadTGP(SubGrid subGrid, StreamReader sr, ref string line)
        {
            _progress?.Report(Messages.STATUSBAR_ReadTGP);
            while (!sr.EndOfStream)
            {
                if (line != null && line.StartsWith("03TGP"))
                {
                    ReadTGPRecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a height node from its header and one "04" position line. Its name also serves as
        /// its code.
        /// </summary>
        private static void ReadTGHRecord(StreamReader sr, string line, SubGrid subGrid)
        {
            HeightNode heightNode = new HeightNode();

            bool ok = false;
            // A blank or unreadable height gives 0.
            heightNode.H_m = GetDoublePart(12, 5, line);
            heightNode.Name = GetstringPart(22, 10, line);
            heightNode.Code = heightNode.Name;
            // As with valves and stations, an invalid point still counts as success and leaves
            // Position unset.
            if (ReadLine(sr, ref line) && line != null && line.StartsWith("04"))
            {
                int i = 0;
                GeoPointD coordinate = ReadCoordinate(line.ToUpper(), ref i);
                if (!coordinate.IsInvalid)
                {
                    heightNode.Position = new GeoPointD(Convert.ToDouble(coordinate.X) / 1000, Convert.ToDouble(coordinate.Y) / 1000, eCoordinateSystem.Rd);
                }

                ok = true;
            }

            if (ok)
            {
                subGrid.Add(heightNode);
            }
            else
            {
                _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile21, heightNode.Code));
            }
        }

        /// <summary>
        /// Reads consecutive 03TGH records, two lines each; it is the last section before the
        /// optional TGP records.
        /// </summary>
        private static void ReadTGH(SubGrid subGrid, StreamReader sr, ref string line)
        {
            _progress?.Report(Messages.STATUSBAR_ReadTGH);
            while (!sr.EndOfStream)
            {
                if (line != null && line.StartsWith("03TGH"))
                {
                    ReadTGHRecord(sr, line, subGrid);
                    ReadLine(sr, ref line);
                }
                else
                {
                    break;
                }
            }
        }
    }
}
