/*
 * Serializes a grid model into nested XML elements on a caller-supplied XmlWriter: gases, notes,
 * settings, and every subgrid with its materials, customer definitions, profiles, network elements
 * and optional calculation results. Three public entry points differ only in the template and
 * results flags they pass to WriteXML. From there control runs top-down through WriteSettings and
 * WriteSubGrid into per-collection and per-item writers; each one writes into an element its
 * caller has opened and closes only what it opens itself. The XSDVersion argument is threaded
 * through to decide which elements exist and in what form. Some writers renumber Idx values on the
 * model while writing, so a save changes the grid. Stored results are only written when their hash
 * matches the one computed for the current save.
 */
using ZaldeRex;
using ZaldeRex.CML;
using ZaldeRex.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using ZaldeRex.Green;


namespace TelviLia
{
    /// <summary>
    /// Klasse met routines die objecten naar een xml stream wegschrijven
    /// </summary>
    public static class XmlExport
    {
        /// <summary>
        /// De standaard XmlWriterSettings met een indent van twee spaties
        /// </summary>
        public static readonly XmlWriterSettings Settings = new XmlWriterSettings()
        {
            Indent = true,
            IndentChars = "  ",
            Encoding = Encoding.UTF8
        };

        #region *** CML ***************
        /// <summary>
        /// Writes the CML settings as a flat run of child elements inside the CML element that
        /// WriteSettings has opened. The order is fixed: comments, the Use flags, the week and
        /// temperature range, the four default data sets, and finally the nested capacity options.
        /// The gas argument is only passed on to WriteCapacityOptions, which uses it for Defaultgas
        /// in version51 and earlier.
        /// </summary>
        private static void WriteCMLOptions(XmlWriter writer, XSDVersion xsdVersion, IGas gas, ZaldeRex.CML.ISettings cmlSettings)
        {
            writer.WriteStartElement("Comments");
            writer.WriteValue(cmlSettings.Comments);
            writer.WriteEndElement();

            // Each setting becomes one child element whose text WriteValue formats in
            // culture-independent XML Schema form. Renaming or reordering these elements changes
            // the file format that every reader of this XML has to match.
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
            writer.WriteValue(cmlSettings.FirstWeek);
            writer.WriteEndElement();
            writer.WriteStartElement("LastWeek");
            writer.WriteValue(cmlSettings.LastWeek);
            writer.WriteEndElement();
            // The temperature elements drop the _Celsius suffix of their properties, so the file
            // holds Celsius values without naming the unit.
            writer.WriteStartElement("LowerTemperature");
            writer.WriteValue(cmlSettings.LowerTemperature_Celsius);
            writer.WriteEndElement();
            writer.WriteStartElement("UpperTemperature");
            writer.WriteValue(cmlSettings.UpperTemperature_Celsius);
            writer.WriteEndElement();
            writer.WriteStartElement("TemperatureIntervals");
            writer.WriteValue(cmlSettings.TemperatureIntervals);
            writer.WriteEndElement();

            // Both default main records go through WriteMainDataType and so share the FailRate,
            // DownTime, LeakSize layout used for per-pipeline and per-diameter CML data. Only the
            // wrapping element name tells the high-pressure defaults from the low-pressure ones.
            writer.WriteStartElement("DefaultHighPressureMains");
            WriteMainDataType(writer, cmlSettings.DefaultHighPressureMains);
            writer.WriteEndElement();
            writer.WriteStartElement("DefaultLowPressureMains");
            WriteMainDataType(writer, cmlSettings.DefaultLowPressureMains);
            writer.WriteEndElement();
            writer.WriteStartElement("DefaultStations");
            WriteStationDataType(writer, cmlSettings.DefaultStations);
            writer.WriteEndElement();
            writer.WriteStartElement("DefaultClimate");
            WriteClimateDataType(writer, cmlSettings.DefaultClimate);
            writer.WriteEndElement();

            // CML keeps its own ICapacityOptions, written with the same helper as the grid-level
            // Capacity block. Any change to WriteCapacityOptions therefore changes both places in
            // the file.
            writer.WriteStartElement("CapacitySettings");
            WriteCapacityOptions(writer, xsdVersion, gas, cmlSettings.CapacitySettings);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Emits the three values of a main-type record with no wrapper of its own. Callers open
        /// and close the surrounding element (DefaultHighPressureMains, DefaultLowPressureMains or
        /// CMLdata), which lets the same helper serve settings, material diameters and pipelines.
        /// </summary>
        private static void WriteMainDataType(XmlWriter writer, IMainDataType mainData)
        {
            writer.WriteStartElement("FailRate");
            writer.WriteValue(mainData.FailRate);
            writer.WriteEndElement();
            writer.WriteStartElement("DownTime");
            writer.WriteValue(mainData.DownTime);
            writer.WriteEndElement();
            writer.WriteStartElement("LeakSize");
            writer.WriteValue(mainData.LeakSize);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Station records nest deeper than main records. After FailRate and DownTime comes a
        /// Layout element with eight component slots in a fixed order, each written by
        /// WriteComponentDataType, followed by an Inspections list.
        /// </summary>
        private static void WriteStationDataType(XmlWriter writer, IStationDataType stationData)
        {
            writer.WriteStartElement("FailRate");
            writer.WriteValue(stationData.FailRate);
            writer.WriteEndElement();
            writer.WriteStartElement("DownTime");
            writer.WriteValue(stationData.DownTime);
            writer.WriteEndElement();
            writer.WriteStartElement("Layout");
            // The eight slots are written in two groups of four, each slot element named after the
            // property it holds. Swapping two of these blocks swaps their position in the file.
            writer.WriteStartElement("Reg1");
            WriteComponentDataType(writer, stationData.Reg1);
            writer.WriteEndElement();
            writer.WriteStartElement("Mon1");
            WriteComponentDataType(writer, stationData.Mon1);
            writer.WriteEndElement();
            writer.WriteStartElement("Sa11");
            WriteComponentDataType(writer, stationData.Sa11);
            writer.WriteEndElement();
            writer.WriteStartElement("Sa12");
            WriteComponentDataType(writer, stationData.Sa12);
            writer.WriteEndElement();
            writer.WriteStartElement("Reg2");
            WriteComponentDataType(writer, stationData.Reg2);
            writer.WriteEndElement();
            writer.WriteStartElement("Mon2");
            WriteComponentDataType(writer, stationData.Mon2);
            writer.WriteEndElement();
            writer.WriteStartElement("Sa21");
            WriteComponentDataType(writer, stationData.Sa21);
            writer.WriteEndElement();
            writer.WriteStartElement("Sa22");
            WriteComponentDataType(writer, stationData.Sa22);
            writer.WriteEndElement();
            // This end tag closes Layout, which was opened before the first slot.
            writer.WriteEndElement();
            // Inspections
            writer.WriteStartElement("Inspections");
            // Each inspection writes Functional, Start and Interval straight into Inspections with
            // no per-inspection wrapper. Two inspections therefore produce six sibling elements,
            // and a reader must group them by threes in order. An empty list yields an empty
            // Inspections element.
            foreach (var inspection in stationData.Inspections)
                WriteInspection(writer, inspection);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes Used, FailOpen and FailClose for one component slot; the caller supplies the slot
        /// element around them.
        /// </summary>
        private static void WriteComponentDataType(XmlWriter writer, IComponentDataType componentData)
        {
            writer.WriteStartElement("Used");
            writer.WriteValue(componentData.Used);
            writer.WriteEndElement();
            writer.WriteStartElement("FailOpen");
            writer.WriteValue(componentData.FailOpen);
            writer.WriteEndElement();
            writer.WriteStartElement("FailClose");
            writer.WriteValue(componentData.FailClose);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the three inspection values with WriteValue and opens no wrapper element (see
        /// WriteStationDataType).
        /// </summary>
        private static void WriteInspection(XmlWriter writer, IInspection inspection)
        {
            writer.WriteStartElement("Functional");
            writer.WriteValue(inspection.Functional);
            writer.WriteEndElement();
            writer.WriteStartElement("Start");
            writer.WriteValue(inspection.Start);
            writer.WriteEndElement();
            writer.WriteStartElement("Interval");
            writer.WriteValue(inspection.Interval);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Climate values are written in the units their property suffixes show: Tavg and Tdig in
        /// Celsius, Tamp and Trms in Kelvin. Damp and Drms are TimeSpans that are turned into
        /// fractions of a 364-day year.
        /// </summary>
        private static void WriteClimateDataType(XmlWriter writer, IClimateDataType climateData)
        {
            writer.WriteStartElement("Id");
            writer.WriteValue(climateData.Id);
            writer.WriteEndElement();
            writer.WriteStartElement("Tavg");
            writer.WriteValue(climateData.Tavg_Celsius);
            writer.WriteEndElement();
            writer.WriteStartElement("Tamp");
            writer.WriteValue(climateData.Tamp_Kelvin);
            writer.WriteEndElement();
            writer.WriteStartElement("Damp");
            // TotalDays is divided by 364.0, so 91 days is written as 0.25 and 182 days as 0.5. A
            // reader converting back must multiply by the same 364.
            writer.WriteValue(climateData.Damp.TotalDays / 364.0);
            writer.WriteEndElement();
            writer.WriteStartElement("Trms");
            writer.WriteValue(climateData.Trms_Kelvin);
            writer.WriteEndElement();
            writer.WriteStartElement("Drms");
            writer.WriteValue(climateData.Drms.TotalDays / 364.0);
            writer.WriteEndElement();
            writer.WriteStartElement("Tdig");
            writer.WriteValue(climateData.Tdig_Celsius);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the per-subgrid CML data: the subgrid's climate record, then CMLpmin_Pa,
        /// CMLpminmin_Pa and CMLfmin. Climate is dereferenced, so it must be set on every subgrid
        /// written outside template mode.
        /// </summary>
        private static void WriteCMLData(XmlWriter writer, ISubGrid subGrid)
        {
            writer.WriteStartElement("Climate");
            WriteClimateDataType(writer, subGrid.Climate);
            writer.WriteEndElement();
            writer.WriteStartElement("Pmin");
            writer.WriteValue(subGrid.CMLpmin_Pa);
            writer.WriteEndElement();
            writer.WriteStartElement("Pminmin");
            writer.WriteValue(subGrid.CMLpminmin_Pa);
            writer.WriteEndElement();
            writer.WriteStartElement("Fmin");
            writer.WriteValue(subGrid.CMLfmin);
            writer.WriteEndElement();
        }
        #endregion CML

        /// <summary>
        /// Saves all data from grid to the writer.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        public static void SaveGrid(IGrid grid, XmlWriter writer, XSDVersion xsdVersion)
        {
            // Full save with template false and savecalculationResults true. Network elements,
            // error conditions and every result set whose stored hash still matches are all
            // written.
            WriteXML(writer, xsdVersion, grid, false, true);
        }

        /// <summary>
        /// Saves the grid as template. Results and Commercial data will be skipped.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        public static void SaveAsTemplate(IGrid grid, XmlWriter writer, XSDVersion xsdVersion)
        {
            // Template save. Setting template to true skips everything from Mains onward in
            // WriteSubGrid, leaving gases, settings, descriptions, materials, customer
            // definitions, profiles and year temperatures. The results flag is false too, although
            // with template set that branch is never reached.
            WriteXML(writer, xsdVersion, grid, true, false);
        }

        /// <summary>
        /// Saves all data from grid to the writer, Results are skipped.
        /// Used for example for Soft-Irene.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        public static void SaveWithoutResults(IGrid grid, XmlWriter writer, XSDVersion xsdVersion)
        {
            // Same as SaveGrid except that the Results element is never written; all network
            // elements and error conditions are kept.
            WriteXML(writer, xsdVersion, grid, false, false);
        }

        /// <summary>
        /// Writes the XML.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="grid">The grid.</param>
        /// <param name="template">if set to <c>true</c> [template].</param>
        /// <param name="savecalculationResults">if set to <c>true</c> [savecalculation results].</param>
        private static void WriteXML(XmlWriter writer, XSDVersion xsdVersion, IGrid grid, bool template, bool savecalculationResults)
        {
            // Only the Grid element is written here. There is no WriteStartDocument,
            // WriteEndDocument or Close call, so the caller owns the document start, the writer's
            // lifetime and the final flush. The writer must be positioned where a root element may
            // begin.
            writer.WriteStartElement("Grid");

            // Namespace declarations must be written as attributes right after WriteStartElement,
            // before any child element. WriteGeoPoint and WriteMain later resolve the gml prefix
            // declared here when writing their elements. The xsi prefix is needed for the
            // noNamespaceSchemaLocation attribute that names the schema file.
            writer.WriteAttributeString("xmlns", "gml", null, "http://www.opengis.net/gml");
            writer.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");
            writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            writer.WriteAttributeString("xsi", "noNamespaceSchemaLocation", null, "IUF_XML.xsd");

            // Write version after defining namespaces 
            writer.WriteElementString("Version", xsdVersion.ToString());
            // A top-level gas list exists only from version52; older versions carry one gas as
            // Defaultgas inside the Capacity settings instead. Sorting by Name makes the output
            // order independent of the collection order.
            if (xsdVersion >= XSDVersion.version52)
            {
                WriteGases(writer, xsdVersion, grid.Gases.OrderBy(item => item.Name));
            }

            // Notes are ordered by the X and then the Y of their position. OrderBy is a stable
            // sort, so notes at the same point keep their collection order.
            WritePostIts(writer, xsdVersion, grid.PostIts.OrderBy(p => p.Position.X).ThenBy(p => p.Position.Y));

            // Settings must come before any SubGrid element. The sequence Version, Gases, PostIts,
            // Settings, SubGrid follows directly from the order of these calls.
            WriteSettings(writer, xsdVersion, grid);

            // Write SubGrids
            foreach (var subGrid in grid.SubGrids.OrderBy(sg => sg.NominalPressure_Pa).ThenBy(sg => sg.NomPresId))
            {
                // Subgrids are ordered by nominal pressure, with ties broken by NomPresId, so
                // lower-pressure subgrids come first. Each one gets a SubGrid wrapper that is
                // opened here and closed after WriteSubGrid returns.
                writer.WriteStartElement("SubGrid");
                WriteSubGrid(writer, xsdVersion, grid, subGrid, template, savecalculationResults);
                writer.WriteEndElement();
            }
            // Closes Grid. If a helper left an element open, this end tag would close the wrong
            // element, which is why every helper closes exactly what it opens.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the gases.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="gases">The gases.</param>
        private static void WriteGases(XmlWriter writer, XSDVersion xsdVersion, IOrderedEnumerable<IGas> gases)
        {
            // An empty gas collection still produces an empty Gases element.
            writer.WriteStartElement("Gases");
            foreach (var gas in gases)
            {
                writer.WriteStartElement("Gas");
                WriteGas(writer, xsdVersion, gas);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the gas.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="gas">The gas.</param>
        private static void WriteGas(XmlWriter writer, XSDVersion xsdVersion, IGas gas)
        {
            // The gas name goes into Id, followed by the physical values in a fixed order that
            // grows with the version: Cp and K from version43, Hi from version52. This helper
            // writes the grid gas list, a subgrid's own Gas and the Defaultgas under Capacity, so
            // all three share the same version gating.
            writer.WriteElementString("Id", gas.Name);
            writer.WriteStartElement("Dens");
            writer.WriteValue(gas.Dens);
            writer.WriteEndElement();
            writer.WriteStartElement("Visc");
            writer.WriteValue(gas.Visc);
            writer.WriteEndElement();
            writer.WriteStartElement("Z");
            writer.WriteValue(gas.Z);
            writer.WriteEndElement();
            writer.WriteStartElement("RefP");
            // RefP and RefT come from Pref_Pa and Tref_K, so the reference conditions are written
            // in pascal and kelvin.
            writer.WriteValue(gas.Pref_Pa);
            writer.WriteEndElement();
            writer.WriteStartElement("RefT");
            writer.WriteValue(gas.Tref_K);
            writer.WriteEndElement();
            if (xsdVersion >= XSDVersion.version43)
            {
                writer.WriteStartElement("Cp");
                writer.WriteValue(gas.Cp);
                writer.WriteEndElement();
                writer.WriteStartElement("K");
                writer.WriteValue(gas.K);
                writer.WriteEndElement();
            }
            if (xsdVersion >= XSDVersion.version52)
            {
                writer.WriteStartElement("Hi");
                writer.WriteValue(gas.Hi);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the post its.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="postIts">The post its.</param>
        private static void WritePostIts(XmlWriter writer, XSDVersion xsdVersion, IOrderedEnumerable<IPostIt> postIts)
        {
            // As with Gases, the wrapper is written even when there are no notes, leaving an empty
            // PostIts element.
            writer.WriteStartElement("PostIts");
            foreach (var postIt in postIts)
            {
                writer.WriteStartElement("PostIt");
                WritePostIt(writer, xsdVersion, postIt);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the post it.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="postIt">The postIt.</param>
        public static void WritePostIt(XmlWriter writer, XSDVersion xsdVersion, IPostIt postIt)
        {
            // This method is public and writes only child elements, so an outside caller must open
            // the PostIt element first. TimeStamp is left out before version52. When written, it
            // uses invariant culture with millisecond precision and no time-zone suffix.
            if (xsdVersion >= XSDVersion.version52)
            {
                writer.WriteElementString("TimeStamp", postIt.TimeStamp.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
            }
            writer.WriteElementString("ShortText", postIt.ShortText);
            writer.WriteElementString("FullText", postIt.FullText);
            // Position needs its own element because WriteGeoPoint adds an srsName attribute to
            // whatever element is currently open.
            writer.WriteStartElement("Position");
            WriteGeoPoint(writer, postIt.Position);
            writer.WriteEndElement();
            writer.WriteStartElement("Visible");
            writer.WriteValue(postIt.Visible);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the settings.
        /// </summary>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="grid">The grid.</param>
        /// <param name="writer">The writer.</param>
        private static void WriteSettings(XmlWriter writer, XSDVersion xsdVersion, IGrid grid)
        {
            // Settings holds, in this order, Capacity, ProfileCustSpec, an optional CML block and
            // an optional Green block.
            writer.WriteStartElement("Settings");

            // Calc settings
            writer.WriteStartElement("Capacity");
            // When the grid has no gases, Grid.DefaultGas is passed instead, so the Defaultgas
            // element (version51 and earlier) always has a gas to write. When gases are present,
            // the first in collection order is used, not the first by name.
            WriteCapacityOptions(writer, xsdVersion, grid.Gases.Any() ? grid.Gases.First() : Grid.DefaultGas, grid.CapacityOptions);
            writer.WriteEndElement();

            //Large customers
            writer.WriteStartElement("ProfileCustSpec");
            // ProfileCustSpec always comes from the shared Grid.DefaultLCDefinition, not from
            // anything stored on this grid, and it is written without an Idx. WriteProfileConsumer
            // later omits LCidx for consumers that use this same definition object.
            WriteLargeCustomerDefinition(writer, Grid.DefaultLCDefinition);
            writer.WriteEndElement();

            // CML is written only when the grid has CML settings and the license flag allows CML;
            // otherwise the settings are left out of the file. This path passes grid.Gases.First()
            // directly, which throws InvalidOperationException on an empty list, so CML settings
            // need a grid with at least one gas.
            if (grid.CMLSettings != null && TelviLia.license.CML)
            {
                writer.WriteStartElement("CML");
                WriteCMLOptions(writer, xsdVersion, grid.Gases.First(), grid.CMLSettings);
                writer.WriteEndElement();
            }

            // GreenPlus
            if (grid.GreenSettings != null)
            {
                // Green settings are written whenever they are present; unlike CML, there is no
                // license check here.
                writer.WriteStartElement("Green");
                WriteGreenPlusOptions(writer, grid.GreenSettings);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the calc options.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="gas">The gas.</param>
        /// <param name="settings">The settings.</param>
        private static void WriteCapacityOptions(XmlWriter writer, XSDVersion xsdVersion, IGas gas, ICapacityOptions settings)
        {
            // Day and gas temperatures come from _Celsius properties and are written without a
            // unit; these two elements always lead the block.
            writer.WriteStartElement("DayTemperature");
            writer.WriteValue(settings.DayTemperature_Celsius);
            writer.WriteEndElement();
            writer.WriteStartElement("GasTemperature");
            writer.WriteValue(settings.GasTemperature_Celsius);
            writer.WriteEndElement();

            // Gas before trek_xsd11 only
            if (xsdVersion <= XSDVersion.version51)
            {
                // In version51 and earlier the grid gas is stored here. From version52 it is left
                // out because WriteXML writes the Gases list instead.
                writer.WriteStartElement("Defaultgas");
                WriteGas(writer, xsdVersion, gas);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("Accuracy");
            writer.WriteValue(settings.Accuracy);
            writer.WriteEndElement();
            // The element names do not match the properties. ConnectivityTolerance carries
            // ConnectivityTolerance_m, but ConnectionTolerance carries ProfileTolerance_m, so a
            // reader must map ConnectionTolerance back to the profile tolerance.
            writer.WriteStartElement("ConnectivityTolerance"); // NB: oude naam!!
            writer.WriteValue(settings.ConnectivityTolerance_m);
            writer.WriteEndElement();
            writer.WriteStartElement("ConnectionTolerance");   // NB: oude naam!!
            writer.WriteValue(settings.ProfileTolerance_m);
            writer.WriteEndElement();
            writer.WriteStartElement("UseProjected");
            writer.WriteValue(settings.UseProjected);
            writer.WriteEndElement();
            writer.WriteStartElement("UseHeight");
            writer.WriteValue(settings.UseHeight);
            writer.WriteEndElement();
            writer.WriteStartElement("UseRegulators");
            writer.WriteValue(settings.UseRegulators);
            writer.WriteEndElement();
            writer.WriteStartElement("UseStationLimits");
            writer.WriteValue(settings.UseStationLimits);
            writer.WriteEndElement();
            writer.WriteStartElement("UseExternalDemand");
            writer.WriteValue(settings.UseExternalDemand);
            writer.WriteEndElement();
            // UseExternalPressure is written only when true, so its absence must be read as false;
            // every other flag in this block is always present.
            if (settings.UseExternalPressure)
            {
                writer.WriteStartElement("UseExternalPressure");
                writer.WriteValue(settings.UseExternalPressure);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("UseForAll");
            writer.WriteValue(settings.UseAllSubgrids);
            writer.WriteEndElement();
            // Flush pushes buffered output to the underlying stream or text writer after each
            // capacity block. It closes no element and does not end the document, so writing
            // continues normally afterwards.
            writer.Flush();
        }

        /// <summary>
        /// Writes the large customer definition.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="largeCustomerDefinition">The large customer definition.</param>
        private static void WriteLargeCustomerDefinition(XmlWriter writer, ILargeCustomerDefinition largeCustomerDefinition)
        {
            // Shared by the settings-level ProfileCustSpec and each LargeCust entry. It writes no
            // Idx, so WriteLargeCustomers adds one before calling it. Sfmax, Sfbase, Tmin and Tmax
            // follow Id in that order.
            writer.WriteElementString("Id", largeCustomerDefinition.Name);
            writer.WriteStartElement("Sfmax");
            writer.WriteValue(largeCustomerDefinition.Sfmax);
            writer.WriteEndElement();
            writer.WriteStartElement("Sfbase");
            writer.WriteValue(largeCustomerDefinition.Sfbase);
            writer.WriteEndElement();
            writer.WriteStartElement("Tmin");
            writer.WriteValue(largeCustomerDefinition.Tmin_Celsius);
            writer.WriteEndElement();
            writer.WriteStartElement("Tmax");
            writer.WriteValue(largeCustomerDefinition.Tmax_Celsius);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a single subgrid.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="subGrid">The subGrid.</param>
        /// <param name="grid">The grid.</param>
        /// <param name="template">if set to <c>true</c> [template].</param>
        /// <param name="savecalculationResults">if set to <c>true</c> [savecalculation results].</param>
        internal static void WriteSubGrid(XmlWriter writer, XSDVersion xsdVersion, IGrid grid, ISubGrid subGrid, bool template, bool savecalculationResults)
        {
            // The XSD order is fixed: Description, optional Gas, Materials, SmallCustomers,
            // LargeCustomers, Profiles, PressureProfiles and YearTemperatures, then (outside
            // templates) the network elements and results. Definitions are written before the
            // elements that refer to them by index.
            writer.WriteStartElement("Description");
            WriteDescription(writer, xsdVersion, subGrid);
            writer.WriteEndElement();

            // Write gas if it has one
            if (subGrid.Gas != null)
            {
                // A subgrid without its own Gas writes no Gas element at all, rather than an empty
                // one.
                writer.WriteStartElement("Gas");
                WriteGas(writer, xsdVersion, subGrid.Gas);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("Materials");
            WriteMaterials(writer, subGrid);
            writer.WriteEndElement();

            writer.WriteStartElement("SmallCustomers");
            // The definition lists are sorted by Idx, so the file is ordered by index even if the
            // collections are not; the Idx values themselves are written unchanged.
            WriteSmallCustomerDefinitions(writer, xsdVersion, subGrid.SmallCustomerDefinitions.OrderBy(item => item.Idx));
            writer.WriteEndElement();

            writer.WriteStartElement("LargeCustomers");
            WriteLargeCustomers(writer, subGrid.LargeCustomerDefinitions.OrderBy(item => item.Idx));
            writer.WriteEndElement();

            writer.WriteStartElement("Profiles");
            WriteFlowProfiles(writer, subGrid.FlowProfiles.OrderBy(item => item.Idx));
            writer.WriteEndElement();

            writer.WriteStartElement("PressureProfiles");
            WritePressureProfiles(writer, subGrid.PressureProfiles.OrderBy(item => item.Idx));
            writer.WriteEndElement();

            writer.WriteStartElement("YearTemperatures");
            // Year temperatures are passed unsorted. WriteYearTemperatures renumbers each entry's
            // Idx from its list position, so this call also changes the model.
            WriteYearTemperatures(writer, subGrid.YearTemperatures);
            writer.WriteEndElement();

            // Everything from here on describes actual network content and is left out when
            // template is true.
            if (!template)
            {
                // Let op: volgorde is van belang voor de IUF_xml.xsd

                writer.WriteStartElement("Mains");
                WriteMains(writer, subGrid.Pipelines.OrderBy(item => item.Idx));
                writer.WriteEndElement();

                writer.WriteStartElement("Valves");
                // Valves are the only list written in descending Idx order. WriteValve does not
                // write the Idx itself, so only the element order reflects it.
                WriteValves(writer, subGrid.Valves.OrderByDescending(v => v.Idx));
                writer.WriteEndElement();

                writer.WriteStartElement("Regulators");
                WriteRegulators(writer, subGrid.Regulators.OrderBy(item => item.Idx));
                writer.WriteEndElement();

                writer.WriteStartElement("Stations");
                WriteStations(writer, xsdVersion, subGrid.Stations.OrderBy(item => item.Idx));
                writer.WriteEndElement();

                writer.WriteStartElement("NodeCustomers");
                WriteNodeConsumers(writer, xsdVersion, subGrid.Consumers.OrderBy(item => item.Idx));
                writer.WriteEndElement();

                writer.WriteStartElement("ProfileCustomers");
                // Profile consumers are sorted by Code rather than Idx. The shared default large
                // customer definition is passed along so WriteProfileConsumer can omit LCidx for
                // consumers that use it.
                WriteProfileConsumers(writer, xsdVersion, Grid.DefaultLCDefinition, subGrid.ProfileConsumers.OrderBy(item => item.Code));
                writer.WriteEndElement();

                writer.WriteStartElement("HeightNodes");
                // Height nodes carry no index and are ordered by position, X first and then Y.
                WriteHeightNodes(writer, subGrid.HeightNodes.OrderBy(item => item.Position.X).ThenBy(item => item.Position.Y));
                writer.WriteEndElement();

                // CMLdata is written for every non-template subgrid, even when the grid has no CML
                // settings or the license excludes CML.
                writer.WriteStartElement("CMLdata");
                WriteCMLData(writer, subGrid);
                writer.WriteEndElement();

                // ErrorConditions is left out entirely when the list is empty. When it is written,
                // each condition's Idx is renumbered from 1 on the model.
                if (subGrid.ErrorConditions.Count > 0)
                {
                    writer.WriteStartElement("ErrorConditions");
                    WriteErrorConditions(writer, subGrid.ErrorConditions);
                    writer.WriteEndElement();
                }

                //calculations
                if (savecalculationResults)
                {
                    // The hash is computed once and handed to WriteResults, which compares it with
                    // the hash stored for each kind of result. Result sets whose stored hash
                    // differs from this one are not written.
                    string hash = GridTools.GetHashForSubGrid(grid, subGrid);

                    writer.WriteStartElement("Results");
                    WriteResults(writer, subGrid, hash);
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Writes the description.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="subGrid">The subGrid.</param>
        private static void WriteDescription(XmlWriter writer, XSDVersion xsdVersion, ISubGrid subGrid)
        {
            // NomPressures groups the nominal pressure P and the minimum pressure Pmin, both
            // pascal values by their property suffixes. NomPresId and the other strings follow as
            // plain elements.
            writer.WriteStartElement("NomPressures");
            writer.WriteStartElement("P");
            writer.WriteValue(subGrid.NominalPressure_Pa);
            writer.WriteEndElement();
            writer.WriteStartElement("Pmin");
            writer.WriteValue(subGrid.MinimalPressure_Pa);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteElementString("NomPresId", subGrid.NomPresId);
            writer.WriteElementString("Municipality", subGrid.Municipality);
            // Invariant culture and a fixed pattern with milliseconds make the Timestamp text the
            // same on every machine. No time-zone suffix is written, whatever the DateTime's Kind.
            writer.WriteElementString("Timestamp", subGrid.Timestamp.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
            writer.WriteElementString("Info", subGrid.Info);
            // tot en met xsd versie 5.3 is Color een integer, daarna een HEX waarde
            if (xsdVersion <= XSDVersion.version53)
            {
                // BitConverter.ToInt32 reads the first four bytes returned by GetBytes as one
                // Int32 in the machine's byte order, and that number is written in decimal.
                // GetBytes must return at least four bytes, or ArgumentException is thrown.
                int iColor = BitConverter.ToInt32(subGrid.Color.GetBytes(), 0);
                writer.WriteElementString("Color", iColor.ToString());
            }
            else
            {
                // For versions after version53 the same colour goes through ToHexString instead,
                // so the element's text form changes with the version.
                writer.WriteElementString("Color", subGrid.Color.ToHexString());
            }
        }

        /// <summary>
        /// Writes the materials.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="subGrid">The subGrid.</param>
        private static void WriteMaterials(XmlWriter writer, ISubGrid subGrid)
        {
            // Families are written first as MatList entries, then diameters as MatDiam entries.
            // Each MatDiam refers to its family through MatIdx, and pipelines later refer to a
            // MatDiam through MatDiamIdx.
            writer.WriteStartElement("MaterialNames");
            WriteMaterialNames(writer, subGrid.Families.OrderBy(item => item.Idx));
            writer.WriteEndElement();

            writer.WriteStartElement("MaterialDiameters");
            WriteMaterialDiameters(writer, subGrid.Materials.OrderBy(item => item.Idx));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the material names.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="materialNames">The material names.</param>
        private static void WriteMaterialNames(XmlWriter writer, IOrderedEnumerable<IMaterialFamily> materialNames)
        {
            // No wrapper is opened here because MaterialNames is opened by WriteMaterials; an
            // empty family list leaves that element empty.
            foreach (var item in materialNames)
            {
                writer.WriteStartElement("MatList");
                WriteMaterialName(writer, item);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the material name.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="item">The item.</param>
        private static void WriteMaterialName(XmlWriter writer, IMaterialFamily item)
        {
            // A family is written as Idx and Id only; its Idx is the number MatDiam entries use in
            // MatIdx.
            writer.WriteElementString("Idx", item.Idx.ToString());
            writer.WriteElementString("Id", item.Name);
        }

        /// <summary>
        /// Writes the material diameters.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="materialDiameters">The material diameters.</param>
        private static void WriteMaterialDiameters(XmlWriter writer, IOrderedEnumerable<IMaterialDiameter> materialDiameters)
        {
            foreach (var item in materialDiameters)
            {
                writer.WriteStartElement("MatDiam");
                WriteMaterialDiameter(writer, item);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the material diameter.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="item">The item.</param>
        private static void WriteMaterialDiameter(XmlWriter writer, IMaterialDiameter item)
        {
            // Each diameter writes its own Idx, its name, the family's Idx as MatIdx (so Family
            // must not be null), the diameter and the roughness in metres, and optional CML main
            // data.
            writer.WriteStartElement("Idx");
            writer.WriteValue(item.Idx);
            writer.WriteEndElement();
            writer.WriteElementString("Id", item.Name);
            writer.WriteStartElement("MatIdx");
            writer.WriteValue(item.Family.Idx);
            writer.WriteEndElement();
            writer.WriteStartElement("Diameter");
            writer.WriteValue(item.Diameter_m);
            writer.WriteEndElement();
            writer.WriteStartElement("Roughness");
            writer.WriteValue(item.Roughness_m);
            writer.WriteEndElement();
            // CML data
            if (item.CMLdata != null)
            {
                // Only diameters that carry CML data get a CMLdata element; for the others it is
                // simply absent.
                writer.WriteStartElement("CMLdata");
                WriteMainDataType(writer, item.CMLdata);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the small customer definitions.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="smallCustomerDefinitions">The small customer definitions.</param>
        private static void WriteSmallCustomerDefinitions(XmlWriter writer, XSDVersion xsdVersion, IOrderedEnumerable<ISmallCustomerDefinition> smallCustomerDefinitions)
        {
            // Each definition gets its own SmallCust wrapper; WriteSubGrid has already sorted the
            // list by Idx.
            foreach (var item in smallCustomerDefinitions)
            {
                writer.WriteStartElement("SmallCust");
                WriteSmallCustomerDefinition(writer, xsdVersion, item);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the small customer definition.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="item">The item.</param>
        private static void WriteSmallCustomerDefinition(XmlWriter writer, XSDVersion xsdVersion, ISmallCustomerDefinition item)
        {
            // Qmax and Qbase are flows in m3/h. From version52 the energy values Emax_kW and
            // Ebase_kW follow as Qmax_E and Qbase_E, placed between the flows and the
            // temperatures.
            writer.WriteStartElement("Idx");
            writer.WriteValue(item.Idx);
            writer.WriteEndElement();
            writer.WriteElementString("Id", item.Name);
            writer.WriteStartElement("Qmax");
            writer.WriteValue(item.Qmax_m3h);
            writer.WriteEndElement();
            writer.WriteStartElement("Qbase");
            writer.WriteValue(item.Qbase_m3h);
            writer.WriteEndElement();
            if (xsdVersion >= XSDVersion.version52)
            {
                writer.WriteStartElement("Qmax_E");
                writer.WriteValue(item.Emax_kW);
                writer.WriteEndElement();
                writer.WriteStartElement("Qbase_E");
                writer.WriteValue(item.Ebase_kW);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("Tmin");
            writer.WriteValue(item.Tmin_Celsius);
            writer.WriteEndElement();
            writer.WriteStartElement("Tmax");
            writer.WriteValue(item.Tmax_Celsius);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the large customers.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="largeCustomerDefinitions">The large customer definitions.</param>
        private static void WriteLargeCustomers(XmlWriter writer, IOrderedEnumerable<ILargeCustomerDefinition> largeCustomerDefinitions)
        {
            // Idx is written here, inside LargeCust and before the shared definition fields,
            // because WriteLargeCustomerDefinition writes none. The resulting order is Idx, Id,
            // Sfmax, Sfbase, Tmin, Tmax.
            foreach (var item in largeCustomerDefinitions)
            {
                writer.WriteStartElement("LargeCust");
                writer.WriteStartElement("Idx");
                writer.WriteValue(item.Idx);
                writer.WriteEndElement();
                WriteLargeCustomerDefinition(writer, item);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the mains.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="pipelines">The pipelines.</param>
        private static void WriteMains(XmlWriter writer, IOrderedEnumerable<IPipeline> pipelines)
        {
            // One Main element is written per pipeline, in the Idx order set by WriteSubGrid.
            foreach (var pipeline in pipelines)
            {
                writer.WriteStartElement("Main");
                WriteMain(writer, pipeline);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the main.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="pipeline">The pipeline.</param>
        private static void WriteMain(XmlWriter writer, IPipeline pipeline)
        {
            // The whole trajectory takes its coordinate system from the first point. With no
            // points the system is Unspecified and posList ends up empty. Points in any other
            // system are converted into this one by CoordinatesToString.
            var cs = (pipeline.Coordinates.Count > 0) ? pipeline.Coordinates[0].CS : eCoordinateSystem.Unspecified;
            writer.WriteStartElement("Idx");
            writer.WriteValue(pipeline.Idx);
            writer.WriteEndElement();
            writer.WriteElementString("Id", pipeline.Code);
            writer.WriteElementString("Name", pipeline.Name);
            writer.WriteStartElement("Trajectory");
            // srsName is added to Trajectory before posList because XmlWriter only accepts
            // attributes before any child content.
            writer.WriteAttributeString("srsName", Conversion.XMLCoordinateSystem(cs));
            // With a null namespace argument, the gml prefix is resolved against the declaration
            // on Grid, so posList is written as gml:posList without redeclaring the namespace.
            writer.WriteElementString("gml", "posList", null, CoordinatesToString(pipeline.Coordinates, cs));
            writer.WriteEndElement();
            writer.WriteStartElement("MatDiamIdx");
            // MatDiamIdx links the pipeline to a MatDiam entry written earlier, so Material must
            // not be null.
            writer.WriteValue(pipeline.Material.Idx);
            writer.WriteEndElement();
            writer.WriteStartElement("MainCustList");
            // Entries with Count of zero or less, or with no definition, are dropped before
            // sorting. The definition check also keeps WriteSmallConsumer from dereferencing a
            // null SmallCustomerDefinition.
            WriteSmallConsumers(writer, pipeline.SmallConsumers.Where(c => c.Count > 0
                                                                        && c.SmallCustomerDefinition != null)
                                                             .OrderBy(item => item.SmallCustomerDefinition.Idx));
            writer.WriteEndElement();
            writer.WriteStartElement("L");
            writer.WriteValue(pipeline.Length_m);
            writer.WriteEndElement();
            // State goes through PipelineStateToString, which turns every state not listed there
            // into msOpen.
            writer.WriteElementString("State", PipelineStateToString(pipeline.State));
            writer.WriteStartElement("Year");
            writer.WriteValue(pipeline.Year);
            writer.WriteEndElement();
            // CML data
            if (pipeline.CMLdata != null)
            {
                writer.WriteStartElement("CMLdata");
                WriteMainDataType(writer, pipeline.CMLdata);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the small consumers.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="consumers">The consumers.</param>
        private static void WriteSmallConsumers(XmlWriter writer, IOrderedEnumerable<ISmallConsumer> consumers)
        {
            foreach (var item in consumers)
            {
                writer.WriteStartElement("MainCust");
                WriteSmallConsumer(writer, item);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the small consumer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="smallConsumer">The small consumer.</param>
        private static void WriteSmallConsumer(XmlWriter writer, ISmallConsumer smallConsumer)
        {
            // SCidx refers back to the SmallCust definition by its Idx, and N carries the entry's
            // Count, which is always positive after the filter in WriteMain.
            writer.WriteStartElement("SCidx");
            writer.WriteValue(smallConsumer.SmallCustomerDefinition.Idx);
            writer.WriteEndElement();
            writer.WriteStartElement("N");
            writer.WriteValue(smallConsumer.Count);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the valves.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="valves">The valves.</param>
        private static void WriteValves(XmlWriter writer, IOrderedEnumerable<IValve> valves)
        {
            foreach (var valve in valves)
            {
                writer.WriteStartElement("Valve");
                WriteValve(writer, valve);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the valve.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="valve">The valve.</param>
        private static void WriteValve(XmlWriter writer, IValve valve)
        {
            // Valves are written without an Idx: only Id, Name, Position and a Closed flag.
            writer.WriteElementString("Id", valve.Code);
            writer.WriteElementString("Name", valve.Name);
            writer.WriteStartElement("Position");
            WriteGeoPoint(writer, valve.Position);
            writer.WriteEndElement();
            writer.WriteStartElement("Closed");
            // Closed is true only for vsClosed; every other valve state is written as false.
            writer.WriteValue(valve.State == eValveState.vsClosed);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the regulators.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="regulators">The regulators.</param>
        private static void WriteRegulators(XmlWriter writer, IOrderedEnumerable<IRegulator> regulators)
        {
            foreach (var regulator in regulators)
            {
                writer.WriteStartElement("Regulator");
                WriteRegulator(writer, regulator);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the regulator.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="regulator">The regulator.</param>
        private static void WriteRegulator(XmlWriter writer, IRegulator regulator)
        {
            // Inside a Regulator the order is Idx, Id (taken from Name), ReferenceData, and then
            // either KG or KGdef.
            writer.WriteStartElement("Idx");
            writer.WriteValue(regulator.Idx);
            writer.WriteEndElement();
            writer.WriteElementString("Id", regulator.Name);

            writer.WriteStartElement("ReferenceData");
            WriteReferenceData(writer, regulator);
            writer.WriteEndElement();

            // The two branches are exclusive. A non-zero KG writes only the KG value, while
            // exactly 0.0 writes the three nominal values under KGdef. For example, a KG of 12.5
            // writes a KG element holding 12.5 and no KGdef.
            if (regulator.KG != 0.0)
            {
                //Assume <HydraulicChar> (elastic K/G)  we have a fixed K/G value 
                writer.WriteStartElement("KG");
                writer.WriteValue(regulator.KG);
                writer.WriteEndElement();
            }
            else
            {
                //Assume <CapFlow> we do have a KGdef
                writer.WriteStartElement("KGdef");
                WriteKGdefinition(writer, regulator);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the reference data.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="regulator">The regulator.</param>
        private static void WriteReferenceData(XmlWriter writer, IRegulator regulator)
        {
            // AC carries Accuracy and Vp_AC carries ValvePositionAccuracy, followed by the valve
            // position flow table as VpQrList.
            writer.WriteStartElement("AC");
            writer.WriteValue(regulator.Accuracy);
            writer.WriteEndElement();
            //hydraulic characteristics
            writer.WriteStartElement("Vp_AC");
            writer.WriteValue(regulator.ValvePositionAccuracy);
            writer.WriteEndElement();
            writer.WriteStartElement("VpQrList");
            WriteVpQrList(writer, regulator.ValvePositionFlowTable);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the vp qr list.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="valvePositionFlowTable">The valve position flow table.</param>
        private static void WriteVpQrList(XmlWriter writer, IList<double[]> valvePositionFlowTable)
        {
            // An empty table is never written as an empty list. A single VpQr pair of 0 and 0 is
            // written instead, so VpQrList always has at least one entry.
            if (valvePositionFlowTable.Count == 0)
            {
                writer.WriteStartElement("VpQr");
                double[] vq = { 0.0, 0.0 };
                WriteVpQr(writer, vq);
                writer.WriteEndElement();
            }
            else
            {
                foreach (double[] vq in valvePositionFlowTable)
                {
                    writer.WriteStartElement("VpQr");
                    WriteVpQr(writer, vq);
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Writes the vq.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="vq">The vq.</param>
        private static void WriteVpQr(XmlWriter writer, double[] vq)
        {
            // Each row needs at least two values, or IndexOutOfRangeException is thrown. Index 0
            // is written as Vp and index 1 as Qr, and any further values are ignored; a row of 0.4
            // and 120 becomes Vp 0.4 and Qr 120.
            writer.WriteStartElement("Vp");
            writer.WriteValue(vq[0]);
            writer.WriteEndElement();
            writer.WriteStartElement("Qr");
            writer.WriteValue(vq[1]);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the KGdefinition.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="regulator">The regulator.</param>
        private static void WriteKGdefinition(XmlWriter writer, IRegulator regulator)
        {
            // KGdef carries the nominal capacity in m3/h and the nominal outlet and inlet
            // pressures in pascal; it is only written when KG is exactly 0.0.
            writer.WriteStartElement("Q_nom");
            writer.WriteValue(regulator.NominalCapacity_m3h);
            writer.WriteEndElement();
            writer.WriteStartElement("Pout_nom");
            writer.WriteValue(regulator.NominalOutletPressure_Pa);
            writer.WriteEndElement();
            writer.WriteStartElement("Pin_nom");
            writer.WriteValue(regulator.NominalInletPressure_Pa);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the stations.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="stations">The stations.</param>
        private static void WriteStations(XmlWriter writer, XSDVersion xsdVersion, IOrderedEnumerable<IStation> stations)
        {
            foreach (var station in stations)
            {
                writer.WriteStartElement("Station");
                WriteStation(writer, xsdVersion, station);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the station.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="station">The station.</param>
        private static void WriteStation(XmlWriter writer, XSDVersion xsdVersion, IStation station)
        {
            // A station is written as Idx, Id, Name, Position, P, Qmax, Qmin, the version52 energy
            // limits, State, an optional Regulator, optional CMLdata and an optional Profile
            // index.
            writer.WriteStartElement("Idx");
            writer.WriteValue(station.Idx);
            writer.WriteEndElement();
            writer.WriteElementString("Id", station.Code);
            writer.WriteElementString("Name", station.Name);
            writer.WriteStartElement("Position");
            WriteGeoPoint(writer, station.Position);
            writer.WriteEndElement();
            writer.WriteStartElement("P");
            writer.WriteValue(station.Pset_Pa);
            writer.WriteEndElement();
            writer.WriteStartElement("Qmax");
            // Flows are stored per hour but written per second. Dividing by 3600 turns 7200 m3/h
            // into 2 and 360 m3/h into 0.1, so a reader must multiply by 3600 to get the model
            // value back.
            writer.WriteValue(station.Qmax_m3h / 3600.0);
            writer.WriteEndElement();
            writer.WriteStartElement("Qmin");
            writer.WriteValue(station.Qmin_m3h / 3600.0);
            writer.WriteEndElement();
            if (xsdVersion >= XSDVersion.version52)
            {
                // The energy limits Emax_kW and Emin_kW are written unchanged, unlike the flow
                // limits above.
                writer.WriteStartElement("Qmax_E");
                writer.WriteValue(station.Emax_kW);
                writer.WriteEndElement();
                writer.WriteStartElement("Qmin_E");
                writer.WriteValue(station.Emin_kW);
                writer.WriteEndElement();
            }
            // State goes through StationStateToString, so every state other than ssClosed is
            // written as ssOpen.
            writer.WriteElementString("State", StationStateToString(station.State));
            WriteStationRegulator(writer, station);
            // CML data
            if (station.CMLdata != null)
            {
                writer.WriteStartElement("CMLdata");
                WriteStationDataType(writer, station.CMLdata);
                writer.WriteEndElement();
            }
            // Station can have pressure profile instead of pressure
            if (station.PressureProfile != null)
            {
                // Only the profile's Idx is written, pointing at an entry in PressureProfiles; the
                // P element above is written in either case.
                writer.WriteStartElement("Profile");
                writer.WriteValue(station.PressureProfile.Idx);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the station regulator.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="station">The station.</param>
        private static void WriteStationRegulator(XmlWriter writer, IStation station)
        {
            // There are three outcomes. A regulator with Idx above 0 writes Regulator with RegIdx,
            // Pin and Vp_ref. With no such regulator but Pinnom_Pa above 0, Regulator is written
            // with only Pin and Vp_ref. Otherwise nothing is written; for example, regulator Idx 0
            // with Pinnom_Pa 300000 takes the second branch.
            if (station.Regulator != null && station.Regulator.Idx > 0)
            {
                writer.WriteStartElement("Regulator");
                writer.WriteStartElement("RegIdx");
                writer.WriteValue(station.Regulator.Idx);
                writer.WriteEndElement();
                WriteStationRegulatorData(writer, station);
                writer.WriteEndElement();
            }
            else
            {
                // No Station Regulator
                if (station.Pinnom_Pa > 0)
                {
                    writer.WriteStartElement("Regulator");
                    WriteStationRegulatorData(writer, station);
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Writes the station regulator data.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="station">The station.</param>
        private static void WriteStationRegulatorData(XmlWriter writer, IStation station)
        {
            // Pin comes from Pinnom_Pa and Vp_ref is written as stored; both Regulator branches
            // share these two elements.
            writer.WriteStartElement("Pin");
            writer.WriteValue(station.Pinnom_Pa);
            writer.WriteEndElement();
            writer.WriteStartElement("Vp_ref");
            writer.WriteValue(station.Vp_ref);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the node consumers.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="nodeConsumers">The nodeconsumers.</param>
        private static void WriteNodeConsumers(XmlWriter writer, XSDVersion xsdVersion, IOrderedEnumerable<INodeConsumer> nodeConsumers)
        {
            foreach (var consumer in nodeConsumers)
            {
                writer.WriteStartElement("NodeCust");
                WriteNodeConsumer(writer, xsdVersion, consumer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the node consumer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="nodeConsumer">The nodeconsumer.</param>
        private static void WriteNodeConsumer(XmlWriter writer, XSDVersion xsdVersion, INodeConsumer nodeConsumer)
        {
            // LCidx refers to a LargeCust definition by Idx, so every node consumer needs a
            // LargeCustomerDefinition. Q is written in m3/h as stored, without the per-second
            // conversion used for station limits. Q_E carries E_kW from version52.
            writer.WriteStartElement("Idx");
            writer.WriteValue(nodeConsumer.Idx);
            writer.WriteEndElement();
            writer.WriteElementString("Id", nodeConsumer.Code);
            writer.WriteElementString("Name", nodeConsumer.Name);
            writer.WriteStartElement("Position");
            WriteGeoPoint(writer, nodeConsumer.Position);
            writer.WriteEndElement();
            writer.WriteStartElement("LCidx");
            writer.WriteValue(nodeConsumer.LargeCustomerDefinition.Idx);
            writer.WriteEndElement();
            writer.WriteStartElement("Q");
            writer.WriteValue(nodeConsumer.Q_m3h);
            writer.WriteEndElement();
            if (xsdVersion >= XSDVersion.version52)
            {
                writer.WriteStartElement("Q_E");
                writer.WriteValue(nodeConsumer.E_kW);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the profile consumers.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="defaultLCdefProfileConsumer">Default LargeCustomer (to be skipped when writing ProfileConsumer)</param>
        /// <param name="profileConsumers">The profileConsumers.</param>
        private static void WriteProfileConsumers(XmlWriter writer, XSDVersion xsdVersion, ILargeCustomerDefinition defaultLCdefProfileConsumer, IOrderedEnumerable<IProfileConsumer> profileConsumers)
        {
            foreach (var item in profileConsumers)
            {
                writer.WriteStartElement("ProfileCust");
                WriteProfileConsumer(writer, xsdVersion, defaultLCdefProfileConsumer, item);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the profile consumer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="xsdVersion">The version of the XSD to use</param>
        /// <param name="defaultLCdefProfileConsumer">Default LargeCustomer (to be skipped when writing ProfileConsumer)</param>
        /// <param name="profileConsumer">The profileconsumer.</param>
        private static void WriteProfileConsumer(XmlWriter writer, XSDVersion xsdVersion, ILargeCustomerDefinition defaultLCdefProfileConsumer, IProfileConsumer profileConsumer)
        {
            // Timestamp, Qsyc_m3y, Esyc_kWhy and PipelineId are read through a cast to the
            // concrete ProfileConsumer type. Any other IProfileConsumer implementation therefore
            // throws InvalidCastException here.
            writer.WriteElementString("EAN", profileConsumer.Code);
            writer.WriteElementString("Name", profileConsumer.Name);
            writer.WriteElementString("Timestamp", ((ProfileConsumer)profileConsumer).Timestamp.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));

            writer.WriteStartElement("ProfileIdx");
            // FlowProfile must be set, because its Idx is what links the consumer to a Profile
            // entry.
            writer.WriteValue(profileConsumer.FlowProfile.Idx);
            writer.WriteEndElement();
            // PressureProfileIdx is written only when the consumer has a pressure profile and
            // either Qpeak is negative, or Qsyc is negative while Pmax is positive. For example,
            // Qpeak -1 with a pressure profile of Idx 2 writes PressureProfileIdx 2, while Qpeak
            // 5, Qsyc -1 and Pmax 0 write none.
            if (profileConsumer.Qpeak_m3h < 0 || (((ProfileConsumer)profileConsumer).Qsyc_m3y < 0 && profileConsumer.Pmax_Pa > 0))
            {
                //if profileidx effects the other 2 as well then leave out the other 2
                if (profileConsumer.PressureProfile != null)
                {
                    writer.WriteElementString("PressureProfileIdx", profileConsumer.PressureProfile.Idx.ToString());
                }
            }
            writer.WriteStartElement("Position");
            WriteGeoPoint(writer, profileConsumer.Position);
            writer.WriteEndElement();
            // SYC and Peak are always written, including negative values; those negative values
            // are what the PressureProfileIdx condition above tests.
            writer.WriteStartElement("SYC");
            writer.WriteValue(((ProfileConsumer)profileConsumer).Qsyc_m3y);
            writer.WriteEndElement();
            writer.WriteStartElement("Peak");
            writer.WriteValue(profileConsumer.Qpeak_m3h);
            writer.WriteEndElement();
            // From version52 the energy counterparts follow: SYC_E from Esyc_kWhy and Peak_E from
            // Epeak_kW.
            if (xsdVersion >= XSDVersion.version52)
            {
                writer.WriteStartElement("SYC_E");
                writer.WriteValue(((ProfileConsumer)profileConsumer).Esyc_kWhy);
                writer.WriteEndElement();
                writer.WriteStartElement("Peak_E");
                writer.WriteValue(profileConsumer.Epeak_kW);
                writer.WriteEndElement();
            }
            //optional values for pressure: if 0 not print
            if (profileConsumer.Pmax_Pa > 0) writer.WriteElementString("Pmax", profileConsumer.Pmax_Pa.ToString());
            // Sidx is written only when positive, so zero or a negative value produces no element.
            if (profileConsumer.Sidx > 0) writer.WriteElementString("Sidx", profileConsumer.Sidx.ToString());
            // MainId is written only when the consumer is Connected and its stored PipelineId is
            // neither null nor empty.
            if (profileConsumer.ConnectionState == eConnectionState.Connected
                && !string.IsNullOrEmpty(((ProfileConsumer)profileConsumer).PipelineId))
            {
                writer.WriteElementString("MainId", ((ProfileConsumer)profileConsumer).PipelineId);
            }

            // The comparison is by reference: only a definition object other than
            // Grid.DefaultLCDefinition produces LCidx. A missing LCidx in the file therefore means
            // either no definition or the default one.
            if (profileConsumer.LargeCustomerDefinition != null && profileConsumer.LargeCustomerDefinition != defaultLCdefProfileConsumer)
            {
                writer.WriteStartElement("LCidx");
                writer.WriteValue(profileConsumer.LargeCustomerDefinition.Idx);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the height nodes.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="heightNodes">The height nodes.</param>
        private static void WriteHeightNodes(XmlWriter writer, IOrderedEnumerable<IHeightNode> heightNodes)
        {
            foreach (var item in heightNodes)
            {
                writer.WriteStartElement("HeightNode");
                WriteHeightNode(writer, item);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the height node.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="heightNode">The height node.</param>
        private static void WriteHeightNode(XmlWriter writer, IHeightNode heightNode)
        {
            // Position and Height are always written. Id and Name appear only when they contain
            // more than whitespace, so blank codes and names are dropped from the file.
            writer.WriteStartElement("Position");
            WriteGeoPoint(writer, heightNode.Position);
            writer.WriteEndElement();
            writer.WriteStartElement("Height");
            writer.WriteValue(heightNode.H_m);
            writer.WriteEndElement();

            if (!string.IsNullOrWhiteSpace(heightNode.Code))
            {
                writer.WriteElementString("Id", heightNode.Code);
            }

            if (!string.IsNullOrWhiteSpace(heightNode.Name))
            {
                writer.WriteElementString("Name", heightNode.Name);
            }
        }
        #region *** GreenPlus ***************
        /// <summary>
        /// GreenPlus settings go into the Green element opened by WriteSettings. CalculationType is
        /// written as the enum member's name via ToString, so renaming an enum member changes the
        /// file.
        /// </summary>
        private static void WriteGreenPlusOptions(XmlWriter writer, ZaldeRex.Green.ISettings greenSettings)
        {
            writer.WriteStartElement("CalculationType");
            writer.WriteValue(greenSettings.GreenPlusCalculationtype.ToString());
            writer.WriteEndElement();

            // Supplier is written only when a supplier exists and its Code is not null, empty or
            // whitespace.
            if (greenSettings.Supplier?.Code != null)
            {
                if (!string.IsNullOrWhiteSpace(greenSettings.Supplier.Code))
                {
                    writer.WriteStartElement("Supplier");
                    writer.WriteValue(greenSettings.Supplier.Code);
                    writer.WriteEndElement();
                }
            }

            // Qbefore and Qafter are flows in m3/h, written unchanged, followed by Start and End
            // as stored.
            writer.WriteStartElement("Qbefore");
            writer.WriteValue(greenSettings.Qbefore_m3h);
            writer.WriteEndElement();
            writer.WriteStartElement("Qafter");
            writer.WriteValue(greenSettings.Qafter_m3h);
            writer.WriteEndElement();
            writer.WriteStartElement("Start");
            writer.WriteValue(greenSettings.Start);
            writer.WriteEndElement();
            writer.WriteStartElement("End");
            writer.WriteValue(greenSettings.End);
            writer.WriteEndElement();

            writer.WriteStartElement("UseDayTemperatures");
            writer.WriteValue(greenSettings.UseDayTemperatures);
            writer.WriteEndElement();
            writer.WriteStartElement("UseDefaultDayTemperatures");
            writer.WriteValue(greenSettings.UseDefaultDayTemperatures);
            writer.WriteEndElement();
            writer.WriteStartElement("UseErrorByComponent");
            writer.WriteValue(greenSettings.UseErrorByComponent);
            writer.WriteEndElement();
            writer.WriteStartElement("LowerTemperature");
            writer.WriteValue(greenSettings.LowerTemperature_Celsius);
            writer.WriteEndElement();
            writer.WriteStartElement("UpperTemperature");
            writer.WriteValue(greenSettings.UpperTemperature_Celsius);
            writer.WriteEndElement();
            writer.WriteStartElement("TemperatureIntervals");
            writer.WriteValue(greenSettings.TemperatureIntervals);
            writer.WriteEndElement();
            // The CalcAllErrorConditions element carries the ApplyErrorCondition property, so
            // readers must map it back under this name.
            writer.WriteStartElement("CalcAllErrorConditions");
            writer.WriteValue(greenSettings.ApplyErrorCondition);
            writer.WriteEndElement();
        }

        // year-temperatures
        private static void WriteYearTemperatures(XmlWriter writer, IList<ZaldeRex.Green.IYearTemperatures> yearTemperatures)
        {
            // Each item is cast to the concrete YearTemperatures class by the foreach, so other
            // IYearTemperatures implementations throw InvalidCastException. Idx is overwritten
            // with the 1-based list position before writing (the third entry gets Idx 3). The
            // saved indices are therefore 1 to n in list order, and the model changes as a side
            // effect.
            foreach (ZaldeRex.Green.Green.YearTemperatures yearTemperature in yearTemperatures)
            {
                writer.WriteStartElement("YearTemp");
                // IndexOf returns the first matching position, so if the same object appears
                // twice, both occurrences get the Idx of the first. The lookup also scans the list
                // once for every item.
                yearTemperature.Idx = (yearTemperatures.IndexOf(yearTemperature) + 1);
                WriteYearTemperature(writer, yearTemperature);
                writer.WriteEndElement();
            }
        }

        private static void WriteYearTemperature(XmlWriter writer, ZaldeRex.Green.Green.YearTemperatures yearTemperature)
        {
            // Active is written only when true, as XmlConvert's lowercase true, so a missing
            // Active element means inactive.
            writer.WriteElementString("Idx", yearTemperature.Idx.ToString());
            writer.WriteElementString("Id", yearTemperature.Name);
            if (yearTemperature.Active)
            {
                writer.WriteElementString("Active", XmlConvert.ToString(yearTemperature.Active));
            }
            WriteYearTemperatureValues(writer, yearTemperature.YearTemperatureValues);
        }

        private static void WriteYearTemperatureValues(XmlWriter writer, IList<ZaldeRex.Green.IYearTemperatureValue> yearTemperatureValues)
        {
            // Each hourly value becomes a YearTempHour with a UTC timestamp and a temperature T in
            // Celsius, written in list order without sorting.
            foreach (ZaldeRex.Green.IYearTemperatureValue yearTemperatureValue in yearTemperatureValues)
            {
                writer.WriteStartElement("YearTempHour");
                WriteYearTemperatureValue(writer, yearTemperatureValue);
                writer.WriteEndElement();
            }
        }

        private static void WriteYearTemperatureValue(XmlWriter writer, ZaldeRex.Green.IYearTemperatureValue yearTemperatureValue)
        {
            // The UTC text uses the same invariant millisecond pattern as the other timestamps;
            // the DateTime is formatted as it is, without a time-zone conversion.
            writer.WriteElementString("UTC", yearTemperatureValue.UTC.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
            writer.WriteStartElement("T");
            writer.WriteValue(yearTemperatureValue.T_Celsius);
            writer.WriteEndElement();
        }

        private static void WriteErrorConditions(XmlWriter writer, IList<ZaldeRex.Green.IErrorCondition> errorConditions)
        {
            // Conditions are renumbered 1, 2, 3 and so on in list order, on the model itself,
            // before each is written. WriteSubGrid calls this before Results, so anything in the
            // Results section that reads an error condition's Idx during the same save sees the
            // new numbers.
            int errorsetno = 1;
            foreach (ZaldeRex.Green.IErrorCondition errorCondition in errorConditions)
            {
                errorCondition.Idx = errorsetno++;
                writer.WriteStartElement("ErrorCondition");
                WriteErrorCondition(writer, errorCondition);
                writer.WriteEndElement();
            }
        }

        private static void WriteErrorCondition(XmlWriter writer, ZaldeRex.Green.IErrorCondition errorCondition)
        {
            // After Idx, Id and Active, the referenced items follow as repeated simple elements:
            // stations and station MOPs by Idx, customers and customer MOPs by Code, each group in
            // list order.
            writer.WriteElementString("Idx", errorCondition.Idx.ToString());
            writer.WriteElementString("Id", errorCondition.Id);
            writer.WriteStartElement("Active");
            writer.WriteValue(errorCondition.Active);
            writer.WriteEndElement();

            foreach (var iError in errorCondition.Stations)
            {
                writer.WriteElementString("Station", iError.Idx.ToString());
            }
            foreach (var iError in errorCondition.Consumers)
            {
                writer.WriteElementString("Customer", iError.Code);
            }
            foreach (var iError in errorCondition.StationMOPs)
            {
                writer.WriteElementString("StationMOP", iError.Idx.ToString());
            }
            foreach (var iError in errorCondition.CustomerMOPs)
            {
                writer.WriteElementString("CustomerMOP", iError.Code);
            }
        }

        #endregion GreenPlus

        #region conversions to string
        internal static string PipelineStateToString(ePipelineState state)
        {
            // The three named states map to their ms-prefixed text. Every other value falls
            // through to msOpen, so an open pipeline and any unlisted state look the same in the
            // file.
            switch (state)
            {
                case ePipelineState.Design:
                    return "msDesign";
                case ePipelineState.Decommissioned:
                    return "msDecommissioned";
                case ePipelineState.Projected:
                    return "msProjected";
                default:
                    return "msOpen";
            }
        }

        internal static string StationStateToString(eStationState state)
        {
            // Only ssClosed produces ssClosed; ssOpen and any other value both produce ssOpen.
            switch (state)
            {
                case eStationState.ssOpen:
                    return "ssOpen";
                case eStationState.ssClosed:
                    return "ssClosed";
                default:
                    return "ssOpen";
            }
        }

        internal static string StationLimitedStateToString(eStationLimited ss)
        {
            // Four states map to their own names, and any other value is written as ssOpen.
            switch (ss)
            {
                case eStationLimited.ssOpen:
                    return "ssOpen";
                case eStationLimited.ssMaximized:
                    return "ssMaximized";
                case eStationLimited.ssMinimized:
                    return "ssMinimized";
                case eStationLimited.ssClosed:
                    return "ssClosed";
                default:
                    return "ssOpen";
            }
        }
        #endregion conversions to string

        #region writing simple Geo data

        /// <summary>
        /// Write the position
        /// </summary>
        /// <param name="writer">The writer</param>
        /// <param name="p">The position</param>
        public static void WriteGeoPoint(XmlWriter writer, GeoPointD p)
        {
            // srsName is set on the element the caller has just opened, so this must run before
            // anything else is written into it; an attribute after child content makes XmlWriter
            // throw InvalidOperationException. The position text is X, one space, then Y in
            // XmlConvert's invariant format, so X 155000.5 and Y 463000 give 155000.5 463000.
            writer.WriteAttributeString("srsName", Conversion.XMLCoordinateSystem(p.CS));
            //GeoLib uses position.x and position.y for X-, Y-coordinates
            writer.WriteElementString("gml", "pos", null, string.Format("{0} {1}", XmlConvert.ToString(p.X), XmlConvert.ToString(p.Y)));
        }

        /// <summary>
        /// Changes a set of position into a string
        /// </summary>
        /// <param name="geoPoints">The position</param>
        /// <param name="src">The position</param>
        /// <returns>string with position in space delimited format "x y, ..., x y"</returns>
        internal static string CoordinatesToString(IList<GeoPointD> geoPoints, eCoordinateSystem src)
        {
            // Builds one flat, space-separated list in which each point adds its X and Y after
            // conversion to src via ToCS. Points (1,2) and (3,4) produce 1 2 3 4, with nothing
            // between points but that single space. An empty list gives an empty string.
            StringBuilder output = new StringBuilder();
            string delimiter = string.Empty;
            foreach (GeoPointD point in geoPoints)
            {
                output.Append(delimiter);
                GeoPointD convertedPoint = point.ToCS(src);
                output.AppendFormat("{0} {1}",
                            XmlConvert.ToString(convertedPoint.X),
                            XmlConvert.ToString(convertedPoint.Y));
                // The delimiter starts empty and becomes a space after the first point, so the
                // result has no leading or trailing space.
                delimiter =" ";
            }
            return output.ToString();
        }
        #endregion writing simple Geo data

        #region results
        // a) Capacity results
        #region profiles

        private static void WriteFlowProfiles(XmlWriter writer, IOrderedEnumerable<IProfile> flowProfiles)
        {
            // Flow profiles and pressure profiles share WriteProfile and differ only in the
            // wrapper name, Profile or PressureProfile.
            foreach (var profile in flowProfiles)
            {
                writer.WriteStartElement("Profile");
                WriteProfile(writer, profile);
                writer.WriteEndElement();
            }
        }

        private static void WritePressureProfiles(XmlWriter writer, IOrderedEnumerable<IProfile> pressureProfiles)
        {
            foreach (var pressureProfile in pressureProfiles)
            {
                writer.WriteStartElement("PressureProfile");
                WriteProfile(writer, pressureProfile);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes a (flow-)profile
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="item"></param>
        private static void WriteProfile(XmlWriter writer, IProfile item)
        {
            // The order is Idx, Id, optional UseDays, the ProfileHour values, and then DayDefs and
            // Days for day-based profiles only. UseDays appears only when true, so a reader must
            // treat its absence as false. DayDefs and Days are also skipped when their lists are
            // empty.
            writer.WriteElementString("Idx", item.Idx.ToString());
            writer.WriteElementString("Id", item.Name);
            if (item.UseDays)
            {
                writer.WriteElementString("UseDays", "true");
            }
            WriteProfileValues(writer, item.ProfileValues);
            if (item.UseDays)
            {
                if (item.DayDefinitions.Count > 0)
                {
                    writer.WriteStartElement("DayDefs");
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

        /// <summary>
        /// writes all daydefinitions for a profile to writer, setting idx
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="dayDefinitions"></param>
        private static void WriteDayDef(XmlWriter writer, IList<IProfileDay> dayDefinitions)
        {
            // Definitions are renumbered 1 to n in list order on the model before they are
            // written. WriteProfile writes DayDefs before Days, so a Day that refers to one of
            // these same objects is written with its new number.
            int idx = 1;
            foreach (var dayDefinition in dayDefinitions)
            {
                dayDefinition.Idx = idx++;
                writer.WriteStartElement("DayDef");
                WriteProfileDay(writer, dayDefinition);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// writes all days
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="profileDays"></param>
        private static void WriteDay(XmlWriter writer, IList<IProfileDay> profileDays)
        {
            foreach (var day in profileDays)
            {
                // Each day is written only as its Idx, with no Id and no hours.
                writer.WriteElementString("Day", day.Idx.ToString());
            }
        }

        private static void WriteProfileValues(XmlWriter writer, IList<IProfileValue> profileValues)
        {
            foreach (var item in profileValues)
            {
                writer.WriteStartElement("ProfileHour");
                WriteProfileValue(writer, item);
                writer.WriteEndElement();
            }
        }

        private static void WriteProfileValue(XmlWriter writer, IProfileValue profileValue)
        {
            // UTC comes from dateUTC in the invariant millisecond pattern; RER, TST and TOP follow
            // as unchanged numbers.
            writer.WriteElementString("UTC", profileValue.dateUTC.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
            writer.WriteStartElement("RER");
            writer.WriteValue(profileValue.rer);
            writer.WriteEndElement();
            writer.WriteStartElement("TST");
            writer.WriteValue(profileValue.tst);
            writer.WriteEndElement();
            writer.WriteStartElement("TOP");
            writer.WriteValue(profileValue.top);
            writer.WriteEndElement();
        }

        // ProfileDay
        private static void WriteProfileDay(XmlWriter writer, IProfileDay profileDay)
        {
            // A day definition writes Idx, Id and an Hours list with one Hour element per entry.
            writer.WriteElementString("Idx", profileDay.Idx.ToString());
            writer.WriteElementString("Id", profileDay.Id);
            writer.WriteStartElement("Hours");
            WriteProfileHours(writer, profileDay.Hours);
            writer.WriteEndElement();
        }

        // ProfileHours
        private static void WriteProfileHours(XmlWriter writer, IList<IProfileHour> profileHours)
        {
            foreach (var profileHour in profileHours)
            {
                writer.WriteStartElement("Hour");
                WriteProfileHour(writer, profileHour);
                writer.WriteEndElement();
            }
        }

        // ProfileHour
        private static void WriteProfileHour(XmlWriter writer, IProfileHour profileHour)
        {
            // Every hour writes an empty Id element, then Sfmax, Sfbase, Tmin and Tmax in the same
            // order and under the same names as a large customer definition.
            writer.WriteElementString("Id", String.Empty);
            writer.WriteStartElement("Sfmax");
            writer.WriteValue(profileHour.Sfmax);
            writer.WriteEndElement();
            writer.WriteStartElement("Sfbase");
            writer.WriteValue(profileHour.Sfbase);
            writer.WriteEndElement();
            writer.WriteStartElement("Tmin");
            writer.WriteValue(profileHour.Tmin_Celsius);
            writer.WriteEndElement();
            writer.WriteStartElement("Tmax");
            writer.WriteValue(profileHour.Tmax_Celsius);
            writer.WriteEndElement();
        }

        #endregion profiles

        /// <summary>
        /// Writes the results.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="subGrid">The subGrid.</param>
        /// <param name="hash">The hash.</param>
        private static void WriteResults(XmlWriter writer, ISubGrid subGrid, string hash)
        {
            // Capacity
            if (subGrid.Result != null && hash.Equals(((SubGrid)subGrid).CapacityHash))
            {
                // Capacity results are written only when a result exists and the hash for the
                // current save equals the CapacityHash stored on the subgrid. The cast to SubGrid
                // means the subgrid must be the concrete SubGrid class.
                writer.WriteStartElement("Capacity");
                WriteCapacityResults(writer, subGrid);
                writer.WriteEndElement();
            }
            // Connections
            if (subGrid.ProfileConsumers.Count > 0)
            {
                // Connections have no hash check. They are written whenever the subgrid has
                // profile consumers, and list only those whose Calc reports a connection.
                writer.WriteStartElement("Connections");
                WriteConnectionResults(writer, subGrid.ProfileConsumers);
                writer.WriteEndElement();
            }
            // CML
            if (subGrid.CMLResults != null && ((SubGrid)subGrid).CMLHash.Equals(hash))
            {
                // CML results follow the same hash rule, checked against CMLHash.
                writer.WriteStartElement("CML");
                WriteCMLResults(writer, subGrid.CMLResults);
                writer.WriteEndElement();
            }
            // GreenPlus
            if (subGrid.GreenResults != null
                && (subGrid.GreenResults.ErrorConditionData.Count > 0 || subGrid.GreenResults.Hours.Count > 0)
                && ((SubGrid)subGrid).GreenHash.Equals(hash))
            {
                // Green results need three things: a results object, at least one error-condition
                // result or hourly result, and a GreenHash equal to the current hash.
                writer.WriteStartElement("Green");
                WriteGreenPlusResults(writer, subGrid.GreenResults);
                writer.WriteEndElement();
            }
        }

        #region Capacity results
        /// <summary>
        /// Writes the capacity results.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="subGrid">The subGrid.</param>
        private static void WriteCapacityResults(XmlWriter writer, ISubGrid subGrid)
        {
            // The result dictionaries come from the Valid*Results methods, each given the
            // subgrid's current collection. After Timestamp and Comment they are written in the
            // fixed order Mains, Stations, NodeCustomers, ProfileCustomers.
            writer.WriteElementString("Timestamp", subGrid.Result.TimeStamp.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
            writer.WriteElementString("Comment", subGrid.Result.Comment);
            writer.WriteStartElement("Mains");
            WritePipelineResults(writer, subGrid.Result.ValidMainResults(subGrid.Pipelines));
            writer.WriteEndElement();
            writer.WriteStartElement("Stations");
            WriteStationResults(writer, subGrid.Result.ValidStationResults(subGrid.Stations));
            writer.WriteEndElement();
            writer.WriteStartElement("NodeCustomers");
            WriteConsumerResults(writer, subGrid.Result.ValidConsumerResults(subGrid.Consumers));
            writer.WriteEndElement();
            writer.WriteStartElement("ProfileCustomers");
            WriteProfileConsumerResults(writer, subGrid.Result.ValidProfileConsumerResults(subGrid.ProfileConsumers));
            writer.WriteEndElement();
        }

        private static void WritePipelineResults(XmlWriter writer, IDictionary<IPipeline, ZaldeRex.IMainResult> pipelineResults)
        {
            // Dictionary enumeration order is not relied on: the keys are copied and sorted by
            // Idx. List.Sort is not stable, so two pipelines with the same Idx may come out in
            // either order.
            var pipelinekeys = pipelineResults.Keys.ToList();
            pipelinekeys.Sort((p1, p2) => p1.Idx.CompareTo(p2.Idx));
            foreach (var pipeline in pipelinekeys)
            {
                writer.WriteStartElement("Main");
                WritePipelineResult(writer, pipeline, pipelineResults[pipeline]);
                writer.WriteEndElement();
            }
        }

        private static void WritePipelineResult(XmlWriter writer, IPipeline pipeline, ZaldeRex.IMainResult pipelineResult)
        {
            writer.WriteStartElement("Idx");
            writer.WriteValue(pipeline.Idx);
            writer.WriteEndElement();

            // P1, P2 and Q are written as stored, pressures in pascal and flow in m3/h. This
            // helper also writes the hourly data of Green results.
            writer.WriteStartElement("P1");
            writer.WriteValue(pipelineResult.P1_Pa);
            writer.WriteEndElement();

            writer.WriteStartElement("P2");
            writer.WriteValue(pipelineResult.P2_Pa);
            writer.WriteEndElement();

            writer.WriteStartElement("Q");
            writer.WriteValue(pipelineResult.Q_m3h);
            writer.WriteEndElement();
        }

        private static void WriteStationResults(XmlWriter writer, IDictionary<IStation, ZaldeRex.IStationResult> stationResults)
        {
            // Stations are sorted by Idx in the same way as pipelines, on a copied key list.
            var stationkeys = stationResults.Keys.ToList();
            stationkeys.Sort((p1, p2) => p1.Idx.CompareTo(p2.Idx));
            foreach (var station in stationkeys)
            {
                writer.WriteStartElement("Station");
                WriteStationResult(writer, station, stationResults[station]);
                writer.WriteEndElement();
            }
        }

        private static void WriteStationResult(XmlWriter writer, IStation station, ZaldeRex.IStationResult stationResult)
        {
            writer.WriteStartElement("Idx");
            writer.WriteValue(station.Idx);
            writer.WriteEndElement();
            writer.WriteStartElement("P");
            writer.WriteValue(stationResult.P_Pa);
            writer.WriteEndElement();
            writer.WriteStartElement("Q");
            writer.WriteValue(stationResult.Q_m3h);
            writer.WriteEndElement();
            writer.WriteElementString("State", StationLimitedStateToString(stationResult.State));
            // Pin is written only when the station has Calc data, and the result's Pin_Pa is
            // non-zero and differs from Calc.Pin_Pa by exact comparison. For example, Calc 400000
            // with result 380000 writes Pin 380000, while equal values write nothing.
            if (station.Calc != null && stationResult.Pin_Pa != station.Calc.Pin_Pa && stationResult.Pin_Pa != 0)
            {
                writer.WriteStartElement("Pin");
                writer.WriteValue(stationResult.Pin_Pa);
                writer.WriteEndElement();
            }
        }

        private static void WriteConsumerResults(XmlWriter writer, IDictionary<INodeConsumer, INodeConsumerResult> nodeConsumerResults)
        {
            // Node consumers are likewise written in Idx order from a sorted copy of the keys.
            var nodeconsumerkeys = nodeConsumerResults.Keys.ToList();
            nodeconsumerkeys.Sort((p1, p2) => p1.Idx.CompareTo(p2.Idx));
            foreach (var nodeConsumer in nodeconsumerkeys)
            {
                writer.WriteStartElement("NodeCust");
                WriteConsumerResult(writer, nodeConsumer, nodeConsumerResults[nodeConsumer]);
                writer.WriteEndElement();
            }
        }

        private static void WriteConsumerResult(XmlWriter writer, INodeConsumer nodeConsumer, INodeConsumerResult nodeConsumerResult)
        {
            writer.WriteStartElement("Idx");
            writer.WriteValue(nodeConsumer.Idx);
            writer.WriteEndElement();
            writer.WriteStartElement("P");
            writer.WriteValue(nodeConsumerResult.P_Pa);
            writer.WriteEndElement();
            writer.WriteStartElement("Q");
            writer.WriteValue(nodeConsumerResult.Q_m3h);
            writer.WriteEndElement();
        }

        private static void WriteProfileConsumerResults(XmlWriter writer, IDictionary<IProfileConsumer, IProfileConsumerResult> profileConsumerResults)
        {
            var profileconsumerkeys = profileConsumerResults.Keys.ToList();
            // Profile consumers are ordered with ProfileConsumer.EanComparer rather than by Idx,
            // matching the EAN that identifies each entry in the file.
            profileconsumerkeys.Sort(new ProfileConsumer.EanComparer());
            foreach (var profileConsumer in profileconsumerkeys)
            {
                writer.WriteStartElement("ProfileCust");
                WriteProfileConsumerResult(writer, profileConsumer, profileConsumerResults[profileConsumer]);
                writer.WriteEndElement();
            }
        }

        private static void WriteProfileConsumerResult(XmlWriter writer, IProfileConsumer profileConsumer, IProfileConsumerResult profileConsumerResult)
        {
            // Result entries are identified by EAN, taken from the consumer's Code, rather than by
            // Idx.
            writer.WriteElementString("EAN", profileConsumer.Code);
            writer.WriteStartElement("P");
            writer.WriteValue(profileConsumerResult.P_Pa);
            writer.WriteEndElement();
            writer.WriteStartElement("Q");
            writer.WriteValue(profileConsumerResult.Q_m3h);
            writer.WriteEndElement();
        }
        #endregion Capacity results

        #region connection results
        /// <summary>
        /// Writes the connections.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="profileConsumers">The profileConsumers.</param>
        private static void WriteConnectionResults(XmlWriter writer, IList<IProfileConsumer> profileConsumers)
        {
            // The Timestamp is the local time when the file is written, not a stored calculation
            // time, and Comment is always empty. Only profile consumers whose Calc reports
            // IsConnected are listed, so every profile consumer must have Calc set.
            writer.WriteElementString("Timestamp", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
            writer.WriteElementString("Comment", string.Empty);
            foreach (var profileConsumer in profileConsumers.Where(pc => pc.Calc.IsConnected))
            {
                writer.WriteStartElement("ProfileCust");
                WriteConnectionResult(writer, profileConsumer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes the connection.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="profileConsumer">The profileconsumer.</param>
        private static void WriteConnectionResult(XmlWriter writer, IProfileConsumer profileConsumer)
        {
            writer.WriteElementString("EAN", profileConsumer.Code);
            writer.WriteStartElement("Position");
            // Position is the calculated connection point from Calc, not the consumer's own
            // position, and Automatic records AutoConnected.
            WriteGeoPoint(writer, profileConsumer.Calc.Connection);
            writer.WriteEndElement();
            writer.WriteStartElement("Automatic");
            writer.WriteValue(profileConsumer.Calc.AutoConnected);
            writer.WriteEndElement();
        }
        #endregion connection results

        #region CML
        private static void WriteCMLResults(XmlWriter writer, ZaldeRex.CML.IResults cmlResults)
        {
            // Each node, main and station result writes its elements straight into Nodes, Mains or
            // Stations with no per-item wrapper. Readers must split entries at the first element
            // of each record, Pos or Idx.
            writer.WriteStartElement("Nodes");
            foreach (var nodeResult in cmlResults.Nodes)
            {
                WriteCMLNodeResult(writer, nodeResult);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Mains");
            foreach (var mainResult in cmlResults.Mains)
            {
                WriteCMLMainResult(writer, mainResult);
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Stations");
            foreach (var stationResult in cmlResults.Stations)
            {
                WriteCMLStationResult(writer, stationResult);
            }
            writer.WriteEndElement();
        }

        private static void WriteCMLNodeResult(XmlWriter writer, INodeResult nodeResult)
        {
            writer.WriteStartElement("Pos");
            WriteGeoPoint(writer, nodeResult.Pos);
            writer.WriteEndElement();

            // Second is written only when true, so its absence means false.
            if (nodeResult.Second)
            {
                writer.WriteStartElement("Second");
                writer.WriteValue(nodeResult.Second);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("Customers");
            writer.WriteValue(nodeResult.Customers);
            writer.WriteEndElement();
            writer.WriteStartElement("MLc");
            writer.WriteValue(nodeResult.MLc);
            writer.WriteEndElement();
            writer.WriteStartElement("MLs");
            writer.WriteValue(nodeResult.MLs);
            writer.WriteEndElement();
            writer.WriteStartElement("MLm");
            writer.WriteValue(nodeResult.MLm);
            writer.WriteEndElement();
        }

        private static void WriteCMLMainResult(XmlWriter writer, ZaldeRex.CML.IMainResult mainResult)
        {
            writer.WriteStartElement("Idx");
            // mainResult.Idx is itself an object whose own Idx is the number written, so it must
            // not be null.
            writer.WriteValue(mainResult.Idx.Idx);
            writer.WriteEndElement();

            writer.WriteStartElement("ML");
            writer.WriteValue(mainResult.ML);
            writer.WriteEndElement();

            writer.WriteStartElement("CML");
            writer.WriteValue(mainResult.CML);
            writer.WriteEndElement();

            writer.WriteStartElement("Ncust1");
            writer.WriteValue(mainResult.Ncust1);
            writer.WriteEndElement();

            writer.WriteStartElement("Ncust2");
            writer.WriteValue(mainResult.Ncust2);
            writer.WriteEndElement();
        }

        private static void WriteCMLStationResult(XmlWriter writer, ZaldeRex.CML.IStationResult stationResult)
        {
            writer.WriteStartElement("Idx");
            // As with mains, the written number is the Idx of the object held in
            // stationResult.Idx.
            writer.WriteValue(stationResult.Idx.Idx);
            writer.WriteEndElement();

            writer.WriteStartElement("ML");
            writer.WriteValue(stationResult.ML);
            writer.WriteEndElement();

            writer.WriteStartElement("CML");
            writer.WriteValue(stationResult.CML);
            writer.WriteEndElement();
        }
        #endregion CML

        #region Green Plus
        private static void WriteGreenPlusResults(XmlWriter writer, ZaldeRex.Green.IResults greenPlusResults)
        {
            // This timestamp stops at seconds, unlike the millisecond timestamps used for capacity
            // and profiles. Comment is written only when it contains more than whitespace.
            writer.WriteElementString("Timestamp", greenPlusResults.TimeStamp.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));

            if (!string.IsNullOrWhiteSpace(greenPlusResults.Comment))
            {
                writer.WriteElementString("Comment", greenPlusResults.Comment);
            }

            foreach (var hourlyResult in greenPlusResults.Hours)
            {
                // Each hourly result gets its own Hours element and each error result its own
                // ErrorConditions element. All hours come first, then the error results, both in
                // collection order.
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

        private static void WriteGreenPlusHourlyResult(XmlWriter writer, ZaldeRex.Green.IHourlyResult hourlyResult)
        {
            writer.WriteStartElement("Temp");
            writer.WriteValue(hourlyResult.Temp_Celsius);
            writer.WriteEndElement();

            // Tbuffer is written in seconds and only when non-zero, so a 90-minute buffer becomes
            // 5400.
            if (hourlyResult.Tbuffer != TimeSpan.Zero)
            {
                writer.WriteStartElement("Tbuffer");
                writer.WriteValue(hourlyResult.Tbuffer.TotalSeconds);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("TempMin");
            writer.WriteValue(hourlyResult.TempMin_Celsius);
            writer.WriteEndElement();

            writer.WriteStartElement("TempMax");
            writer.WriteValue(hourlyResult.TempMax_Celsius);
            writer.WriteEndElement();

            // Qbuffer is likewise left out when it is exactly 0.
            if (hourlyResult.Qbuffer_m3 != 0)
            {
                writer.WriteStartElement("Qbuffer");
                writer.WriteValue(hourlyResult.Qbuffer_m3);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("HourlyData");
            // The cast to the concrete HourlyResult is needed to reach HourlyData; any other
            // IHourlyResult implementation throws InvalidCastException.
            WriteHourlyData(writer, ((ZaldeRex.Green.Green.HourlyResult)hourlyResult).HourlyData);
            writer.WriteEndElement();
        }

        private static void WriteHourlyData(XmlWriter writer, ISubGridResult capacityResult)
        {
            // Unlike WriteCapacityResults, the four dictionaries here are written in their own
            // enumeration order, without sorting or filtering, reusing the same per-item writers.
            // The Timestamp is formatted to seconds before being written.
            writer.WriteStartElement("Timestamp");
            writer.WriteValue(capacityResult.TimeStamp.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
            writer.WriteEndElement();
            writer.WriteStartElement("Comment");
            writer.WriteValue(capacityResult.Comment);
            writer.WriteEndElement();
            writer.WriteStartElement("Mains");
            foreach (var pipeline in capacityResult.MainResults)
            {
                writer.WriteStartElement("Main");
                WritePipelineResult(writer, pipeline.Key, pipeline.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("Stations");
            foreach (var station in capacityResult.StationResults)
            {
                writer.WriteStartElement("Station");
                WriteStationResult(writer, station.Key, station.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("NodeCustomers");
            foreach (var nodeConsumer in capacityResult.NodeConsumerResults)
            {
                writer.WriteStartElement("NodeCust");
                WriteConsumerResult(writer, nodeConsumer.Key, nodeConsumer.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("ProfileCustomers");
            foreach (var profileConsumer in capacityResult.ProfileConsumerResults)
            {
                writer.WriteStartElement("ProfileCust");
                writer.WriteStartElement("EAN");
                writer.WriteValue(profileConsumer.Key.Code);
                writer.WriteEndElement();
                writer.WriteStartElement("P");
                writer.WriteValue(profileConsumer.Value.P_Pa);
                writer.WriteEndElement();
                writer.WriteStartElement("Q");
                writer.WriteValue(profileConsumer.Value.Q_m3h);
                writer.WriteEndElement();
                // State is written only for profile consumers whose state is not Ok, using the
                // enum member's name.
                if (profileConsumer.Value.State != eGreenState.Ok)
                {
                    writer.WriteStartElement("State");
                    writer.WriteValue(profileConsumer.Value.State.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static void WriteGreenPlusErrorResult(XmlWriter writer, ZaldeRex.Green.IErrorResult errorResult)
        {
            // Temp, ErrorSet and Error are written through ToString. ErrorSet holds the Idx of the
            // related error condition data, and the hourly data follows wrapped in
            // ErrorConditionData.
            writer.WriteElementString("Temp", errorResult.Temp_Celsius.ToString());
            writer.WriteElementString("ErrorSet", errorResult.ErrorConditionData.Idx.ToString());
            writer.WriteElementString("Error", errorResult.ErrorNo.ToString());
            writer.WriteStartElement("ErrorConditionData");
            WriteHourlyData(writer, errorResult.HourlyData);
            writer.WriteEndElement();
        }
        #endregion Green Plus

        #endregion results
    }
}
