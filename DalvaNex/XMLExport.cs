/*
 * Serialises a Grid and its SubGrids to XML through a tree of static Write methods. Each method
 * writes the children of an element its caller has already opened, and the caller closes that
 * element afterwards. The constructors save to a file: SaveXML writes a temporary sibling file
 * first, then moves it over the target, keeps the old file as .bak, or renames it to .template,
 * and keeps Form1.mainXMLfile open on the result. Several writers renumber Idx fields on the model
 * while writing, and later elements refer to those numbers, so the call order inside WriteSubGrid
 * matters. Other public methods write separate post-it, trail, world-file index, workplan and grid
 * result files with the shared xmlSettings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DalvaNex.GeoObjects;
using DalvaNex.IreneObjects;
using DalvaNex.Properties;
using static DalvaNex.CML;

namespace DalvaNex
 {
    /// <summary>
    /// Holds no instance state: constructing an XMLExport performs the save at once, and every
    /// other member is static, so the object only triggers SaveXML.
    /// </summary>
    public class XMLExport
    {
        /// <summary>
        /// Every XmlWriter in this class uses these settings: two-space indentation and UTF-8
        /// encoding. The main file, post-it file, trail, world-file index, workplan and grid result
        /// files therefore share one layout.
        /// </summary>
        private static readonly XmlWriterSettings xmlSettings
            = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "  ",
                Encoding = Encoding.UTF8
            };

        /// <summary>
        /// Its ToString() text goes into the Version element of the main grid file and the post-it
        /// file; the trail and workplan files write their own fixed version strings instead.
        /// </summary>
        private static XSDVersion version = XSDVersion.version52;
        
        #region Construction
        /// <summary>
        /// Saves to the path in Form1.MainXMLFileName with createBackup set, so the previous
        /// contents of that file end up in a .bak file; calculation results are included only when
        /// savecalculationResults is true.
        /// </summary>
        public XMLExport(Grid grid, bool savecalculationResults)
        {
            var fileName = Form1.MainXMLFileName;
            this.SaveXML(fileName, grid, true, false, savecalculationResults);
        }

        /// <summary>
        /// Saves to an explicit path without a backup: the temporary file is moved over fileName
        /// after Form1.mainXMLfile has been closed.
        /// </summary>
        public XMLExport(string fileName, Grid grid, bool savecalculationResults)
        {
            this.SaveXML(fileName, grid, false, false, savecalculationResults);
        }

        /// <summary>
        /// With template true, post-its, mains, valves, regulators, stations, customers, height
        /// nodes, CML data, error conditions and results are all left out. The output then lands in
        /// a .template file instead of fileName.
        /// </summary>
        public XMLExport(string fileName, Grid grid, bool template, bool savecalculationResults)
        {
            this.SaveXML(fileName, grid, false, template, savecalculationResults);
        }

        // save Grid to XML
        private void SaveXML(string fileName, Grid grid, bool createBackup, bool template, bool savecalculationResults)
        {
            // The temporary file sits next to the target with its extension replaced, e.g. a
            // target net.xml gives net.~irene; the template branch later derives its name from
            // this temporary name.
            var tmpFileName = Path.ChangeExtension(fileName, ".~irene");
            try
            {
                // save grid in tmpfile
                using (var data = new FileStream(tmpFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // Writing goes to the temporary file first, so an exception while serialising
                    // leaves the existing target untouched. The using block must end before any
                    // move or replace, because the handle opened with FileShare.None has to be
                    // released first.
                    WriteXMLToStream(grid, template, savecalculationResults, data);
 
                    // data gets closed/disposed here and written to tmpFile
                }
            

                // make backup of previous file, use "OriginalFilename.bak"
                // then copy tmp file to current file path,  
                if (!template)
                {
                    // SaveBackup acts only while Form1.mainXMLfile is open. ReplaceWithTemporary
                    // closes that handle when it is open and then moves the temporary file in
                    // either case.
                    if (createBackup)
                    {
                        // Only the temporary name is passed; SaveBackup takes its destination from
                        // Form1.MainXMLFileName, which is the same path as fileName when called
                        // through the first constructor.
                        SaveBackup(tmpFileName);
                    }
                    else
                    {
                        ReplaceWithTemporary(fileName, tmpFileName);
                    }
                    // Reopens the freshly saved file for reading with FileShare.Read and keeps the
                    // handle in Form1.mainXMLfile. Other readers can still open the file, but the
                    // next save has to close this handle first.
                    Form1.mainXMLfile = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                else
                {
                    // Template example: net.~irene becomes net.template. In this branch the target
                    // path itself is not written, and Form1.mainXMLfile is left as it was.
                    var newFileName = Path.ChangeExtension(tmpFileName, ".template");
                    FileTools.MoveWithReplace(tmpFileName, newFileName);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from writing, moving or reopening end here: the full exception text
                // is shown in an error box and the method returns normally, so the constructor's
                // caller receives no exception.
                MessageBox.Show(ex.ToString(), Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            }

            // now move tmpFileName to fileName
        private static void ReplaceWithTemporary(string fileName, string tmpFileName)
        {
                // close current file because replace/move will not work on open file
            
            if (Form1.mainXMLfile != null)
            {
                // Clearing the field after closing keeps later code from closing the same handle
                // twice, and marks that no file is held until SaveXML reopens one.
                Form1.mainXMLfile.Close();
                Form1.mainXMLfile = null;
            }

            // Runs whether or not a file was open. If the move throws, the exception passes up to
            // the catch in SaveXML, which reports it.
            FileTools.MoveWithReplace(tmpFileName, fileName);
        }

        // administration for backup files
        private static void SaveBackup(string tmpFileName)
        {

            // When no main file is open nothing happens here: the temporary .~irene file stays in
            // place and no .bak file is made.
            if (Form1.mainXMLfile != null)
            {
                var backupFileName = Form1.MainXMLFileName;
                // backupFileName holds the current main file path and origFileName the same path
                // with a .bak extension, e.g. net.xml and net.bak.
                var origFileName = Path.ChangeExtension(backupFileName, ".bak");

                // now rename/replace backup and rename temp file to current fileName
                Form1.mainXMLfile.Close();
                Form1.mainXMLfile = null;

                // now move tmpFileName to fileName
                
                try
                {
                    // File.Replace puts the temporary file's content at the main file path and
                    // moves the previous main file to the .bak path, replacing an older .bak. The
                    // true argument ignores errors while merging attributes and access lists, and
                    // the destination file must already exist.
                    File.Replace(tmpFileName, backupFileName, origFileName, true);
                }
                catch (UnauthorizedAccessException ex)
                {
                    // Only access-denied errors are reported here, with their short message; any
                    // other exception from File.Replace passes up to the catch in SaveXML.
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        #region Public methods
        // write to stream (memory)
        public static void WriteXMLToStream(Grid grid, Stream output)
        {
            // Entry point for writing into any stream, e.g. a MemoryStream. It always writes the
            // full non-template form and leaves calculation results out.
            WriteXMLToStream(grid, false, false, output);
        }
        #endregion

        #region Implementation methods
        // write grid, subgrids to file (optionally excluded modeling data for template file) and / or stream
        private static void WriteXMLToStream(Grid grid, bool template, bool savecalculationResults, Stream output)
        {
            // Disposing the XmlWriter flushes its buffered output into the stream. Because
            // xmlSettings leaves CloseOutput at its default of false, the stream stays open and
            // its owner closes it.
            using (var writer = XmlWriter.Create(output, xmlSettings))
            {
                var subgridIdx = 0;
                // Numbers the subgrids in list order before anything is written, starting from 1
                // through the pre-increment; three subgrids get 1, 2 and 3 whatever their earlier
                // values were.
                grid.SubGrids.ForEach(sg => { sg.Idx = ++subgridIdx; });

                // begin grid
                writer.WriteStartElement("Grid");
                // These xmlns attributes declare the gml, xlink and xsi prefixes on the root.
                // Later calls pass a null namespace together with the gml or xsi prefix and rely
                // on the prefix being in scope, so these declarations must come before any
                // gml:pos, gml:posList or xsi attribute.
                writer.WriteAttributeString("xmlns", "gml", null, "http://www.opengis.net/gml");
                writer.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");
                writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                // Names IUF_XML.xsd as the schema for unqualified elements; apart from gml ones,
                // all elements are written without a namespace.
                writer.WriteAttributeString("xsi", "noNamespaceSchemaLocation", null, "IUF_XML.xsd");

                // <Version>
                writer.WriteElementString("Version", version.ToString());

                // write gases
                WriteGases(writer, grid);

                // write post-its (not for template files)
                if (!template) WritePostIts(writer, grid);

                // write settings
                WriteSettings(writer, grid);

                // write subgrids
                foreach (var subGrid in grid.SubGrids)
                {
                    // Each subgrid gets its own SubGrid element, in grid.SubGrids order and so
                    // matching the Idx values assigned above; WriteSubGrid writes only its
                    // children.
                    writer.WriteStartElement("SubGrid");

                    WriteSubGrid(writer, subGrid, template, savecalculationResults);

                    // end subgrid
                    writer.WriteEndElement();
                }

                // end grid
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes every gas in grid.Gases as a Gas element inside one Gases wrapper; an empty list
        /// still gives an empty Gases element.
        /// </summary>
        private static void WriteGases(XmlWriter writer, Grid grid)
        {
            writer.WriteStartElement("Gases");

            foreach (var gas in grid.Gases)
            {
                writer.WriteStartElement("Gas");
                WriteGas(writer, gas);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a fixed sequence Id, Dens, Visc, Z, RefP, RefT, Cp, K, Hi. The caller supplies
        /// the enclosing element: Gas under Gases, and also Gas inside each SubGrid.
        /// </summary>
        public static void WriteGas(XmlWriter writer, Gas gas)
        {
            writer.WriteElementString("Id", gas.Name);

            // Density
            writer.WriteStartElement("Dens");
            writer.WriteValue(gas.DichtheidNormaalCondities);
            writer.WriteEndElement();

            // viscosity
            writer.WriteStartElement("Visc");
            writer.WriteValue(gas.DynamischeViscositeit);
            writer.WriteEndElement();

            // Z
            writer.WriteStartElement("Z");
            writer.WriteValue(gas.compressibility);
            writer.WriteEndElement();

            // RefP
            writer.WriteStartElement("RefP");
            // Reference pressure goes out as absolute pascals and reference temperature in kelvin,
            // unlike the Celsius values used for most other temperatures in this file.
            writer.WriteValue(gas.PRef.PaAbs);
            writer.WriteEndElement();

            // RefT
            writer.WriteStartElement("RefT");
            writer.WriteValue(gas.TRef.Kelvin);
            writer.WriteEndElement();

            // Cp
            writer.WriteStartElement("Cp");
            writer.WriteValue(gas.Cp);
            writer.WriteEndElement();

            // K
            writer.WriteStartElement("K");
            writer.WriteValue(gas.K);
            writer.WriteEndElement();

            // Hi
            writer.WriteStartElement("Hi");
            writer.WriteValue(gas.Hi);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Capacity and ProfileCustSpec are always written. Profiles, CML and Green appear only
        /// when the matching License.Instance flag is set, so the same grid can produce different
        /// files under different licences.
        /// </summary>
        public static void WriteSettings(XmlWriter writer, Grid grid)
        {
            // settings (only once)
            writer.WriteStartElement("Settings");

            // ---- capacity options ----
            writer.WriteStartElement("Capacity");
            // WriteCapacityOptions is also called for the CML CapacitySettings, so both places
            // share one layout.
            WriteCapacityOptions(writer, grid.CapacityOptions);
            writer.WriteEndElement();

            // ---- cpr modelling options ----
            if (License.Instance.CprModule)
            {
                writer.WriteStartElement("Profiles");
                WriteProfileOptions(writer, grid.ProfileSettings);
                writer.WriteEndElement();
            }

            // ---- LC definition ----
            writer.WriteStartElement("ProfileCustSpec");
            // Profile consumers that use this same definition object leave out their LCidx element
            // in WriteProfileConsumer.
            WriteLargeCustomerDefinition(writer, grid.LCdefProfileConsumer);
            writer.WriteEndElement();

            // ---- CML modelling options ----
            if (License.Instance.CmlModule)
            {
                writer.WriteStartElement("CML");
                WriteCMLOptions(writer, grid.CMLSettings);
                writer.WriteEndElement();
            }

            // ---- GreenPlus modelling options ----
            if (License.Instance.GreenPlusModule)
            {
                writer.WriteStartElement("Green");
                WriteGreenPlusOptions(writer, grid.GreenPlusSettings);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        // write capacity model settings
        public static void WriteCapacityOptions(XmlWriter writer, CapacityOptions capacityOptions)
        {
            // Dag temperatuur
            writer.WriteStartElement("DayTemperature");
            // Temperatures are written in Celsius and the two tolerances in metres. Booleans go
            // through WriteValue, which emits the xsd text true or false.
            writer.WriteValue(capacityOptions.DayTemperature.Celsius);
            writer.WriteEndElement();

            // Gas temperatuur
            writer.WriteStartElement("GasTemperature");
            writer.WriteValue(capacityOptions.GasTemperature.Celsius);
            writer.WriteEndElement();

            // nauwkeurigheid
            writer.WriteStartElement("Accuracy");
            writer.WriteValue(capacityOptions.Accuracy);
            writer.WriteEndElement();

            // Connectiviteitstolerantie
            writer.WriteStartElement("ConnectivityTolerance");
            writer.WriteValue(capacityOptions.ConnectivityTolerance.m);
            writer.WriteEndElement();

            // Lctolerantie
            writer.WriteStartElement("ConnectionTolerance");
            // The element named ConnectionTolerance carries the ProfileTolerance property.
            writer.WriteValue(capacityOptions.ProfileTolerance.m);
            writer.WriteEndElement();

            // produkt projekt toggle
            writer.WriteStartElement("UseProjected");
            writer.WriteValue(capacityOptions.UseProjected);
            writer.WriteEndElement();

            // hoogte toggle
            writer.WriteStartElement("UseHeight");
            writer.WriteValue(capacityOptions.UseHeight);
            writer.WriteEndElement();

            // toggle build in devices
            writer.WriteStartElement("UseRegulators");
            writer.WriteValue(capacityOptions.UseRegulators);
            writer.WriteEndElement();
            
            // switch on/off pCalc>Pmax limits
            writer.WriteStartElement("UseStationLimits");
            writer.WriteValue(capacityOptions.UseStationLimits);
            writer.WriteEndElement();
            
            // toggle given stationdemand
            writer.WriteStartElement("UseExternalDemand");
            writer.WriteValue(capacityOptions.UseExternalDemand);
            writer.WriteEndElement();

            //toggle use given station pressure
            if (capacityOptions.UseExternalPressure)
            {
                // UseExternalPressure is written only when true; a false setting produces no
                // element, while every other toggle here is always written.
                writer.WriteStartElement("UseExternalPressure");
                writer.WriteValue(capacityOptions.UseExternalPressure);
                writer.WriteEndElement();
            }

            // toggle for all supgrids in project
            writer.WriteStartElement("UseForAll");
            writer.WriteValue(capacityOptions.UseAllSubgrids);
            writer.WriteEndElement();

            // Pushes buffered output to the underlying stream; the writer stays open and callers
            // keep writing after this returns.
            writer.Flush();
        }


        // write cpr modelling parameters
        public static void WriteProfileOptions(XmlWriter writer, ProfileSettings profileSettings)
        {
            // period
            writer.WriteStartElement("Period");
            // Start and End are formatted as year-month-day strings and nested inside one Period
            // element.
            writer.WriteStartElement("Start");
            writer.WriteValue(profileSettings.Start.ToString("yyyy-MM-dd"));
            writer.WriteEndElement();
            writer.WriteStartElement("End");
            writer.WriteValue(profileSettings.End.ToString("yyyy-MM-dd"));
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("UsePeakHour");
            writer.WriteValue(profileSettings.UsePeakHour);
            writer.WriteEndElement();

            // PeakHour is written even when UsePeakHour is false, so both values are always
            // present.
            writer.WriteStartElement("PeakHour");
            writer.WriteValue(profileSettings.PeakHour);
            writer.WriteEndElement();

            writer.WriteStartElement("Interval");
            writer.WriteValue(profileSettings.Interval);
            writer.WriteEndElement();

            writer.WriteStartElement("UseYearTemp");
            writer.WriteValue(profileSettings.UseYearTemp);
            writer.WriteEndElement();

            writer.WriteStartElement("UseSYC");
            writer.WriteValue(profileSettings.UseSYC);
            writer.WriteEndElement();

        }

        // write LC definitions
        public static void WriteLargeCustomerDefinition(XmlWriter writer, LargeCustomerDefinition largeCustomerDefinition)
        {
            // name
            writer.WriteElementString("Id", largeCustomerDefinition.name);

            // qmax_e
            writer.WriteStartElement("Sfmax");
            // Sfmax and Sfbase are written as stored without unit conversion, while Tmin and Tmax
            // go out in Celsius.
            writer.WriteValue(largeCustomerDefinition.sfmax);
            writer.WriteEndElement();

            // qbase_e
            writer.WriteStartElement("Sfbase");
            writer.WriteValue(largeCustomerDefinition.sfbase);
            writer.WriteEndElement();

            // tmin
            writer.WriteStartElement("Tmin");
            writer.WriteValue(largeCustomerDefinition.tmin.Celsius);
            writer.WriteEndElement();

            // tmax
            writer.WriteStartElement("Tmax");
            writer.WriteValue(largeCustomerDefinition.tmax.Celsius);
            writer.WriteEndElement();
        }


        // write CML modelling parameters
        public static void WriteCMLOptions(XmlWriter writer, CML.Settings cmlSettings)
        {
            // comment
            writer.WriteStartElement("Comments");
            // The CML block lists its comment, toggles, week range, temperature range and interval
            // count before the four nested default blocks and the capacity settings.
            writer.WriteValue(cmlSettings.Comments);
            writer.WriteEndElement();

            writer.WriteStartElement("UseStations");
            writer.WriteValue(cmlSettings.UseStations);
            writer.WriteEndElement();

            writer.WriteStartElement("UseMains");
            writer.WriteValue(cmlSettings.UseMains);
            writer.WriteEndElement();

            writer.WriteStartElement("UseClimate");
            writer.WriteValue(cmlSettings.UseClimate);
            writer.WriteEndElement();

            writer.WriteStartElement("UseDefaultStations");
            writer.WriteValue(cmlSettings.UseDefaultStations);
            writer.WriteEndElement();

            writer.WriteStartElement("UseDefaultMains");
            writer.WriteValue(cmlSettings.UseDefaultMains);
            writer.WriteEndElement();

            writer.WriteStartElement("UseDefaultClimate");
            writer.WriteValue(cmlSettings.UseDefaultClimate);
            writer.WriteEndElement();

            writer.WriteStartElement("UseStationModel");
            writer.WriteValue(cmlSettings.UseStationModel);
            writer.WriteEndElement();

            writer.WriteStartElement("UseIterativeCutoff");
            writer.WriteValue(cmlSettings.UseIterativeCutoff);
            writer.WriteEndElement();

            writer.WriteStartElement("UseMainSampling");
            writer.WriteValue(cmlSettings.UseMainSampling);
            writer.WriteEndElement();

            writer.WriteStartElement("UseTemperatureTails");
            writer.WriteValue(cmlSettings.UseTemperatureTails);
            writer.WriteEndElement();

            writer.WriteStartElement("FirstWeek");
            // FirstWeek and LastWeek are written as stored; the lower and upper temperatures that
            // follow are in Celsius, next to TemperatureIntervals.
            writer.WriteValue(cmlSettings.FirstWeek);
            writer.WriteEndElement();

            writer.WriteStartElement("LastWeek");
            writer.WriteValue(cmlSettings.LastWeek);
            writer.WriteEndElement();

            writer.WriteStartElement("LowerTemperature");
            writer.WriteValue(cmlSettings.LowerTemperature.Celsius);
            writer.WriteEndElement();

            writer.WriteStartElement("UpperTemperature");
            writer.WriteValue(cmlSettings.UpperTemperature.Celsius);
            writer.WriteEndElement();

            writer.WriteStartElement("TemperatureIntervals");
            writer.WriteValue(cmlSettings.TemperatureIntervals);
            writer.WriteEndElement();

            writer.WriteStartElement("DefaultHighPressureMains");
            // High and low pressure main defaults share the MainDataType layout of FailRate,
            // DownTime and LeakSize.
            WriteMainDataType(writer, cmlSettings.DefaultHighPressureMains);
            writer.WriteEndElement();

            writer.WriteStartElement("DefaultLowPressureMains");
            WriteMainDataType(writer, cmlSettings.DefaultLowPressureMains);
            writer.WriteEndElement();

            writer.WriteStartElement("DefaultStations");
            // Station defaults, climate and capacity settings follow. CapacitySettings reuses
            // WriteCapacityOptions, so it also has the conditional UseExternalPressure element and
            // ends with a flush.
            WriteStationDataType(writer, cmlSettings.DefaultStations);
            writer.WriteEndElement();

            writer.WriteStartElement("DefaultClimate");
            WriteClimateDataType(writer, cmlSettings.DefaultClimate);
            writer.WriteEndElement();

            // capacity settings
            writer.WriteStartElement("CapacitySettings");
            WriteCapacityOptions(writer, cmlSettings.CapacitySettings);
            writer.WriteEndElement();           
        }

        // write default CML data of a collection of pipelines
        public static void WriteMainDataType(XmlWriter writer, MainDataType mainData)
        {
            // FailRate [1/(km · year)]
            writer.WriteStartElement("FailRate");
            // These three elements appear wherever a MainDataType is stored: CML defaults,
            // MaterialDiameter CMLdata and Pipeline CMLdata.
            writer.WriteValue(mainData.FailRate);
            writer.WriteEndElement();

            // DownTime [h] (int)
            writer.WriteStartElement("DownTime");
            writer.WriteValue(mainData.DownTime);
            writer.WriteEndElement();

            // LeakSize ( 0.0  1.0] (double) fraction of installation
            writer.WriteStartElement("LeakSize");
            writer.WriteValue(mainData.LeakSize);
            writer.WriteEndElement();
        }

        // write default CML data of a collection of stations
        public static void WriteStationDataType(XmlWriter writer, StationDataType stationData)
        {
            // FailRate [1/(unit · year)]
            writer.WriteStartElement("FailRate");
            // Stations carry FailRate and DownTime first, then a Layout of eight named components
            // in fixed order, then Inspections.
            writer.WriteValue(stationData.FailRate);
            writer.WriteEndElement();

            // DownTime [h] (int)
            writer.WriteStartElement("DownTime");
            writer.WriteValue(stationData.DownTime);
            writer.WriteEndElement();

            // Layout
            writer.WriteStartElement("Layout");

            // Reg1
            writer.WriteStartElement("Reg1");
            // Each component is written through WriteComponentDataType; the eight calls differ
            // only in the element name and the property they read.
            WriteComponentDataType(writer, stationData.Reg1);
            writer.WriteEndElement();

            // Mon1
            writer.WriteStartElement("Mon1");
            WriteComponentDataType(writer, stationData.Mon1);
            writer.WriteEndElement();

            // Sa11
            writer.WriteStartElement("Sa11");
            WriteComponentDataType(writer, stationData.Sa11);
            writer.WriteEndElement();

            // Sa12
            writer.WriteStartElement("Sa12");
            WriteComponentDataType(writer, stationData.Sa12);
            writer.WriteEndElement();

            // Reg2
            writer.WriteStartElement("Reg2");
            WriteComponentDataType(writer, stationData.Reg2);
            writer.WriteEndElement();

            // Mon2
            writer.WriteStartElement("Mon2");
            WriteComponentDataType(writer, stationData.Mon2);
            writer.WriteEndElement();

            // Sa21
            writer.WriteStartElement("Sa21");
            WriteComponentDataType(writer, stationData.Sa21);
            writer.WriteEndElement();

            // Sa22
            writer.WriteStartElement("Sa22");
            WriteComponentDataType(writer, stationData.Sa22);
            writer.WriteEndElement();

            // end Layout
            writer.WriteEndElement();

            writer.WriteStartElement("Inspections");
            // Each inspection's Functional, Start and Interval elements go directly inside
            // Inspections with no wrapper per inspection, so two inspections appear as six
            // consecutive elements grouped only by position.
            foreach (var inspection in stationData.Inspections)
            {
                WriteInspection(writer, inspection);
            }
            writer.WriteEndElement();
        }

        // write default CML component data
        public static void WriteComponentDataType(XmlWriter writer, ComponentDataType componentData)
        {
            // Used
            writer.WriteStartElement("Used");
            // Three flags per component in fixed order: Used, FailOpen, FailClose.
            writer.WriteValue(componentData.Used);
            writer.WriteEndElement();

            // FaileOpen
            writer.WriteStartElement("FailOpen");
            writer.WriteValue(componentData.FailOpen);
            writer.WriteEndElement();

            // FailClose
            writer.WriteStartElement("FailClose");
            writer.WriteValue(componentData.FailClose);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Has no wrapping element of its own; in the shown code the container is the Inspections
        /// element of WriteStationDataType.
        /// </summary>
        public static void WriteInspection(XmlWriter writer, Inspection inspection)
        {
            // Functional
            writer.WriteStartElement("Functional");
            writer.WriteValue(inspection.Functional);
            writer.WriteEndElement();

            // Start
            writer.WriteStartElement("Start");
            writer.WriteValue(inspection.Start);
            writer.WriteEndElement();

            // Interval
            writer.WriteStartElement("Interval");
            writer.WriteValue(inspection.Interval);
            writer.WriteEndElement();
        }

        // write climate data to file for CML modelling
        public static void WriteClimateDataType(XmlWriter writer, ClimateDataType climateData)
        {
            // id
            writer.WriteStartElement("Id");
            // Same elements and conversions as WriteClimateData further down; this one serves the
            // CML default climate, the other a subgrid's Climate.
            writer.WriteValue(climateData.Id);
            writer.WriteEndElement();

            // average temperature
            writer.WriteStartElement("Tavg");
            // Tavg and Tdig go out in Celsius, Tamp and Trms in kelvin.
            writer.WriteValue(climateData.Tavg.Celsius);
            writer.WriteEndElement();

            // amplitude temperature
            writer.WriteStartElement("Tamp");
            writer.WriteValue(climateData.Tamp.Kelvin);
            writer.WriteEndElement();

            // amplitude day [unit timespan days]
            writer.WriteStartElement("Damp");
            // Damp and Drms are converted from TimeSpan values by dividing the total days by 364;
            // for example, 91 days gives 0.25 and 182 days gives 0.5.
            writer.WriteValue(climateData.Damp.TotalDays/364);
            writer.WriteEndElement();

            // 7-day RMS temperature
            writer.WriteStartElement("Trms");
            writer.WriteValue(climateData.Trms.Kelvin);
            writer.WriteEndElement();

            // 7-day RMS amplitude day [unit timespan days]
            writer.WriteStartElement("Drms");
            writer.WriteValue(climateData.Drms.TotalDays/364);
            writer.WriteEndElement();

            // digging temperature
            writer.WriteStartElement("Tdig");
            writer.WriteValue((climateData.Tdig).Celsius);
            writer.WriteEndElement();
        }


        // write GreenPlus modelling parameters
        public static void WriteGreenPlusOptions(XmlWriter writer, GreenPlus.Settings greenPlusSettings )
        {         
            // write Green Plus calculation type
            writer.WriteStartElement("CalculationType");
            // The calculation type is stored as its ToString() text. Supplier follows only when
            // one is set, and it holds the supplier's Code.
            writer.WriteValue(greenPlusSettings.GreenPlusCalculationtype.ToString());
            writer.WriteEndElement();

            // write Supplier code
            if (greenPlusSettings.Supplier != null)
            {
                writer.WriteStartElement("Supplier");
                writer.WriteValue(greenPlusSettings.Supplier.Code);
                writer.WriteEndElement();
            }

            // write Qbefore
            writer.WriteStartElement("Qbefore");
            // Flows before and after are written in cubic metres per hour.
            writer.WriteValue(greenPlusSettings.Qbefore.m3h);
            writer.WriteEndElement();

            // write Qafter 
            writer.WriteStartElement("Qafter");
            writer.WriteValue(greenPlusSettings.Qafter.m3h);
            writer.WriteEndElement();

            // write period
            writer.WriteStartElement("Start");
            writer.WriteValue(greenPlusSettings.Start);
            writer.WriteEndElement();

            writer.WriteStartElement("End");
            writer.WriteValue(greenPlusSettings.End);
            writer.WriteEndElement();

            writer.WriteStartElement("UseDayTemperatures");
            writer.WriteValue(greenPlusSettings.UseDayTemperatures);
            writer.WriteEndElement();

            writer.WriteStartElement("UseDefaultDayTemperatures");
            writer.WriteValue(greenPlusSettings.UseDefaultDayTemperatures);
            writer.WriteEndElement();

            writer.WriteStartElement("UseErrorByComponent");
            writer.WriteValue(greenPlusSettings.UseErrorByComponent);
            writer.WriteEndElement();

            writer.WriteStartElement("LowerTemperature");
            writer.WriteValue(greenPlusSettings.LowerTemperature.Celsius);
            writer.WriteEndElement();

            writer.WriteStartElement("UpperTemperature");
            writer.WriteValue(greenPlusSettings.UpperTemperature.Celsius);
            writer.WriteEndElement();

            writer.WriteStartElement("TemperatureIntervals");
            writer.WriteValue(greenPlusSettings.TemperatureIntervals);
            writer.WriteEndElement();
            
            writer.WriteStartElement("CalcAllErrorConditions");
            // The element named CalcAllErrorConditions carries the ApplyErrorCondition setting.
            writer.WriteValue(greenPlusSettings.ApplyErrorCondition);
            writer.WriteEndElement();

        }

        // write post-its in step-form
        // PostIts ( PostIt+) 
        private static void WritePostIts(XmlWriter writer, Grid grid)
        {
            // Called only for non-template saves; an empty PostIts list still gives an empty
            // PostIts element.
            writer.WriteStartElement("PostIts");

            foreach (var postIt in grid.PostIts)
            {
                writer.WriteStartElement("PostIt");
                WritePostIt(writer, postIt);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        public static void WritePostIt(XmlWriter writer, PostIt postIt)
        {
            // Timestamps use the invariant culture with millisecond precision and a literal T
            // separator, so the text does not depend on the machine's regional settings.
            writer.WriteElementString("TimeStamp", postIt.TimeStamp.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
            writer.WriteElementString("ShortText", postIt.ShortText);
            writer.WriteElementString("FullText", postIt.FullText);

            // position
            writer.WriteStartElement("Position");
            // WriteGeoPoint puts srsName on the just-opened Position element and a gml:pos child
            // inside it.
            WriteGeoPoint(writer, postIt.OriginalPosition);
            writer.WriteEndElement();

            // post-it visible?
            writer.WriteStartElement("Visible");
            writer.WriteValue(postIt.Visible);
            writer.WriteEndElement();
        }

        public static void WriteSubGrid(XmlWriter writer, SubGrid subGrid, bool template, bool savecalculationResults)
        {
            // ReIndex runs on the pipeline list before any element of this subgrid is written, so
            // it takes effect before Mains and results are written further down.
            subGrid.ReIndex(subGrid.Pipelines);

            writer.WriteStartElement("Description");
            WriteDescription(writer, subGrid);
            writer.WriteEndElement();

            // gas
            if (subGrid.selectedGas != null)
            {
                // The subgrid's own gas is optional and uses the same layout as entries of the
                // grid-level Gases list.
                writer.WriteStartElement("Gas");
                WriteGas(writer, subGrid.selectedGas);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("Materials");
            WriteMaterials(writer, subGrid.materials);
            writer.WriteEndElement();

            // write small customer definitions.Items
            writer.WriteStartElement("SmallCustomers");
            // Small customer definitions are written with their id as Idx; MainCust entries under
            // each pipeline later refer to that id through SCidx.
            WriteSmallCustomerDefinitions(writer, subGrid.smallCustomerDefinitions);
            writer.WriteEndElement();

            // write largeCustomerDefinitions large customers
            writer.WriteStartElement("LargeCustomers");
            // Large customers come before node customers; NodeCust entries refer to them by their
            // one-based position in this same list.
            WriteLargeCustomers(writer, subGrid.largeCustomerDefinitions);
            writer.WriteEndElement();

            // write profiles
            writer.WriteStartElement("Profiles");
            // Profiles are written here, before stations and profile customers. WriteProfiles
            // rewrites each profile's idx to its position, and the Profile, ProfileIdx and
            // PressureProfileIdx references written later read those idx values.
            WriteProfiles(writer, subGrid.DebietProfiles);
            writer.WriteEndElement();
            
            writer.WriteStartElement("PressureProfiles");
            WriteProfiles(writer, subGrid.DrukProfiles);
            writer.WriteEndElement();

            // write year Temperatures
            writer.WriteStartElement("YearTemperatures");
            // Year temperatures are renumbered by position the same way while being written.
            WriteYearTemperatures(writer, subGrid.yearTemperatures);
            writer.WriteEndElement();

            // Everything below describes the physical network and its results and is skipped for
            // templates. A template keeps only the description, gas, materials, customer
            // definitions, profiles and year temperatures.
            if (!template)
            {
                // mains
                writer.WriteStartElement("Mains");
                WriteMains(writer, subGrid.Pipelines);
                writer.WriteEndElement();

                // valves
                writer.WriteStartElement("Valves");
                WriteValves(writer, subGrid.Valves);
                writer.WriteEndElement();

                // general regulators
                writer.WriteStartElement("Regulators");
                WriteRegulators(writer, subGrid.regulators);
                writer.WriteEndElement();

                // stations
                writer.WriteStartElement("Stations");
                WriteStations(writer, subGrid.Stations);
                writer.WriteEndElement();

                // nodeconsumers
                writer.WriteStartElement("NodeCustomers");
                // The large customer list is passed along so each node consumer can be written
                // with the one-based position of its definition.
                WriteNodeConsumers(writer, subGrid.Consumers, subGrid.largeCustomerDefinitions);
                writer.WriteEndElement();

                // profileconsumers
                writer.WriteStartElement("ProfileCustomers");
                WriteProfileConsumers(writer, subGrid.ProfileConsumers);
                writer.WriteEndElement();

                // heights
                writer.WriteStartElement("HeightNodes");
                WriteHeightNodes(writer, subGrid.HeightNodes);
                writer.WriteEndElement();

                // write CML data
                writer.WriteStartElement("CMLdata");
                // CML data is written for every non-template subgrid, regardless of the licence
                // flag that controls the CML settings block.
                WriteCMLData(writer, subGrid);
                writer.WriteEndElement();

                // write Error conditions
                if (subGrid.ErrorConditions.Count > 0)
                {
                    // ErrorConditions appears only when the subgrid has at least one;
                    // WriteErrorConditions renumbers their Idx from 1 while writing.
                    writer.WriteStartElement("ErrorConditions");
                    subGrid.ActiveErrorCondition = subGrid.ActiveErrorCondition;
                    WriteErrorConditions(writer, subGrid.ErrorConditions);
                    writer.WriteEndElement();
                }

                // write results
                if(savecalculationResults && subGrid.ValidCalculationResults)
                {
                    // Results need both the caller's savecalculationResults flag and the subgrid's
                    // ValidCalculationResults. Error conditions are written first, so their
                    // renumbered Idx values are already current.
                    writer.WriteStartElement("Results");
                    WriteResults(writer, subGrid);
                    writer.WriteEndElement();
                }
            }
        }

        public static void WriteDescription(XmlWriter writer, SubGrid subGrid)
        {
            // Nominal and minimal pressure are written in pascals via .Pa and grouped inside
            // NomPressures, followed by identifying texts, timestamp, info and colour.
            writer.WriteStartElement("NomPressures");


            // nom druk P subGrid.NominalPressure
            writer.WriteStartElement("P");
            writer.WriteValue(subGrid.NominalPressure.Pa);
            writer.WriteEndElement();

            // minimum druk P subGrid.minimalPressure
            writer.WriteStartElement("Pmin");
            writer.WriteValue(subGrid.minimalPressure.Pa);
            writer.WriteEndElement();

            // Closes NomPressures. The Color element written last holds the colour's ARGB value as
            // a signed decimal integer; opaque white, 0xFFFFFFFF, becomes -1.
            writer.WriteEndElement();

            // NomPresID
            writer.WriteElementString("NomPresId", subGrid.NomPresId);

            // Municipality
            writer.WriteElementString("Municipality", subGrid.Municipality);

            // Timestamp
            writer.WriteElementString("Timestamp", subGrid.TimeStamp.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));

            // Info 
            writer.WriteElementString("Info", subGrid.Info);

            // Color
            writer.WriteElementString("Color", subGrid.color.ToArgb().ToString());
        }

        public static void WriteMaterials(XmlWriter writer, Materials materials)
        {
            // Material families and diameters are written as two flat lists; each diameter refers
            // to its family through MatIdx, the family's stored Idx.
            writer.WriteStartElement("MaterialNames");
            WriteMaterialNames(writer, materials.materialFamilyList);
            writer.WriteEndElement();

            writer.WriteStartElement("MaterialDiameters");
            // WriteMaterialDiameters takes an IList<MaterialDiameter>, so the Materials object
            // itself serves as the list of diameters.
            WriteMaterialDiameters(writer, materials);
            writer.WriteEndElement();
        }

        public static void WriteMaterialNames(XmlWriter writer, IList<MaterialFamily> materialNames)
        {
            foreach (var item in materialNames)
            {
                writer.WriteStartElement("MatList");
                WriteMaterialName(writer, item);
                writer.WriteEndElement();
            }
        }

        public static void WriteMaterialName(XmlWriter writer, MaterialFamily item)
        {
            // The family Idx is written from its stored value and not recalculated here; MatIdx in
            // each diameter writes the same stored value.
            writer.WriteElementString("Idx", item.Idx.ToString());
            writer.WriteElementString("Id", item.name);
        }

        public static void WriteMaterialDiameters(XmlWriter writer, IList<MaterialDiameter> materialDiameters)
        {
            foreach (var item in materialDiameters)
            {
                writer.WriteStartElement("MatDiam");
                WriteMaterialDiameter(writer, item);
                writer.WriteEndElement();
            }
        }

        public static void WriteMaterialDiameter(XmlWriter writer, MaterialDiameter item)
        {
            writer.WriteStartElement("Idx");
            writer.WriteValue(item.Idx);
            writer.WriteEndElement();

            writer.WriteElementString("Id", item.name);

            writer.WriteStartElement("MatIdx");
            // materialFamily is dereferenced without a check, so every diameter must have a
            // family.
            writer.WriteValue(item.materialFamily.Idx);
            writer.WriteEndElement();

            writer.WriteStartElement("Diameter");
            // Inside diameter and roughness are both in metres, e.g. 0.1 for a 100 mm bore.
            writer.WriteValue(item.insideDiameter.m);
            writer.WriteEndElement();

            writer.WriteStartElement("Roughness");
            writer.WriteValue(item.roughness.m);
            writer.WriteEndElement();

            // write (optional element) CMLdata
            if (item.CMLdata != null)
            {
                // CMLdata is optional per diameter and left out when the property is null.
                writer.WriteStartElement("CMLdata");
                WriteMainDataType(writer, item.CMLdata);
                writer.WriteEndElement();
            }
        }

        public static void WriteSmallCustomerDefinitions(XmlWriter writer, IList<SmallCustomerDefinition> smallCustomerDefinitions)
        {
            foreach (var item in smallCustomerDefinitions)
            {
                writer.WriteStartElement("SmallCust");
                WriteSmallCustomerDefinition(writer, item);
                writer.WriteEndElement();
            }
        }

        public static void WriteSmallCustomerDefinition(XmlWriter writer, SmallCustomerDefinition item)
        {
            writer.WriteStartElement("Idx");
            // Idx here is the definition's id field; SCidx in MainCust entries writes the same id.
            writer.WriteValue(item.id);
            writer.WriteEndElement();

            writer.WriteElementString("Id", item.name);

            // qmax
            writer.WriteStartElement("Qmax");
            // Qmax and Qbase are in cubic metres per hour; Qmax_E and Qbase_E are written as
            // stored.
            writer.WriteValue(item.qmax.m3h);
            writer.WriteEndElement();

            // qbase
            writer.WriteStartElement("Qbase");
            writer.WriteValue(item.qbase.m3h);
            writer.WriteEndElement();

            // qmax_e
            writer.WriteStartElement("Qmax_E");
            writer.WriteValue(item.Qmax_E);
            writer.WriteEndElement();

            // qbase_e
            writer.WriteStartElement("Qbase_E");
            writer.WriteValue(item.Qbase_E);
            writer.WriteEndElement();

            // tmin
            writer.WriteStartElement("Tmin");
            writer.WriteValue(item.tmin.Celsius);
            writer.WriteEndElement();

            // tmax
            writer.WriteStartElement("Tmax");
            writer.WriteValue(item.tmax.Celsius);
            writer.WriteEndElement();
        }

        public static void WriteLargeCustomers(XmlWriter writer, IList<LargeCustomerDefinition> largeCustomerDefinitions)
        {
            foreach (var item in largeCustomerDefinitions)
            {  
                // Each large customer gets its id as Idx before the shared definition fields,
                // giving Idx, Id, Sfmax, Sfbase, Tmin, Tmax; ProfileCustSpec uses the same fields
                // without Idx.
                writer.WriteStartElement("LargeCust");
                writer.WriteStartElement("Idx");
                // Node consumers refer to these entries by list position plus one, while profile
                // consumers write the id, so the two schemes agree only when ids equal positions.
                writer.WriteValue(item.id);
                writer.WriteEndElement();
                WriteLargeCustomerDefinition(writer, item);
                writer.WriteEndElement();

            }
        }

        public static void WriteProfiles(XmlWriter writer, IList<DebietProfile> debietProfiles)
        {
            foreach (var profile in debietProfiles)
            {
                // Each profile's idx is first set to its one-based list position, so the third
                // profile gets 3. IndexOf returns the first match, so a profile listed twice gets
                // its first position both times.
                writer.WriteStartElement("Profile");
                // readjust indices
                profile.idx = debietProfiles.IndexOf(profile) + 1;

                WriteProfile(writer, profile);
                writer.WriteEndElement();
            }
        }

        public static void WriteProfiles(XmlWriter writer, IList<DrukProfile> drukProfiles)
        {
            foreach (var profile in drukProfiles)
            {
                // Pressure profiles are numbered in their own sequence starting at 1, separately
                // from flow profiles, and are written as PressureProfile elements.
                writer.WriteStartElement("PressureProfile");
                // readjust indices
                profile.idx = drukProfiles.IndexOf(profile) + 1;

                WriteProfile(writer, profile);
                writer.WriteEndElement();
            }
        }

        public static void WriteProfile(XmlWriter writer, Profile item)
        {
            // idx was set by the calling WriteProfiles overload just before this call.
            writer.WriteElementString("Idx", item.idx.ToString());
            writer.WriteElementString("Id", item.name);

            // UseDays appears only when true; its literal text true matches what WriteValue writes
            // for a boolean.
            if (item.UseDays)
            {
                writer.WriteElementString("UseDays", "true");
            }

            // Hourly values are always written, before any day definitions.
            WriteProfileValues(writer, item.profileValues);

            // Day data is written only when UseDays is set, and DayDefs and Days each only when
            // non-empty, so an empty list leaves no wrapper element.
            if (item.UseDays)
            {
                if (item.DayDefinitions.Count > 0)
                {
                    writer.WriteStartElement("DayDefs");
                    // DayDefs must come before Days: WriteDayDef renumbers the definitions 1, 2,
                    // 3, and WriteDay then writes each day's Idx, which shows the new numbers for
                    // days that are the same objects as entries in DayDefinitions.
                    WriteDayDef(writer, item.DayDefinitions);
                    writer.WriteEndElement();
                }

                if (item.Days.Count > 0)
                {
                    writer.WriteStartElement("Days");
                    WriteDay(writer, item.Days);
                    writer.WriteEndElement();
                }
            }

        }
        private static void WriteDayDef(XmlWriter writer, IList<ProfileDay> dayDefinitions)
        {
            // Starts at 1 and increments once per definition, overwriting any earlier Idx.
            int idx = 1;
            foreach(var profileday in dayDefinitions)
            {
                profileday.Idx = idx++;
                writer.WriteStartElement("DayDef");
                WriteProfileDay(writer, profileday);
                writer.WriteEndElement();
                
            }
        }

        private static void WriteDay(XmlWriter writer, IList<ProfileDay> profileDays)
        {
            foreach (var day in profileDays)
            {
                // Each day is a bare Day element holding only a ProfileDay Idx; a week using
                // definitions 1,1,1,1,1,2,2 gives seven Day elements with those values.
                writer.WriteElementString("Day", day.Idx.ToString());
            }
        }

        public static void WriteProfileValues(XmlWriter writer, IList<ProfileValue> profileValues)
        {
            foreach (var profileValue in profileValues)
            {
                // Each profile value becomes a ProfileHour element with UTC, RER, TST and TOP.
                writer.WriteStartElement("ProfileHour");
                WriteProfileValue(writer, profileValue);
                writer.WriteEndElement();
            }
        }

        public static void WriteProfileValue(XmlWriter writer, ProfileValue profileValue)
        {
            // The UTC time uses the same invariant millisecond format as the other timestamps; the
            // value is formatted as stored, with no conversion here.
            writer.WriteElementString("UTC", profileValue.dateUTC.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));

            // rer
            writer.WriteStartElement("RER");
            writer.WriteValue(profileValue.rer);
            writer.WriteEndElement();

            // tst
            writer.WriteStartElement("TST");
            writer.WriteValue(profileValue.tst);
            writer.WriteEndElement();

            // top
            writer.WriteStartElement("TOP");
            writer.WriteValue(profileValue.top);
            writer.WriteEndElement();
        }

        public static void WriteProfileDay(XmlWriter writer, ProfileDay profileDay)
        {
            // Idx was assigned by WriteDayDef just before this call; Id is the day definition's
            // text label.
            writer.WriteElementString("Idx", profileDay.Idx.ToString());

            writer.WriteElementString("Id", profileDay.Id);

            writer.WriteStartElement("Hours");
            WriteProfileHours(writer, profileDay.Hours);
            writer.WriteEndElement();
        }

        public static void WriteProfileHours(XmlWriter writer, IList<ProfileHour> profileHours)
        {
            foreach (var profileHour in profileHours)
            {
                writer.WriteStartElement("Hour");
                WriteProfileHour(writer, profileHour);
                writer.WriteEndElement();
            }
        }

        public static void WriteProfileHour(XmlWriter writer, ProfileHour profileHour)
        {
            // id can be empty
            writer.WriteElementString("Id", "");

            // sfmax
            writer.WriteStartElement("Sfmax");
            // The Id element above is always empty. Sfmax and Sfbase follow unconverted, then Tmin
            // and Tmax in Celsius.
            writer.WriteValue(profileHour.Sfmax);
            writer.WriteEndElement();

            // sfbase
            writer.WriteStartElement("Sfbase");
            writer.WriteValue(profileHour.Sfbase);
            writer.WriteEndElement();

            // tmin
            writer.WriteStartElement("Tmin");
            writer.WriteValue(profileHour.Tmin.Celsius);
            writer.WriteEndElement();

            // tmax
            writer.WriteStartElement("Tmax");
            writer.WriteValue(profileHour.Tmax.Celsius);
            writer.WriteEndElement();
        }

        public static void WriteYearTemperatures(XmlWriter writer, IList<YearTemperature> yearTemperatures)
        {
            foreach (var item in yearTemperatures)
            {
                writer.WriteStartElement("YearTemp");
                // Renumbers each year temperature to its one-based position before writing, the
                // same scheme as WriteProfiles.
                item.idx = yearTemperatures.IndexOf(item) + 1;
                WriteYearTemperature(writer, item);
                writer.WriteEndElement();
            }
        }

        public static void WriteYearTemperature(XmlWriter writer, YearTemperature yearTemperature)
        {
            writer.WriteElementString("Idx", yearTemperature.idx.ToString());

            writer.WriteElementString("Id", yearTemperature.Name);

            // Active is written only when true, through XmlConvert.ToString, which gives lowercase
            // true; inactive entries have no Active element.
            if (yearTemperature.Active)
            {
                writer.WriteElementString("Active", XmlConvert.ToString(yearTemperature.Active));
            }

            // Hourly values follow directly after Id and the optional Active element, without a
            // wrapper.
            WriteYearTemperatureValues(writer, yearTemperature.YearTemperatureValues);
        }

        public static void WriteYearTemperatureValues(XmlWriter writer, IList<YearTemperatureValue> yearTemperatureValues)
        {
            foreach (var yearTemperatureValue in yearTemperatureValues)
            {
                writer.WriteStartElement("YearTempHour");
                WriteYearTemperatureValue(writer, yearTemperatureValue);
                writer.WriteEndElement();
            }
        }

        public static void WriteYearTemperatureValue(XmlWriter writer, YearTemperatureValue yearTemperatureValue)
        {
            // Timestamp as invariant text with milliseconds; temperature in Celsius.
            writer.WriteElementString("UTC", yearTemperatureValue.UTC.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));

            // temperature
            writer.WriteStartElement("T");
            writer.WriteValue(yearTemperatureValue.Temperature.Celsius);
            writer.WriteEndElement();
        }

        public static void WriteMains(XmlWriter writer, IList<Pipeline> pipelines)
        {
            // filter out all pipelines with zero length (and zero material)
            foreach(var main in pipelines.Where(p=>p.material != null))
            {
                // Only pipelines whose material is set reach this point, which keeps WriteMain
                // from dereferencing a null material for MatDiamIdx; pipelines without material
                // are left out of Mains.
                writer.WriteStartElement("Main");

                WriteMain(writer, main);
                writer.WriteEndElement();
            }
        }

        // write pipeline 
        public static void WriteMain(XmlWriter writer, Pipeline pipeline)
        {
            // All points of the pipeline are written in the coordinate system of its first point.
            // With no points, default(Conversion.eCoordinateSystem) is used for srsName and
            // posList stays empty.
            var coordinateSystem = pipeline.OCoordinates.Count > 0 ? pipeline.OCoordinates[0].CS : default(Conversion.eCoordinateSystem);

            // index
            writer.WriteStartElement("Idx");
            writer.WriteValue(pipeline.Idx);
            writer.WriteEndElement();


            // Code 
            writer.WriteElementString("Id", pipeline.Code);

            // Name
            writer.WriteElementString("Name", pipeline.Name);

            // Trajectory
            writer.WriteStartElement("Trajectory");                                   
            // srsName goes on Trajectory once, and posList holds all points as one space-separated
            // x y sequence.
            writer.WriteAttributeString("srsName", Conversion.XMLCoordinateSystem(coordinateSystem));
            writer.WriteElementString("gml", "posList", null, CoordinatesToString(pipeline.OCoordinates, coordinateSystem));
            writer.WriteEndElement();

            // reference materialdiameter
            writer.WriteStartElement("MatDiamIdx");
            // References the material diameter by its stored Idx, the same value written as Idx
            // under MaterialDiameters.
            writer.WriteValue(pipeline.material.Idx);
            writer.WriteEndElement();

            // customerlist
            writer.WriteStartElement("MainCustList");
            // Small customers on this pipeline become SCidx and N pairs; entries with a count of
            // zero or less, or with no definition, are skipped.
            WriteSmallCustomers(writer, pipeline.consumers);
            writer.WriteEndElement();

            // length
            writer.WriteStartElement("L");
            // Length in metres, then the state as text from Pipeline.StateToString.
            writer.WriteValue(pipeline.length.m);
            writer.WriteEndElement();

            // state
            writer.WriteElementString("State", Pipeline.StateToString(pipeline.state));

            // year
            writer.WriteStartElement("Year");
            writer.WriteValue(pipeline.year);
            writer.WriteEndElement();

            // write (optional element) CMLdata
            if (pipeline.CMLdata != null)
            {
                // Optional per-pipeline CML data with the MainDataType layout.
                writer.WriteStartElement("CMLdata");
                WriteMainDataType(writer, pipeline.CMLdata);
                writer.WriteEndElement();
            } 
        }

        // coordinates string to write from specified geopoints (CSV)
        private static string CoordinatesToString(IList<GeoPointD> geoPoints, Conversion.eCoordinateSystem src)
        {
            // Builds x y pairs separated by single spaces, with no leading or trailing space;
            // points (1.5, 2) and (3, 4) give 1.5 2 3 4.
            var coordinateList = new StringBuilder();
            // sep is empty for the first point and a single space for every later one.
            var sep = string.Empty;
            foreach (var p in geoPoints)
            {
                coordinateList.Append(sep);

                // Each point is converted to src before its coordinates are read, so points stored
                // in different systems come out in one system.
                PointD rdp = p.ToCS(src).P;
                // XmlConvert.ToString formats doubles without regard to culture, with a dot as the
                // decimal separator, so a comma locale cannot break the space-separated list.
                coordinateList.AppendFormat("{0} {1}", XmlConvert.ToString(rdp.X), XmlConvert.ToString(rdp.Y));
                sep = " ";
            }
            return coordinateList.ToString();
        }

        #region Write Small Customer Settings
        // write Consumers (Items) where count > 0 
        // ( SCidx (idx) N (n))?
        private static void WriteSmallCustomers(XmlWriter writer, IList<SmallCustomer> consumers)
        {
            // count > 0 drops empty entries, and the definition check keeps WriteSmallCustomer
            // from dereferencing a null definition.
            foreach (var consumer in consumers.Where(c => c.count > 0 && c.smallCustomerDefinition != null))
            {
                writer.WriteStartElement("MainCust");
                WriteSmallCustomer(writer, consumer);
                writer.WriteEndElement();
            }
        }

        // write Consumer (Item)
        // (SCidx (idx) N (n))
        public static void WriteSmallCustomer(XmlWriter writer, SmallCustomer smallCustomer)
        {
            writer.WriteStartElement("SCidx");
            // Refers to the definition by its id, the value written as Idx under SmallCust; N is
            // the customer count.
            writer.WriteValue(smallCustomer.smallCustomerDefinition.id);
            writer.WriteEndElement();

            writer.WriteStartElement("N");
            writer.WriteValue(smallCustomer.count);
            writer.WriteEndElement();
        }
        #endregion

        #region Write Valves
        public static void WriteValves(XmlWriter writer, IList<Valve> valves)
        {
            foreach (var valve in valves)
            {
                // Valves are written without an Idx; they are identified by their Code in the Id
                // element.
                writer.WriteStartElement("Valve");
                WriteValve(writer, valve);
                writer.WriteEndElement();
            }
        }

        public static void WriteValve(XmlWriter writer, Valve valve)
        {
            // unique labelfor valve (text)
            writer.WriteElementString("Id", valve.Code);

            writer.WriteElementString("Name", valve.Name);       // opt

            // position
            writer.WriteStartElement("Position");
            WriteGeoPoint(writer, valve.OriginalPosition);
            writer.WriteEndElement();

            // closed
            writer.WriteStartElement("Closed");
            // Closed is true only for Valve.eState.Closed; every other state is written as false.
            writer.WriteValue(valve.state == Valve.eState.Closed);
            writer.WriteEndElement();
        }
        #endregion

        #region Write Regulators
        public static void WriteRegulators(XmlWriter writer, IList<Regulator> regulators)
        {
            foreach (var regulator in regulators)
            {
                writer.WriteStartElement("Regulator");
                WriteRegulator(writer, regulator);
                writer.WriteEndElement();
            }
        }

        public static void WriteRegulator(XmlWriter writer, Regulator regulator)
        {
            writer.WriteStartElement("Idx");
            // Regulators keep their stored idx, which stations refer to through RegIdx.
            writer.WriteValue(regulator.idx);
            writer.WriteEndElement();

            writer.WriteElementString("Id", regulator.name);

            writer.WriteStartElement("ReferenceData");
            WriteReferenceData(writer, regulator);
            writer.WriteEndElement();

            // Only one of KG and KGdef is written: a nonzero KG is stored directly, otherwise the
            // nominal capacity, outlet pressure and inlet pressure go under KGdef.
            if (regulator.KG != 0)
            {

                writer.WriteStartElement("KG");
                writer.WriteValue(regulator.KG);
                writer.WriteEndElement();
            }
            else
            {
                writer.WriteStartElement("KGdef");
                WriteKGdefinition(writer, regulator);
                writer.WriteEndElement();
            }
        }

        private static void WriteReferenceData(XmlWriter writer, Regulator regulator)
        {
            // Reference data: AC, Vp_AC, then a list of valve position and flow pairs.
            writer.WriteStartElement("AC");
            writer.WriteValue(regulator.AC);
            writer.WriteEndElement();

            writer.WriteStartElement("Vp_AC");
            writer.WriteValue(regulator.VpAC);
            writer.WriteEndElement();

            // capaciteits list of vp,qr pairs
            writer.WriteStartElement("VpQrList");
            WriteVpQrList(writer, regulator.ValvePositionFlowTable);
            writer.WriteEndElement();
        }

        private static void WriteVpQrList(XmlWriter writer, IList<double[]> valvePositionFlowTable)
        {
            // write dummy if list is empty, to be replaced later
            if (valvePositionFlowTable.Count == 0)
            {
                // An empty table still produces one VpQr element with Vp 0 and Qr 0, so VpQrList
                // always has at least one entry in the file.
                writer.WriteStartElement("VpQr");
                double[] dummy = {0.0, 0.0};
                WriteVpQr(writer, dummy);
                writer.WriteEndElement();
                return;
            }

            foreach (var vq in valvePositionFlowTable)
            {
                // Each entry is a double array read only at indices 0 and 1; it must hold at least
                // two values, and any further values are ignored.
                writer.WriteStartElement("VpQr");
                WriteVpQr(writer, vq);
                writer.WriteEndElement();
            }
        }

        private static void WriteVpQr(XmlWriter writer, double[] vq)
        {
            writer.WriteStartElement("Vp");
            writer.WriteValue(vq[0]);
            writer.WriteEndElement();

            writer.WriteStartElement("Qr");
            writer.WriteValue(vq[1]);
            writer.WriteEndElement();
        }

        private static void WriteKGdefinition(XmlWriter writer, Regulator regulator)
        {
            writer.WriteStartElement("Q_nom");
            // Nominal capacity in cubic metres per hour, and both nominal pressures in pascals.
            writer.WriteValue(regulator.nominalCapacity.m3h);
            writer.WriteEndElement();

            writer.WriteStartElement("Pout_nom");
            writer.WriteValue(regulator.nominalOutletPressure.Pa);
            writer.WriteEndElement();

            writer.WriteStartElement("Pin_nom");
            writer.WriteValue(regulator.nominalInletPressure.Pa);
            writer.WriteEndElement();
        }
        #endregion

        #region Write Stations
        public static void WriteStations(XmlWriter writer, IList<Station> stations)
        {
            foreach (var station in stations)
            {
                writer.WriteStartElement("Station");
                WriteStation(writer, station);
                writer.WriteEndElement();
            }
        }

        public static void WriteStation(XmlWriter writer, Station station)
        {
            // reference index
            writer.WriteStartElement("Idx");
            // Error conditions and WriteStationResult write this stored Idx, while WriteHourlyData
            // uses the station's list position plus one.
            writer.WriteValue(station.Idx);
            writer.WriteEndElement();

            // code
            writer.WriteElementString("Id", station.Code);

            // name
            writer.WriteElementString("Name", station.Name);

            // position
            writer.WriteStartElement("Position");
            WriteGeoPoint(writer, station.OriginalPosition);
            writer.WriteEndElement();

            // pt
            writer.WriteStartElement("P");
            // Pressure in pascals; Qmax and Qmin in cubic metres per second, unlike most flows in
            // this file, which are per hour.
            writer.WriteValue(station.p.Pa);
            writer.WriteEndElement();

            // qmax
            writer.WriteStartElement("Qmax");
            writer.WriteValue(station.qmax.m3s);
            writer.WriteEndElement();

            // qmin
            writer.WriteStartElement("Qmin");
            writer.WriteValue(station.qmin.m3s);
            writer.WriteEndElement();

            // qmax_e
            writer.WriteStartElement("Qmax_E");
            writer.WriteValue(station.Qmax_E);
            writer.WriteEndElement();

            // qmin_e
            writer.WriteStartElement("Qmin_E");
            writer.WriteValue(station.Qmin_E);
            writer.WriteEndElement();

            // open
            writer.WriteElementString("State", Station.StateToString(station.State));

            // optional regulator element
            WriteStationRegulator(writer, station);

            // CMLdata 
            if (station.CMLdata != null)
            {
                // Optional CMLdata with the StationDataType layout also used for the CML default
                // stations.
                writer.WriteStartElement("CMLdata");
                WriteStationDataType(writer, station.CMLdata);
                writer.WriteEndElement();
            }

            // write (optional) reference to pressureProfile
            if (station.PressureProfile != null)
            {
                // Reads the idx set by WriteProfiles, which has already run for this subgrid.
                writer.WriteStartElement("Profile");
                writer.WriteValue(station.PressureProfile.idx);
                writer.WriteEndElement();
            }
        }

        // optional regulator element
        private static void WriteStationRegulator(XmlWriter writer, Station station)
        {
            // Three outcomes: a regulator with positive idx gives Regulator with RegIdx, Pin and
            // Vp_ref; failing that, a positive pin gives Regulator with only Pin and Vp_ref;
            // otherwise no Regulator element is written.
            if (station.regulator != null && station.regulator.idx > 0)
            {
                writer.WriteStartElement("Regulator");

                writer.WriteStartElement("RegIdx");
                writer.WriteValue(station.regulator.idx);
                writer.WriteEndElement();

                WriteStationRegulatorData(writer, station);

                writer.WriteEndElement();
            }
            else
            {
                if (station.pin.Pa > 0)  // pin>0, because otherwise reading back in will not work if pin=0
                {
                    writer.WriteStartElement("Regulator");

                    WriteStationRegulatorData(writer, station);

                    writer.WriteEndElement();
                }
            }
        }

        private static void WriteStationRegulatorData(XmlWriter writer, Station station)
        {
            // pin
            writer.WriteStartElement("Pin");
            // Pin in pascals and Vp_ref as stored; both forms of the Regulator element contain
            // these two.
            writer.WriteValue(station.pin.Pa);
            writer.WriteEndElement();

            // vprefence
            writer.WriteStartElement("Vp_ref");
            writer.WriteValue(station.Vp_ref);
            writer.WriteEndElement();
        }
        #endregion

        #region Write Node Consumers
        public static void WriteNodeConsumers(XmlWriter writer, IList<Consumer> consumers, IList<LargeCustomerDefinition> largeCustomerDefinitions)
        {
            foreach (var node in consumers)
            {
                // LCidx is the one-based position of the consumer's definition in the large
                // customer list, so the second definition gives 2; a definition not in the list
                // makes IndexOf return -1, which gives 0.
                var idx = largeCustomerDefinitions.IndexOf(node.largeCustomerDefinition) + 1;
                writer.WriteStartElement("NodeCust");
                WriteNodeConsumer(writer, node, idx);
                writer.WriteEndElement();
            }
        }

        public static void WriteNodeConsumer(XmlWriter writer, Consumer consumer, int lcidx)
        {
            // reference index
            writer.WriteStartElement("Idx");
            // Node consumers keep their stored Idx; only LCidx is computed.
            writer.WriteValue(consumer.Idx);
            writer.WriteEndElement();

            // code
            writer.WriteElementString("Id", consumer.Code);

            // name
            writer.WriteElementString("Name", consumer.Name);

            // position
            writer.WriteStartElement("Position");
            WriteGeoPoint(writer, consumer.OriginalPosition);
            writer.WriteEndElement();

            // lcIndex
            writer.WriteStartElement("LCidx");
            writer.WriteValue(lcidx);
            writer.WriteEndElement();

            // q
            writer.WriteStartElement("Q");
            // Demand in cubic metres per hour; Q_E is written as stored.
            writer.WriteValue(consumer.q.m3h);
            writer.WriteEndElement();

            // Q_E
            writer.WriteStartElement("Q_E");
            writer.WriteValue(consumer.Q_E);
            writer.WriteEndElement();
        }
        #endregion

        #region Write Profile Consumers
        public static void WriteProfileConsumers(XmlWriter writer, IList<ProfileConsumer> profileConsumers)
        {
            foreach (var consumer in profileConsumers)
            {
                writer.WriteStartElement("ProfileCust");
                WriteProfileConsumer(writer, consumer);
                writer.WriteEndElement();
            }
        }

        public static void WriteProfileConsumer(XmlWriter writer, ProfileConsumer profileConsumer)
        {
            // code EAN code
            writer.WriteElementString("EAN", profileConsumer.Code);

            // name
            writer.WriteElementString("Name", profileConsumer.Name);

            // timeStap
            writer.WriteElementString("Timestamp", profileConsumer.timeStamp.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));

            // reference to profile
            writer.WriteStartElement("ProfileIdx");
            // Profile is dereferenced without a null check, so every profile consumer needs a
            // profile; its idx was refreshed by WriteProfiles earlier in WriteSubGrid.
            writer.WriteValue(profileConsumer.Profile.idx);
            writer.WriteEndElement();

            // reference to pressure profile (only suppliers)
            if (profileConsumer.IsSupplier() && profileConsumer.PressureProfile != null)
            {
                // Only suppliers with a pressure profile get this reference, written as the
                // profile's idx text.
                writer.WriteElementString("PressureProfileIdx", profileConsumer.PressureProfile.idx.ToString());
            }

            // position
            writer.WriteStartElement("Position");
            WriteGeoPoint(writer, profileConsumer.OriginalPosition);
            writer.WriteEndElement();

            // syc (entered by user)
            writer.WriteStartElement("SYC");
            // SYC goes out in cubic metres per year and Peak in cubic metres per hour, both as
            // entered; the _E values follow unconverted.
            writer.WriteValue(profileConsumer.syc.m3y);
            writer.WriteEndElement();

            // peakConsumtion (entered by user)
            writer.WriteStartElement("Peak");
            writer.WriteValue(profileConsumer.PeakConsumption.m3h);
            writer.WriteEndElement();

            // syc_e
            writer.WriteStartElement("SYC_E");
            writer.WriteValue(profileConsumer.SYC_E);
            writer.WriteEndElement();

            // peak_e
            writer.WriteStartElement("Peak_E");
            writer.WriteValue(profileConsumer.Peak_E);
            writer.WriteEndElement();


            // Pmax
            if (profileConsumer.Pmax != null && profileConsumer.Pmax.Pa > 0)
            {
                // Pmax appears only when set and positive, as pascals formatted by XmlConvert.
                writer.WriteElementString("Pmax", XmlConvert.ToString(profileConsumer.Pmax.Pa));
            }


            // is it/was it a supplier
            if (profileConsumer.Sidx > 0)
            {
                // Sidx appears only when positive; MainId follows only for consumers connected
                // ByPipeline that have a non-empty pipelineId.
                writer.WriteElementString("Sidx", profileConsumer.Sidx.ToString());
            }


            // pipeline locked?
            if ((profileConsumer.state == ProfileConsumer.eConnectionState.ByPipeline) && (!(string.IsNullOrEmpty(profileConsumer.pipelineId))))
                writer.WriteElementString("MainId", profileConsumer.pipelineId);

            // write (optional) lcdef of profile consumer if different (0) of project zero).
            if (profileConsumer.Cdef != profileConsumer.Parent.Parent.LCdefProfileConsumer)
            {
                // LCidx is written only when the consumer's definition compares unequal to
                // Parent.Parent.LCdefProfileConsumer. It holds the definition's id, not a list
                // position as node customers use.
                writer.WriteStartElement("LCidx");
                writer.WriteValue(profileConsumer.Cdef.id);
                writer.WriteEndElement();
            }
        }
        #endregion

        #region Write Height Nodes
        public static void WriteHeightNodes(XmlWriter writer, IList<HeightNode> heightNodes)
        {
            foreach (var item in heightNodes)
            {
                // Each height node gets Position, Height in metres, and then Id and Name only when
                // they contain non-whitespace text.
                writer.WriteStartElement("HeightNode");
                WriteHeightNode(writer, item);
                writer.WriteEndElement();
            }
        }

        public static void WriteHeightNode(XmlWriter writer, HeightNode heightNode)
        {
            // position
            writer.WriteStartElement("Position");
            WriteGeoPoint(writer, heightNode.OriginalPosition);
            writer.WriteEndElement();

            // height
            writer.WriteStartElement("Height");
            writer.WriteValue(heightNode.height.m);
            writer.WriteEndElement();

            // code
            if (!string.IsNullOrWhiteSpace(heightNode.Code))
            {
                writer.WriteElementString("Id", heightNode.Code);
            }

            // name
            if (!string.IsNullOrWhiteSpace(heightNode.Name))
            {
                writer.WriteElementString("Name", heightNode.Name);
            }
        }
        #endregion

        #region Write CML data
        // write default CML data
        public static void WriteCMLData(XmlWriter writer, SubGrid subGrid)
        {
            // write climate
            writer.WriteStartElement("Climate");
            // Subgrid-level CML data: its Climate, then the two minimum pressures in pascals and
            // the critical fail fraction.
            WriteClimateData(writer, subGrid.Climate);
            writer.WriteEndElement();

            // write pmin standard
            writer.WriteStartElement("Pmin");
            writer.WriteValue(subGrid.CMLpmin.Pa);
            writer.WriteEndElement();

            // write pmin minimum
            writer.WriteStartElement("Pminmin");
            writer.WriteValue(subGrid.CMLpminmin.Pa);
            writer.WriteEndElement();

            // write failfraction critical
            writer.WriteStartElement("Fmin");
            writer.WriteValue(subGrid.CMLfmin);
            writer.WriteEndElement();
        }

        // write default climate data
        public static void WriteClimateData(XmlWriter writer, ClimateDataType climateData)
        {
            // id
            writer.WriteStartElement("Id");
            // Same layout as WriteClimateDataType, with kelvin amplitudes and Damp and Drms
            // divided by 364.
            writer.WriteValue(climateData.Id);
            writer.WriteEndElement();

            // average temperature
            writer.WriteStartElement("Tavg");
            writer.WriteValue(climateData.Tavg.Celsius);
            writer.WriteEndElement();

            // amplitude temperature
            writer.WriteStartElement("Tamp");
            writer.WriteValue(climateData.Tamp.Kelvin);
            writer.WriteEndElement();

            // amplitude day
            writer.WriteStartElement("Damp");
            writer.WriteValue(climateData.Damp.TotalDays / 364);
            writer.WriteEndElement();

            // 7-day RMS temperature
            writer.WriteStartElement("Trms");
            writer.WriteValue(climateData.Trms.Kelvin);
            writer.WriteEndElement();

            // 7-day RMS amplitude day 
            writer.WriteStartElement("Drms");
            writer.WriteValue(climateData.Drms.TotalDays / 364);
            writer.WriteEndElement();

            // digging temperature
            writer.WriteStartElement("Tdig");
            writer.WriteValue((climateData.Tdig).Celsius);
            writer.WriteEndElement();
        }
        #endregion

        #region Write ErrorConditions
        public static void WriteErrorConditions(XmlWriter writer, IList<GreenPlus.ErrorCondition> errorConditions)
        {
            // Renumbers the error conditions 1, 2, 3 in list order while writing them, overwriting
            // any earlier Idx.
            var idx = 1;
            foreach (var errorCondition in errorConditions)
            {
                errorCondition.Idx= idx++;
                writer.WriteStartElement("ErrorCondition");
                WriteErrorCondition(writer, errorCondition);
                writer.WriteEndElement();
            }
        }

        public static void WriteErrorCondition(XmlWriter writer, GreenPlus.ErrorCondition errorCondition)
        {
            // idx
            writer.WriteElementString("Idx", errorCondition.Idx.ToString());

            // id
            writer.WriteElementString("Id", errorCondition.Id);

            // active/off
            writer.WriteStartElement("Active");
            // Active is always written here, unlike the year temperature Active element, which
            // appears only when true.
            writer.WriteValue(errorCondition.Active);
            writer.WriteEndElement();

            // Referenced stations are written by Idx and customers by Code, each as a repeated
            // element; the StationMOP and CustomerMOP lists below use the same two schemes.
            foreach (var station in errorCondition.Stations)
            {
                writer.WriteElementString("Station", station.Idx.ToString());
            }

            foreach (var customer in errorCondition.Customers)
            {
                writer.WriteElementString("Customer", customer.Code);
            }

            //mops

            foreach (var stationMOP in errorCondition.StationMOPs)
            {
                writer.WriteElementString("StationMOP", stationMOP.Idx.ToString());
            }

            foreach (var customerMOP in errorCondition.CustomerMOPs)
            {
                writer.WriteElementString("CustomerMOP", customerMOP.Code);
            }
        }

        #endregion
  
        #region Write Results

        public static void WriteResults(XmlWriter writer, SubGrid subGrid)
        {
            // Capacity and Connections are always written; Profiles, CML and Green follow only
            // when the subgrid holds those results.
            writer.WriteStartElement("Capacity");
            WriteCapacityResults(writer, subGrid);
            writer.WriteEndElement();

            // write connectionresult (first: result result. then: profile results)
            writer.WriteStartElement("Connections");
            WriteConnectionResults(writer, subGrid.ProfileConsumers);
            writer.WriteEndElement();

            if (subGrid.profileResults != null)
            {
                writer.WriteStartElement("Profiles");
                WriteProfileResults(writer, subGrid.profileResults);
                writer.WriteEndElement();
            }

            if (subGrid.cmlResults != null)
            {
                writer.WriteStartElement("CML");
                WriteCMLResults(writer, subGrid.cmlResults);
                writer.WriteEndElement();
            }

            if (subGrid.greenPlusResults != null)
            {
                // Green+ results are written only when there is at least one error condition entry
                // or hourly result, so an empty result object produces no Green element.
                if (subGrid.greenPlusResults.ErrorConditionData.Count > 0 || subGrid.greenPlusResults.Hours.Count > 0)
                {
                    writer.WriteStartElement("Green");
                    WriteGreenPlusResults(writer, subGrid.greenPlusResults);
                    writer.WriteEndElement();
                }
            }
        }

        // capacity results
        // ( Timestamp, Comment, Mains (Main*), Stations (Station*), NodeCustomers (NodeCust*), ProfileCustomers (ProfileCust*)
        public static void WriteCapacityResults(XmlWriter writer, SubGrid subGrid)
        {
            // timeStamp
            writer.WriteElementString("Timestamp", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));

            // comment
            writer.WriteElementString("Comment", string.Empty);

            // mains
            writer.WriteStartElement("Mains");
            // The Timestamp above comes from DateTime.Now, so it records when the file was saved,
            // not when the calculation ran.
            WritePipelineResults(writer, subGrid.Pipelines);
            writer.WriteEndElement();

            // Stations
            writer.WriteStartElement("Stations");
            WriteStationResults(writer, subGrid.Stations);
            writer.WriteEndElement();

            // Nodecustomers
            writer.WriteStartElement("NodeCustomers");
            WriteConsumerResults(writer, subGrid.Consumers);
            writer.WriteEndElement();

            // profilecustomers
            writer.WriteStartElement("ProfileCustomers");
            WriteProfileConsumerResults(writer, subGrid.ProfileConsumers);
            writer.WriteEndElement();
        }

        // write pipeline results
        // ( Idx, P1, P2, Q )
        public static void WritePipelineResults(XmlWriter writer, IList<Pipeline> pipelines)
        {
            // Unlike WriteMains, this loop writes a result for every pipeline, including pipelines
            // without material.
            foreach (var main in pipelines)
            {
                // Main
                writer.WriteStartElement("Main");
                WritePipelineResult(writer, main);
                writer.WriteEndElement();
            }
        }

        // write pipeline result
        public static void WritePipelineResult(XmlWriter writer, Pipeline pipeline)
        {
            // idx
            writer.WriteStartElement("Idx");
            // Pipeline results: stored Idx, the remaining pressure at each end in pascals, and the
            // flow in cubic metres per hour.
            writer.WriteValue(pipeline.Idx);
            writer.WriteEndElement();

            // p1
            writer.WriteStartElement("P1");
            writer.WriteValue(pipeline.remainingPressure1.Pa);
            writer.WriteEndElement();

            // p2
            writer.WriteStartElement("P2");
            writer.WriteValue(pipeline.remainingPressure2.Pa);
            writer.WriteEndElement();

            // q
            writer.WriteStartElement("Q");
            writer.WriteValue(pipeline.flow.m3h);
            writer.WriteEndElement();
        }

        // write station results
        // ( Station+ )
        public static void WriteStationResults(XmlWriter writer, IList<Station> stations)
        {
            foreach (var station in stations)
            {
                writer.WriteStartElement("Station");
                WriteStationResult(writer, station);
                writer.WriteEndElement();
            }
        }

        // write station result
        // ( Idx , P, Q, state)
        public static void WriteStationResult(XmlWriter writer, Station station)
        {
            // reference index
            writer.WriteStartElement("Idx");
            writer.WriteValue(station.Idx);
            writer.WriteEndElement();

            // pcalc
            writer.WriteStartElement("P");
            // Calculated pressure in pascals, capacity per hour, then the limit status text from
            // Station.StatusToString.
            writer.WriteValue(station.Pcalc.Pa);
            writer.WriteEndElement();

            // qcalc
            writer.WriteStartElement("Q");
            writer.WriteValue(station.calculatedCapacity.m3h);
            writer.WriteEndElement();

            // capacity state
            writer.WriteElementString("State", Station.StatusToString(station.Limited));

            // regulator pch
            if (station.calculatedPin != station.pin && station.calculatedPin.Pa != 0)
            {
                // Pin is written only when the calculated inlet pressure differs from the entered
                // pin and is nonzero.
                writer.WriteStartElement("Pin");
                writer.WriteValue(station.calculatedPin.Pa);
                writer.WriteEndElement();
            }
        }

        // write node consumer results
        // ( NodeCust+)
        public static void WriteConsumerResults(XmlWriter writer, IList<Consumer> consumers)
        {
            foreach (var consumer in consumers)
            {
                writer.WriteStartElement("NodeCust");
                WriteConsumerResult(writer, consumer);
                writer.WriteEndElement();
            }
        }

        // write node consumer result
        // ( Idx , P, Q)
        public static void WriteConsumerResult(XmlWriter writer, Consumer consumer)
        {
            // reference index
            writer.WriteStartElement("Idx");
            writer.WriteValue(consumer.Idx);
            writer.WriteEndElement();

            // modelled pressure
            writer.WriteStartElement("P");
            // Node consumer results: stored Idx, modelled pressure in pascals and calculated
            // demand per hour.
            writer.WriteValue(consumer.P.Pa);
            writer.WriteEndElement();

            // qcalc
            writer.WriteStartElement("Q");
            writer.WriteValue(consumer.Qcalc.m3h);
            writer.WriteEndElement();
        }

        // write profile consumer results
        // ( ProfileCust+)
        public static void WriteProfileConsumerResults(XmlWriter writer, IList<ProfileConsumer> profileConsumers)
        {
            foreach (var consumer in profileConsumers)
            {
                writer.WriteStartElement("ProfileCust");
                WriteProfileConsumerResult(writer, consumer);
                writer.WriteEndElement();
            }
        }

        // write profile consumer result
        // ( EAN , P, Q)
        public static void WriteProfileConsumerResult(XmlWriter writer, ProfileConsumer profileConsumer)
        {
            // code
            writer.WriteElementString("EAN", profileConsumer.Code);

            // modelled pressure
            writer.WriteStartElement("P");
            // Profile consumer results are identified by EAN code, not by an index.
            writer.WriteValue(profileConsumer.P.Pa);
            writer.WriteEndElement();

            // qcalc
            writer.WriteStartElement("Q");
            writer.WriteValue(profileConsumer.Qcalc.m3h);
            writer.WriteEndElement();
        }


        // write connection results
        // Timestamp Comment? ProfileConsumer+
        public static void WriteConnectionResults(XmlWriter writer, IList<ProfileConsumer> profileConsumers)
        {

            // timeStamp
            writer.WriteElementString("Timestamp", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));

            // comment
            writer.WriteElementString("Comment", string.Empty);

            // Only connected profile consumers are listed; the Timestamp above is again the time
            // of saving.
            foreach (var consumer in profileConsumers.Where(pc => pc.Connected))
            {
                writer.WriteStartElement("ProfileCust");
                WriteConnectionResult(writer, consumer);
                writer.WriteEndElement();

            }
        }

        // write connection result
        // EAN Position Automatic
        public static void WriteConnectionResult(XmlWriter writer, ProfileConsumer profileConsumer)
        {
            // code as reference
            writer.WriteElementString("EAN", profileConsumer.Code);

            // fixed geoPoint position 
            writer.WriteStartElement("Position");
            // Position comes from the consumer's Connection point; Automatic records the
            // Autoconnected flag.
            WriteGeoPoint(writer, profileConsumer.Connection);
            writer.WriteEndElement();

            writer.WriteStartElement("Automatic");
            writer.WriteValue(profileConsumer.Autoconnected);
            writer.WriteEndElement();
        }

        // write profileresults within HourlyResults type
        // Timestamp Comment? HourData*

        public static void WriteProfileResults(XmlWriter writer, ProfileResults profileResults)
        {
            // timestamp
            writer.WriteStartElement("Timestamp");
                // This timestamp has no milliseconds, unlike the Timestamp elements written from
                // DateTime.Now.
                writer.WriteValue(profileResults.TimeStamp.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
            writer.WriteEndElement();

            // comment
            writer.WriteStartElement("Comment");
                // Comment is written as given; each hour then follows as an Hours element.
                writer.WriteValue(profileResults.Comment);
            writer.WriteEndElement();

            // write HourData (array)
            WriteHourlyResults(writer, profileResults.Hours);
        }

        // write array of HourlyData
        public static void WriteHourlyResults (XmlWriter writer, IList<ProfileResults.HourData> hourlyData)
        {
            foreach (var hourData in hourlyData)
            {
                // Each HourData becomes its own Hours element, so the plural name repeats once per
                // hour.
                writer.WriteStartElement("Hours");
                WriteHourlyResult(writer, hourData);
                writer.WriteEndElement();
            }
        }

        // write HourlyData
        // Temp HourlyData
        public static void WriteHourlyResult(XmlWriter writer, ProfileResults.HourData hourData)
        {
            // temperature
            writer.WriteStartElement("Temp");
                // Temperature in Celsius, then the full capacity result of that hour through
                // WriteHourlyData.
                writer.WriteValue(hourData.Temp.Celsius);
            writer.WriteEndElement();

            // write capacity results
            writer.WriteStartElement("HourlyData");
            WriteHourlyData(writer, hourData.HourlyData);
            writer.WriteEndElement();
        }


        // write cml results
        // CMLresult with Nodes, Mains, Stations
        public static void WriteCMLResults(XmlWriter writer, CML.Results cmlResults)
        {
            // nodes
            writer.WriteStartElement("Nodes");
            // Node results go straight into Nodes with no wrapper per node, so a new node begins
            // only where the sequence restarts at Pos. Mains and stations below follow the same
            // pattern, restarting at Idx.
            foreach (var node in cmlResults.Nodes)
            {
                WriteCMLNodeResult(writer, node);
            }
            writer.WriteEndElement();

            // mains
            writer.WriteStartElement("Mains");
            foreach (var main in cmlResults.Mains)
            {
                WriteCMLMainResult(writer, main);
            }
            writer.WriteEndElement();

            // stations
            writer.WriteStartElement("Stations");
            foreach (var station in cmlResults.Stations)
            {
                WriteCMLStationResult(writer, station);
            }
            writer.WriteEndElement();
        }

        // write cml results of node
        // NodeResult with Pos Second?, Customers, MLc, MLs, MLm
        public static void WriteCMLNodeResult(XmlWriter writer, CML.NodeResult nodeResult)
        {
            // position
            writer.WriteStartElement("Pos");
            // WriteGeoPoint puts srsName on Pos and a gml:pos child inside it.
            WriteGeoPoint(writer, nodeResult.Pos);
            writer.WriteEndElement();

            // whether this node is type second (bool)
            if (nodeResult.Second)
            {
                // Second appears only when true.
                writer.WriteStartElement("Second");
                writer.WriteValue(nodeResult.Second);
                writer.WriteEndElement();
            }

            // number of customers connected to this node
            writer.WriteStartElement("Customers");
            writer.WriteValue(nodeResult.Customers);
            writer.WriteEndElement();

            // expected number of incidences for this node due to main customers
            writer.WriteStartElement("MLc");
            writer.WriteValue(nodeResult.MLc);
            writer.WriteEndElement();

            // expected number of incidences for this node due to stations
            writer.WriteStartElement("MLs");
            writer.WriteValue(nodeResult.MLs);
            writer.WriteEndElement();

            // expected number of incidences for this node due to mains
            writer.WriteStartElement("MLm");
            writer.WriteValue(nodeResult.MLm);
            writer.WriteEndElement();
        }

        // write cml results of mains
        // MainResult with Idx, ML, CML, Ncust1, Ncust2
        public static void WriteCMLMainResult(XmlWriter writer, CML.MainResult mainResult)
        {
            // idx (reference)
            writer.WriteStartElement("Idx");
            // The Idx member holds an object, and that object's own Idx is what gets written.
            writer.WriteValue(mainResult.Idx.Idx);
            writer.WriteEndElement();

            // ML (expected incidence frequency)
            writer.WriteStartElement("ML");
            writer.WriteValue(mainResult.ML);
            writer.WriteEndElement();

            // CML (expected outage time)
            writer.WriteStartElement("CML");
            writer.WriteValue(mainResult.CML);
            writer.WriteEndElement();

            // name of node 1 to which this main is connected (column name in table "Node" of CML-DB)
            writer.WriteStartElement("Ncust1");
            writer.WriteValue(mainResult.Ncust1);
            writer.WriteEndElement();

            // name of node 2 to which this main is connected (column name in table "Node" of CML-DB)
            writer.WriteStartElement("Ncust2");
            writer.WriteValue(mainResult.Ncust2);
            writer.WriteEndElement();
        }

        // write cml results of stations
        // StationResult with Idx, ML, CML
        public static void WriteCMLStationResult(XmlWriter writer, CML.StationResult stationResult)
        {
            // idx (reference)
            writer.WriteStartElement("Idx");
            // Uses the same nested Idx access as the main results.
            writer.WriteValue(stationResult.Idx.Idx);
            writer.WriteEndElement();

            // ML (expected incidence frequency)
            writer.WriteStartElement("ML");
            writer.WriteValue(stationResult.ML);
            writer.WriteEndElement();

            // CML (expected outage time)
            writer.WriteStartElement("CML");
            writer.WriteValue(stationResult.CML);
            writer.WriteEndElement();
        }
        #endregion

        #region Write GreenPlus results
        // write green+ results
        // (ErrorCondition+)
        // write they key: Temp
        // write the value: ErrorResult = ErrorNo, ErrorConditionData?
        // (also: HourlyData)
        public static void WriteGreenPlusResults(XmlWriter writer, GreenPlus.Results greenPlusResults)
        {
            // timestamp
            writer.WriteElementString("Timestamp", greenPlusResults.TimeStamp.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));

            // comment
            if (!string.IsNullOrWhiteSpace(greenPlusResults.Comment))
            {
                // Comment appears only when it has non-whitespace text; all hourly results come
                // before all error condition results.
                writer.WriteElementString("Comment", greenPlusResults.Comment);
            }

            foreach (var hourlyResult in greenPlusResults.Hours)
            {
                // Each hourly result becomes its own Hours element, and each error result its own
                // ErrorConditions element.
                writer.WriteStartElement("Hours");
                WriteGreenPlusHourlyResult(writer, hourlyResult);
                writer.WriteEndElement();
            }

            foreach (var errorResult in greenPlusResults.ErrorConditionData)
            {
                writer.WriteStartElement("ErrorConditions");
                WriteGreenPlusErrorResult(writer, errorResult);
                writer.WriteEndElement();
            }
        }

        public static void WriteGreenPlusHourlyResult(XmlWriter writer, GreenPlus.HourlyResult hourlyResult )
        {
            // temperature
            writer.WriteStartElement("Temp");
            writer.WriteValue(hourlyResult.Temp.Celsius);
            writer.WriteEndElement();

            // Tbuffer is written in seconds only when nonzero; a buffer of 1.5 hours gives 5400.
            if(hourlyResult.Tbuffer != TimeSpan.Zero) 
            {
                writer.WriteStartElement("Tbuffer");
                writer.WriteValue(hourlyResult.Tbuffer.TotalSeconds);
                writer.WriteEndElement();
            }

            // TempMin and TempMax appear only when set, in Celsius; Qbuffer appears only when
            // nonzero.
            if (hourlyResult.TempMin != null)
            {
                writer.WriteStartElement("TempMin");
                writer.WriteValue(hourlyResult.TempMin.Celsius);
                writer.WriteEndElement();
            }

            if (hourlyResult.TempMax != null)
            {
                writer.WriteStartElement("TempMax");
                writer.WriteValue(hourlyResult.TempMax.Celsius);
                writer.WriteEndElement();
            }

            if (hourlyResult.Qbuffer != 0.0)
            {
                writer.WriteStartElement("Qbuffer");
                writer.WriteValue(hourlyResult.Qbuffer);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("HourlyData");
            // The hour's capacity result uses the same layout as profile results and grid results.
            WriteHourlyData(writer, hourlyResult.HourlyData);
            writer.WriteEndElement();
        }

        // write capacity result of one calculation
        // Timestamp Comment Mains Stations NodeCustomers ProfileCustomers
        public static void WriteHourlyData(XmlWriter writer, CapacityResult capacityResult)
        {
            // Indices below are the positions of the result keys in this parent subgrid's lists.
            // Parent must therefore be the subgrid that owns the pipelines, stations and consumers
            // named in the result.
            var subGrid = capacityResult.Parent;

            // timestamp
            writer.WriteStartElement("Timestamp");
            // Timestamp without milliseconds; Comment follows as stored.
            writer.WriteValue(capacityResult.TimeStamp.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
            writer.WriteEndElement();

            // comment
            writer.WriteStartElement("Comment");
            writer.WriteValue(capacityResult.Comment);
            writer.WriteEndElement();

            // mains (Idx, P1, P2, Q)
            writer.WriteStartElement("Mains");
            // Entries are written in the order the MainResults collection enumerates them.
            foreach (var entry in capacityResult.MainResults)
            {
                // The pipeline's one-based position in subGrid.Pipelines, so the first pipeline
                // gives 1 and a pipeline not in the list gives 0. This is a position, not the
                // stored Idx that WritePipelineResult writes.
                var mainIdx = subGrid.Pipelines.IndexOf(entry.Key) + 1;
                var mainResult = entry.Value;

                writer.WriteStartElement("Main");

                writer.WriteStartElement("Idx");
                writer.WriteValue(mainIdx);
                writer.WriteEndElement();

                writer.WriteStartElement("P1");
                writer.WriteValue(mainResult.P1.Pa);
                writer.WriteEndElement();

                writer.WriteStartElement("P2");
                writer.WriteValue(mainResult.P2.Pa);
                writer.WriteEndElement();

                writer.WriteStartElement("Q");
                writer.WriteValue(mainResult.Q.m3h);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            // stations (Idx, P, Q, State, Pin)
            writer.WriteStartElement("Stations");
            foreach (var entry in capacityResult.StationResults)
            {
                // Station positions are computed the same way; Pin is always written here, unlike
                // in WriteStationResult.
                var stationIdx = subGrid.Stations.IndexOf(entry.Key) + 1;
                var stationResult = entry.Value;

                writer.WriteStartElement("Station");

                writer.WriteStartElement("Idx");
                writer.WriteValue(stationIdx);
                writer.WriteEndElement();

                writer.WriteStartElement("P");
                writer.WriteValue(stationResult.P.Pa);
                writer.WriteEndElement();

                writer.WriteStartElement("Q");
                writer.WriteValue(stationResult.Q.m3h);
                writer.WriteEndElement();

                writer.WriteStartElement("State");
                // State is the Station.StatusToString text of the stored status.
                writer.WriteValue(Station.StatusToString(stationResult.Ss));
                writer.WriteEndElement();

                writer.WriteStartElement("Pin");
                writer.WriteValue(stationResult.Pin.Pa);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            // node customers (Idx, P, Q)
            writer.WriteStartElement("NodeCustomers");
            foreach (var entry in capacityResult.NodeConsumerResults)
            {
                // Node consumers are also referenced by list position plus one.
                var consumerIdx = subGrid.Consumers.IndexOf(entry.Key) + 1;
                var consumerResult = entry.Value;

                writer.WriteStartElement("NodeCust");

                writer.WriteStartElement("Idx");
                writer.WriteValue(consumerIdx);
                writer.WriteEndElement();

                writer.WriteStartElement("P");
                writer.WriteValue(consumerResult.P.Pa);
                writer.WriteEndElement();

                writer.WriteStartElement("Q");
                writer.WriteValue(consumerResult.Q.m3h);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            // profile customers (EAN, P, Q, State?)
            writer.WriteStartElement("ProfileCustomers");
            foreach (var entry in capacityResult.ProfileConsumerResults)
            {
                var profileConsumer = entry.Key;
                var profileConsumerResult = entry.Value;

                writer.WriteStartElement("ProfileCust");

                writer.WriteStartElement("EAN");
                // Profile customers are identified by EAN code instead of a position.
                writer.WriteValue(profileConsumer.Code);
                writer.WriteEndElement();

                writer.WriteStartElement("P");
                writer.WriteValue(profileConsumerResult.P.Pa);
                writer.WriteEndElement();

                writer.WriteStartElement("Q");
                writer.WriteValue(profileConsumerResult.Q.m3h);
                writer.WriteEndElement();

                // state only when deviating from normal
                if (profileConsumerResult.Cs != GreenPlus.eState.supplying)
                {
                    // State appears only when it is not GreenPlus.eState.supplying, written as the
                    // enum name.
                    writer.WriteStartElement("State");
                    writer.WriteValue(profileConsumerResult.Cs.ToString());
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public static void WriteGreenPlusErrorResult(XmlWriter writer, GreenPlus.ErrorResult errorResult)
        {
            // Temp
            writer.WriteElementString("Temp", XmlConvert.ToString(errorResult.Temp.Celsius));

            // ERRORSET
            writer.WriteElementString("ErrorSet", errorResult.ErrorConditionData.Idx.ToString());

            // error
            writer.WriteElementString("Error",errorResult.ErrorNo.ToString());

            // errorConditionData
            writer.WriteStartElement("ErrorConditionData");
                // An error result is written as Temp in Celsius via XmlConvert, ErrorSet with the
                // Idx of ErrorConditionData, Error with ErrorNo, and then this capacity result
                // inside ErrorConditionData.
                WriteHourlyData(writer, errorResult.HourlyData);
            writer.WriteEndElement();
        }


        #endregion


        #region Functions for writing seperate files
        // write postIts to file
        public static void SavePostItXML(string fileName, Grid grid)
        {
            try
            {
                // A standalone post-it file. FileMode.Create overwrites any existing file, and the
                // root declares gml and xlink so WritePostIt can emit gml:pos.
                using (var outFile = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var writer = XmlWriter.Create(outFile, xmlSettings))
                {
                    writer.WriteStartElement("PostIts");
                    writer.WriteAttributeString("xmlns", "gml", null, "http://www.opengis.net/gml");
                    writer.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");

                    // Uses the same version text as the main grid file.
                    writer.WriteElementString("Version", version.ToString());

                    foreach (var item in grid.PostIts)
                    {
                        writer.WriteStartElement("PostIt");
                        WritePostIt(writer, item);
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }
            }
            catch (Exception ex)
            {
                // Failures are shown as a message and not rethrown. There is no temporary file
                // here, so an interrupted write can leave a partly written file.
                MessageBox.Show(ex.ToString(), Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        // write trail to file
        public static void SaveTrailXML(string fileName, List<GeoPointD> trail)
        {
            try
            {
                using (var outFile = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var writer = XmlWriter.Create(outFile, xmlSettings))
                {
                    writer.WriteStartElement("Trail");
                    writer.WriteAttributeString("xmlns", "gml", null, "http://www.opengis.net/gml");
                    writer.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");

                    // The trail file carries a fixed Version of 5.0 instead of the version field.
                    writer.WriteElementString("Version", "5.0");

                    // TrailPoints


                    writer.WriteStartElement("Trajectory");
                    // Every trail point is converted to the current display coordinate system,
                    // which is also named in srsName, and all points go into one gml:posList.
                    Conversion.eCoordinateSystem displayCS = Conversion.DisplayCoordinateSystem;
                    writer.WriteAttributeString("srsName", Conversion.XMLCoordinateSystem(displayCS));

                    var coordinateList = new StringBuilder();
                    var sep = string.Empty;
                    // Same pair formatting as CoordinatesToString: x y per point, single spaces,
                    // invariant numbers; an empty trail gives an empty posList.
                    foreach (var p in trail)
                    {
                        coordinateList.Append(sep);
                        PointD p1 = p.ToCS(displayCS).P;
                        coordinateList.AppendFormat("{0} {1}", XmlConvert.ToString(p1.X), XmlConvert.ToString(p1.Y));
                        sep = " ";
                    }
                    writer.WriteElementString("gml", "posList", null, coordinateList.ToString());
                    writer.WriteEndElement();

                    writer.WriteEndElement();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), Messages.MessageboxCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // position
        // <pos>123826.82 455371.13</pos>
        // <pos srsName="urn:ogc:def:crs:EPSG::28992">123826.82 455371.13</pos>
        public static void WriteGeoPoint(XmlWriter writer, GeoPointD p)
        {
            // Call right after WriteStartElement and before any content, because srsName becomes
            // an attribute of the open element. The point is written in its own system without
            // conversion, so X 123.5 and Y 456 give 123.5 456.
            writer.WriteAttributeString("srsName", Conversion.XMLCoordinateSystem(p.CS));
            writer.WriteElementString("gml", "pos", null, string.Format("{0} {1}", XmlConvert.ToString(p.X), XmlConvert.ToString(p.Y)));
        }
        #endregion

        #region SaveWorldIndexFile
        public static void SaveWorldIndexFile(string folder, IList<WorldFile> worldFiles)
        {
            // An empty list writes nothing, so no index file is created or replaced.
            if (worldFiles.Count > 0)
            { 
                // The index always has this fixed name inside folder; XmlWriter.Create overwrites
                // an existing file.
                var fileName = Path.Combine(folder, "WorldFileIndex.xml");

                using (var writer = XmlWriter.Create(fileName, xmlSettings))
                {
                    // WriteStartDocument emits the XML declaration; WriteEndDocument at the end
                    // closes the worldfiles root that is still open.
                    writer.WriteStartDocument();

                    writer.WriteStartElement("worldfiles");

                    foreach (var worldFile in worldFiles)
                    {
                        writer.WriteStartElement("worldfile");
                        WriteWorldFile(writer, worldFile);
                        writer.WriteEndElement();
                    }

                    writer.WriteEndDocument();
                }
            }
        }

        private static void WriteWorldFile(XmlWriter writer, WorldFile worldFile)
        {
            // Only the image's file name is stored, without its folder.
            writer.WriteElementString("filename", Path.GetFileName(worldFile.ImageFileName));

            writer.WriteStartElement("width");
            writer.WriteValue(worldFile.Width);
            writer.WriteEndElement();

            writer.WriteStartElement("height");
            writer.WriteValue(worldFile.Height);
            writer.WriteEndElement();

            writer.WriteStartElement("xPixelWidth");
            writer.WriteValue(worldFile.XPixelWidth);
            writer.WriteEndElement();

            writer.WriteStartElement("yPixelWidth");
            writer.WriteValue(worldFile.YPixelWidth);
            writer.WriteEndElement();

            writer.WriteStartElement("xPixelHeight");
            writer.WriteValue(worldFile.XPixelHeight);
            writer.WriteEndElement();

            writer.WriteStartElement("yPixelHeight");
            writer.WriteValue(worldFile.YPixelHeight);
            writer.WriteEndElement();

            writer.WriteStartElement("ulc");
            writer.WriteValue(worldFile.ULC.X);
            // ulc holds X and Y in one element separated by a single space, e.g. 1000.5 2000.
            writer.WriteWhitespace(" ");
            writer.WriteValue(worldFile.ULC.Y);
            writer.WriteEndElement();
        }
        #endregion

        #region Update worldIndexFile
        public static void UpdateWorldIndexFile(string fileName, IList<WorldFile> worldFiles)
        {
            var xmldocument = new XmlDocument();
            // The whole existing index is loaded, extended in memory and saved back to the same
            // path; Load throws if the file is missing or not well-formed.
            xmldocument.Load(fileName);

            // get worldfiles
            var rootnode = xmldocument.SelectSingleNode("worldfiles");

            // Entries are appended as given, without checking whether an image of the same name is
            // already listed.
            foreach (var worldFile in worldFiles)
            {
                AppendWorldFile(xmldocument, worldFile);
            }

            xmldocument.Save(fileName);
        }

        private static void AppendWorldFile(XmlDocument xdc, WorldFile worldFile)
        {
            // With a null namespace this creates a plain worldfile element, matching the ones
            // written by WriteWorldFile.
            var parentNode = xdc.CreateNode(XmlNodeType.Element, "worldfile", null);

            var xe = xdc.CreateElement("filename");
            xe.InnerText = Path.GetFileName(worldFile.ImageFileName);
            parentNode.AppendChild(xe);

            xe = xdc.CreateElement("width");
            // XmlConvert.ToString gives the same culture-independent text as WriteValue in
            // WriteWorldFile.
            xe.InnerText = XmlConvert.ToString(worldFile.Width);
            parentNode.AppendChild(xe);

            xe = xdc.CreateElement("height");
            xe.InnerText = XmlConvert.ToString(worldFile.Height);
            parentNode.AppendChild(xe);

            xe = xdc.CreateElement("xPixelWidth");
            xe.InnerText = XmlConvert.ToString(worldFile.XPixelWidth);
            parentNode.AppendChild(xe);

            xe = xdc.CreateElement("yPixelWidth");
            xe.InnerText = XmlConvert.ToString(worldFile.YPixelWidth);
            parentNode.AppendChild(xe);

            xe = xdc.CreateElement("xPixelHeight");
            xe.InnerText = XmlConvert.ToString(worldFile.XPixelHeight);
            parentNode.AppendChild(xe);

            xe = xdc.CreateElement("yPixelHeight");
            xe.InnerText = XmlConvert.ToString(worldFile.YPixelHeight);
            parentNode.AppendChild(xe);

            xe = xdc.CreateElement("ulc");
            // The ulc text is built as X, a space, then Y, matching the element written by
            // WriteWorldFile.
            xe.InnerText = XmlConvert.ToString(worldFile.ULC.X) + " " + XmlConvert.ToString(worldFile.ULC.Y);
            parentNode.AppendChild(xe);

            // New entries go under DocumentElement, the worldfiles root.
            xdc.DocumentElement.AppendChild(parentNode);
        }
        #endregion

        #region Write Workplan Data
        public static void SaveWorkplanData(string fileName, WorkplanData workplanData)
        {
            // XmlWriter.Create runs before the try, so a failure to create the file propagates to
            // the caller; only errors raised while writing are shown in a message box.
            using (var writer = XmlWriter.Create(fileName, xmlSettings))
            try
            {
                writer.WriteStartElement("WorkplanData");
                writer.WriteAttributeString("xmlns", "gml", null, "http://www.opengis.net/gml");
                writer.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");
                writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                // Workplan files point to IreneOperations.xsd and declare gml so positions can use
                // gml:pos.
                writer.WriteAttributeString("xsi", "noNamespaceSchemaLocation", null, "IreneOperations.xsd");

                WriteWorkplanData(writer, workplanData);

                writer.WriteEndElement();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        }

        public static void WriteWorkplanData(XmlWriter writer, WorkplanData workplanData)
        {
            // Workplan files carry a fixed Version of 6.0.
            writer.WriteElementString("Version", "6.0");

            writer.WriteElementString("Name", workplanData.Name);

            writer.WriteElementString("Comments", workplanData.Comments);

            writer.WriteStartElement("Timestamp");
            // Timestamp is the time of saving; WriteValue on a DateTime emits xsd dateTime text.
            writer.WriteValue(DateTime.Now);
            writer.WriteEndElement();

            if (workplanData.Tolerance > 0.0)
            {
                // Tolerance appears only when positive.
                writer.WriteStartElement("Tolerance");
                writer.WriteValue(workplanData.Tolerance);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("Workplans");
            foreach (var workplan in workplanData.Workplans)
            {
                writer.WriteStartElement("Workplan");
                WriteWorkplan(writer, workplan);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public static void WriteWorkplan(XmlWriter writer, Workplan workplan)
        {
            writer.WriteElementString("Id", workplan.Code);

            writer.WriteElementString("Name", workplan.Name);

            writer.WriteElementString("Comments", workplan.Comments);

            writer.WriteStartElement("StartDate");
            writer.WriteValue(workplan.StartDate);
            writer.WriteEndElement();

            writer.WriteStartElement("Duration");
            writer.WriteValue(workplan.Duration);
            writer.WriteEndElement();

            writer.WriteElementString("Status", workplan.Status.ToString());

            // SubGrid holds the parent's Municipality and appears only when a parent exists with a
            // non-blank municipality.
            if(workplan.Parent!= null && !string.IsNullOrWhiteSpace(workplan.Parent.Municipality))
                writer.WriteElementString("SubGrid",workplan.Parent.Municipality);

            // Location
            writer.WriteStartElement("Location");
            // Location holds Centre, a point with srsName and gml:pos, and Radius in metres.
            writer.WriteStartElement("Centre");
            XMLExport.WriteGeoPoint(writer, workplan.Position);
            writer.WriteEndElement();

            writer.WriteStartElement("Radius");
            writer.WriteValue(workplan.Radius.m);
            writer.WriteEndElement();
            writer.WriteEndElement();

            //Actions
            writer.WriteStartElement("Actions");
            foreach (var action in workplan.Actions)
            {
                writer.WriteStartElement("Action");
                WriteWorkplanAction(writer, action);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        
        public static void WriteWorkplanAction(XmlWriter writer, WorkplanAction workplanAction)
        {
            // asset coordinate
            writer.WriteStartElement("AssetCoordinate");
            // Every action starts with its asset position, schedule time and Persistent flag; the
            // element that follows depends on Ad.
            WriteGeoPoint(writer, workplanAction.AssetCoordinate);
            writer.WriteEndElement();

            // scheduled at
            writer.WriteStartElement("ScheduledAt");
            writer.WriteValue(workplanAction.ScheduledAt);
            writer.WriteEndElement();

            // persistent
            writer.WriteStartElement("Persistent");
            writer.WriteValue(workplanAction.Persistent);
            writer.WriteEndElement();

            // ActionData is an object whose runtime type depends on Ad. A direct cast throws
            // InvalidCastException when the stored value has another type, while the as casts in
            // the build cases give null, which leaves an empty element.
            switch (workplanAction.Ad)
            {
                // Station state goes out as text via Station.StateToString.
                case WorkplanAction.eActionDescriptor.StationState:
                    // station state
                    writer.WriteElementString("StationState", Station.StateToString((Station.eStationState)workplanAction.ActionData));
                    break;
                case WorkplanAction.eActionDescriptor.StationPressure:
                    // station pressure
                    writer.WriteStartElement("StationPressure");
                    // Station pressure in pascals; station capacity below is per hour.
                    writer.WriteValue(((Pressure)workplanAction.ActionData).Pa);
                    writer.WriteEndElement();
                    break;
                case WorkplanAction.eActionDescriptor.StationCapacity:
                    // station capacity
                    writer.WriteStartElement("StationCapacity");
                    writer.WriteValue(((Flow)workplanAction.ActionData).m3h);
                    writer.WriteEndElement();
                    break;

                case WorkplanAction.eActionDescriptor.MainState:
                    writer.WriteElementString("MainState", Pipeline.StateToString((Pipeline.eState)workplanAction.ActionData));
                    break;
                case WorkplanAction.eActionDescriptor.ValveState:
                    writer.WriteStartElement("ValveState");
                    // Valve state is reduced to a closed flag, the same rule as in WriteValve.
                    writer.WriteValue((Valve.eState)workplanAction.ActionData == Valve.eState.Closed);
                    writer.WriteEndElement();
                    break;

                case WorkplanAction.eActionDescriptor.ConsumerState:
                    writer.WriteStartElement("ConsumerState");
                    writer.WriteValue((bool)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case WorkplanAction.eActionDescriptor.ConsumerDemand:
                    writer.WriteStartElement("ConsumerDemand");
                    writer.WriteValue(((Flow)workplanAction.ActionData).m3h);
                    writer.WriteEndElement();
                    break;

                case WorkplanAction.eActionDescriptor.ProfileConsumerState:
                    writer.WriteStartElement("ProfileConsumerState");
                    writer.WriteValue((bool)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case WorkplanAction.eActionDescriptor.ProfileConsumerDemand:
                    writer.WriteStartElement("ProfileConsumerDemand");
                    writer.WriteValue(((Flow)workplanAction.ActionData).m3h);
                    writer.WriteEndElement();
                    break;

                case WorkplanAction.eActionDescriptor.GasbagBuild:
                    // A GasbagBuild action is stored under the element name GasbagState as a
                    // boolean.
                    writer.WriteStartElement("GasbagState");
                    writer.WriteValue((bool)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;

                case WorkplanAction.eActionDescriptor.BypassState:
                    writer.WriteStartElement("BypassState");
                    writer.WriteValue((bool)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case WorkplanAction.eActionDescriptor.BypassBuild:
                    // Bypass data: NodeB position, MatDiam as its ToString() text, and Length in
                    // metres only when L is set.
                    var bypassdata = workplanAction.ActionData as WorkplanAction.BypassBuildData;
                    writer.WriteStartElement("BypassBuild");
                    if (bypassdata != null)
                    {
                        writer.WriteStartElement("NodeB");
                        WriteGeoPoint(writer, bypassdata.NodeB);
                        writer.WriteEndElement();

                        writer.WriteStartElement("MatDiam");
                        writer.WriteValue(bypassdata.MatDiam.ToString());
                        writer.WriteEndElement();

                        if (bypassdata.L != null)
                        {
                            writer.WriteStartElement("Length");
                            writer.WriteValue(bypassdata.L.m);
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                    break;

                case WorkplanAction.eActionDescriptor.LeakBuild:
                    writer.WriteStartElement("LeakBuild");
                    // LeakBuild holds a double cast from ActionData.
                    writer.WriteValue((double)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;

                case WorkplanAction.eActionDescriptor.SplitPipeline:
                    writer.WriteStartElement("SplitPipeline");
                    writer.WriteValue((bool)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case WorkplanAction.eActionDescriptor.ConstructStation:
                    var constructstationdata = workplanAction.ActionData as WorkplanAction.ConstructStationData;
                    writer.WriteStartElement("ConstructStation");
                    if (constructstationdata != null)
                    {
                        if (!string.IsNullOrWhiteSpace(constructstationdata.Id))
                        { 
                            writer.WriteStartElement("Id");
                            writer.WriteValue(constructstationdata.Id);
                            writer.WriteEndElement();
                        }

                        writer.WriteStartElement("P");
                        // ConstructStation writes P in mbar, unlike the pascal values elsewhere,
                        // and Q per hour; Id appears only when non-blank.
                        writer.WriteValue(constructstationdata.P.mbar);
                        writer.WriteEndElement();

                        writer.WriteStartElement("Q");
                        writer.WriteValue(constructstationdata.Q.m3h);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    break;
                    
                case WorkplanAction.eActionDescriptor.ConstructValve:
                    writer.WriteStartElement("ConstructValve");
                    writer.WriteValue((bool)workplanAction.ActionData);
                    writer.WriteEndElement();
                    break;
                case WorkplanAction.eActionDescriptor.ConstructConsumer:
                    var constructconsumerdata = workplanAction.ActionData as WorkplanAction.ConstructConsumerData;
                    writer.WriteStartElement("ConstructConsumer");
                    if (constructconsumerdata != null)
                    {
                        if (!string.IsNullOrWhiteSpace(constructconsumerdata.Id))
                        { 
                            writer.WriteStartElement("Id");
                            writer.WriteValue(constructconsumerdata.Id);
                            writer.WriteEndElement();
                        }

                        writer.WriteStartElement("LCdef");
                        // Construct actions refer to definitions by name rather than by index.
                        writer.WriteValue(constructconsumerdata.LCdef.name);
                        writer.WriteEndElement();

                        writer.WriteStartElement("Q");
                        writer.WriteValue(constructconsumerdata.Q.m3h);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    break;
                case WorkplanAction.eActionDescriptor.ConstructProfileConsumer:
                    var constructprofileconsumerdata = workplanAction.ActionData as WorkplanAction.ConstructProfileConsumerData;
                    writer.WriteStartElement("ConstructProfileConsumer");
                    if (constructprofileconsumerdata != null)
                    {
                        if (!string.IsNullOrWhiteSpace(constructprofileconsumerdata.Id))
                        { 
                            writer.WriteStartElement("Id");
                            writer.WriteValue(constructprofileconsumerdata.Id);
                            writer.WriteEndElement();
                        }

                        writer.WriteStartElement("LCdef");
                        writer.WriteValue(constructprofileconsumerdata.LCdef.name);
                        writer.WriteEndElement();

                        // A profile consumer construction names both its LC and PC definitions,
                        // then its Peak and SYC values.
                        writer.WriteStartElement("PCdef");
                        writer.WriteValue(constructprofileconsumerdata.PCdef.name);
                        writer.WriteEndElement();

                        writer.WriteStartElement("Peak");
                        writer.WriteValue(constructprofileconsumerdata.Peak.m3h);
                        writer.WriteEndElement();

                        writer.WriteStartElement("SYC");
                        writer.WriteValue(constructprofileconsumerdata.SYC.m3h);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    break;

                case WorkplanAction.eActionDescriptor.ConstructPipeline:
                    var constructpipelinedata = workplanAction.ActionData as WorkplanAction.ConstructPipelineData;
                    writer.WriteStartElement("ConstructPipeline");
                    if (constructpipelinedata != null)
                    {
                        if (!string.IsNullOrWhiteSpace(constructpipelinedata.Id))
                        { 
                            writer.WriteStartElement("Id");
                            writer.WriteValue(constructpipelinedata.Id);
                            writer.WriteEndElement();
                        }

                        writer.WriteStartElement("Trajectory");
                        // The srsName of the first point goes once onto Trajectory, and every point
                        // follows as a gml:pos in that coordinate system.
                        if (constructpipelinedata.Trajectory.Count > 0)
                            writer.WriteAttributeString("srsName", Conversion.XMLCoordinateSystem(constructpipelinedata.Trajectory[0].CS));
                        // With an empty trajectory the loop writes nothing and Trajectory has no
                        // srsName.
                        foreach (GeoPointD p in constructpipelinedata.Trajectory)
                        {
                            writer.WriteElementString("gml", "pos", null, CoordinatesToString(new[] { p }, constructpipelinedata.Trajectory[0].CS));
                        }
                        writer.WriteEndElement();


                        writer.WriteStartElement("MatDiam");
                        // The material diameter is referenced by name; length in metres.
                        writer.WriteValue(constructpipelinedata.MatDiam.name);
                        writer.WriteEndElement();

                        writer.WriteStartElement("L");
                        writer.WriteValue(constructpipelinedata.L.m);
                        writer.WriteEndElement();

                        // Consumers appears only when the list is non-empty, with SCdef name and N
                        // count pairs written directly inside one Consumers element.
                        if (constructpipelinedata.Consumers.Count > 0)
                        {
                            writer.WriteStartElement("Consumers");
                            foreach (var item in constructpipelinedata.Consumers)
                            {
                                writer.WriteStartElement("SCdef");
                                writer.WriteValue(item.Item1.name);
                                writer.WriteEndElement();

                                writer.WriteStartElement("N");
                                writer.WriteValue(item.Item2);
                                writer.WriteEndElement();
                            }
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                    break;

                // EndWorkplan and unknown descriptors add nothing after the common elements.
                case WorkplanAction.eActionDescriptor.EndWorkplan:
                default:
                    break;
            }
        }
        #endregion

        #region Write GridResults
        public static void SaveGridResults(string fileName, DateTime timeStamp, IList<SubGrid> subGrids )
        {
            // Writes a separate results file with one CapacityResult element per subgrid in list
            // order; it declares the schema but writes no Version.
            using(var writer = XmlWriter.Create(fileName, xmlSettings))
            {
                // write gridresults
                writer.WriteStartElement("GridResults");
                writer.WriteAttributeString("xmlns", "gml", null, "http://www.opengis.net/gml");
                writer.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");
                writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xsi", "noNamespaceSchemaLocation", null, "IUF_XML.xsd");


                foreach (var subGrid in subGrids)
                {
                    writer.WriteStartElement("CapacityResult");
                    // The returned result object is changed before writing. Its Comment becomes
                    // the municipality, or NomPresId when the municipality is blank, and its
                    // TimeStamp becomes the given time; WriteHourlyData then writes both.
                    var capacityResult = subGrid.GetCapacityResult();
                    capacityResult.Comment = string.IsNullOrWhiteSpace(subGrid.Municipality) ? subGrid.NomPresId : subGrid.Municipality;
                    capacityResult.TimeStamp = timeStamp;
                    WriteHourlyData(writer, capacityResult);
                    writer.WriteEndElement();
                }

                // end gridresults
                writer.WriteEndElement();
            }
        }
        #endregion
        #endregion

    }
}
