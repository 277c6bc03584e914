/*
 * Parses a fixed-width text file of 64-character records into a new Grid that holds a single
 * SubGrid, and reports most problems through an optional progress sink instead of stopping.
 * ReadFile opens the stream and calls the section readers in a fixed order: header and gas first,
 * then materials, consumption types, regulators, flow profiles and temperatures, then pipelines,
 * stations, valves, consumers and height nodes, and profile consumers last. The current line is
 * passed by ref from reader to reader. Each section loop handles lines with its own prefix, reads
 * the next line after every record, and stops on the first line that doesn't match, which then
 * becomes the first line the next section tests. Later sections look up what earlier ones built,
 * and static fields carry the line counter, progress sink and header flags between methods. Any
 * exception while reading ends the whole import with a null result.
 */
using GasTools;

using ZaldeRex;
// ReSharper disable InconsistentNaming

using TelviLia;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;

using UnitsConversion;

// ReSharper disable InconsistentNaming
// ReSharper disable UnusedParameter.Local
// ReSharper disable NotAccessedVariable

namespace IUFImport
{


  /// <summary>
  /// All members are static, so the fields below are shared by every call; ReadFile and LineNr are
  /// the only public members.
  /// </summary>
  public class IUF
  {

    #region Class Variables

    /// <summary>
    /// Supplies the unit objects (Bar, Millibar, Pascal, BarAbsolute) that are passed to the static
    /// Units.Convert.
    /// </summary>
    private static readonly Units converter = Units.Instance;
    /// <summary>
    /// ReadRGV clears this list and fills it with every consumption type that has a positive
    /// AansluitWaarde. ReadTGGRecord then looks up process and heat codes here by name and sets
    /// IsLargeConsumption on each entry it uses.
    /// </summary>
    private static readonly List<Consumption> largeConsumptions = new();

    #endregion Class Variables

    #region Class Properties

    #region Static Properties

    /// <summary>
    /// Counts the lines read since the last reset; every diagnostic message is prefixed with this
    /// number.
    /// </summary>
    public static long LineNr => _lineNr;

    #endregion Static Properties

    #endregion Class Properties

    #region Class Methods

    #region Static Methods

    /// <summary>
    /// Header flag at offset 32. When it is 1, the header nominal pressure and the RGK minimal
    /// pressure are read as bar; otherwise they are read as millibar.
    /// </summary>
    private static bool _bar;
    /// <summary>
    /// Header flag at offset 42. When set, pipeline lengths are taken from the file; otherwise a
    /// zero length is derived from the coordinates.
    /// </summary>
    private static bool _schematical;

    /// <summary>
    /// Incremented once per ReadLine call and reset to zero by ReadFile and RewindFile.
    /// </summary>
    private static long _lineNr;
    /// <summary>
    /// Kept in a field so every reader can report, and may be null, which is why each report uses
    /// the null-conditional call.
    /// </summary>
    private static IProgress<string>? _progress;

    /// <summary>
    /// Returns the filled grid, or null when opening or reading fails, when the header is missing
    /// or when any parse step throws.
    /// </summary>
    public static IGrid? ReadFile(string fileName, IProgress<string>? progress)
    {
      // Declared nullable so the catch blocks can replace it with null.
      IGrid? grid = new Grid();
      var iGasTypeBasis = Grid.DefaultGas.DeepClone();
      // The index is one past the highest existing gas index, or 1 when the list is empty.
      iGasTypeBasis.Idx = grid.Gases.Count > 0 ? grid.Gases.Max(g => g.Idx) + 1 : 1;
      grid.Gases.Add(iGasTypeBasis);
      _progress = progress;
      _progress?.Report("Read file:" + fileName);

      // The subgrid is filled by the readers and attached to the grid only after the header check
      // below succeeds.
      SubGrid subGrid = new()
      {
        Parent = grid,
        Color = grid.GetNextDefaultSubGridColor
      };

      try
      {

        using (StreamReader sr = new(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)))
        {
          // Reset here because ReadLine increments the counter for every line, including skipped
          // ones.
          _lineNr = 0;

          // Starts empty. ReadRGA reads lines on its own, and every later reader expects this
          // variable to hold the first line it has not yet consumed.
          string currentLine = "";
          // The order is required. TGL pipelines look up RGM materials and RGV small-customer
          // definitions, TGS stations look up RGR regulators, TGG consumers use the RGV
          // consumption list, and TGP consumers use RGP profiles.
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
          // Profile consumer records are read only when at least one flow profile was accepted;
          // otherwise any TGP lines are left unread.
          if (subGrid.FlowProfiles.Count > 0)
          {
            ReadTGP(subGrid, sr, ref currentLine);
          }
        }

        // These two values are assigned only in ReadRGA. The exception thrown when either is null
        // is caught by the general handler below, which returns null.
        if (subGrid.Municipality == null || subGrid.NomPresId == null)
        {
          throw new Exception(string.Format(Messages.ReadIUFFile02, Path.GetFileName(fileName)));
        }

        // ReadRGK normally assigns a gas; if none was assigned, the subgrid falls back to the
        // first gas in the grid's list.
        if (subGrid.Gas == null)
        {
          subGrid.Gas = grid.Gases.FirstOrDefault();
        }
        else
        {
          // The index set in ReadRGKRecord or CreateGas is overwritten here so the new gas ranks
          // after every gas already in the grid.
          subGrid.Gas.Idx = grid.Gases.Count > 0 ? grid.Gases.Max(g => g.Idx) + 1 : 1;
          grid.Gases.Add(subGrid.Gas);
        }

        // Result data is initialised before the subgrid joins grid.SubGrids, and energy values are
        // updated only after it has joined.
        SubGridResultExtension.InitializeSubGridResult(grid, subGrid);
        grid.SubGrids.Add(subGrid);
        EnergyTools.UpdateEnergyValues(subGrid);
      }
      catch (FileNotFoundException)
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile04, Path.GetFileName(fileName)));
        grid = null;
      }
      catch (IOException)
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile01, Path.GetFileName(fileName)));
        grid = null;
      }
      catch (Exception)
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile01, Path.GetFileName(fileName)));
        grid = null;
      }

      return grid;
    }

    /// <summary>
    /// Concatenates count characters starting at index, then trims; for example, (14, 8) yields
    /// characters 14 to 21 without padding. A null line gives an empty string, but a non-null line
    /// shorter than index + count makes the indexing throw.
    /// </summary>
    private static string GetstringPart(int index, int count, string? line)
    {
      string part = string.Empty;
      if (line == null) return part.Trim();

      for (int p = 0; p < count; p++)
      {
        part += line[index + p];
      }

      return part.Trim();
    }

    /// <summary>
    /// A blank or non-numeric field leaves the TryParse result at 0, so missing integers read as
    /// zero.
    /// </summary>
    private static int GetIntPart(int index, int count, string? line)
    {
      int.TryParse(GetstringPart(index, count, line), out int part);
      return part;
    }

    /// <summary>
    /// Parses with en-US number rules, so '.' is the decimal separator and surrounding spaces and a
    /// leading sign are allowed; " 12.5" gives 12.5. A blank or unparsable field gives 0.
    /// </summary>
    private static double GetDoublePart(int index, int count, string? line)
    {
      NumberFormatInfo numberFormatInfo = new CultureInfo("en-US", false).NumberFormat;

      double part;
      double.TryParse(GetstringPart(index, count, line), NumberStyles.Number, numberFormatInfo, out part);
      return part;
    }

    /// <summary>
    /// Moving BaseStream alone is not enough, because StreamReader keeps read-ahead data;
    /// discarding that buffer makes the next ReadLine start at the first line.
    /// </summary>
    private static void RewindFile(StreamReader sr)
    {
      sr.BaseStream.Position = 0;
      sr.DiscardBufferedData();
      _lineNr = 0;
    }

    /// <summary>
    /// Accepts only lines of exactly 64 characters. A line of any other length, or null at end of
    /// stream, is reported, replaced by "" and yields false. Section loops ignore the return value
    /// and rely on "" failing their prefix test, which ends the section.
    /// </summary>
    private static bool ReadLine(StreamReader sr, ref string? line)
    {
      line = sr.ReadLine();
      _lineNr++;
      if (line?.Length != 64)
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile12, line?.Length));
        line = "";
        return false;
      }
      return true;
    }

    /// <summary>
    /// Skips every line before the first 08RGA record. If there is none, it reads to the end of the
    /// stream, so all later sections find nothing.
    /// </summary>
    private static void ReadRGA(SubGrid subGrid, StreamReader sr, ref string? line)
    {
      _progress?.Report("statusbar:ReadRGA records");
      while (!sr.EndOfStream)
      {
        if (ReadLine(sr, ref line) && line != null && line.StartsWith("08RGA"))
        {
          subGrid.Municipality = GetstringPart(14, 8, line);
          subGrid.NomPresId = GetstringPart(24, 8, line);
          // For example, a pressure field of 100 with flag 0 means 100 mbar, which gives 10000 Pa
          // nominal and 4000 Pa as the provisional minimal pressure.
          _bar = GetIntPart(32, 2, line) == 1;
          double pressure = GetDoublePart(34, 8, line);
          subGrid.NominalPressure_Pa =
            (_bar)
              ? Units.Convert(converter.Bar, converter.Pascal, pressure)
              : Units.Convert(converter.Millibar, converter.Pascal, pressure);
          // This 40% value stands only until a gas record overwrites MinimalPressure_Pa in
          // ReadRGKRecord.
          subGrid.MinimalPressure_Pa = subGrid.NominalPressure_Pa * 0.4;
          _schematical = GetIntPart(42, 2, line) == 1;
          // Moves to the line after the header so that ReadRGK starts on the first line following
          // it; an RGB record there is skipped.
          ReadLine(sr, ref line);
          if (line != null && line.StartsWith("08RGB"))
          {
            ReadLine(sr, ref line);
          }
          // Only the first header record is used; the method stops here and leaves the line after
          // it in the ref variable.
          return;
        }
      }
    }

    /// <summary>
    /// Builds a gas from one RGK line and, as a side effect, replaces the subgrid's minimal
    /// pressure with the value at offset 52, read in the same unit as the header.
    /// </summary>
    private static Gas ReadRGKRecord(SubGrid subGrid, string? line)
    {
      Gas gas = new()
      {
        Idx = subGrid.Parent.Gases.Count > 0 ? subGrid.Parent.Gases.Max(x => x.Idx) + 1 : 1,
        Name = subGrid.NomPresId + "_" + GetstringPart(14, 8, line),
        Dens = GetDoublePart(22, 10, line) * 1.293, // specific density to real denity
        Visc = GetDoublePart(34, 12, line),
      };
      // The header unit flag applies here too, so ReadRGA must run first.
      double pressure = GetDoublePart(52, 10, line);
      subGrid.MinimalPressure_Pa =
        (_bar)
          ? Units.Convert(converter.Bar, converter.Pascal, pressure)
          : Units.Convert(converter.Millibar, converter.Pascal, pressure);


      // Z is computed after the minimal pressure is updated, so it uses the value from this
      // record, with both pressures converted to absolute bar.
      gas.Z = Calculations.CompressibilityFactor(
        Units.Convert(converter.Pascal, converter.BarAbsolute, subGrid.NominalPressure_Pa),
        Units.Convert(converter.Pascal, converter.BarAbsolute, subGrid.MinimalPressure_Pa));

      return gas;
    }

    /// <summary>
    /// Used when no RGK record follows the header: it copies density and viscosity from the default
    /// gas and bases Z on the header pressure and its 40% minimal pressure.
    /// </summary>
    private static Gas CreateGas(SubGrid subGrid)
    {
      Gas gas = new()
      {
        Idx = subGrid.Parent.Gases.Count > 0 ? subGrid.Parent.Gases.Max(x => x.Idx) + 1 : 1,
        Name = subGrid.NomPresId + "_" + Grid.DefaultGas.Name,
        Dens = Grid.DefaultGas.Dens,
        Visc = Grid.DefaultGas.Visc,
        Z = Calculations.CompressibilityFactor(
          Units.Convert(converter.Pascal, converter.BarAbsolute, subGrid.NominalPressure_Pa),
          Units.Convert(converter.Pascal, converter.BarAbsolute, subGrid.MinimalPressure_Pa))
      };

      return gas;
    }

    /// <summary>
    /// Each consecutive RGK record replaces subGrid.Gas, so the last one wins; when none is
    /// present, a default-based gas is created.
    /// </summary>
    private static void ReadRGK(SubGrid subGrid, StreamReader sr, ref string? line)
    {
      _progress?.Report("statusbar:ReadRGK records");
      while (!sr.EndOfStream)
      {
        if (line != null && line.StartsWith("08RGK"))
        {
          subGrid.Gas = ReadRGKRecord(subGrid, line);
          ReadLine(sr, ref line);
        }
        else
        {
          subGrid.Gas ??= CreateGas(subGrid);
          break;
        }
      }
    }

    /// <summary>
    /// Converts the outer and inner diameters from millimetres to metres; an outer field of 110
    /// becomes 0.11 m. The roughness comes from the field at offset 54 when the nominal pressure is
    /// at least 100000 Pa, otherwise from offset 44, and is also divided by 1000.
    /// </summary>
    private static MaterialDiameter ReadRGMRecord(string? line, double pressure)
    {
      MaterialDiameter matHeader = new()
      {
        Family = new MaterialFamily()
        {
          Name = GetstringPart(14, 8, line)
        }
      };

      double buitendiameterInMm = GetDoublePart(24, 8, line);
      matHeader.OutsideDiameter_m = buitendiameterInMm / 1000d;
      matHeader.Diameter_m = GetDoublePart(34, 8, line) / 1000d;

      double roughnessbelowEqual1
        = GetDoublePart(44, 8, line);
      double roughnessAboveEqual1 = GetDoublePart(54, 8, line);
      matHeader.Roughness_m = (pressure >= 100000) ? roughnessAboveEqual1 / 1000d : roughnessbelowEqual1 / 1000d;
      matHeader.Name = $"{matHeader.Family.Name} {matHeader.OutsideDiameter_m * 1000}";

      return matHeader;
    }

    /// <summary>
    /// After the last RGM line, the list is rebuilt sorted by family name and then by inner
    /// diameter, so the indices assigned next follow that order.
    /// </summary>
    private static void ReadRGM(SubGrid subGrid, StreamReader sr, ref string? line)
    {
      _progress?.Report("statusbar:ReadRGM records");
      while (!sr.EndOfStream)
      {
        if (line != null && line.StartsWith("08RGM"))
        {
          subGrid.Materials.Add(ReadRGMRecord(line, subGrid.NominalPressure_Pa));
          ReadLine(sr, ref line);
        }
        else
        {
          subGrid.Materials = new ObservableCollection<IMaterialDiameter>(subGrid.Materials.OrderBy(m => m.Family.Name).ThenBy(m => m.Diameter_m));
          GenerateIndexAndAddMaterialFamily(subGrid);
          break;
        }
      }
    }

    /// <summary>
    /// Material indices run from 1 across all families in sorted order, and each distinct family
    /// name gets the next family index; materials A 50, A 110 and B 32 get Idx 1, 2, 3 and family
    /// Idx 1, 1, 2. Every material has its own family object, so only the first object of each
    /// group is added to Families.
    /// </summary>
    private static void GenerateIndexAndAddMaterialFamily(SubGrid subGrid)
    {

      // generate material index and family index
      var families = subGrid.Materials.GroupBy(fam => fam.Family.Name);
      int familyIndex = 1;
      int materialIndex = 1;
      foreach (var familyGroup in families)
      {
        foreach (var material in familyGroup)
        {
          material.Idx = materialIndex++;
          material.Family.Idx = familyIndex;
        }
        subGrid.Families.Add(familyGroup.First().Family);
        familyIndex++;
      }
    }

    /// <summary>
    /// A type code whose first character is 'G' marks a large consumption; the value field is nine
    /// characters wide at offset 22.
    /// </summary>
    private static Consumption ReadRGVRecord(string? line)
    {
      var typeCode = GetstringPart(12, 6, line);
      var isLargeConsumption = GetstringPart(12, 1, line) == "G";
      var value = GetDoublePart(22, 9, line);
      var connectionPoint = GetstringPart(31, 20, line);
      return new(typeCode, isLargeConsumption, value, connectionPoint);
    }

    /// <summary>
    /// Clears the shared consumption list first, so nothing is carried over from a previous import.
    /// </summary>
    private static void ReadRGV(SubGrid subGrid, StreamReader sr, ref string? line)
    {
      _progress?.Report("statusbar:ReadRGV records");
      largeConsumptions.Clear();

      while (!sr.EndOfStream)
      {
        if (line != null && line.StartsWith("08RGV"))
        {
          Consumption cons = ReadRGVRecord(line);
          // Types with a zero or negative value are dropped completely.
          if (cons.AansluitWaarde > 0)
          {
            if (cons.IsLargeConsumption == false)
            {
              // A small type becomes a definition named "IUF_" plus its name, with a base flow of
              // one tenth of the maximum rounded to three decimals; a value of 1.8 gives Qbase
              // 0.18.
              subGrid.SmallCustomerDefinitions.Add(new SmallCustomerDefinition()
              {
                Parent = subGrid,
                Idx = subGrid.SmallCustomerDefinitions.Count + 1,
                Name = "IUF_" + cons.Name,
                Qmax_m3h = cons.AansluitWaarde,
                Qbase_m3h = Math.Round(cons.AansluitWaarde / 10d, 3),
              });
            }

            // Every kept type, small or large, enters the shared list unflagged; ReadTGGRecord
            // flags only the entries that consumers actually reference.
            cons.IsLargeConsumption = false;
            largeConsumptions.Add(cons);
          }

          ReadLine(sr, ref line);
        }
        else
        {
          break;
        }
      }
    }

    /// <summary>
    /// Parses the regulator header and then treats every following 64-character line as a
    /// valve-position/flow pair until a line ending in "01" closes the table. The regulator is
    /// added only when that closing line is found. A line of the wrong length aborts the table, and
    /// the regulator is then only reported.
    /// </summary>
    private static void ReadRGRRecord(StreamReader sr, string? line, SubGrid subGrid)
    {
      bool readRGRDOT = false;
      bool rgrDOTok = false;
      Regulator reg = new()
      {
        Idx = GetIntPart(5, 7, line),
        Name = GetstringPart(12, 14, line)
      };
      // A non-positive index is reported, but the regulator is still read and may be added;
      // stations match regulators by this index.
      if (reg.Idx <= 0)
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile22));
      }

      double accuracy = GetDoublePart(26, 6, line);
      // Values above 1 are taken as percentages, so 95 becomes 0.95 while 0.95 is kept as it is;
      // the same rule applies to both table columns below.
      if (accuracy > 1d)
      {
        accuracy /= 100;
      }

      reg.Accuracy = accuracy;

      double valvePositionAccuracy = GetDoublePart(32, 6, line);
      if (valvePositionAccuracy > 1.0)
      {
        valvePositionAccuracy /= 100;
      }

      reg.ValvePositionAccuracy = valvePositionAccuracy;

      reg.KG = GetDoublePart(38, 6, line);
      reg.NominalCapacity_m3h = GetDoublePart(44, 6, line);
      // The inlet pressure is always read in bar and the outlet pressure always in millibar,
      // whatever the header flag says.
      reg.NominalInletPressure_Pa
        = Units.Convert(converter.Bar, converter.Pascal, GetDoublePart(50, 6, line));
      reg.NominalOutletPressure_Pa
        = Units.Convert(converter.Millibar, converter.Pascal, GetDoublePart(56, 6, line));

      while (!sr.EndOfStream)
      {
        if (!ReadLine(sr, ref line))
        {
          break;
        }

        // The table is cleared once, before the first point, so it holds only the points of this
        // record.
        if (readRGRDOT == false)
        {
          // ReSharper disable once RedundantAssignment
          readRGRDOT = true;
          reg.ValvePositionFlowTable.Clear();
        }

        double[] point = new double[2];

        point[0] = GetDoublePart(2, 10, line);
        point[1] = GetDoublePart(12, 10, line);
        if (point[0] > 1d)
        {
          point[0] /= 100;
        }

        if (point[1] > 1d)
        {
          point[1] /= 100;
        }

        reg.ValvePositionFlowTable.Add(point);
        if (line != null && line.EndsWith("01"))
        {
          rgrDOTok = true;
          break;
        }
      }

      if (rgrDOTok)
      {
        subGrid.Regulators.Add(reg);
      }
      else
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
                          string.Format(Messages.ReadIUFFile14, reg.Name));
      }
    }

    /// <summary>
    /// After each record, ReadLine moves past the table's closing line so the loop can test the
    /// next header.
    /// </summary>
    private static void ReadRGR(SubGrid subGrid, StreamReader sr, ref string? line)
    {
      _progress?.Report("statusbar:ReadRGR records");
      while (!sr.EndOfStream)
      {
        if (line != null && line.StartsWith("08RGR"))
        {
          ReadRGRRecord(sr, line, subGrid);
          ReadLine(sr, ref line);
        }
        else
        {
          break;
        }
      }
    }

    /// <summary>
    /// Each continuation line adds one profile value whose timestamp is parsed exactly as
    /// yyyyMMddHHmm with the current culture and no time-zone conversion; a malformed timestamp
    /// throws and ends the whole import. The profile is kept only when a line ending in "01" closes
    /// it.
    /// </summary>
    private static void ReadRGPRecord(StreamReader sr, string? line, SubGrid subGrid)
    {
      bool rgpprofok = false;
      const string fmt = "yyyyMMddHHmm";

      // The index is taken before the profile is known to be valid, and rejected profiles do not
      // raise the count.
      FlowProfile fp = new()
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

        // The three profile values come from consecutive 10-character fields.
        fp.ProfileValues.Add(
          new ProfileValue
          {
            rer = GetDoublePart(2, 10, line),
            tst = GetDoublePart(12, 10, line),
            top = GetDoublePart(22, 10, line),
            dateUTC = DateTime.ParseExact(GetstringPart(32, 12, line), fmt, null)
          });

        if (line != null && line.EndsWith("01"))
        {
          rgpprofok = true;
          break;
        }
      }

      if (rgpprofok)
      {
        subGrid.FlowProfiles.Add(fp);
      }
      else
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
                          string.Format(Messages.ReadIUFFile15, fp.Name));
      }
    }

    /// <summary>
    /// Accepted profiles decide in ReadFile whether the TGP section is read at all.
    /// </summary>
    private static void ReadRGP(SubGrid subGrid, StreamReader sr, ref string? line)
    {
      _progress?.Report("statusbar:ReadRGP records");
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
    /// The temperature is read from a 10-character field at offset 5 and the timestamp from a
    /// 12-character field at offset 15 in yyyyMMddHHmm form.
    /// </summary>
    private static ZaldeRex.Green.Green.YearTemperatureValue ReadRGJRecord(string? line)
    {
      const string fmt = "yyyyMMddHHmm";
      ZaldeRex.Green.Green.YearTemperatureValue ytv = new()
      {
        T_Celsius = GetDoublePart(5, 10, line),
        UTC = DateTime.ParseExact(GetstringPart(15, 12, line), fmt, null)
      };
      return ytv;
    }

    /// <summary>
    /// Collects consecutive RGJ records into one temperature set with Idx 1. A set is added only if
    /// it holds at least one value when a non-RGJ line is reached.
    /// </summary>
    private static void ReadRGJ(SubGrid subGrid, StreamReader sr, ref string? line)
    {
      _progress?.Report("statusbar:ReadRGJ records");
      ZaldeRex.Green.Green.YearTemperatures yt = new()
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
          if (yt.YearTemperatureValues.Count > 0)
          {
            subGrid.YearTemperatures.Add(yt);
          }
          return;
        }
      }
      // This point is reached only when the file ends inside the RGJ section; a non-RGJ line adds
      // the collected values and returns earlier.
      subGrid.YearTemperatures.Add(yt);

      // Resets the stream to its first line and the counter to zero before the remaining readers
      // run.
      RewindFile(sr);
    }

    /// <summary>
    /// Scans from i for an 'X', takes the nine characters after it as x, then scans on for a 'Y'
    /// and takes nine characters as y, leaving i just past the y digits so the next call continues
    /// from there. "X012345678Y087654321" gives (12345678, 87654321), which callers divide by 1000.
    /// If a marker is not found before the last two characters, the point is invalid; a null line
    /// returns an invalid point and still moves i forward.
    /// </summary>
    private static GeoPointD ReadCoordinate(string? currentLine, ref int i)
    {
      if (currentLine == null)
      {
        i++;
        return GeoPointD.Invalid;
      }
      string xstr = string.Empty;
      string ystr = string.Empty;

      while (!currentLine[i].Equals('X'))
      {
        i++;
        if (i >= currentLine.Length - 2)
        {
          return GeoPointD.Invalid;
        }
      }
      for (int l = 0; l != 9; l++)
        xstr += currentLine[++i];
      while (!currentLine[i].Equals('Y'))
      {
        i++;
        if (i >= currentLine.Length - 2)
        {
          return GeoPointD.Invalid;
        }
      }

      for (int l = 0; l != 9; l++)
        ystr += currentLine[++i];

      i++;
      return new GeoPointD(Convert.ToDouble(xstr), Convert.ToDouble(ystr));
    }

    /// <summary>
    /// A pipeline spans a 03...00 line (material, state, year and two small-customer slots), a
    /// 03...01 line (third slot, code and length) and 04 coordinate lines up to one ending in "01".
    /// It is added only when that coordinate list is closed and holds at least two points.
    /// </summary>
    private static void ReadTGLRecord(StreamReader sr, string? line, SubGrid subGrid)
    {
      Pipeline new_pipeline = new()
      {
        Idx = subGrid.Pipelines.Count + 1,
        Coordinates = new List<GeoPointD>()
      };
      bool coordinatesok = false;

      if (line != null && line.StartsWith("03") && line.EndsWith("00"))
      {
        string materialName = GetstringPart(14, 8, line);
        double diameter_m = GetDoublePart(24, 8, line) / 1000d;

        // The match is on family name, ignoring case, and on exact equality of the outer diameter.
        // Both this lookup and ReadRGMRecord divide the same millimetre text by 1000, so equal
        // fields give equal doubles. The cast expects the MaterialDiameter items that ReadRGM
        // adds.
        new_pipeline.Material = subGrid.Materials.FirstOrDefault(mat =>
          mat.Family.Name.Equals(materialName, StringComparison.OrdinalIgnoreCase) &&
          ((MaterialDiameter)mat).OutsideDiameter_m.Equals(diameter_m));

        if (new_pipeline.Material == null)
        {
          _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) + string.Format(Messages.ReadIUFFile05, materialName, diameter_m, new_pipeline.Code));
        }

        int state = GetIntPart(32, 2, line);
        // Codes 0 to 3 map to the four states; any other value, including a blank field read as 0,
        // gives Open.
        new_pipeline.State = state switch
        {
          0 => Enums.ePipelineState.Open,
          1 => Enums.ePipelineState.Dead,
          2 => Enums.ePipelineState.Disconnected,
          3 => Enums.ePipelineState.Disassembled,
          _ => Enums.ePipelineState.Open,
        };

        new_pipeline.Year = GetIntPart(38, 4, line);

        string smallConsumerCategory = GetstringPart(42, 6, line);
        int smallConsumerCount = GetIntPart(48, 4, line);
        // Each slot is skipped when its count is 0; a nonzero count must name a category defined
        // by ReadRGV.
        AddSmallCustomer(subGrid, new_pipeline, smallConsumerCategory, smallConsumerCount);

        smallConsumerCategory = GetstringPart(52, 6, line);
        smallConsumerCount = GetIntPart(58, 4, line);
        AddSmallCustomer(subGrid, new_pipeline, smallConsumerCategory, smallConsumerCount);
      }
      else
      {
        return;
      }


      if (ReadLine(sr, ref line) && line != null && line.StartsWith("03") && line.EndsWith("01"))
      {
        string smallConsumerCategory = GetstringPart(2, 6, line);
        int smallConsumerCount = GetIntPart(8, 4, line);
        AddSmallCustomer(subGrid, new_pipeline, smallConsumerCategory, smallConsumerCount);

        new_pipeline.Code = GetstringPart(12, 10, line);
        new_pipeline.Name = new_pipeline.Code;
        // In a non-schematical grid, Length_m is left as it is here and is derived from the
        // coordinates further down when it is zero.
        if (_schematical)
        {
          new_pipeline.Length_m = GetDoublePart(22, 10, line);
        }
      }
      else
      {
        return;
      }

      // lees coordinaten
      while (!sr.EndOfStream)
      {
        if (!ReadLine(sr, ref line) || line == null || !line.StartsWith("04")) break;
        int pos = 0;
        // A 04 line may carry several X/Y pairs. The loop ends once pos reaches the final two
        // characters, which hold the sequence suffix; an invalid point always leaves pos there.
        while (pos < line.Length - 2)
        {
          GeoPointD p = ReadCoordinate(line.ToUpper(), ref pos);
          if (!p.IsInvalid)
          {
            new_pipeline.Coordinates.Add(new GeoPointD(p.X / 1000, p.Y / 1000, eCoordinateSystem.NLRD));
          }
        }

        // A coordinate line ending in "01" is the last one. A line that is not a 04 line, or has
        // the wrong length, ends the loop without closing the list, and the pipeline is then only
        // reported.
        if (line.EndsWith("01"))
        {
          coordinatesok = true;
          break;
        }
      }
      if (coordinatesok)
      {
        if (new_pipeline.Coordinates.Count > 1)
        {
          if (new_pipeline.Length_m == 0 && _schematical == false)
          {
            // The length is the Conversion.Distance of the point chain divided by 1000.
            new_pipeline.Length_m = Conversion.Distance(new_pipeline.Coordinates) / 1000d;
          }

          new_pipeline.Bounds = new GeoRectangleD(new_pipeline.Coordinates);
          subGrid.Pipelines.Add(new_pipeline);
        }
        else
        {
          _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
            string.Format(Messages.ReadIUFFile16, new_pipeline.Code) +
            string.Format(" {0}", Messages.ReadIUFFile23));
        }
      }
      else
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
          string.Format(Messages.ReadIUFFile16, new_pipeline.Code));
      }
    }

    /// <summary>
    /// Resolves a category against the definitions named "IUF_" plus the category (ignoring case)
    /// created in ReadRGV. For example, category ABC with count 12 adds a SmallConsumer of 12
    /// linked to IUF_ABC. A zero count does nothing, and a blank or unknown category is only
    /// reported.
    /// </summary>
    private static void AddSmallCustomer(SubGrid subGrid, Pipeline item, string categorie, int aantal)
    {
      if (aantal == 0)
      {
        return;
      }
      if (string.IsNullOrEmpty(categorie))
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
          string.Format(Messages.ReadIUFFile06, item.Code));
        return;
      }
      ISmallCustomerDefinition? definition = subGrid.SmallCustomerDefinitions.FirstOrDefault(def => def.Name.Equals("IUF_" + categorie, StringComparison.OrdinalIgnoreCase));
      if (definition != null)
      {
        item.SmallConsumers.Add(new SmallConsumer()
        { SmallCustomerDefinition = definition, Count = aantal });
      }
      else
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
          string.Format(Messages.ReadIUFFile07, categorie, item.Code));
      }
    }

    /// <summary>
    /// ReadTGLRecord returns silently when a header or second line doesn't match, and this loop
    /// then reads the next line and retests it.
    /// </summary>
    private static void ReadTGL(SubGrid subGrid, StreamReader sr, ref string? line)
    {
      _progress?.Report("statusbar:ReadTGL records");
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
    /// Reads a station from a 03...00 line (pressures, capacity, limit flag, regulator index and
    /// state), a 03...01 line (name, debtor and code) and a 04 line with one position. The station
    /// is added only when all three lines are present.
    /// </summary>
    private static void ReadTGSRecord(StreamReader sr, string? line, SubGrid subGrid)
    {
      Station nwStation = new()
      {
        Idx = subGrid.Stations.Count + 1
      };
      bool coordinatesOk = false;
      int regulatoridx = 0;

      if (line != null && line.StartsWith("03") && line.EndsWith("00"))
      {
        bool unit = GetIntPart(12, 2, line) == 1;
        double pressure = GetDoublePart(14, 8, line);
        // A pressure is read as bar when its unit flag is 1 or its value is below 10, otherwise as
        // millibar. A value of 8 with flag 0 becomes 800000 Pa, and 30 with flag 0 becomes 3000
        // Pa.
        nwStation.Pinnom_Pa = (unit || pressure < 10)
          ? Units.Convert(converter.Bar, converter.Pascal, pressure)
          : Units.Convert(converter.Millibar, converter.Pascal, pressure);

        unit = GetIntPart(22, 2, line) == 1;
        pressure = GetDoublePart(24, 8, line);
        nwStation.Pset_Pa = (unit || pressure < 10)
          ? Units.Convert(converter.Bar, converter.Pascal, pressure)
          : Units.Convert(converter.Millibar, converter.Pascal, pressure);

        nwStation.Qmax_m3h = GetDoublePart(34, 8, line);
        // A missing capacity, read as 0, is replaced by 999999.
        if (nwStation.Qmax_m3h == 0)
        {
          nwStation.Qmax_m3h = 999999;
        }

        if (nwStation.Calc != null)
        {
          nwStation.Calc.State = (GetIntPart(42, 2, line) == 1)
            ? Enums.eStationLimited.Limited
            : Enums.eStationLimited.NotLimited;
        }
        regulatoridx = GetIntPart(44, 8, line);
        nwStation.Regulator = subGrid.Regulators.FirstOrDefault(reg => reg.Idx.Equals(regulatoridx));
        // Casting an integer to an enum does not validate it, so an unknown code stays stored as
        // that number.
        nwStation.State = (Enums.eStationState)GetIntPart(52, 2, line);
        // The property pattern matches only when Calc is not null, so the assignment below cannot
        // run on a station without Calc.
        if (nwStation is { State: Enums.eStationState.Open, Calc.State: Enums.eStationLimited.NotLimited })
        {
          nwStation.Calc.State = Enums.eStationLimited.Open;
        }
      }
      else
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
          string.Format(Messages.ReadIUFFile17, nwStation.Code));
        return;
      }

      if (ReadLine(sr, ref line) && line != null && line.StartsWith("03") && line.EndsWith("01"))
      {
        nwStation.Name = GetstringPart(2, 31, line);
        string debiteur = GetstringPart(33, 15, line);
        nwStation.Code = GetstringPart(52, 10, line);
        // The code falls back to the debtor when blank, and the name gets the debtor as a prefix
        // unless the debtor is blank or "0".
        if (string.IsNullOrWhiteSpace(nwStation.Code) && !string.IsNullOrWhiteSpace(debiteur))
        {
          nwStation.Code = debiteur;
        }
        if (!string.IsNullOrWhiteSpace(debiteur) && debiteur != "0")
        {
          nwStation.Name = debiteur + " " + nwStation.Name;
        }

        // An index of 0 means no regulator, so only a non-zero index with no matching RGR
        // regulator is reported.
        if (nwStation.Regulator == null && regulatoridx != 0)
        {
          _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
            string.Format(Messages.ReadIUFFile08, regulatoridx, nwStation.Code));
        }
      }
      else
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
          string.Format(Messages.ReadIUFFile17, nwStation.Code));
        return;
      }

      if (ReadLine(sr, ref line))
      {
        if (line != null && line.StartsWith("04"))
        {
          int pos = 0;
          GeoPointD g = ReadCoordinate(line.ToUpper(), ref pos);
          // Any 04 line counts as success, even when no valid point is found on it; the station is
          // then kept without a position.
          if (!g.IsInvalid)
          {
            nwStation.Position = new GeoPointD(g.X / 1000, g.Y / 1000, eCoordinateSystem.NLRD);
          }
          coordinatesOk = true;
        }
      }
      if (coordinatesOk)
      {
        subGrid.Stations.Add(nwStation);
      }
      else
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
          string.Format(Messages.ReadIUFFile17, nwStation.Code));
      }
    }

    /// <summary>
    /// Unlike the other section loops, this one also requires the header to end in "00".
    /// </summary>
    private static void ReadTGS(SubGrid subGrid, StreamReader sr, ref string? line)
    {
      _progress?.Report("statusbar:ReadTGS records");
      while (!sr.EndOfStream)
      {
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
    /// The valve state comes from offset 12 and the code from offset 22, and the code also serves
    /// as the name; the next line must be a 04 line for the valve to be kept.
    /// </summary>
    private static void ReadTGARecord(StreamReader sr, string? line, SubGrid subGrid)
    {
      Valve valve = new()
      {
        Idx = subGrid.Valves.Count + 1
      };
      bool coordinatesOk = false;

      valve.State = (Enums.eValveState)GetIntPart(12, 2, line);
      valve.Code = GetstringPart(22, 10, line);
      valve.Name = valve.Code;

      if (ReadLine(sr, ref line))
      {
        if (line != null && line.StartsWith("04"))
        {
          int pos = 0;
          GeoPointD g = ReadCoordinate(line.ToUpper(), ref pos);
          if (!g.IsInvalid)
          {
            valve.Position = new GeoPointD(g.X / 1000, g.Y / 1000, eCoordinateSystem.NLRD);
          }
          coordinatesOk = true;
        }
      }
      if (coordinatesOk)
      {
        subGrid.Valves.Add(valve);
      }
      else
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
          string.Format(Messages.ReadIUFFile18, valve.Code));
      }
    }

    private static void ReadTGA(SubGrid subGrid, StreamReader sr, ref string? line)
    {
      _progress?.Report("statusbar:ReadTGA records");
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
    /// Builds a consumer from process and heat volumes and their codes. The codes are weighted by
    /// the AansluitWaarde of matching RGV types, and the weighted volumes give the Sfmax and Sfbase
    /// factors of a large-customer definition that is either reused or created. The consumer is
    /// kept only when it has a 04 line and a positive Q_m3h.
    /// </summary>
    private static void ReadTGGRecord(StreamReader sr, string? line, SubGrid subGrid)
    {
      Consumer cons = new()
      {
        Idx = subGrid.Consumers.Count + 1
      };
      bool coordinatesOk = false;

      _ = string.Empty;
      cons.Name = GetstringPart(7, 15, line);
      cons.Code = GetstringPart(22, 10, line);
      if (string.IsNullOrWhiteSpace(cons.Code))
      {
        cons.Code = cons.Name;
      }
      string codeProces = GetstringPart(32, 6, line);
      double verbruikProces = GetDoublePart(42, 5, line);
      string codeWarmte = GetstringPart(47, 6, line);
      double verbruikWarmte = GetDoublePart(57, 5, line);
      if (verbruikProces + verbruikWarmte > 0)
      {
        // Inside these lambdas, cons is the Consumption entry being tested, not the consumer under
        // construction.
        Consumption? proces = largeConsumptions.Find(cons => cons.Name.Equals(codeProces, StringComparison.OrdinalIgnoreCase));
        Consumption? warmte = largeConsumptions.Find(cons => cons.Name.Equals(codeWarmte, StringComparison.OrdinalIgnoreCase));
        // Missing codes are reported only when neither code was found; if one is found, the other
        // is used with weight 1 without a report.
        if (proces == null && warmte == null) // not found as large consumption
        {
          if (!string.IsNullOrEmpty(codeProces) && proces == null)
          {
            _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
                             string.Format(Messages.ReadIUFFile09, codeProces, cons.Code));
          }
          if (!string.IsNullOrEmpty(codeWarmte) && warmte == null)
          {
            _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
                             string.Format(Messages.ReadIUFFile09, codeWarmte, cons.Code));
          }
          if (string.IsNullOrEmpty(codeProces) && string.IsNullOrEmpty(codeWarmte))
          {
            _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
                             string.Format(Messages.ReadIUFFile10, cons.Code));
          }
        }

        // A code that isn't found contributes weight 1.
        double waardeProces = 1;
        double waardeWarmte = 1;
        if (proces != null)
        {
          proces.IsLargeConsumption = true;
          waardeProces = proces.AansluitWaarde;
        }
        if (warmte != null)
        {
          warmte.IsLargeConsumption = true;
          waardeWarmte = warmte.AansluitWaarde;
        }
        if (waardeProces == 0)
        {
          waardeProces = 1;
        }

        // average based on energy
        double energy = verbruikProces * waardeProces + verbruikWarmte * waardeWarmte;
        double gv = (verbruikProces + verbruikWarmte);
        double sfmax = energy / gv;
        double sfbase = (verbruikProces * waardeProces + 0.1 * verbruikWarmte * waardeWarmte) / gv;
        string largcons = "IUF";

        ILargeCustomerDefinition? lg;

        // A heat-only consumer shares a definition by name, "IUF_W" plus the heat code's name, and
        // keeps the factors of whoever created that definition first.
        if (proces == null && warmte != null && warmte.AansluitWaarde > 0)
        {
          largcons += "_W" + warmte.Name;

          lg = subGrid.LargeCustomerDefinitions.FirstOrDefault(
            lcd => lcd.Name == largcons);

          if (lg == null)
          {
            lg = new LargeCustomerDefinition()
            {
              Parent = subGrid,
              Name = largcons,
              Sfmax = sfmax,
              Sfbase = sfbase,
              Idx = subGrid.LargeCustomerDefinitions.Count + 1
            };
            subGrid.LargeCustomerDefinitions.Add(lg);
          }
        }
        else
        {
          // Otherwise any existing definition, heat-only ones included, is reused when its
          // Sfmax/Sfbase ratio lies within ±0.5% of this consumer's ratio; only when none does is
          // a new one named from the matched codes created.
          double ratio = sfmax / sfbase;
          double ratiomin = ratio * 0.995;
          double ratiomax = ratio * 1.005;

          lg = subGrid.LargeCustomerDefinitions.FirstOrDefault(
            def => def.Sfmax / def.Sfbase >= ratiomin && def.Sfmax / def.Sfbase <= ratiomax);

          if (lg == null)
          {
            largcons +=
              proces != null && (proces.AansluitWaarde > 0) ? "_P" + proces.Name : "";
            largcons +=
              warmte != null && (warmte.AansluitWaarde > 0) ? "_W" + warmte.Name : "";

            lg = new LargeCustomerDefinition()
            {
              Parent = subGrid,
              Name = largcons,
              Sfmax = sfmax,
              Sfbase = sfbase,
              Idx = subGrid.LargeCustomerDefinitions.Count + 1
            };
            subGrid.LargeCustomerDefinitions.Add(lg);
          }
        }

        cons.LargeCustomerDefinition = lg;
        // The flow is scaled so that Q times the definition's Sfmax equals gv times this
        // consumer's sfmax. A new definition gives Q = gv, while reusing one with Sfmax 7 for gv
        // 40 and sfmax 3.5 gives 20.0.
        cons.Q_m3h = Math.Round(gv * (sfmax / lg.Sfmax), 1);
      }

      if (ReadLine(sr, ref line))
      {
        if (line != null && line.StartsWith("04"))
        {
          int pos = 0;
          GeoPointD g;
          g = ReadCoordinate(line.ToUpper(), ref pos);
          if (!g.IsInvalid)
          {
            cons.Position = new GeoPointD(g.X / 1000, g.Y / 1000, eCoordinateSystem.NLRD);
          }
          coordinatesOk = true;
        }
      }
      if (coordinatesOk && cons.Q_m3h > 0)
      {
        subGrid.Consumers.Add(cons);
      }

      else
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
                         string.Format(Messages.ReadIUFFile19, cons.Code));
      }
    }

    /// <summary>
    /// Relies on ReadRGV having filled the shared consumption list in the same import.
    /// </summary>
    private static void ReadTGG(SubGrid subGrid, StreamReader sr, ref string? line)
    {
      _progress?.Report("statusbar:ReadTGG records");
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
    /// The profile name is matched against RGP profiles ignoring case; an unknown name is reported,
    /// but the consumer is still kept without a profile. On the 04 line, the first pair sets
    /// Position, and a second pair, if there is room for one, sets Connection.
    /// </summary>
    private static void ReadTGPRecord(StreamReader sr, string? line, SubGrid subGrid)
    {
      ProfileConsumer cons = new();
      bool coordinatesOk = false;

      cons.Code = GetstringPart(5, 18, line);
      cons.Qsyc_m3y = GetDoublePart(23, 10, line);
      string profielNaam = GetstringPart(33, 8, line);
      cons.FlowProfile = subGrid.FlowProfiles.FirstOrDefault(p => p.Name.Equals(profielNaam, StringComparison.OrdinalIgnoreCase));
      if (cons.FlowProfile == null)
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
                         string.Format(Messages.ReadIUFFile11, profielNaam));
      }
      cons.Qpeak_m3h = GetDoublePart(41, 10, line);
      cons.PipelineId = GetstringPart(51, 10, line);

      if (ReadLine(sr, ref line))
      {
        if (line != null && line.StartsWith("04"))
        {
          int pos = 0;
          GeoPointD g;
          g = ReadCoordinate(line.ToUpper(), ref pos);
          if (!g.IsInvalid)
          {
            cons.Position = new GeoPointD(g.X / 1000, g.Y / 1000, eCoordinateSystem.NLRD);
          }
          // A second pair is tried only when the first scan stopped before the final two
          // characters.
          if (pos < line.Length - 2)
          {
            g = ReadCoordinate(line.ToUpper(), ref pos);
            if (!g.IsInvalid)
            {
              cons.Connection = new GeoPointD(g.X / 1000, g.Y / 1000, eCoordinateSystem.NLRD);
            }
          }
          coordinatesOk = true;
        }
      }
      if (coordinatesOk)
      {
        subGrid.ProfileConsumers.Add(cons);
      }
      else
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
          string.Format(Messages.ReadIUFFile20, cons.Code));
      }
    }

    /// <summary>
    /// ReadFile calls this only when at least one flow profile was read, so profile lookups have
    /// something to match.
    /// </summary>
    private static void ReadTGP(SubGrid subGrid, StreamReader sr, ref string? line)
    {
      _progress?.Report("statusbar:ReadTGP records");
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
    /// The height comes from a 5-character field at offset 12, and the 10-character name at offset
    /// 22 is also used as the code; the node is kept only when a 04 line follows.
    /// </summary>
    private static void ReadTGHRecord(StreamReader sr, string? line, SubGrid subGrid)
    {
      HeightNode heightNode = new();
      bool coordinatesOk = false;

      heightNode.H_m = GetDoublePart(12, 5, line);
      heightNode.Name = GetstringPart(22, 10, line);
      heightNode.Code = heightNode.Name;

      if (ReadLine(sr, ref line))
      {
        if (line != null && line.StartsWith("04"))
        {
          int pos = 0;
          GeoPointD g = ReadCoordinate(line.ToUpper(), ref pos);
          if (!g.IsInvalid)
          {
            heightNode.Position = new GeoPointD(g.X / 1000, g.Y / 1000, eCoordinateSystem.NLRD);
          }
          coordinatesOk = true;
        }
      }
      if (coordinatesOk)
      {
        subGrid.HeightNodes.Add(heightNode);
      }
      else
      {
        _progress?.Report(string.Format(Messages.ReadIUFFile13, _lineNr) +
          string.Format(Messages.ReadIUFFile21, heightNode.Code));
      }
    }

    /// <summary>
    /// Runs before TGP in ReadFile, so in a file without flow profiles this is the last section
    /// read.
    /// </summary>
    private static void ReadTGH(SubGrid subGrid, StreamReader sr, ref string? line)
    {
      _progress?.Report("statusbar:ReadTGH records");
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

    #endregion

    #endregion
  }
}
