/*
 * Imports XML files into the application's grid model: project files read through a forward-only
 * XmlReader, workplan files checked against a schema first, and trail, post-it and world-file
 * index files. A grid import walks the Grid element with the shared reader and hands each SubGrid
 * child to a reader method for its element type as a complete XmlElement; those methods build
 * model objects and add them to the subgrid. Static fields hold the reader, the target grid and
 * the schema version for the whole import, and the Version value steers how gases, post-its,
 * settings and coordinates read after it are interpreted. Subgrid blocks are handled in file
 * order, so blocks whose entries are looked up by index must come before the blocks that refer to
 * them.
 */
using DalvaNex.GeoObjects;
using DalvaNex.IreneObjects;
using DalvaNex.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using CL = DalvaNex.Conversion;

namespace DalvaNex
{
	/// <summary>
	/// Everything here is static and the reading methods go through the shared fields below, so one
	/// import must finish before another one starts.
	/// </summary>
	public static class XmlImport
	{
		#region XML-> DalvaNex

		#region Private variables

		/// <summary>
		/// Target of the running grid import: gases, post-its, settings and finished subgrids are
		/// added to it, and subgrids reach it through their Parent.
		/// </summary>
		private static Grid _grid = null;
		/// <summary>
		/// Schema version of the file being read. ReadGrid resets it and a Version element replaces
		/// it; ReadTrail and SetWorkplanDataFromXML set it too. Gas parsing, post-it timestamps,
		/// GreenPlus settings and the coordinate scaling in ReadPosition and ReadPositions all
		/// branch on it.
		/// </summary>
		private static XSDVersion _version;
		/// <summary>
		/// Forward-only reader shared by ReadGrid and ReadSubgrid; each step leaves it on the next
		/// sibling node, so both methods must consume exactly what they read.
		/// </summary>
		private static XmlReader _reader = null;
		/// <summary>
		/// Skipping comments, processing instructions and whitespace means MoveToContent and
		/// ReadNode only meet elements and text, so the element loops never stop on formatting
		/// nodes.
		/// </summary>
		public static readonly XmlReaderSettings Settings = new XmlReaderSettings
			{
				IgnoreComments = true,
				IgnoreProcessingInstructions = true,
				IgnoreWhitespace = true,
			};

		#endregion Private variables



		#region First (and only) public functions

		/// <summary>
		/// Entry point for a grid import. It stores the caller's reader and grid in the shared
		/// fields and resets the version to version0, so every version check compares against
		/// version0 until the file's Version element is read.
		/// </summary>
		public static void ReadGrid(XmlReader xtr, Grid grid)
		{
			_reader = xtr;
			_version = XSDVersion.version0;
			_grid = grid;

			// The reader must be positioned at or before the Grid start tag; anything else at the
			// top level ends the import without reading.
			ReadGrid();
		}

		/// <summary>
		/// Returns the validation result unchanged when it is nonzero, without parsing the file;
		/// returns 0 after the workplans have been added to wpd.
		/// </summary>
		public static int ReadWorkplanData(string fileName, WorkplanData wpd)
		{
			// Validation runs before any parsing, so SetWorkplanDataFromXML only sees files for
			// which the validator returned 0.
			int validationResult = XMLValidate.Validate(fileName, @"\xsd\IreneOperations.xsd", null, null);

			if (validationResult != 0)
			{
				return validationResult;
			}

			using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				using (var reader = XmlReader.Create(fileStream, Settings))
				{
					// MoveToContent skips the declaration and lands on the root element, which
					// ReadNode then builds into one XmlElement tree for the DOM-based parser.
					reader.MoveToContent();
					var xDoc = new XmlDocument();
					SetWorkplanDataFromXML((xDoc.ReadNode(reader) as XmlElement), wpd);
				}
			}

			return (0);
		}

		//FINAL METHOD for XmlImport Trail
		public static IList<GeoPointD> ReadTrail(string filename)
		{
			// Loads the whole trail file as a DOM. A missing Version element counts as version40;
			// the version goes into the shared field because ReadPositions checks it when deciding
			// on coordinate scaling.
			XmlDocument doc = new XmlDocument();
			// With no resolver, external entities and DTDs named by the file are not fetched while
			// loading.
			doc.XmlResolver = null;
			doc.Load(filename);
			var elem = doc.DocumentElement["Version"];
			_version = elem == null ? XSDVersion.version40 : new XSDVersion(elem.InnerText);
			// The Trajectory element must contain a gml:posList child; ReadPositions pairs its
			// numbers into points.
			List<GeoPointD> trail = ReadPositions(doc.DocumentElement["Trajectory"]);
			// At least three points are required: a posList of four numbers gives two points and
			// throws here.
			if (3 > trail.Count) throw new Exception("Incorrect trail file.");
			return trail;
		}

		//FINAL METHOD for XmlImport PostIts
		private static GeoPointD GeoPointFromXElement(XElement xe)
        {
			// The srsName attribute is required, since Value on a missing attribute throws. The
			// element text is split on spaces and the first two numbers become x and y, parsed
			// with invariant culture; unlike ReadPosition, no version-based scaling is applied.
			var attri = xe.Attribute("srsName").Value;
			Conversion.eCoordinateSystem cs = CL.GetSystemFromSource(attri);
			string[] posS = xe.Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			double x = double.Parse(posS[0], NumberStyles.Float, NumberFormatInfo.InvariantInfo);
			double y = double.Parse(posS[1], NumberStyles.Float, NumberFormatInfo.InvariantInfo);
			return new GeoPointD(x, y, cs);
		}

		/// <summary>
		/// Iterator method: the file is loaded only when the caller starts enumerating, and each
		/// new enumeration loads and parses it again. The Version element under PostIts is
		/// required.
		/// </summary>
		public static IEnumerable<PostIt> ReadPostIts(string fileName)
		{
			XDocument doc = XDocument.Load(fileName);
			XSDVersion version = new XSDVersion(doc.Element("PostIts").Element("Version").Value);

			IEnumerable<PostIt> postIts;
			// From version52 each PostIt also carries a TimeStamp. The explicit DateTime cast
			// throws when that element is missing, whereas the string casts give null for a
			// missing ShortText or FullText.
			if (version >= XSDVersion.version52)
			{
				postIts = from p in doc.Descendants("PostIt")
						  select new PostIt()
						  {
							  TimeStamp = (DateTime)p.Element("TimeStamp"),
							  ShortText = (string)p.Element("ShortText"),
							  FullText = (string)p.Element("FullText"),
							  OriginalPosition = GeoPointFromXElement(p.Element("Position")),
						  };
			}
			else
			{
				// Older files have no timestamp, so TimeStamp keeps the value a new PostIt starts
				// with.
				postIts = from p in doc.Descendants("PostIt")
						  select new PostIt()
						  {
							  ShortText = (string)p.Element("ShortText"),
							  FullText = (string)p.Element("FullText"),
							  OriginalPosition = GeoPointFromXElement(p.Element("Position")),
						  };
			}

			// UpdateCoordinate runs on each post-it just before it is handed to the caller, so
			// every yielded item has already been through it.
			foreach (PostIt p in postIts)
			{
				p.UpdateCoordinate();
				yield return p;
			}
		}

		/// <summary>
		/// Clears the caller's list before loading, so a missing or unreadable index file leaves
		/// the list empty rather than holding earlier entries. Each child element of the root
		/// becomes one WorldFile whose image path is resolved against folder.
		/// </summary>
		public static void ReadWorldIndexFile(string folder, IList<WorldFile> worldFiles)
		{
			worldFiles.Clear();
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			var fileName = Path.Combine(folder, "WorldFileIndex.xml");
			doc.Load(fileName);
			foreach (XmlElement worldFileXml in doc.DocumentElement)
			{
				worldFiles.Add(GetWorldFile(worldFileXml, folder));
			}
		}
		#endregion



		#region reading basic elements like Gas, MaterialsNames, DebitProfiles, etc.

		/// <summary>
		/// Reads one point. Without srsName the system defaults to EPSG28992 and nothing is scaled.
		/// With srsName naming EPSG28992 in a file older than version50, both values are divided by
		/// 1000, so 155000000 becomes 155000. Fewer than two numbers gives GeoPointD.Invalid
		/// instead of throwing.
		/// </summary>
		private static GeoPointD ReadPosition(XmlElement xe)
		{
			bool oldCS = false;
			Conversion.eCoordinateSystem cs = Conversion.eCoordinateSystem.EPSG28992;
			var srsNameXmlAttri = xe.Attributes["srsName"];
			if (srsNameXmlAttri != null)
			{
				cs = CL.GetSystemFromSource(srsNameXmlAttri.Value);
				oldCS = _version < XSDVersion.version50 && cs == Conversion.eCoordinateSystem.EPSG28992;
			}
			// Only the element's last child is read, so the coordinate text must be its final
			// child node; earlier children are passed over.
			string[] posS = xe.LastChild.InnerText.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (2 > posS.Length) return GeoPointD.Invalid;
			// XmlConvert parses with XML number rules, independent of culture; any third number in
			// the text is ignored.
			double x = XmlConvert.ToDouble(posS[0]);
			double y = XmlConvert.ToDouble(posS[1]);
			if (oldCS) return new GeoPointD(x / 1000, y / 1000, cs);
			return new GeoPointD(x, y, cs);
		}

		/// <summary>
		/// Uses the same coordinate-system and scaling rules as ReadPosition, applied to a whole
		/// list whose numbers are taken as x,y pairs.
		/// </summary>
		private static List<GeoPointD> ReadPositions(XmlElement xe)
		{
			bool oldCS = false;
			Conversion.eCoordinateSystem cs = Conversion.eCoordinateSystem.EPSG28992;
			var srsNameXmlAttri = xe.Attributes["srsName"];
			if (srsNameXmlAttri != null)
			{
				cs = CL.GetSystemFromSource(srsNameXmlAttri.Value);
				oldCS = _version < XSDVersion.version50 && cs == Conversion.eCoordinateSystem.EPSG28992;
			}
			// The indexer matches the qualified name, so the list must carry exactly the gml
			// prefix; a missing posList makes the split below throw.
			XmlElement posListXe = (XmlElement)xe["gml:posList"];
			string[] posListS = posListXe.InnerText.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			List<GeoPointD> positionList = new List<GeoPointD>(posListS.Length / 2);
			// The loop stops at Length - 1, so a trailing unpaired number is dropped: five numbers
			// give two points.
			for (int i = 0; i < posListS.Length - 1; i += 2)
			{
				GeoPointD pos = new GeoPointD(XmlConvert.ToDouble(posListS[i]), XmlConvert.ToDouble(posListS[i + 1]), cs);
				// Scaling is applied per point after construction, with the same division by 1000
				// as ReadPosition.
				if (oldCS)
				{
					pos.X /= 1000;
					pos.Y /= 1000;
				}
				positionList.Add(pos);
			}
			return positionList;
		}

		/// <summary>
		/// Maps the stored state text onto the two states the model keeps; the two OBSOLETE values
		/// both become open. Any other text throws FormatException with the Station10 message,
		/// which aborts the import.
		/// </summary>
		private static Station.eStationState StationStateFromXML(XmlElement xe)
		{
			switch (xe.InnerXml)
			{
				case "ssOpen":
				{
					return (Station.eStationState.open);
				}
				case "ssClosed":
				{
					return (Station.eStationState.closed);
				}
				case "ssMaximized": //OBSOLETE
				{
					return (Station.eStationState.open);
				}
				case "ssMinimized": //OBSOLETE
				{
					return (Station.eStationState.open);
				}
				default:
				{
					throw (new FormatException(string.Format(Messages.Station10, xe.InnerXml)));
				}
			}
		}

		/// <summary>
		/// Maps stored pipeline state text onto Pipeline.eState: msDecommissioned becomes
		/// OutOfService and msOpen becomes InService. Unknown text throws FormatException. Workplan
		/// MainState actions use the same mapping.
		/// </summary>
		private static Pipeline.eState PipelineStateFromXML(XmlElement xe)
		{
			switch (xe.InnerXml)
			{
				case "msDesign":
				{
					return (Pipeline.eState.Design);
				}
				case "msDecommissioned":
				{
					return (Pipeline.eState.OutOfService);
				}
				case "msProjected":
				{
					return (Pipeline.eState.Projected);
				}
				case "msOpen":
				{
					return (Pipeline.eState.InService);
				}
				default:
				{
					throw (new FormatException(string.Format(Messages.Pipeline09, xe.InnerXml)));
				}
			}
		}

		#endregion reading basic elements like Gas, MaterialsNames, DebitProfiles, etc.

		#region reading grid


		/// <summary>
		/// Walks the document with the shared reader. Children of Grid are dispatched by
		/// lower-cased local name: settings, gases and post-its are read as whole DOM elements,
		/// while each SubGrid is streamed child by child through ReadSubgrid. A Version element
		/// only affects what comes after it in the file.
		/// </summary>
		private static void ReadGrid()
		{
			// Scratch document that serves only as a factory for ReadNode; the nodes it builds are
			// never appended to it.
			XmlDocument xdoc = new XmlDocument();

			// Capacity options must exist before ReadGridSettings fills them and before the
			// SubGrid case reads GasTemperature from them.
			if (_grid.CapacityOptions == null)
				_grid.CapacityOptions = CapacityOptions.DefaultCapacityOptions();

			// The outer loop allows several top-level elements, but reading stops at the first one
			// not named Grid.
			while (_reader.MoveToContent() == XmlNodeType.Element)
			{
				//IF FILE TYPE IS NOT INDICATED AS GRID, CONTENTS ARE BEING IGNORED!
				if (_reader.Name != "Grid")
					break;

				// Steps from the Grid start tag onto its first child.
				_reader.Read();
				while (_reader.MoveToContent() == XmlNodeType.Element)
				{
					// Lower-casing makes the match case-insensitive, so PostIts and postits both
					// reach the same case.
					switch (_reader.LocalName.ToLower())
					{
						case "version":
						{
							// The new version applies to everything read after this point,
							// including the subgrids that follow.
							_version = new XSDVersion(_reader.ReadElementContentAsString());
							break;
						}
						case "gases":
						{
							ReadGases((xdoc.ReadNode(_reader) as XmlElement));
							break;
						}
						case "postits":
						{
							ReadPostIts((xdoc.ReadNode(_reader) as XmlElement));
							break;
						}
						case "settings":
						{
							ReadGridSettings((xdoc.ReadNode(_reader) as XmlElement));
							break;
						}
						case "subgrid":
						{
							// Steps into the SubGrid element. ReadSubgrid consumes children until
							// it meets the end tag, which ReadEndElement then consumes.
							_reader.Read();
							SubGrid subGrid = ReadSubgrid();
							_reader.ReadEndElement();
							// The subgrid joins the grid only after all of its content, results
							// included, has been read.
							_grid.Add(subGrid);
							// With valid results loaded, each pipeline's speed is recomputed from
							// the grid's gas temperature; without results the speeds stay as
							// constructed.
							if (subGrid.ValidCalculationResults == true)
							{
								var t = _grid.CapacityOptions.GasTemperature;
								subGrid.Pipelines.ForEach(pipe =>
									{
										pipe.speed.ms = pipe.CalculateMaxVelocity(t);
									});
							}
							// Energy values are updated for every subgrid, with or without
							// results.
							EnergyTools.UpdateEnergyValuesAfterImport(subGrid);
							break;
						}
						default:
						{
							// An element that is not read here is passed over, as ReadSubgrid does.
							_reader.Skip();
							break;
						}
					}
				}
				// Consumes the Grid end tag so the outer loop looks at the next top-level node.
				_reader.ReadEndElement();
			} //while

			// Runs once after all subgrids are in the grid, so the supplier setup sees every
			// subgrid the file contained.
			_grid.GreenPlusSettings.InitializeSupplier(_grid);
		}

		//CALLED BY readGrid()
		private static void ReadGridSettings(XmlElement xe)
		{
			// Each settings block is optional and a missing one leaves the grid's current values.
			// Every block fills an object the grid already holds instead of replacing it.
			XmlElement settingXe = xe["Capacity"];
			if (settingXe != null)
			{
				SetCapacitySettingsFromXML(settingXe, _grid.CapacityOptions);
			}
			settingXe = xe["Profiles"];
			if (settingXe != null)
			{
				SetProfileSettingsFromXML(settingXe, _grid.ProfileSettings);
			}
			settingXe = xe["ProfileCustSpec"];
			if (settingXe != null)
			{
				SetLCdefProfileConsumer(settingXe, _grid.LCdefProfileConsumer);
			}
			settingXe = xe["CML"];
			if (settingXe != null)
			{
				SetCMLSettingsFromXML(settingXe, _version, _grid.CMLSettings);
			}
			settingXe = xe["Green"];
			if (settingXe != null)
			{
				_grid.GreenPlusSettings.CleanUp(); //In principle, CleanUp is superfluous, since one will always start a new project and then import a file. Yet we go overkill here
				SetGreenPlusSettingsFromXML(settingXe, _grid.GreenPlusSettings);
			}
		}

		//CALLED BY readGrid()
		private static void ReadPostIts(XmlElement xe)
		{
			// Each child element becomes one post-it on the grid; GetPostItFromXML reads
			// timestamps only from version52 on.
			foreach (XmlElement postIt in xe)
			{
				_grid.PostIts.Add(GetPostItFromXML(postIt));
			}
		}

		//CALLED BY readGrid()
		private static void ReadGases(XmlElement xe)
		{
			// Grid-level gases; each child goes through the version-dependent GetGasFromXML.
			foreach (XmlElement gas in xe)
			{
				_grid.Gases.Add(GetGasFromXML(gas));
			}
		}

		#endregion reading grid

		#region reading subgrid

		private static void SetLCdefProfileConsumer(XmlElement xe, LargeCustomerDefinition lcd)
		{
			// Fills the grid's fallback definition used by profile consumers that name no
			// large-customer definition. Its name comes from the resources, not the file; Sfmax,
			// Sfbase, Tmin and Tmax are all required.
			lcd.name = Messages.ProfileCustDefaultName;
			lcd.sfmax = XmlConvert.ToDouble(xe["Sfmax"].InnerXml);
			lcd.sfbase = XmlConvert.ToDouble(xe["Sfbase"].InnerXml);
			lcd.tmin.Celsius = XmlConvert.ToDouble(xe["Tmin"].InnerXml);
			lcd.tmax.Celsius = XmlConvert.ToDouble(xe["Tmax"].InnerXml);
		}
		private static void ReadNominalPressures(XmlElement xe, Pressure nominalPressure, Pressure minimalPressure)
		{
			// Both P and Pmin are required and are read in Pa.
			nominalPressure.Pa = XmlConvert.ToDouble(xe["P"].InnerXml);
			minimalPressure.Pa = XmlConvert.ToDouble(xe["Pmin"].InnerXml);
			
		}
		//CALLED BY readSubgrid()
		private static void ReadDescription(XmlElement xe, SubGrid subGrid)
		{
			// NomPressures and NomPresId are required. ReadGas uses the nominal pressure read here
			// to rename gases in pre-version52 files, so Description must come before Gas in the
			// subgrid.
			ReadNominalPressures(xe["NomPressures"], subGrid.NominalPressure, subGrid.minimalPressure);
			subGrid.NomPresId = xe["NomPresId"].InnerXml;
			XmlNode elem = xe["Municipality"];
			if (elem != null)
			{
				subGrid.Municipality = elem.InnerXml;
			}
			elem = xe["Timestamp"];
			if (elem != null)
			{
				// The timestamp is read as local time.
				subGrid.TimeStamp = XmlConvert.ToDateTime(elem.InnerXml, XmlDateTimeSerializationMode.Local);
			}
			elem = xe["Info"];
			if (elem != null)
			{
				subGrid.Info = elem.InnerXml;
			}
			elem = xe["Color"];
			if (elem != null)
			{
				subGrid.color = Color.FromArgb(XmlConvert.ToInt32(xe["Color"].InnerXml));
				// When the stored value's alpha byte is 0, the colour is rebuilt as fully opaque
				// with red and blue swapped: 255 (A 0, R 0, G 0, B 255) becomes opaque with red
				// 255 and blue 0.
				if (subGrid.color.A == 0) subGrid.color = Color.FromArgb(subGrid.color.B, subGrid.color.G, subGrid.color.R);
			}
		}

		//Version 5.2 puts pressure in the name of a gas, like "Bahaus 005565 GR - 10 mbar". Old version had only the reference name
		//So to get the same reference name, we have to cut up the gas name to the same reference name
		private static string GetNameFromNominalPressure(string name, SubGrid sg)
		{
			// Below 1000 mbar the pressure is written in mbar, otherwise in bar: name X with 100
			// mbar gives "X - 100 mbar", and with 4000 mbar gives "X - 4 bar".
			if (sg.NominalPressure.mbar < 1000)
				return string.Format("{0} - {1} mbar", name, sg.NominalPressure.mbar);
			return string.Format("{0} - {1} bar", name, sg.NominalPressure.bar);
		}

		//CALLED BY readSubgrid()
		private static void ReadGas(XmlElement xe, SubGrid subGrid)
		{
			// The gas is parsed with the rules of the current version before any renaming.
			Gas gas = GetGasFromXML(xe);
			//add gas to grid
			if (_version < XSDVersion.version52)
				gas.Name = GetNameFromNominalPressure(gas.Name, subGrid);
			// The subgrid selects the instance that Gases.Add returns, not the local object built
			// above.
			gas = _grid.Gases.Add(gas);
			//select gas in model
			subGrid.selectedGas = gas;
		}

		//CALLED BY readSubgrid()
		private static void ReadMaterialNames(XmlElement xe, SubGrid subGrid)
		{
			// Families must be read before diameters, since each diameter looks up its family by
			// MatIdx.
			foreach (XmlElement materialNameXe in xe)
			{
				MaterialFamily mat = GetMaterialFamilyFromXML(materialNameXe);
				subGrid.materials.Add(mat);
			}
		}

		//CALLED BY readSubgrid()
		private static void ReadMaterialDiameters(XmlElement xe, SubGrid subGrid)
		{
			// Each diameter resolves its family among the families already held by the subgrid.
			foreach (XmlElement materialDiameterXe in xe)
			{
				MaterialDiameter mat = GetMaterialDiameterFromXML(materialDiameterXe, subGrid.materials.materialFamilyList);
				subGrid.Add(mat, false);
			}

			//check if diameter more then 5 meter, then all diameters are probably in mm, so divide by 1000
			if (subGrid.materials.All(m => m.diameter.m > 5 || m.diameter.m == 0))
			{
				// Example: a diameter of 110 with roughness 0.05 becomes 0.11 and 0.00005. The
				// test covers all materials, so a single diameter above 0 and at most 5 m prevents
				// scaling for every entry; an empty list passes All and this loop does nothing.
				foreach (MaterialDiameter mat in subGrid.materials)
				{
					mat.diameter.m /= 1000;
					mat.roughness.m /= 1000;
				}
			}
		}

		//CALLED BY readSubgrid()
		private static void ReadMaterials(XmlElement xe, SubGrid subGrid)
		{
			// MaterialNames and MaterialDiameters are both required; names are handled first
			// because diameters refer to families.
			ReadMaterialNames(xe["MaterialNames"], subGrid);
			ReadMaterialDiameters(xe["MaterialDiameters"], subGrid);
		}

		//CALLED BY readSubgrid()
		private static void ReadSmallCustomers(XmlElement xe, SubGrid subGrid)
		{
			// Mains later match these definitions by their Idx value, through the SCidx of their
			// customer lists.
			foreach (XmlElement smallCustomerXe in xe.ChildNodes)
			{
				SmallCustomerDefinition smallCustomer = GetSmallCustomerDefinitionFromXML(smallCustomerXe);
				subGrid.Add(smallCustomer, false);
			}
		}

		//CALLED BY readSubgrid()
		private static LargeCustomerDefinition GetLargeCustomerDefinitionFromXML(XmlElement xe)
		{
			// Idx, Id and Sfmax are required. Sfbase defaults to a tenth of Sfmax, so 50 gives 5;
			// Tmin and Tmax keep the definition's initial values when absent.
			var lcd = new LargeCustomerDefinition
				{
					id = XmlConvert.ToInt32(xe["Idx"].InnerXml),
					name = xe["Id"].InnerXml,
					sfmax = XmlConvert.ToDouble(xe["Sfmax"].InnerXml),
				};

			if (xe["Sfbase"] != null)
				lcd.sfbase = XmlConvert.ToDouble(xe["Sfbase"].InnerXml);
			else lcd.sfbase = lcd.sfmax / 10;
			if (xe["Tmin"] != null)
				lcd.tmin.Celsius = XmlConvert.ToDouble(xe["Tmin"].InnerXml);
			if (xe["Tmax"] != null)
				lcd.tmax.Celsius = XmlConvert.ToDouble(xe["Tmax"].InnerXml);
			return lcd;
		}

		//CALLED BY readSubgrid()
		private static void ReadLargeCustomers(XmlElement xe, SubGrid subGrid)
		{
			// Node and profile consumers read later in the subgrid resolve their LCidx against the
			// definitions added here.
			foreach (XmlElement largeCustomer in xe)
			{
				LargeCustomerDefinition lcd = GetLargeCustomerDefinitionFromXML(largeCustomer);
				subGrid.Add(lcd, false);
			}
		}

		//CALLED BY readSubgrid()
		private static void ReadFlowProfiles(XmlElement xe, SubGrid subGrid)
		{
			// Flow profiles must precede profile customers, which resolve ProfileIdx against them.
			foreach (XmlElement flowProfileXe in xe)
			{
				DebietProfile flowProfile = GetDebietProfileFromXML(flowProfileXe);
				subGrid.Add(flowProfile, false);
			}
		}

		//CALLED BY readSubgrid()
		private static void ReadPressureProfiles(XmlElement xe, SubGrid subGrid)
		{
			// Stations resolve Profile and profile customers resolve PressureProfileIdx against
			// these, so this block must come first.
			foreach (XmlElement pressureProfileXe in xe)
			{
				DrukProfile pressureProfile = GetDrukProfileFromXML(pressureProfileXe);
				subGrid.Add(pressureProfile, false);
			}
		}

		//CALLED BY readSubgrid()
		private static void ReadYearTemperatures(XmlElement xe, SubGrid subGrid)
		{
			// Each year-temperature set is added as parsed, with Active false unless the file says
			// otherwise.
			foreach (XmlElement yearTempXe in xe)
			{
				subGrid.Add(GetYearTemperatureFromXML(yearTempXe), false);
			}
		}

		//CALLED BY readSubgrid()
		private static void ReadMains(XmlElement xe, SubGrid subGrid)
		{
			// Materials and small-customer definitions must already be in the subgrid, because
			// each main resolves MatDiamIdx and SCidx against them.
			foreach (XmlElement pipelineXe in xe)
			{
				subGrid.Add(GetPipelineFromXML(pipelineXe, subGrid.materials, subGrid.smallCustomerDefinitions), false);
			}
		}

		//CALLED BY readSubgrid()
		private static void ReadValves(XmlElement xe, SubGrid subGrid)
		{
			// Each element becomes one Valve whose state comes from the required Closed value.
			foreach (XmlElement Xval in xe)
			{
				var valve = GetValveFromXML(Xval);
				subGrid.Add(valve, false);
			}
		}

		//CALLED BY readSubgrid()
		private static void ReadRegulators(XmlElement xe, SubGrid subGrid)
		{
			// Stations look regulators up by RegIdx, so this block has to come before Stations.
			foreach (XmlElement Xreg in xe)
			{
				var regulator = GetRegulatorFromXML(Xreg);
				subGrid.Add(regulator, false);
			}
		}

		// CALLED BY readSubgrid()
		/// Needed a separate function for read stations
		/// because regulators must already be loaded in the dataset before this can be called.
		private static void ReadStations(XmlElement xe, SubGrid subGrid)
		{
			// Each station also resolves its pressure profile, so PressureProfiles must precede
			// Stations as well.
			foreach (XmlElement Xstation in xe)
			{
				var station = GetStationFromXML(Xstation, subGrid.DrukProfiles, subGrid.regulators);
				subGrid.Add(station, false);
			}
		}

		//CALLED BY readSubgrid()
		private static void ReadNodeCustomers(XmlElement xe, SubGrid subGrid)
		{
			// LCidx is resolved by position against the large-customer definitions read earlier.
			foreach (XmlElement customerXe in xe)
			{
				var consumer = GetConsumerFromXML(customerXe, subGrid.largeCustomerDefinitions);
				subGrid.Add(consumer, false);
			}
		}

		//CALLED BY readSubgrid()
		private static void ReadProfileCustomers(XmlElement xe, SubGrid subGrid)
		{
			// ProfileIdx, PressureProfileIdx and LCidx are resolved by matching values, so the
			// flow profiles, pressure profiles and large customers must be read first.
			foreach (XmlElement ppXe in xe)
			{
				var profileConsumer = GetProfileConsumerFromXML(ppXe, subGrid.DebietProfiles, subGrid.DrukProfiles, subGrid.largeCustomerDefinitions);

				// Consumers without an LCidx all share the grid's fallback definition object, the
				// one filled from the ProfileCustSpec setting.
				if (profileConsumer.Cdef == null)
				{
					profileConsumer.Cdef = subGrid.Parent.LCdefProfileConsumer;
				}

				subGrid.Add(profileConsumer, false);
			}
		}

		//CALLED BY readSubgrid()
		private static void ReadHeightNodes(XmlElement xe, SubGrid subGrid)
		{
			// Each element becomes one height node added to the subgrid.
			foreach (XmlElement heightNodeXe in xe)
			{
				HeightNode heightNode = GetHeightNodeFromXML(heightNodeXe);
				subGrid.Add(heightNode, false);
			}
		}

		//CALLED BY subGrid()
		private static void ReadErrorConditions(XmlElement xe, SubGrid subGrid)
		{
			// Station indexes and customer EAN codes are matched against stations and profile
			// consumers already read; entries with no match are left out.
			foreach (XmlElement errorConditionXe in xe.ChildNodes)
			{
				GreenPlus.ErrorCondition errorCondition = GetGreenPlusErrorConditions(errorConditionXe, subGrid.Stations, subGrid.ProfileConsumers);
				subGrid.ErrorConditions.Add(errorCondition);
			}

			subGrid.ActiveErrorCondition = subGrid.ActiveErrorCondition;//only to update the active at subgrid and greenpluscalculator
		}

		/// <summary>
		/// Writes results straight onto the pipeline object rather than into a CapacityResult.
		/// </summary>
		private static void ReadPipeLineResults(XmlElement xe, List<Pipeline> pipelines)
		{
			// this pipeline serves as 'key' only
			Pipeline pipeline = new Pipeline { Idx = XmlConvert.ToInt32(xe["Idx"].InnerXml) };
			// The list must be sorted with the same comparer, which the caller does; a negative
			// index means no pipeline has that Idx and the entry is skipped.
			int i = pipelines.BinarySearch(pipeline, new Pipeline.IdxComparer());
			if (i < 0) return;

			pipeline = pipelines[i]; //  pipeline from pipelines collection

			pipeline.remainingPressure1.Pa = XmlConvert.ToDouble(xe["P1"].InnerXml);
			pipeline.remainingPressure2.Pa = XmlConvert.ToDouble(xe["P2"].InnerXml);
			pipeline.flow.m3h = XmlConvert.ToDouble(xe["Q"].InnerXml);
		}

		private static void ReadStationResults(XmlElement xe, IList<Station> stations)
		{
			//this station serves as key only
			int stationId = XmlConvert.ToInt32(xe["Idx"].InnerXml);
			// SingleOrDefault gives null when no station has the Idx, which skips the entry, and
			// throws when two stations share it.
			Station station = stations.Where(s => s.Idx == stationId).SingleOrDefault();
			if (station == null) return;

			// New Pressure and Flow objects replace any earlier calculated values; Pin is written
			// only when present.
			station.Pcalc = new Pressure { Pa = XmlConvert.ToDouble(xe["P"].InnerXml) };
			station.calculatedCapacity = new Flow { m3h = XmlConvert.ToDouble(xe["Q"].InnerXml) };
			station.Limited = Station.LimitFromXML(xe["State"].InnerText);

			if (xe["Pin"] != null)
			{
				station.calculatedPin = new Pressure { Pa = XmlConvert.ToDouble(xe["Pin"].InnerXml) };
			}
		}

		private static void ReadNodeCustomerResults(XmlElement xe, IList<Consumer> nodeConsumers)
		{
			int nodeConsumerId = XmlConvert.ToInt32(xe["Idx"].InnerXml);
			// Same lookup rules as for stations: no match skips the entry, duplicates throw.
			Consumer nodeConsumer = nodeConsumers.Where(nc => nc.Idx == nodeConsumerId).SingleOrDefault();
			if (nodeConsumer == null) return;

			nodeConsumer.P = new Pressure { Pa = XmlConvert.ToDouble(xe["P"].InnerXml) };
			nodeConsumer.Qcalc.m3h = XmlConvert.ToDouble(xe["Q"].InnerXml);
		}

		private static void ReadProfileCustomerResults(XmlElement xe, List<ProfileConsumer> profileConsumers)
		{
			// Looked up by EAN with a binary search, which needs the caller's EAN sort. The State
			// element is optional and parsed by enum name.
			ProfileConsumer profileCustomer =
				new ProfileConsumer { Code = (xe["EAN"].InnerXml) };
			int i = profileConsumers.BinarySearch(profileCustomer, new ProfileConsumer.ComparerByEan());
			if (i < 0) return;

			profileCustomer = profileConsumers[i]; //  customer from profileconsumers collection

			profileCustomer.P = new Pressure { Pa = XmlConvert.ToDouble(xe["P"].InnerXml) };
			profileCustomer.Qcalc = new Flow { m3h = XmlConvert.ToDouble(xe["Q"].InnerXml) };
			if (xe["State"] != null)
			{
				profileCustomer.cState = GreenPlusProfileStateFromXML(xe["State"].InnerXml);
			}

		}

		private static void ReadCapacityResults(XmlElement xe, SubGrid subGrid)
		{
			// Coordinates and nodes are derived from pipelines and valves before any results are
			// attached, but only when qt holds nothing yet.
			if (subGrid.qt.Count() == 0)	//Only when after importing, no results are loaded in qt
			{
				subGrid.UpdateCoordinates();
				subGrid.NodesFromPipelines(subGrid.Parent.CapacityOptions);
				subGrid.NodesFromValves();
			}
			XmlElement xe1;

			//	// Mains //
			//	( note that capacityresults.mainresults and capacityresults.stationresults are not initialized at this point )
			xe1 = xe["Mains"];
			if (xe1 != null)
			{
				// Sorts the subgrid's own pipeline list in place by Idx, so after this the list
				// order follows Idx rather than file order.
				subGrid.Pipelines.Sort(new Pipeline.IdxComparer());
				foreach (XmlElement mainResultXe in xe1)
				{
					ReadPipeLineResults(mainResultXe, subGrid.Pipelines);
				}
			}


			//	// Stations //
			//	( note that capacityresults.mainresults and capacityresults.stationresults are not initialized at this point )
			xe1 = xe["Stations"];
			if (xe1 != null)
			{
				foreach (XmlElement stationResultXe in xe1)
				{
					ReadStationResults(stationResultXe, subGrid.Stations);
				}
			}


			//	// Nodecustomers //
			//	( note that capacityresults.mainresults and capacityresults.stationresults are not initialized at this point )
			xe1 = xe["NodeCustomers"];
			if (xe1 != null)
			{
				foreach (XmlElement customerResultXe in xe1)
				{
					ReadNodeCustomerResults(customerResultXe, subGrid.Consumers);
				}
			}

			//	// Profilecustomers //
			//	
			xe1 = xe["ProfileCustomers"];
			if (xe1 != null)
			{
				// The same in-place sort, by EAN, so the binary search in
				// ReadProfileCustomerResults works.
				subGrid.ProfileConsumers.Sort(new ProfileConsumer.ComparerByEan());
				foreach (XmlElement customerResultXe in xe1)
				{
					ReadProfileCustomerResults(customerResultXe, subGrid.ProfileConsumers);
				}
			}
		}

		private static void ReadConnectionResults(XmlElement xe, SubGrid subGrid)
		{
			string code;
			// Sorted by EAN for the binary search below, also when no capacity results with
			// ProfileCustomers were read before in this subgrid.
			subGrid.ProfileConsumers.Sort(new ProfileConsumer.ComparerByEan());
			// Only ProfileCust children are read; other children are passed over.
			foreach (XmlElement profileCustomerXe in xe.SelectNodes("ProfileCust"))
			{
				code = profileCustomerXe["EAN"].InnerXml;
				int i = subGrid.ProfileConsumers.BinarySearch(new ProfileConsumer { Code = code }, new ProfileConsumer.ComparerByEan());
				ProfileConsumer p = i < 0 ? null : subGrid.ProfileConsumers[i];
				// An EAN with no matching consumer returns from the method, so any ProfileCust
				// entries after it are not read.
				if (p == null) return;
				// The connection point is converted to the display coordinate system; the
				// Automatic element is required.
				p.Connection = ReadPosition(profileCustomerXe["Position"]).ToCS(Conversion.DisplayCoordinateSystem);
				p.Autoconnected = XmlConvert.ToBoolean(profileCustomerXe["Automatic"].InnerXml);
			}
		}

		private static void ReadProfileResults(XmlElement xe, SubGrid subGrid)
		{
			// Timestamp is required and read as local time; Comment is optional and stays null
			// when missing.
			subGrid.profileResults = new ProfileResults
				{
					TimeStamp = XmlConvert.ToDateTime(xe["Timestamp"].InnerText, XmlDateTimeSerializationMode.Local),
					Comment = xe["Comment"]?.InnerXml,
				};
			foreach (XmlElement hourXe in xe.SelectNodes("Hours"))
			{
				// Each Hours element becomes one HourData whose capacity tables are built from the
				// subgrid's current element lists by SetCapacityResultsFromXML.
				ProfileResults.HourData h = new ProfileResults.HourData(subGrid);
				h.Temp.Celsius = XmlConvert.ToDouble(hourXe["Temp"].InnerXml);
				SetCapacityResultsFromXML(hourXe["HourlyData"], h.HourlyData);
				subGrid.profileResults.Hours.Add(h);
			}
		}

		private static void ReadResults(XmlElement xe, SubGrid subGrid)
		{
			XmlElement xe1;

			//	// Capacity results
			xe1 = xe["Capacity"];
			// Capacity results also set both result flags; ReadGrid then checks
			// ValidCalculationResults to recompute pipeline speeds. The blocks below are handled
			// in this fixed order whatever their order in the file.
			if (xe1 != null)
			{
				ReadCapacityResults(xe1, subGrid);
				subGrid.CalculationResults = true;
				subGrid.ValidCalculationResults = true;
			}

			//	// Connection results
			xe1 = xe["Connections"];
			if (xe1 != null)
			{
				ReadConnectionResults(xe1, subGrid);
			}

			//	// Profile results
			xe1 = xe["Profiles"];
			if (xe1 != null)
			{
				ReadProfileResults(xe1, subGrid);
			}

			//CML
			xe1 = xe["CML"];
			if (xe1 != null)
			{
				subGrid.cmlResults = GetCMLResultFromXML(xe1, subGrid);
			}

			//Green+
			xe1 = xe["Green"];
			if (xe1 != null)
			{
				subGrid.greenPlusResults = GetGreenPlusResult(xe1, subGrid);
			}
		}

		private static SubGrid ReadSubgrid()
		{
			// Scratch document used only to build nodes with ReadNode.
			XmlDocument xdoc = new XmlDocument();

			// Parent is set first because readers such as ReadProfileCustomers and
			// ReadCapacityResults reach the grid through it.
			SubGrid subGrid = new SubGrid { Parent = _grid };

			//	// Read each element and create corresponding collections //
			//

			//	while for subGrid
			while (_reader.MoveToContent() == XmlNodeType.Element)
			{
				// ReadNode builds the whole child element and moves the reader past it, so unknown
				// names are read and discarded. The loop ends when MoveToContent meets the SubGrid
				// end tag.
				XmlElement xe = (xdoc.ReadNode(_reader) as XmlElement);
				switch (xe.Name.ToLower())
				{
					case "description":
					{
						ReadDescription(xe, subGrid);
						break;
					}
					case "gas":
					{
						ReadGas(xe, subGrid);
						break;
					}
					case "materials":
					{
						ReadMaterials(xe, subGrid);
						break;
					}
					//	//		I.2.0 //
					case "smallcustomers":
					{
						ReadSmallCustomers(xe, subGrid);
						break;
					}
					//	//		I.2.1 //
					case "largecustomers":
					{
						ReadLargeCustomers(xe, subGrid);
						break;
					}
					case "profiles":
					{
						ReadFlowProfiles(xe, subGrid);
						break;
					}
					case "pressureprofiles":
					{
						ReadPressureProfiles(xe, subGrid);
						break;
					}
					case "yeartemperatures":
					{
						ReadYearTemperatures(xe, subGrid);
						break;
					}
					case "mains":
					{
						ReadMains(xe, subGrid);
						break;
					}
					case "valves":
					{
						ReadValves(xe, subGrid);
						break;
					}
					case "regulators":
					{
						ReadRegulators(xe, subGrid);
						break;
					}
					case "stations":
					{
						ReadStations(xe, subGrid);
						break;
					}
					case "nodecustomers":
					{
						ReadNodeCustomers(xe, subGrid);
						break;
					}
					case "profilecustomers":
					{
						ReadProfileCustomers(xe, subGrid);
						break;
					}
					case "heightnodes":
					{
						ReadHeightNodes(xe, subGrid);
						break;
					}
					case "cmldata":
					{
						SetSubGridCMLdataFromXML(xe, subGrid);
						break;
					}
					case "errorconditions":
					{
						ReadErrorConditions(xe, subGrid);
						break;
					}
					case "results":
					{
						ReadResults(xe, subGrid);
						break;
					}
				}
			}

			return (subGrid);
		}

		//CALLED BY readCapacityResults() and readSubgrid() and readGrid()
		private static Gas GetGasFromXML(XmlElement xe)
		{
			// Version52 and later add an optional Hi to the version40 format, version40 takes
			// density as stored, and anything older goes through GasFromOldVersion.
			if (_version >= XSDVersion.version52)
				return GasFromVersion52(xe);
			if (_version >= XSDVersion.version40)
				return GasFromVersion40(xe);
			return GasFromOldVersion(xe);
		}

		private static Gas GasFromVersion52(XmlElement xe)
		{
			Gas gas = GasFromVersion40(xe);
			// Hi is optional; without it the Gas keeps its initial value.
			if (xe["Hi"] != null)
			{
				gas.Hi = XmlConvert.ToDouble(xe["Hi"].InnerXml);
			}
			return gas;
		}

		private static Gas GasFromVersion40(XmlElement xe)
		{
			// Id, Dens, Visc, Z, RefP and RefT are required; Dens is used as the density at normal
			// conditions, RefP is absolute pressure in Pa and RefT is in Kelvin.
			Gas gas = new Gas
				{
					id = 0,
					Name = xe["Id"].InnerXml,
					DichtheidNormaalCondities = XmlConvert.ToDouble(xe["Dens"].InnerXml),//dichtheid standaard condities
					DynamischeViscositeit = XmlConvert.ToDouble(xe["Visc"].InnerXml),
					compressibility = XmlConvert.ToDouble(xe["Z"].InnerXml)
				};
			gas.PRef.PaAbs = XmlConvert.ToDouble(xe["RefP"].InnerXml);
			gas.TRef.Kelvin = XmlConvert.ToDouble(xe["RefT"].InnerXml);

			if (xe["Cp"] != null)
			{
				gas.Cp = XmlConvert.ToDouble(xe["Cp"].InnerXml);
			}
			if (xe["K"] != null)
			{
				gas.K = XmlConvert.ToDouble(xe["K"].InnerXml);
			}
			return gas;
		}

		/// <summary>
		/// Reads files before version40. Dens is multiplied by Gas.sm_air, Cp and K stay optional
		/// as in the version40 format, and the density is then rescaled from the file's reference
		/// conditions.
		/// </summary>
		private static Gas GasFromOldVersion(XmlElement xe)
		{
			//versions < 4.0

			Gas gas = new Gas
			{
				id = 0,
				Name = xe["Id"].InnerXml,
				DichtheidNormaalCondities = XmlConvert.ToDouble(xe["Dens"].InnerXml) * Gas.sm_air, //dichtheid t.o.v. lucht, 
				DynamischeViscositeit = XmlConvert.ToDouble(xe["Visc"].InnerXml),
				compressibility = XmlConvert.ToDouble(xe["Z"].InnerXml)
			};
			gas.PRef.PaAbs = XmlConvert.ToDouble(xe["RefP"].InnerXml);
			gas.TRef.Kelvin = XmlConvert.ToDouble(xe["RefT"].InnerXml);

			if (xe["Cp"] != null)
			{
				gas.Cp = XmlConvert.ToDouble(xe["Cp"].InnerXml);
			}
			if (xe["K"] != null)
			{
				gas.K = XmlConvert.ToDouble(xe["K"].InnerXml);
			}

			// A zero RefP is treated as Pressure.atm, which also keeps the rescaling below from
			// turning the density into zero.
			if (gas.PRef.PaAbs == 0)
				gas.PRef.PaAbs = Pressure.atm; //1 atm
			// Rescales to 273.15 K and Pressure.atm: with RefT 288.15 K and RefP equal to
			// Pressure.atm the density is multiplied by 273.15 / 288.15, about 0.948; with RefT
			// 273.15 K it stays unchanged.
			gas.DichtheidNormaalCondities = gas.DichtheidNormaalCondities * 273.15 / gas.TRef.Kelvin * gas.PRef.PaAbs / Pressure.atm;
			return gas;
		}

		//CALLED BY readSubgrid()
		private static SmallCustomerDefinition GetSmallCustomerDefinitionFromXML(XmlElement xe)
		{
			// Idx, Id and Qmax are required. Qbase defaults to a tenth of Qmax, so 2.5 m3/h gives
			// 0.25; Tmax and Tmin keep their initial values when absent.
			SmallCustomerDefinition smallCustomer = new SmallCustomerDefinition
				{
					id = XmlConvert.ToInt32(xe["Idx"].InnerXml),
					name = xe["Id"].InnerXml,
				};
			smallCustomer.qmax.m3h = XmlConvert.ToDouble(xe["Qmax"].InnerXml);
			if (xe["Qbase"] != null)
				smallCustomer.qbase.m3h = XmlConvert.ToDouble(xe["Qbase"].InnerXml);
			else smallCustomer.qbase.m3h = smallCustomer.qmax.m3h / 10;
			if (xe["Tmax"] != null)
				smallCustomer.tmax.Celsius = XmlConvert.ToDouble(xe["Tmax"].InnerXml);
			if (xe["Tmin"] != null)
				smallCustomer.tmin.Celsius = XmlConvert.ToDouble(xe["Tmin"].InnerXml);

			// The _E values are read only when Qmax_E is present; Qbase_E then defaults to a tenth
			// of Qmax_E.
			if (xe["Qmax_E"] != null)
			{
				smallCustomer.Qmax_E = XmlConvert.ToDouble(xe["Qmax_E"].InnerXml);
				if (xe["Qbase_E"] != null)
					smallCustomer.Qbase_E = XmlConvert.ToDouble(xe["Qbase_E"].InnerXml);
				else
					smallCustomer.Qbase_E = smallCustomer.Qmax_E / 10;
			}

			return smallCustomer;
		}

		//CALLED BY readSubgrid()
		private static Consumer GetConsumerFromXML(XmlElement ex, IList<LargeCustomerDefinition> largeCustomerDefinitions)
		{
			Consumer nodeConsumer = new Consumer();

			// Idx, Id and Name are optional, while Position, LCidx and Q are required.
			if (ex["Idx"] != null)
			{
				nodeConsumer.Idx = XmlConvert.ToInt32(ex["Idx"].InnerXml);
			}
			if (ex["Id"] != null)
			{
				nodeConsumer.Code = ex["Id"].InnerXml;
			}
			if (ex["Name"] != null)
			{
				nodeConsumer.Name = ex["Name"].InnerXml;
			}

			nodeConsumer.OriginalPosition = ReadPosition(ex["Position"]);
			// LCidx is one-based and taken as a list position: LCidx 1 selects element 0, whatever
			// id the definitions carry. Profile consumers, by contrast, match LCidx against the id
			// values.
			int lcidx = XmlConvert.ToInt32(ex["LCidx"].InnerXml) - 1;
			nodeConsumer.largeCustomerDefinition = largeCustomerDefinitions[lcidx];
			nodeConsumer.q.m3h = XmlConvert.ToDouble(ex["Q"].InnerXml);
			if (ex["Q_E"] != null)
			{
				nodeConsumer.Q_E = XmlConvert.ToDouble(ex["Q_E"].InnerXml);
			}
			return nodeConsumer;
		}

		//CALLED BY readSubgrid()
		private static Station GetStationFromXML(XmlElement ex, IList<DrukProfile> pressureProfiles, IList<Regulator> regulators)
		{
			Station station = new Station();

			// Idx, Position and P are required; Qmax and Qmin are read in m3/s.
			station.Idx = XmlConvert.ToInt32(ex["Idx"].InnerXml);
			if (ex["Id"] != null)
			{
				station.Code = ex["Id"].InnerXml;
			}
			if (ex["Name"] != null)
			{
				station.Name = ex["Name"].InnerXml;
			}
			station.OriginalPosition = ReadPosition(ex["Position"]);
			station.p.Pa = XmlConvert.ToDouble(ex["P"].InnerXml);

			if (ex["Qmax"] != null)
			{	// if not bypass
				station.qmax.m3s = XmlConvert.ToDouble(ex["Qmax"].InnerXml);
			}
			if (ex["Qmin"] != null)
			{	// if not bypass
				station.qmin.m3s = XmlConvert.ToDouble(ex["Qmin"].InnerXml);
			}
			if (ex["Qmax_E"] != null)
			{
				station.Qmax_E = XmlConvert.ToDouble(ex["Qmax_E"].InnerXml);
			}
			if (ex["Qmin_E"] != null)
			{
				station.Qmin_E = XmlConvert.ToDouble(ex["Qmin_E"].InnerXml);
			}
			if (ex["State"] != null)
			{
				station.State = StationStateFromXML(ex["State"]);
			}
			if (ex["Regulator"] != null)
			{
				// Reading the Regulator element also writes station.pin, which the final copy into
				// calculatedPin relies on; without a Regulator element pin keeps its initial
				// value.
				station.regulator = GetRegulatorFromXML(ex["Regulator"], station, regulators);
			}
			if (ex["CMLData"] != null)
			{
				station.CMLdata = GetCMLStationDataFromXML(ex["CMLData"]);
			}
			if (ex["Profile"] != null)
			{   
                int profileIdx = XmlConvert.ToInt32(ex["Profile"].InnerXml);
				// Profile must name an existing pressure-profile idx, since First throws when none
				// matches.
				station.PressureProfile = pressureProfiles.Where(p => p.idx == profileIdx).First();
			}

			station.calculatedPin.Pa = station.pin.Pa; //to have default values and avoid 0 pressures in calckgd after import

			return (station);
		}

		//CALLED BY getStationFromXML()
		private static Regulator GetRegulatorFromXML(XmlElement ex, Station station, IList<Regulator> regulators)
		{
			// Returns the regulator whose idx equals RegIdx, or null when RegIdx is absent; First
			// throws when no regulator has that idx. Pin is required and goes onto the station,
			// Vp_ref only when present.
			Regulator regulator = null;

			if (ex["RegIdx"] != null)
			{
                int regulatorIdx = XmlConvert.ToInt32(ex["RegIdx"].InnerXml);
				regulator = regulators.Where(r => r.idx == regulatorIdx).First();
			}

			station.pin.Pa = XmlConvert.ToDouble(ex["Pin"].InnerXml);
			if (ex["Vp_ref"] != null) station.Vp_ref = XmlConvert.ToDouble(ex["Vp_ref"].InnerXml);

			return (regulator);
		}
		private static void SetCapacitySettingsFromXML(XmlElement ex, CapacityOptions capacityOptions)
		{
			// The first five values are required; the Use flags are optional and keep their
			// current values when absent. Element and property names differ in two places:
			// ConnectionTolerance feeds ProfileTolerance and UseForAll feeds UseAllSubgrids. The
			// CML settings reuse this for their own capacity options.
			capacityOptions.DayTemperature.Celsius = XmlConvert.ToDouble(ex["DayTemperature"].InnerXml);
			capacityOptions.GasTemperature.Celsius = XmlConvert.ToDouble(ex["GasTemperature"].InnerXml);
			capacityOptions.Accuracy = XmlConvert.ToDouble(ex["Accuracy"].InnerXml);
			capacityOptions.ConnectivityTolerance.m = XmlConvert.ToDouble(ex["ConnectivityTolerance"].InnerXml);
			capacityOptions.ProfileTolerance.m = XmlConvert.ToDouble(ex["ConnectionTolerance"].InnerXml);
			if (ex["UseProjected"] != null)
				capacityOptions.UseProjected = XmlConvert.ToBoolean(ex["UseProjected"].InnerXml);
			if(ex["UseHeight"] != null)
				capacityOptions.UseHeight = XmlConvert.ToBoolean(ex["UseHeight"].InnerXml);
			if (ex["UseRegulators"] != null)
				capacityOptions.UseRegulators = XmlConvert.ToBoolean(ex["UseRegulators"].InnerXml);
			if (ex["UseStationLimits"] != null)
				capacityOptions.UseStationLimits = XmlConvert.ToBoolean(ex["UseStationLimits"].InnerXml);
			if (ex["UseExternalDemand"] != null)
				capacityOptions.UseExternalDemand = XmlConvert.ToBoolean(ex["UseExternalDemand"].InnerXml);
			if (ex["UseExternalPressure"] != null)
				capacityOptions.UseExternalPressure = XmlConvert.ToBoolean(ex["UseExternalPressure"].InnerXml);
			if (ex["UseForAll"] != null)
				capacityOptions.UseAllSubgrids = XmlConvert.ToBoolean(ex["UseForAll"].InnerXml);
		}

		//CALLED BY readSubgrid()
		private static MaterialFamily GetMaterialFamilyFromXML(XmlElement ex)
		{
			MaterialFamily mat = new MaterialFamily();

			// Idx and Id are both required.
			mat.Idx = XmlConvert.ToInt32(ex["Idx"].InnerXml);
			mat.name = ex["Id"].InnerXml;

			return (mat);
		}

		//CALLED BY readSubgrid() after readMaterialName()
		private static MaterialDiameter GetMaterialDiameterFromXML(XmlElement xe, IList<MaterialFamily> materialFamilyList)
		{
			MaterialDiameter matdiam = new MaterialDiameter();

			matdiam.Idx = XmlConvert.ToInt32(xe["Idx"].InnerXml);
			string name = xe["Id"].InnerXml;
			matdiam.name = name;
			// MatIdx must match a family already read, since First throws otherwise; the lambda
			// parses MatIdx again for each family it tests.
			matdiam.materialFamily = materialFamilyList.Where(item => item.Idx == XmlConvert.ToInt32(xe["MatIdx"].InnerXml)).First();
			matdiam.insideDiameter.m = XmlConvert.ToDouble(xe["Diameter"].InnerXml);
			matdiam.roughness.m = XmlConvert.ToDouble(xe["Roughness"].InnerXml);
			if (xe["CMLdata"] != null)
			{
				matdiam.CMLdata = GetCMLMainDataFromXML(xe["CMLdata"]);
			}
			// An empty Id gets a generated name of family name plus inside diameter in mm: family
			// A with 0.1 m gives "A 100".
			if (string.IsNullOrEmpty(name))
			{
				matdiam.name = String.Format("{0} {1}", matdiam.FamilyName, matdiam.insideDiameter.mm);
			}
			return matdiam;
		}

		//CALLED BY readPipelineFromXML()
		private static SmallCustomer GetSmallCustomerFromXML(XmlElement xe, IList<SmallCustomerDefinition> smallCustomerDefinitions)
		{
			SmallCustomer sc = new SmallCustomer();

			// SCidx is matched against definition id values, not list positions; First throws when
			// none matches. N is read as a double, so fractional counts are kept.
			int scidx = XmlConvert.ToInt32(xe["SCidx"].InnerXml);
			sc.smallCustomerDefinition = smallCustomerDefinitions.First(item => item.id == scidx);
			sc.count = XmlConvert.ToDouble(xe["N"].InnerXml);

			return sc;
		}

		//CALLED BY readSubgrid()
		private static Pipeline GetPipelineFromXML(XmlElement xe, Materials materials, IList<SmallCustomerDefinition> smallCustomerDefinitions)
		{
			Pipeline pipeline = new Pipeline();

			// Idx and Trajectory are required; Id and Name are optional.
			pipeline.Idx = XmlConvert.ToInt32(xe["Idx"].InnerXml);

			if (xe["Id"] != null)
			{
				pipeline.Code = xe["Id"].InnerXml;
			}
			if (xe["Name"] != null)
			{
				pipeline.Name = xe["Name"].InnerXml;
			}
			//	maybe take "Tr" as trajectory, disregarding GML-definition
			pipeline.OCoordinates = ReadPositions(xe["Trajectory"]);
			// A trajectory needs at least two points, otherwise a FormatException built from
			// Pipeline10 names the pipeline.
			if (pipeline.OCoordinates.Count <= 1)
			{
				throw (new FormatException(String.Format(Messages.Pipeline10, pipeline.Name)));
			}
			int matDiamIdx = XmlConvert.ToInt32(xe["MatDiamIdx"].InnerXml);


			// The material diameter is looked up by its Idx through Materials.Find.
			pipeline.material = materials.Find(matDiamIdx);

			XmlElement mainCustListXe = xe["MainCustList"];
			if (mainCustListXe != null)
			{
				foreach (XmlElement mainCustXe in mainCustListXe)
				{
					SmallCustomer sc = GetSmallCustomerFromXML(mainCustXe, smallCustomerDefinitions);
					pipeline.AddSmallCustomer(sc);
				}
			}

			XmlElement xmlLength = xe["L"];
			// When L is missing the length is computed from the coordinates assigned above, which
			// is why they are set first.
			pipeline.length.m = (xmlLength == null) ? pipeline.CalculateLength().m : XmlConvert.ToDouble(xe["L"].InnerXml);

			if(xe["State"] != null)
			{
				pipeline.state = PipelineStateFromXML(xe["State"]);
			}
			if (xe["Year"] != null)
			{
				pipeline.year = XmlConvert.ToInt32(xe["Year"].InnerXml);
			}
			if (xe["CMLdata"] != null)
			{
				pipeline.CMLdata = GetCMLMainDataFromXML(xe["CMLdata"]);
			}

			return (pipeline);
		}

		//CALLED BY ReadSubgrid(): For backwards compatibility valves are read from file and will appear in a layer
		private static Valve GetValveFromXML(XmlElement xe)
		{
			// Id and Name are optional; Position and Closed are required.
			var valve = new Valve();

			if (xe["Id"] != null)
			{
				valve.Code = xe["Id"].InnerXml;
			}
			if (xe["Name"] != null)
			{
				valve.Name = xe["Name"].InnerXml;
			}

			valve.OriginalPosition = ReadPosition(xe["Position"]);
			// True gives Closed and false gives Opened.
			if (XmlConvert.ToBoolean(xe["Closed"].InnerXml))
			{
				valve.state = Valve.eState.Closed;
			}
			else
			{
				valve.state = Valve.eState.Opened;
			}

			return valve;
		}

		//CALLED BY ReadSubgrid()
		private static Regulator GetRegulatorFromXML(XmlElement xe)
		{
			Regulator regulator = new Regulator();
			// Idx and Id are required. Inside ReferenceData, AC and VpQrList are required and
			// Vp_AC is optional.
			regulator.idx = XmlConvert.ToInt32(xe["Idx"].InnerXml);
			regulator.name = xe["Id"].InnerXml;

			XmlElement refXe = xe["ReferenceData"];
			if (refXe != null)
			{
				regulator.AC = XmlConvert.ToDouble(refXe["AC"].InnerXml);
				if (refXe["Vp_AC"] != null)
					regulator.VpAC = XmlConvert.ToDouble(refXe["Vp_AC"].InnerXml);
				XmlElement VpQrListXe = refXe["VpQrList"];
				// The table is cleared and rebuilt as [Vp, Qr] pairs in file order.
				regulator.ValvePositionFlowTable.Clear();
				foreach (XmlNode VpQrXe in VpQrListXe)
				{
					double[] vpQr = new double[2];
					vpQr[0] = XmlConvert.ToDouble(VpQrXe["Vp"].InnerXml);
					vpQr[1] = XmlConvert.ToDouble(VpQrXe["Qr"].InnerXml);
					regulator.ValvePositionFlowTable.Add(vpQr);
				}
			}
			// KG wins when both are present; otherwise KGdef supplies the nominal flow and outlet
			// and inlet pressures.
			if (xe["KG"] != null)
			{
				regulator.KG = XmlConvert.ToDouble(xe["KG"].InnerXml);
			}
			else if (xe["KGdef"] != null)
			{
				XmlElement KGdef = xe["KGdef"];
				regulator.nominalCapacity.m3h = XmlConvert.ToDouble(KGdef["Q_nom"].InnerXml);
				regulator.nominalOutletPressure.Pa = XmlConvert.ToDouble(KGdef["Pout_nom"].InnerXml);
				regulator.nominalInletPressure.Pa = XmlConvert.ToDouble(KGdef["Pin_nom"].InnerXml);
			}

			return regulator;
		}

		//CALLED BY ReadSubgrid()
		private static HeightNode GetHeightNodeFromXML(XmlElement xe)
		{
			var heightNode = new HeightNode();

			// Position and Height are required; Id and Name are optional.
			heightNode.OriginalPosition = ReadPosition(xe["Position"]);
			heightNode.height.m = XmlConvert.ToDouble(xe["Height"].InnerXml);
			if (xe["Id"] != null)
			{
				heightNode.Code = xe["Id"].InnerXml;
			}
			if (xe["Name"] != null)
			{
				heightNode.Name = xe["Name"].InnerXml;
			}

			return heightNode;
		}

		//CALLED BY ReadSubgrid(): For backwards compatibility postits are read from file and will appear in a layer
		private static PostIt GetPostItFromXML(XmlElement xe)
		{
			var postIt = new PostIt();

			// TimeStamp is read only from version52 on and only when present, as local time.
			if (_version >= XSDVersion.version52 && xe["TimeStamp"] != null)
			{
				postIt.TimeStamp = XmlConvert.ToDateTime(xe["TimeStamp"].InnerXml, XmlDateTimeSerializationMode.Local);
			}
			// ShortText, FullText, Position and Visible are required.
			postIt.ShortText = xe["ShortText"].InnerXml;
			postIt.FullText = xe["FullText"].InnerXml;
			postIt.OriginalPosition = ReadPosition(xe["Position"]);
			postIt.Visible = XmlConvert.ToBoolean(xe["Visible"].InnerXml);

			return postIt;
		}

		//CALLED BY readCapacityResults()
		private static CapacityResult GetCapacityResultsFromXML(XmlElement xe, SubGrid subGrid)
		{
			// The result is bound to the subgrid first, since SetCapacityResultsFromXML builds its
			// tables from Parent.
			CapacityResult cr = new CapacityResult { Parent = subGrid };
			SetCapacityResultsFromXML(xe, cr);
			return cr;
		}

		private static void SetCapacityResultsFromXML(XmlElement xe, CapacityResult capacityResults)
		{
			SubGrid subGrid = capacityResults.Parent;
			// Every pipeline, station, node consumer and profile consumer gets an empty result
			// entry first, so elements missing from the XML still have entries with default
			// values.
			capacityResults.MainResults = subGrid.Pipelines.ToDictionary(x => x, x => new MainResult());
			capacityResults.StationResults = subGrid.Stations.ToDictionary(x => x, x => new StationResult());
			capacityResults.NodeConsumerResults = subGrid.Consumers.ToDictionary(x => x, x => new NodeConsumerResult());
			capacityResults.ProfileConsumerResults = subGrid.ProfileConsumers.ToDictionary(x => x, x => new ProfileConsumerResult());

			capacityResults.TimeStamp = XmlConvert.ToDateTime(xe["Timestamp"].InnerXml, XmlDateTimeSerializationMode.Unspecified);//NOTE: depends on remark for timestamp in schema
			var elem = xe["Comment"];
			if (elem != null)
			{
				capacityResults.Comment = elem.InnerXml;
			}

			XmlElement xe1;

			//	// Mains //
			xe1 = xe["Mains"];
			if (xe1 != null)
			{
				foreach (XmlElement mainResultXe in xe1)
				{
					// Idx is one-based and used as a list position: Idx 4 picks the fourth
					// pipeline in the subgrid's current order, which ReadCapacityResults has
					// sorted by Idx when capacity results with mains were read.
					Pipeline pipeline = subGrid.Pipelines[XmlConvert.ToInt32(mainResultXe["Idx"].InnerXml) - 1];
					MainResult pr = capacityResults.MainResults[pipeline];
					pr.P1.Pa = XmlConvert.ToDouble(mainResultXe["P1"].InnerXml);
					pr.P2.Pa = XmlConvert.ToDouble(mainResultXe["P2"].InnerXml);
					pr.Q.m3h = XmlConvert.ToDouble(mainResultXe["Q"].InnerXml);
				}
			}

			//	// Stations //
			xe1 = xe["Stations"];
			if (xe1 != null)
			{
				foreach (XmlElement stationResultXe in xe1)
				{
					// Stations are picked by position the same way, in the order the subgrid holds
					// them.
					Station station = subGrid.Stations[XmlConvert.ToInt32(stationResultXe["Idx"].InnerXml) - 1];
					StationResult sr = capacityResults.StationResults[station];

					sr.P.Pa = XmlConvert.ToDouble(stationResultXe["P"].InnerXml);
					sr.Q.m3h = XmlConvert.ToDouble(stationResultXe["Q"].InnerXml);
					sr.Ss = Station.LimitFromXML(stationResultXe["State"].InnerXml);
					if (stationResultXe["Pin"] != null)
					{
						sr.Pin.Pa = XmlConvert.ToDouble(stationResultXe["Pin"].InnerXml);
					}
				}
			}

			//	// Nodecustomers //
			xe1 = xe["NodeCustomers"];
			if (xe1 != null)
			{
				foreach (XmlElement customerResultXe in xe1)
				{
					// Node consumers are also picked by one-based position.
					Consumer customer = subGrid.Consumers[XmlConvert.ToInt32(customerResultXe["Idx"].InnerXml) - 1];
					NodeConsumerResult cr = capacityResults.NodeConsumerResults[customer];
					cr.P.Pa = XmlConvert.ToDouble(customerResultXe["P"].InnerXml);
					cr.Q.m3h = XmlConvert.ToDouble(customerResultXe["Q"].InnerXml);
				}
			}

			//	// Profile customers //
			//	//first loop through the connections to the node and store the pressure and flow in the connections
			xe1 = xe["ProfileCustomers"];
			if (xe1 != null)
			{
				if (xe1.HasChildNodes == true)
				{
					// In-place EAN sort for the binary search below; results for EANs not in the
					// subgrid are skipped.
					subGrid.ProfileConsumers.Sort(new ProfileConsumer.ComparerByEan());

					foreach (XmlElement customerResultXe in xe1)
					{
						ProfileConsumer customer =
							new ProfileConsumer { Code = (customerResultXe["EAN"].InnerXml) };
						int i = subGrid.ProfileConsumers.BinarySearch(customer, new ProfileConsumer.ComparerByEan());
						if (i >= 0)
						{
							ProfileConsumerResult cr = capacityResults.ProfileConsumerResults[subGrid.ProfileConsumers[i]];
							cr.P.Pa = XmlConvert.ToDouble(customerResultXe["P"].InnerXml);
							cr.Q.m3h = XmlConvert.ToDouble(customerResultXe["Q"].InnerXml);
							// The state defaults to supplying and is replaced only when a State
							// element exists.
							cr.Cs = GreenPlus.eState.supplying;
							if (customerResultXe["State"] != null)
							{
								cr.Cs = GreenPlusProfileStateFromXML(customerResultXe["State"].InnerXml);
							}
						}
					}
				}
			}
		}

		private static CML.StationDataType GetCMLStationDataFromXML(XmlElement ex)
		{
			// Builds a new station data object and fills it through SetCMLStationDataFromXML.
			CML.StationDataType cmlStationData = new CML.StationDataType();
			SetCMLStationDataFromXML(ex, cmlStationData);
			return cmlStationData;
		}

		private static void SetCMLStationDataFromXML(XmlElement ex, CML.StationDataType cmlStationData)
		{
			// FailRate, DownTime as an XML duration, and a Layout holding all eight components are
			// required.
			cmlStationData.FailRate = XmlConvert.ToDouble(ex["FailRate"].InnerXml);
			cmlStationData.DownTime = XmlConvert.ToTimeSpan(ex["DownTime"].InnerXml);
			XmlElement layout = ex["Layout"];
			cmlStationData.Reg1 = GetCMLComponentDataFromXML(layout["Reg1"]);
			cmlStationData.Mon1 = GetCMLComponentDataFromXML(layout["Mon1"]);
			cmlStationData.Sa11 = GetCMLComponentDataFromXML(layout["Sa11"]);
			cmlStationData.Sa12 = GetCMLComponentDataFromXML(layout["Sa12"]);
			cmlStationData.Reg2 = GetCMLComponentDataFromXML(layout["Reg2"]);
			cmlStationData.Mon2 = GetCMLComponentDataFromXML(layout["Mon2"]);
			cmlStationData.Sa21 = GetCMLComponentDataFromXML(layout["Sa21"]);
			cmlStationData.Sa22 = GetCMLComponentDataFromXML(layout["Sa22"]);

			// Inspections are replaced, not appended, so a reused object ends up with only the
			// file's inspections.
			cmlStationData.Inspections.Clear();
			XmlElement ex2 = ex["Inspections"];
			foreach (CML.Inspection performedInspection in GetCMLInspectionFromXML(ex2))
			{
				cmlStationData.Inspections.Add(performedInspection);
			}
		}

		private static CML.ComponentDataType GetCMLComponentDataFromXML(XmlElement xe)
		{
			// Used, FailOpen and FailClose are all required.
			CML.ComponentDataType component = new CML.ComponentDataType
				{
					Used = XmlConvert.ToBoolean(xe["Used"].InnerXml),
					FailOpen = XmlConvert.ToDouble(xe["FailOpen"].InnerXml),
					FailClose = XmlConvert.ToDouble(xe["FailClose"].InnerXml),
				};
			return component;
		}

		private static IList<CML.Inspection> GetCMLInspectionFromXML(XmlElement xe)
		{
			// Inspections are stored as a flat run of sibling elements, and each Functional starts
			// a new record after storing the previous one. Functional, Start, Interval,
			// Functional, Start gives two inspections, the second without an Interval. A Start or
			// Interval before the first Functional has no record to write into and throws.
			List<CML.Inspection> l = new List<CML.Inspection>();
			CML.Inspection inspectionData = null;

			foreach (XmlElement en in xe)
			{
				switch (en.LocalName)
				{
					case "Functional":
					{
						if (inspectionData != null)
							l.Add(inspectionData);
						inspectionData = new CML.Inspection();
						inspectionData.Functional = XmlConvert.ToBoolean(en.InnerXml);
						break;
					}
					case "Start":
					{
						inspectionData.Start = XmlConvert.ToInt32(en.InnerXml);
						break;
					}
					case "Interval":
					{
						inspectionData.Interval = XmlConvert.ToInt32(en.InnerXml);
						break;
					}
				}
			}
			// Stores the last open record, since no later Functional did.
			if (inspectionData != null)
				l.Add(inspectionData);

			return l;
		}

		private static void SetCMLSettingsFromXML(XmlElement xe, XSDVersion version, CML.Settings setting)
		{
			// Every element is required, including the nested default mains, stations, climate and
			// capacity settings, which fill objects the settings already hold.
			setting.Comments = xe["Comments"].InnerXml;
			setting.UseStations = XmlConvert.ToBoolean(xe["UseStations"].InnerXml);
			setting.UseMains = XmlConvert.ToBoolean(xe["UseMains"].InnerXml);
			setting.UseClimate = XmlConvert.ToBoolean(xe["UseClimate"].InnerXml);
			setting.UseDefaultStations = XmlConvert.ToBoolean(xe["UseDefaultStations"].InnerXml);
			setting.UseDefaultMains = XmlConvert.ToBoolean(xe["UseDefaultMains"].InnerXml);
			setting.UseDefaultClimate = XmlConvert.ToBoolean(xe["UseDefaultClimate"].InnerXml);
			setting.UseStationModel = XmlConvert.ToBoolean(xe["UseStationModel"].InnerXml);
			setting.UseIterativeCutoff = XmlConvert.ToBoolean(xe["UseIterativeCutoff"].InnerXml);
			setting.UseMainSampling = XmlConvert.ToBoolean(xe["UseMainSampling"].InnerXml);
			setting.UseTemperatureTails = XmlConvert.ToBoolean(xe["UseTemperatureTails"].InnerXml);
			setting.FirstWeek = XmlConvert.ToInt32(xe["FirstWeek"].InnerXml);
			setting.LastWeek = XmlConvert.ToInt32(xe["LastWeek"].InnerXml);

			setting.LowerTemperature.Celsius = XmlConvert.ToDouble(xe["LowerTemperature"].InnerXml);
			setting.UpperTemperature.Celsius = XmlConvert.ToDouble(xe["UpperTemperature"].InnerXml);
			setting.TemperatureIntervals = XmlConvert.ToInt32(xe["TemperatureIntervals"].InnerXml);
			SetCMLMainDataFromXML(xe["DefaultHighPressureMains"], setting.DefaultHighPressureMains);
			SetCMLMainDataFromXML(xe["DefaultLowPressureMains"], setting.DefaultLowPressureMains);
			SetCMLStationDataFromXML(xe["DefaultStations"], setting.DefaultStations);
			SetCMLClimateDataFromXML(xe["DefaultClimate"], setting.DefaultClimate);
			SetCapacitySettingsFromXML(xe["CapacitySettings"], setting.CapacitySettings);
		}

		private static CML.MainDataType GetCMLMainDataFromXML(XmlNode cmlMainDataNode)
		{
			CML.MainDataType cmlMainData = new CML.MainDataType();
			SetCMLMainDataFromXML(cmlMainDataNode, cmlMainData);
			return cmlMainData;
		}

		private static void SetCMLMainDataFromXML(XmlNode cmlMainDataNode, CML.MainDataType maindata)
		{
			// FailRate and DownTime are required; LeakSize is optional.
			maindata.FailRate = XmlConvert.ToDouble(cmlMainDataNode["FailRate"].InnerXml);
			maindata.DownTime = XmlConvert.ToTimeSpan(cmlMainDataNode["DownTime"].InnerXml);
			if (cmlMainDataNode["LeakSize"] != null)
				maindata.LeakSize = XmlConvert.ToDouble(cmlMainDataNode["LeakSize"].InnerXml);
		}

		private static void SetCMLClimateDataFromXML(XmlNode cmlClimateNode, CML.ClimateDataType cmlClimateData)
		{
			// Damp and Drms are stored as fractions of a 364-day span: 0.25 becomes 91 days. Tamp
			// and Trms are set through Kelvin while Tavg and Tdig use Celsius.
			cmlClimateData.Id = cmlClimateNode["Id"].InnerXml;
			cmlClimateData.Tavg.Celsius = XmlConvert.ToDouble(cmlClimateNode["Tavg"].InnerXml);
			cmlClimateData.Tamp.Kelvin = XmlConvert.ToDouble(cmlClimateNode["Tamp"].InnerXml);
			cmlClimateData.Damp = TimeSpan.FromDays(364 * XmlConvert.ToDouble(cmlClimateNode["Damp"].InnerXml));
			cmlClimateData.Trms.Kelvin = XmlConvert.ToDouble(cmlClimateNode["Trms"].InnerXml);
			cmlClimateData.Drms = TimeSpan.FromDays(364 * XmlConvert.ToDouble(cmlClimateNode["Drms"].InnerXml));
			cmlClimateData.Tdig.Celsius = XmlConvert.ToDouble(cmlClimateNode["Tdig"].InnerXml);
		}

		private static CML.Results GetCMLResultFromXML(XmlElement xe, SubGrid sg)
		{
			// Nodes, Mains and Stations are all required, since HasChildNodes is called on each;
			// each holds a flat sequence of value elements grouped into records, as with
			// inspections.
			CML.Results results = new CML.Results();
			// A sorted copy is searched, so the subgrid's own pipeline order is left untouched.
			var pipelines = sg.Pipelines.ToList();
			pipelines.Sort(new Pipeline.IdxComparer());
			XmlElement xe1;

			//nodes
			xe1 = xe["Nodes"];
			if (xe1.HasChildNodes)
			{
				results.Nodes = new List<CML.NodeResult>();
				CML.NodeResult nr = null;
				foreach (XmlElement node in xe1)
				{
					switch (node.LocalName)
					{
						// Pos starts a node record and MLm adds it to the list, so a record
						// without MLm is never added.
						case "Pos":
						{
							nr = new CML.NodeResult();
							nr.Pos = ReadPosition(node);
							break;
						}
						case "Second":
						{
							nr.Second = XmlConvert.ToBoolean(node.InnerXml);
							break;
						}
						case "Customers":
						{
							nr.Customers = XmlConvert.ToDouble(node.InnerXml);
							break;
						}
						case "MLc":
						{
							nr.MLc = XmlConvert.ToDouble(node.InnerXml);
							break;
						}
						case "MLs":
						{
							nr.MLs = XmlConvert.ToDouble(node.InnerXml);
							break;
						}
						case "MLm":
						{
							nr.MLm = XmlConvert.ToDouble(node.InnerXml);
							results.Nodes.Add(nr);
							break;
						}
					}
				}
			}

			//mains
			xe1 = xe["Mains"];
			if (xe1.HasChildNodes)
			{
				results.Mains = new List<CML.MainResult>();
				CML.MainResult mr = null;
				foreach (XmlElement main in xe1)
				{
					switch (main.LocalName)
					{
						// Idx starts a main record. When no pipeline has that Idx the record keeps
						// the Idx it was created with, yet it is still added at Ncust2.
						case "Idx":
						{
							mr = new CML.MainResult();
							//there is already only one value in the container, so we don't need the if-else, but it gives extra certinty
							int idx = XmlConvert.ToInt32(main.InnerXml);
							int i = pipelines.BinarySearch(new Pipeline { Idx = idx }, new Pipeline.IdxComparer());
							if (i < 0)
								break;
							mr.Idx = pipelines[i];
							break;
						}
						case "ML":
						{
							mr.ML = XmlConvert.ToDouble(main.InnerXml);
							break;
						}
						case "CML":
						{
							mr.CML = XmlConvert.ToDouble(main.InnerXml);
							break;
						}
						case "Ncust1":
						{
							mr.Ncust1 = XmlConvert.ToDouble(main.InnerXml);
							break;
						}
						case "Ncust2":
						{
							mr.Ncust2 = XmlConvert.ToDouble(main.InnerXml);
							results.Mains.Add(mr);
							break;
						}
					}
				}
			}

			//stations
			xe1 = xe["Stations"];
			if (xe1.HasChildNodes)
			{
				results.Stations = new List<CML.StationResult>();
				CML.StationResult sr = null;
				foreach (XmlElement station in xe1)
				{
					switch (station.LocalName)
					{
						// SingleOrDefault leaves Idx null when no station matches and throws when
						// two do; CML adds the record.
						case "Idx":
						{
							sr = new CML.StationResult();
							int pidx = XmlConvert.ToInt32(station.InnerXml);
							sr.Idx = sg.Stations.Where(p => p.Idx == pidx).SingleOrDefault();
							break;
						}
						case "ML":
						{
							sr.ML = XmlConvert.ToDouble(station.InnerXml);
							break;
						}
						case "CML":
						{
							sr.CML = XmlConvert.ToDouble(station.InnerXml);
							results.Stations.Add(sr);
							break;
						}
					}
				}
			}

			return results;
		}

		private static void SetSubGridCMLdataFromXML(XmlElement xe, SubGrid subGrid)
		{
			// All four values are optional and keep the subgrid's current values when absent.
			if (xe["Climate"] != null)
			{
				SetCMLClimateDataFromXML(xe["Climate"], subGrid.Climate);
			}
			if (xe["Pmin"] != null)
			{
				subGrid.CMLpmin.Pa = XmlConvert.ToDouble(xe["Pmin"].InnerXml);
			}
			if (xe["Pminmin"] != null)
			{
				subGrid.CMLpminmin.Pa = XmlConvert.ToDouble(xe["Pminmin"].InnerXml);
			}
			if (xe["Fmin"] != null)
			{
				subGrid.CMLfmin = XmlConvert.ToDouble(xe["Fmin"].InnerXml);
			}
		}

		private static void SetProfileSettingsFromXML(XmlElement xe, ProfileSettings profileSettings)
		{
			// The period dates use Convert.ToDateTime, which parses with the current culture,
			// while the other values use XmlConvert; every element here is required.
			profileSettings.Start = Convert.ToDateTime(xe["Period"]["Start"].InnerXml);
			profileSettings.End = Convert.ToDateTime(xe["Period"]["End"].InnerXml);
			profileSettings.UsePeakHour = XmlConvert.ToBoolean(xe["UsePeakHour"].InnerText);
			profileSettings.PeakHour = XmlConvert.ToInt32(xe["PeakHour"].InnerText);
			profileSettings.Interval = XmlConvert.ToInt32(xe["Interval"].InnerText);
			profileSettings.UseYearTemp = XmlConvert.ToBoolean(xe["UseYearTemp"].InnerText);
			profileSettings.UseSYC = XmlConvert.ToBoolean(xe["UseSYC"].InnerText);
		}

		private static void SetGreenPlusSettingsFromXML(XmlElement xe, GreenPlus.Settings greenPlusSettings)
		{
			// The calculation type starts as basic. Up to version50 two booleans choose it, and
			// when both are true bounds wins because it is checked last; later files name the enum
			// member in CalculationType.
			greenPlusSettings.GreenPlusCalculationtype = GreenPlus.eGreenPlusCalculationType.basic;
			if (_version <= XSDVersion.version50)
			{
				if (xe["CalcJump"] != null)
				{
					var b = XmlConvert.ToBoolean(xe["CalcJump"].InnerXml);
					if (b) greenPlusSettings.GreenPlusCalculationtype = GreenPlus.eGreenPlusCalculationType.jump;
				}
				if (xe["CalcTemperatureLimits"] != null)
				{
					var b = XmlConvert.ToBoolean(xe["CalcTemperatureLimits"].InnerXml);
					if (b) greenPlusSettings.GreenPlusCalculationtype = GreenPlus.eGreenPlusCalculationType.bounds;
				}
			}
			else if (xe["CalculationType"] != null)
			{
				// Enum.Parse here is case-sensitive and throws for an unknown member name.
				greenPlusSettings.GreenPlusCalculationtype = (GreenPlus.eGreenPlusCalculationType)
					Enum.Parse(typeof(GreenPlus.eGreenPlusCalculationType), xe["CalculationType"].InnerXml);
			}
            // Supplier and SupplierSubGrid are optional and keep their current values when absent;
            // Supplier is read as a 64-bit number.
            if (xe["Supplier"] != null)
			{
                greenPlusSettings.SupplierEAN = XmlConvert.ToInt64(xe["Supplier"].InnerXml);
			}
            if (xe["SupplierSubGrid"] != null)
			{
                greenPlusSettings.SupplierSubGridIdx = XmlConvert.ToInt32(xe["SupplierSubGrid"].InnerXml);
			}
			greenPlusSettings.Qbefore.m3h = XmlConvert.ToDouble(xe["Qbefore"].InnerXml);
			greenPlusSettings.Qafter.m3h = XmlConvert.ToDouble(xe["Qafter"].InnerXml);
			greenPlusSettings.Start = XmlConvert.ToDateTime(xe["Start"].InnerXml, XmlDateTimeSerializationMode.Unspecified);
			greenPlusSettings.End = XmlConvert.ToDateTime(xe["End"].InnerXml, XmlDateTimeSerializationMode.Unspecified);
			greenPlusSettings.UseDayTemperatures = XmlConvert.ToBoolean(xe["UseDayTemperatures"].InnerXml);
			greenPlusSettings.UseDefaultDayTemperatures = XmlConvert.ToBoolean(xe["UseDefaultDayTemperatures"].InnerXml);
			// UseErrorByComponent is reset to false whatever the file holds.
			greenPlusSettings.UseErrorByComponent = false;
			greenPlusSettings.LowerTemperature.Celsius = XmlConvert.ToDouble(xe["LowerTemperature"].InnerXml);
			greenPlusSettings.UpperTemperature.Celsius = XmlConvert.ToDouble(xe["UpperTemperature"].InnerXml);
			greenPlusSettings.TemperatureIntervals = XmlConvert.ToInt32(xe["TemperatureIntervals"].InnerXml);
			greenPlusSettings.ApplyErrorCondition = XmlConvert.ToBoolean(xe["CalcAllErrorConditions"].InnerXml);

			// Default day temperatures take priority: when both flags are true, UseDayTemperatures
			// is cleared.
			if (greenPlusSettings.UseDefaultDayTemperatures) greenPlusSettings.UseDayTemperatures = false;
		}

		//CALLED BY readSubgrid()
		private static DebietProfile GetDebietProfileFromXML(XmlNode xnode)
		{
			DebietProfile fp = new DebietProfile();
			SetProfileFromXML(xnode, fp);
			return fp;
		}

		//CALLED BY readSubgrid()
		private static DrukProfile GetDrukProfileFromXML(XmlNode xnode)
		{
			DrukProfile fp = new DrukProfile();
			SetProfileFromXML(xnode, fp);
			return fp;
		}

		//CALLED BY getDebietProfileFromXML(), getDrukProfileFromXML()
		private static void SetProfileFromXML(XmlNode xnode, Profile profile)
		{
			// UseDays starts false, so a profile without that element does not use day
			// definitions. Children are handled in file order, so DayDefs must precede Days, which
			// resolve day indexes among the definitions already read.
			profile.UseDays = false;

			foreach (XmlNode xn in xnode.ChildNodes)
			{
				string localName = xn.LocalName;
				switch (localName)
				{
					case "Idx":
					{
						profile.idx = XmlConvert.ToInt32(xn.InnerXml);
						break;
					}
					case "Id":
					{
						profile.name = xn.InnerXml;
						break;
					}
					//SYC could be in here, but now it is in PP element
					case "ProfileHour":
					{
						// Each ProfileHour appends one value, in file order.
						ProfileValue pv = GetProfileValueFromXML(xn);
						profile.profileValues.Add(pv);
						break;
					}

					case "UseDays":
					{
						profile.UseDays = XmlConvert.ToBoolean(xn.InnerXml);
						break;
					}
					case "DayDefs":
					{
						foreach (XmlNode dayDefnode in xn.ChildNodes)
						{
							ProfileDay pd = GetProfileDayFromXML(dayDefnode);
							profile.DayDefinitions.Add(pd);
						}
						break;
					}
					case "Days":
					{
						foreach (XmlNode day in xn.ChildNodes)
						{
							int idx = XmlConvert.ToInt32(day.InnerXml);
							// The same definition may be listed more than once: indexes 1, 1, 2
							// add the first definition twice.
							profile.Days.Add(profile.DayDefinitions.Find(pd => pd.Idx == idx));
						}
						break;
					}
				}
			}
		}

		//CALLED BY setProfileFromXML()
		private static ProfileValue GetProfileValueFromXML(XmlNode profileValueNode)
		{
			var profileValue = new ProfileValue();
			SetProfileValueFrom(profileValueNode, profileValue);
			return profileValue;
		}

		private static void SetProfileValueFrom(XmlNode xnode, ProfileValue profileValue)
		{
			// UTC is read as UTC; RER, TST and TOP are all required.
			profileValue.dateUTC = XmlConvert.ToDateTime(xnode["UTC"].InnerXml, XmlDateTimeSerializationMode.Utc);
			profileValue.rer = XmlConvert.ToDouble(xnode["RER"].InnerXml);
			profileValue.tst = XmlConvert.ToDouble(xnode["TST"].InnerXml);
			profileValue.top = XmlConvert.ToDouble(xnode["TOP"].InnerXml);
		}

		//CALLED BY setProfileFromXML()
		private static ProfileDay GetProfileDayFromXML(XmlNode profileDayNode)
		{
			var profileDay = new ProfileDay();
			SetProfileDayFromXML(profileDayNode, profileDay);
			return profileDay;
		}

		private static void SetProfileDayFromXML(XmlNode profileDayNode, ProfileDay profileDay)
		{
			// Hours are cleared and numbered by position: the first child is hour 0, the second
			// hour 1, and so on.
			profileDay.Idx = XmlConvert.ToInt32(profileDayNode["Idx"].InnerXml);
			profileDay.Id = profileDayNode["Id"].InnerXml;

			var hoursNode = profileDayNode["Hours"];
			profileDay.Hours.Clear();
			int hour = 0;
			foreach (XmlNode hourNode in hoursNode.ChildNodes)
			{
				ProfileHour ph = GetProfileHourFromXML(hourNode, hour++);
				profileDay.Hours.Add(ph);
			}
		}

		//CALLED BY setProfileDayFromXML()
		private static ProfileHour GetProfileHourFromXML(XmlNode xnode, int hour)
		{
			ProfileHour ph = new ProfileHour(hour);
			// Sfmax, Sfbase, Tmin and Tmax are required for every hour.
			ph.Sfmax = XmlConvert.ToDouble(xnode["Sfmax"].InnerXml);
			ph.Sfbase = XmlConvert.ToDouble(xnode["Sfbase"].InnerXml);
			ph.Tmin.Celsius = XmlConvert.ToDouble(xnode["Tmin"].InnerXml);
			ph.Tmax.Celsius = XmlConvert.ToDouble(xnode["Tmax"].InnerXml);
			return ph;
		}

		//CALLED BY readSubgrid()
		private static YearTemperature GetYearTemperatureFromXML(XmlElement xe)
		{
			YearTemperature yearTemp = new YearTemperature();
			// Active is false unless an Active element says otherwise.
			yearTemp.Active = false;
			foreach (XmlElement xn in xe)
			{
				string localName = xn.LocalName;
				switch (localName)
				{
					case "Idx":
					{
						yearTemp.idx = XmlConvert.ToInt32(xn.InnerText);
						break;
					}
					case "Id":
					{
						yearTemp.Name = xn.InnerText;
						break;
					}
					case "Active":
					{
						yearTemp.Active = XmlConvert.ToBoolean(xn.InnerText);
						break;
					}
					case "YearTempHour":
					{
						YearTemperatureValue yterec = GetYearTempHourFromXML(xn);
						yearTemp.YearTemperatureValues.Add(yterec);
						break;
					}
				}
			}
			return yearTemp;
		}

		private static YearTemperatureValue GetYearTempHourFromXML(XmlNode yearTempHourNode)
		{
			YearTemperatureValue yearRecord = new YearTemperatureValue();

			// UTC is read as UTC and T in Celsius; both are required.
			yearRecord.UTC = XmlConvert.ToDateTime(yearTempHourNode["UTC"].InnerXml, XmlDateTimeSerializationMode.Utc);
			yearRecord.Temperature.Celsius = XmlConvert.ToDouble(yearTempHourNode["T"].InnerXml);

			return yearRecord;
		}

		//CALLED BY readSubgrid()
		private static ProfileConsumer GetProfileConsumerFromXML(XmlElement ex, IList<DebietProfile> debietProfiles, IList<DrukProfile> pressureProfiles, IList<LargeCustomerDefinition> largeCustomerDefinitions)
		{
			// EAN, ProfileIdx and Position are required.
			ProfileConsumer profileCustomer = new ProfileConsumer { Code = (ex["EAN"].InnerXml) };

			if (ex["Name"] != null)
			{
				profileCustomer.Name = ex["Name"].InnerXml;
			}
			if (ex["Timestamp"] != null)
			{
				// This timestamp is read as UTC, unlike the local times used for subgrid and
				// post-it timestamps.
				profileCustomer.timeStamp = XmlConvert.ToDateTime(ex["Timestamp"].InnerXml, XmlDateTimeSerializationMode.Utc);
			}


            int ii = XmlConvert.ToInt32(ex["ProfileIdx"].InnerXml);
			// ProfileIdx is matched against profile idx values; First throws when none matches.
			profileCustomer.Profile = debietProfiles.Where(p => p.idx == ii).First();
			profileCustomer.OriginalPosition = ReadPosition(ex["Position"]);

			if (ex["SYC"] != null)
			{
				profileCustomer.syc.m3y = XmlConvert.ToDouble(ex["SYC"].InnerXml);
			}
			if (ex["Peak"] != null)
			{
				profileCustomer.PeakConsumption.m3h = XmlConvert.ToDouble(ex["Peak"].InnerXml);
			}
			if (ex["SYC_E"] != null)
			{
				profileCustomer.SYC_E = XmlConvert.ToDouble(ex["SYC_E"].InnerXml);
			}
			if (ex["Peak_E"] != null)
			{
				profileCustomer.Peak_E = XmlConvert.ToDouble(ex["Peak_E"].InnerXml);
			}
			if (ex["MainId"] != null)
			{
				profileCustomer.pipelineId = ex["MainId"].InnerXml;
				// A MainId sets the connection state to ByPipeline.
				profileCustomer.state = ProfileConsumer.eConnectionState.ByPipeline;
			}
			if (ex["LCidx"] != null)
			{
                ii = XmlConvert.ToInt32(ex["LCidx"].InnerXml);
                // Here LCidx matches definition id values, unlike node consumers where it is a
                // list position.
                profileCustomer.Cdef = largeCustomerDefinitions.Where(p => p.id == ii).First();
			}

			if (ex["Pmax"] != null)
			{
				profileCustomer.Pmax.Pa = XmlConvert.ToDouble(ex["Pmax"].InnerXml);
			}
			if (ex["Sidx"] != null)
			{
				// Sidx is read as unsigned, so negative text throws.
				profileCustomer.Sidx = XmlConvert.ToUInt32(ex["Sidx"].InnerXml);
			}
			if (ex["PressureProfileIdx"] != null)
			{
                ii = XmlConvert.ToInt32(ex["PressureProfileIdx"].InnerXml);
                profileCustomer.PressureProfile = pressureProfiles.Where(p => p.idx == ii).First();
			}

			return profileCustomer;
		}

		private static GreenPlus.ErrorCondition GetGreenPlusErrorConditions(XmlNode xnode, IList<Station> stations, IList<ProfileConsumer> profileConsumers)
		{
			GreenPlus.ErrorCondition es = new GreenPlus.ErrorCondition();
			// Idx and Active are required; Id is optional.
			es.Idx = XmlConvert.ToInt32(xnode["Idx"].InnerXml);
			if (xnode["Id"] != null)
			{
				es.Id = xnode["Id"].InnerXml;
			}
			es.Active = XmlConvert.ToBoolean(xnode["Active"].InnerXml);

			foreach (XmlNode stationNode in xnode.SelectNodes("Station"))
			{
				// Stations are matched by Idx; an index with no match is dropped.
				Station s = stations.Where(s0 => s0.Idx == XmlConvert.ToInt32(stationNode.InnerXml)).FirstOrDefault();
				if (s != null) es.Stations.Add(s);
			}
			foreach (XmlNode customerNode in xnode.SelectNodes("Customer"))
			{
				// Customers are matched by EAN code, and unknown codes are dropped.
				ProfileConsumer p = profileConsumers.Where(p0 => p0.Code == customerNode.InnerXml).FirstOrDefault();
				if (p != null) es.Customers.Add(p);
			}

			// The MOP lists follow the same matching rules as the plain station and customer
			// lists.
			foreach (XmlNode stationMOPNode in xnode.SelectNodes("StationMOP"))
			{
				Station s = stations.Where(s0 => s0.Idx == XmlConvert.ToInt32(stationMOPNode.InnerXml)).FirstOrDefault();
				if (s != null) es.StationMOPs.Add(s);
			}
			foreach (XmlNode customerMOPNode in xnode.SelectNodes("CustomerMOP"))
			{
				ProfileConsumer p = profileConsumers.Where(p0 => p0.Code == customerMOPNode.InnerXml).FirstOrDefault();
				if (p != null) es.CustomerMOPs.Add(p);
			}

			return es;
		}

		private static GreenPlus.HourlyResult GetGreenPlusHourlyResultFromXML(XmlNode xn, SubGrid sg)
		{
			GreenPlus.HourlyResult hr = new GreenPlus.HourlyResult();
			// Qbuffer defaults to 0, while Tbuffer, TempMin and TempMax stay unset when missing.
			hr.Qbuffer = 0;
			hr.Temp = new Temperature { Celsius = XmlConvert.ToDouble(xn["Temp"].InnerXml) };
			if (xn["Tbuffer"] != null)
			{
				double tbuffer = XmlConvert.ToDouble(xn["Tbuffer"].InnerXml);
				// The largest TimeSpan is written as its TotalSeconds; mapping that value straight
				// back to MaxValue avoids FromSeconds, which overflows for it.
				if (tbuffer == TimeSpan.MaxValue.TotalSeconds)
					hr.Tbuffer = TimeSpan.MaxValue;
				else
					hr.Tbuffer = TimeSpan.FromSeconds(tbuffer);
			}
			if (xn["TempMin"] != null)
			{
				hr.TempMin = new Temperature { Celsius = XmlConvert.ToDouble(xn["TempMin"].InnerXml) };
			}
			if (xn["TempMax"] != null)
			{
				hr.TempMax = new Temperature { Celsius = XmlConvert.ToDouble(xn["TempMax"].InnerXml) };
			}
			if (xn["Qbuffer"] != null)
			{
				hr.Qbuffer = XmlConvert.ToDouble(xn["Qbuffer"].InnerXml);
			}
			// HourlyData is required and gets fresh result tables for the subgrid.
			hr.HourlyData = GetCapacityResultsFromXML(xn["HourlyData"], sg);

			return (hr);
		}

		private static GreenPlus.ErrorResult GetGreenPlusErrorResultFromXML(XmlNode xn, SubGrid sg)
		{
			GreenPlus.ErrorResult cer = new GreenPlus.ErrorResult();

			cer.Temp = new Temperature { Celsius = XmlConvert.ToDouble(xn["Temp"].InnerXml) };
			// ErrorSet is matched against the subgrid's error conditions, so ErrorConditions must
			// be read before Results.
			cer.ErrorConditionData = sg.ErrorConditions.Find(es => es.Idx == XmlConvert.ToInt32(xn["ErrorSet"].InnerXml));
			cer.ErrorNo = XmlConvert.ToUInt32(xn["Error"].InnerXml);
			cer.HourlyData = GetCapacityResultsFromXML(xn["ErrorConditionData"], sg);

			return (cer);
		}

		private static GreenPlus.Results GetGreenPlusResult(XmlNode xn, SubGrid sg)
		{
			GreenPlus.Results greenPlusResult = new GreenPlus.Results();
			SetGreenPlusResult(xn, sg, greenPlusResult);
			return greenPlusResult;
		}

		private static void SetGreenPlusResult(XmlNode xn, SubGrid sg, GreenPlus.Results greenPlusResult)
		{
			// Both lists are cleared so the result holds only the file's hours and error-condition
			// entries.
			greenPlusResult.Hours.Clear();
			greenPlusResult.ErrorConditionData.Clear();

			greenPlusResult.TimeStamp = XmlConvert.ToDateTime(xn["Timestamp"].InnerXml, XmlDateTimeSerializationMode.Unspecified);
			if (xn["Comment"] != null)
			{
				greenPlusResult.Comment = xn["Comment"].InnerText;
			}

			foreach (XmlNode hoursXn in xn.SelectNodes("Hours"))
			{
				GreenPlus.HourlyResult hr = GetGreenPlusHourlyResultFromXML(hoursXn, sg);
				greenPlusResult.Hours.Add(hr);
			}
			foreach (XmlNode errorConditionsXn in xn.SelectNodes("ErrorConditions"))
			{
				GreenPlus.ErrorResult cer = GetGreenPlusErrorResultFromXML(errorConditionsXn, sg);
				greenPlusResult.ErrorConditionData.Add(cer);
			}
		}

		private static GreenPlus.eState GreenPlusProfileStateFromXML(string s)
		{
			// The text must be an exact, case-sensitive member name; unknown names throw.
			return (GreenPlus.eState)Enum.Parse(typeof(GreenPlus.eState), s);
		}

		private static WorldFile GetWorldFile(XmlElement xe, string folder)
		{
			// Unknown child names are ignored, and a missing child leaves its property at the
			// initial value.
			WorldFile worldFile = new WorldFile();

			foreach(XmlElement xe1 in xe)
			{
				string localName = xe1.LocalName;
				switch(localName)
				{
					case "filename":
					{
						// The image file name is resolved relative to the index file's folder.
						worldFile.ImageFileName = Path.Combine(folder, xe1.InnerText);
						break;
					}
					case "width":
					{
						worldFile.Width = XmlConvert.ToInt32(xe1.InnerText);
						break;
					}
					case "height":
					{
						worldFile.Height = XmlConvert.ToInt32(xe1.InnerText);
						break;
					}
					case "xPixelWidth":
					{
						worldFile.XPixelWidth = XmlConvert.ToDouble(xe1.InnerText);
						break;
					}
					case "yPixelWidth":
					{
						worldFile.YPixelWidth = XmlConvert.ToDouble(xe1.InnerText);
						break;
					}
					case "xPixelHeight":
					{
						worldFile.XPixelHeight = XmlConvert.ToDouble(xe1.InnerText);
						break;
					}
					case "yPixelHeight":
					{
						worldFile.YPixelHeight = XmlConvert.ToDouble(xe1.InnerText);
						break;
					}
					case "ulc":
					{
						// ulc holds x and y separated by a space.
						var split = xe1.InnerText.Split(new [] {' '});
						worldFile.ULC = new PointD(XmlConvert.ToDouble(split[0]),XmlConvert.ToDouble(split[1]));
						break;
					}
				}
			}
			return worldFile;
		}

		private static void SetWorkplanDataFromXML(XmlElement xe, WorkplanData wpd)
		{
			// Resets the shared version so a workplan file without Version is not read with the
			// version of an earlier import.
			_version = XSDVersion.version0;

			foreach (XmlNode xn in xe)
			{
				string localName = xn.LocalName;
				switch (localName)
				{
					case "Version":
						{
							_version = new XSDVersion(xn.InnerText);
							break;
						}
					case "Timestamp":
						{
							DateTime timestamp = XmlConvert.ToDateTime(xn.InnerText, XmlDateTimeSerializationMode.Local);
							// The timestamp only moves forward: a file timestamp older than the
							// current one is ignored.
							if (timestamp > wpd.Timestamp)
								wpd.Timestamp = timestamp;
							break;
						}
					case "Name":
						{
							wpd.Name = xn.InnerText;
							break;
						}
					case "Comments":
						{
							wpd.Comments = xn.InnerText;
							break;
						}
					case "Tolerance":
						{
							wpd.Tolerance = XmlConvert.ToDouble(xn.InnerText);
							break;
						}
					case "Workplans":
						{
							foreach (XmlElement xe1 in xn)
							{
								// Each workplan is tied to the grid owning the workplan data
								// before its own fields are read.
								Workplan workplan = new Workplan() {MyGrid = wpd.Parent};
								SetWorkplanFromXML(xe1, wpd.Parent, workplan);
								wpd.Workplans.Add(workplan);
							}
							break;
						}
				}
			}
		}

		private static void SetWorkplanFromXML(XmlElement xe, Grid grid, Workplan workplan)
		{
			foreach (XmlElement xe1 in xe)
			{
				var localName = xe1.LocalName;
				switch (localName)
				{
					case "Id":
						{
							workplan.Code = xe1.InnerText;
							break;
						}
					case "Name":
						{
							workplan.Name = xe1.InnerText;
							break;
						}
					case "Comments":
						{
							workplan.Comments = xe1.InnerText;
							break;
						}
					case "StartDate":
						{
							workplan.StartDate = XmlConvert.ToDateTime(xe1.InnerText, XmlDateTimeSerializationMode.Local);
							break;
						}
					case "Duration":
						{
							workplan.Duration = XmlConvert.ToTimeSpan(xe1.InnerText);
							break;
						}
					case "Status":
						{
							workplan.Status = (Workplan.eWorkplanState)Enum.Parse(typeof(Workplan.eWorkplanState), xe1.InnerText);
							break;
						}
					case "SubGrid":
						{
							// The subgrid is the one whose Municipality equals the element's text.
							workplan.Parent = grid.SubGrids.Find(x => x.Municipality == xe1.InnerText);
							break;
						}
					case "Location":
						{
							// Location holds the position as its first child and the radius in
							// metres as its second.
							workplan.OriginalPosition = ReadPosition( (XmlElement) xe1.ChildNodes[0]);
							workplan.Radius_m = XmlConvert.ToDouble(xe1.ChildNodes[1].InnerText);
							break;
						}
					case "Actions":
						{
							foreach (XmlElement xe2 in xe1)
							{
								// Each action starts with an invalid point and its parent
								// workplan, then is filled from the XML.
								WorkplanAction workplanAction = new WorkplanAction(workplan, GeoPointD.Invalid);
								SetWorkplanActionFromXML(xe2, workplanAction);
								workplan.Actions.Add(workplanAction);
							}
							break;
						}
				}
			}
		}

		private static void SetWorkplanActionFromXML(XmlElement xe, WorkplanAction workplanAction)
		{
			// Each child sets one part of the action. A child naming an action kind sets the
			// descriptor Ad and, for the simple kinds, ActionData at once. For the compound build
			// and construct kinds, Ad is set even when the checks below leave ActionData
			// unassigned.
			foreach (XmlElement xe1 in xe)
			{
				var localName = xe1.LocalName;
				switch (localName)
				{
					case "AssetCoordinate":
					{
						workplanAction.AssetCoordinate = ReadPosition(xe1);
						break;
					}
					case "ScheduledAt":
					{
						workplanAction.ScheduledAt = XmlConvert.ToTimeSpan(xe1.InnerText);
						break;
					}
					case "Persistent":
					{
						workplanAction.Persistent = XmlConvert.ToBoolean(xe1.InnerText);
						break;
					}
					case "StationState":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.StationState;
						workplanAction.ActionData = Station.StateFromXML(xe1.InnerText);
						break;
					}
					case "StationCapacity":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.StationCapacity;
						workplanAction.ActionData = new Flow {m3h = XmlConvert.ToDouble(xe1.InnerText)};
						break;
					}
					case "StationPressure":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.StationPressure;
						workplanAction.ActionData = new Pressure { Pa = XmlConvert.ToDouble(xe1.InnerText) };
						break;
					}
					case "MainState":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.MainState;
						workplanAction.ActionData = PipelineStateFromXML(xe1);
						break;
					}
					case "ValveState":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.ValveState;
						// The boolean becomes 0 or 1 and is cast to Valve.eState, so true gives
						// the member whose value is 1.
						workplanAction.ActionData = (Valve.eState) Convert.ToInt32(XmlConvert.ToBoolean(xe1.InnerText));
						break;
					}
					case "ConsumerState":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.ConsumerState;
						workplanAction.ActionData = XmlConvert.ToBoolean(xe1.InnerText);
						break;
					}
					case "ConsumerDemand":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.ConsumerDemand;
						workplanAction.ActionData = new Flow {m3h = XmlConvert.ToDouble(xe1.InnerText)};
						break;
					}
					case "ProfileConsumerState":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.ProfileConsumerState;
						workplanAction.ActionData = XmlConvert.ToBoolean(xe1.InnerText);
						break;
					}
					case "ProfileConsumerDemand":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.ProfileConsumerDemand;
						workplanAction.ActionData = new Flow { m3h = XmlConvert.ToDouble(xe1.InnerText) };
						break;
					}
					case "GasbagState":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.GasbagBuild;
						workplanAction.ActionData = XmlConvert.ToBoolean(xe1.InnerText);
						break;
					}
					case "BypassState":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.BypassState;
						workplanAction.ActionData = XmlConvert.ToBoolean(xe1.InnerText);
						break;
					}
					case "BypassBuild":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.BypassBuild;
						var actionData = new WorkplanAction.BypassBuildData();
						foreach (XmlElement xe2 in xe1)
						{
							localName = xe2.LocalName;
							switch (localName)
							{
								case "NodeB":
								{
									actionData.NodeB = ReadPosition(xe2);
									break;
								}
								case "MatDiam":
								{
									// MatDiam is matched by material name among the materials
									// reached through Parent.Parent.
									actionData.MatDiam = workplanAction.Parent.Parent.materials.Find(x => x.name == xe2.InnerText);
									break;
								}
								case "Length":
								{
									actionData.L = new Length {m = XmlConvert.ToDouble(xe2.InnerText)};
									break;
								}
							}
						}
						// Without a valid NodeB the bypass data is not stored.
						if (actionData.NodeB.IsInvalid) break;
						workplanAction.ActionData = actionData;
						break;
					}
					case "LeakBuild":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.LeakBuild;
						workplanAction.ActionData = XmlConvert.ToDouble(xe1.InnerText);
						break;
					}
					case "SplitPipeline":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.SplitPipeline;
						workplanAction.ActionData = XmlConvert.ToBoolean(xe1.InnerText);
						break;
					}
					case "ConstructStation":
					{
                        workplanAction.Ad = WorkplanAction.eActionDescriptor.ConstructStation;
						var actionData = new WorkplanAction.ConstructStationData();
						foreach (XmlElement xe2 in xe1)
						{
							localName = xe2.LocalName;
							switch (localName)
							{
								case "Id":
								{
									actionData.Id = xe2.InnerText;
									break;
								}
								case "P":
								{
									actionData.P = new Pressure {Pa = XmlConvert.ToDouble(xe2.InnerText)};
									break;
								}
								case "Q":
								{
									actionData.Q = new Flow {m3h = XmlConvert.ToDouble(xe2.InnerText)};
									break;
								}
							}
						}
						// Only a parsed Q keeps the station data; Id and P alone are not stored.
						if (actionData.Q == null) break;
						workplanAction.ActionData = actionData;
						break;
					}
					case "ConstructValve":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.ConstructValve;
						var actionData = new WorkplanAction.ConstructValveData();
						foreach (XmlNode xn1 in xe1.ChildNodes)
						{
							localName = xn1.LocalName;
							switch (localName)
							{
								case "Id":
								{
									actionData.Id = xn1.InnerText;
									break;
								}
							}
						}
						// Only an Id keeps the valve data.
						if (actionData.Id == null) break;
						workplanAction.ActionData = actionData;
						break;
					}
					case "ConstructConsumer":
					{
                        workplanAction.Ad = WorkplanAction.eActionDescriptor.ConstructConsumer;
                        var actionData = new WorkplanAction.ConstructConsumerData();
						foreach (XmlElement xn1 in xe1)
						{
							localName = xn1.LocalName;
							switch (localName)
							{
								case "Id":
								{
									actionData.Id = xn1.InnerText;
									break;
								}
								case "LCdef":
								{
									// LCdef is matched by definition name.
									actionData.LCdef = workplanAction.Parent.Parent.largeCustomerDefinitions.Find(x => x.name == xn1.InnerText);
									break;
								}
								case "Q":
								{
									actionData.Q = new Flow {m3h = XmlConvert.ToDouble(xn1.InnerText)};
									break;
								}
							}
						}
						if (actionData.Q == null) break;
						workplanAction.ActionData = actionData;
						break;
					}
					case "ConstructProfileConsumer":
					{
						workplanAction.Ad = WorkplanAction.eActionDescriptor.ConstructProfileConsumer;
						var actionData = new WorkplanAction.ConstructProfileConsumerData();
						foreach (XmlElement xn1 in xe1)
						{
							localName = xn1.LocalName;
							switch (localName)
							{
								case "Id":
								{
									actionData.Id = xn1.InnerText;
									break;
								}
								case "LCdef":
								{
									actionData.LCdef = workplanAction.Parent.Parent.largeCustomerDefinitions.Find(x => x.name == xn1.InnerText);
									break;
								}
                                case "PCdef":
                                {
                                    // PCdef is matched by flow-profile name.
                                    actionData.PCdef = workplanAction.Parent.Parent.DebietProfiles.Find(x => x.name == xn1.InnerText);
                                    break;
                                }
								case "Peak":
								{
									actionData.Peak = new Flow {m3h = XmlConvert.ToDouble(xn1.InnerText)};
									break;
								}
                                case "SYC":
                                {
                                    actionData.SYC = new Flow {m3h = XmlConvert.ToDouble(xn1.InnerText)};
                                    break;
                                }
							}
						}
						// Either Peak or SYC is enough to keep the profile-consumer data.
						if ((actionData.Peak == null) && (actionData.SYC == null)) break;
						workplanAction.ActionData = actionData;
						break;
					}
					case "ConstructPipeline":
					{
                        workplanAction.Ad = WorkplanAction.eActionDescriptor.ConstructPipeline;
                        var actionData = new WorkplanAction.ConstructPipelineData();
						foreach (XmlElement xn1 in xe1)
						{
							localName = xn1.LocalName;
							switch (localName)
							{
								case "Id":
								{
									actionData.Id = xn1.InnerText;
									break;
								}
								case "Trajectory":
								{
									// A Trajectory element sets a new list, and its presence alone
									// decides whether the pipeline data is stored.
									actionData.Trajectory = new List<GeoPointD>();
									break;
								}
								case "MatDiam":
								{
									actionData.MatDiam = workplanAction.Parent.Parent.materials.Find(x => x.name == xn1.InnerText);
									break;
								}
								case "L":
								{
									actionData.L = new Length {m = XmlConvert.ToDouble(xn1.InnerText)};
									break;
								}
								case "Consumers":
								{
									actionData.Consumers = new List<Tuple<SmallCustomerDefinition, double>>();
									break;
								}
							}
						}
						if (actionData.Trajectory != null) workplanAction.ActionData = actionData;
						break;
					}
					//ASSET ID IS AN EXTRA PARAMETER TO CHECK IF ASSETS STILL EXIST WHEN WORKPLAN IS READ
					//AT THE MOMENT, SHOULD NOT BE AN ISSUE AS WORKPLANS PERSIST WHILE NEW PROJECTS ARE DOWNLOADED
					case "AssetId":
					{
						break;
					}
				}
			}
		}
		#endregion

		#endregion
	}
}
