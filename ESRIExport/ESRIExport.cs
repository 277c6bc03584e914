/*
 * Exports a network model to ESRI shape files. For each sub-grid, pipelines become a polyline
 * layer, and stations, valves, consumers, profile consumers and height nodes each become a point
 * layer; one point layer of post-its for the whole grid follows. Each layer follows the same
 * sequence: return when its list is empty, write a .prj file with the projection text, create a
 * ShapeFileWriter with a field layout, add one record per item, then close the writer. Point
 * coordinates and .prj text both come from the one injected IProjection. Record values are passed
 * as strings whose order must match the field descriptors one to one.
 */
using EGIS.ShapeFileLib;
using ESRIExport.Projections;
using ZaldeRex;
using ZaldeRex.Enums;
using System.Globalization;

namespace ESRIExport
{
    /// <summary>
    /// ESRI shape file export.
    /// </summary>
    public class ESRIExport
    {
        /// <summary>
        /// Supplies both the target coordinate system for every exported point and the text written
        /// to every .prj file.
        /// </summary>
        private readonly IProjection _projection;

        /// <summary>
        /// Unit labels written as plain text into the unit columns next to each numeric value; they
        /// are never used to convert anything.
        /// </summary>
        private const string PressureUnit = "Pa";
        private const string FlowUnit = "m³/h";
        /// <summary>
        /// Yearly flow unit, used only for the profile consumers' yearly volume column.
        /// </summary>
        private const string FlowUnitm3y = "m³/y";
        private const string LengthUnit = "m";
        private const string SpeedUnit = "m/s";
        private const string EnergyUnit = "kW";
        /// <summary>
        /// Character width of the post-it long-text field; the same constant bounds the truncation
        /// of that text, so field width and content stay in step.
        /// </summary>
        private const int MaxFieldLength = 250;

        public ESRIExport(IProjection projection)
        {
            _projection = projection;
        }

        /// <summary>
        /// Writes all layer files directly into the folder path; sub-grids whose prefixes are equal
        /// produce the same file names.
        /// </summary>
        public void Save(IGrid grid, string path)
        {
            foreach (var subGrid in grid.SubGrids)
            {
                // The prefix joins municipality and id with an underscore, so municipality X with
                // id 3 gives files such as X_3_pipelines.
                string name = $"{subGrid.Municipality}_{subGrid.NomPresId}";

                // Layers are independent; an empty collection produces no files for that layer, so
                // a sub-grid can yield fewer than six layers.
                WritePipelines(subGrid.Pipelines, name, path);
                WriteStations(subGrid.Stations, name, path);
                WriteValves(subGrid.Valves, name, path);
                WriteConsumers(subGrid.Consumers, name, path);
                WriteProfileConsumers(subGrid.ProfileConsumers, name, path);
                WriteHeightNodes(subGrid.HeightNodes, name, path);
            }

            // Post-its belong to the grid as a whole, so they are written once after the loop
            // under a fixed prefix instead of a sub-grid name.
            WritePostIts(grid.PostIts, "irene", path);
        }

        /// <summary>
        /// Writes one polyline record per pipeline; the 16 field descriptors and the 16 values
        /// below are matched by position, so a column added to one list must go at the same place
        /// in the other.
        /// </summary>
        private void WritePipelines(IList<IPipeline> pipeLines, string name, string path)
        {
            // Maps the pipeline state to the label for the State column; any value not listed
            // falls back to the unknown-status label.
            string StateToString(ePipelineState state)
            {
                return state switch
                {
                    ePipelineState.InUse => "In gebruik",
                    ePipelineState.Projected => "Geprojecteerd",
                    ePipelineState.Design => "In ontwerp",
                    ePipelineState.OutOfUse => "Buiten gebruik",
                    _ => "Onbekende status",
                };
            }

            // Column names stay within ten characters, the dBase limit for a field name, which is
            // why unit columns get short names such as RemP1_Unit; Year is only four characters
            // wide.
            DbfFieldDesc[] GetPipelineFieldDesc()
            {
                var fields = new List<DbfFieldDesc>
                {
                    IntegerField("Idx"),
                    StringField("Id"),
                    StringField("Name", 20),
                    StringField("Material", 20),
                    DoubleField("Length", 10, 5),
                    StringField("L_Unit"),
                    StringField("State"),
                    IntegerField("Year", 4),
                    DoubleField("FlowAbs", 10, 5),
                    StringField("F_Unit"),
                    DoubleField("RemP1", 10, 5),
                    StringField("RemP1_Unit"),
                    DoubleField("RemP2", 10, 5),
                    StringField("RemP2_Unit"),
                    DoubleField("SpeedAbs", 10, 5),
                    StringField("Speed_Unit")
                };

                return fields.ToArray();
            }

            // Returning before anything is created means an empty list leaves neither a .prj nor
            // shape files behind.
            if (pipeLines.Count == 0) return;

            string fileName = $"{name}_pipelines";
            // The .prj gets the same base name as the shape writer below, so the projection file
            // pairs with the layer.
            CreateProjectionFile(fileName, path);

            var sfw = ShapeFileWriter.CreateWriter(path, fileName, ShapeType.PolyLine, GetPipelineFieldDesc());

            // Flow and speed are written as absolute values, so a flow of -12.5 m³/h is stored as
            // 12.5 and the flow direction is not kept in the file.
            foreach (var pipeline in pipeLines)
            {
                // Numeric values are formatted with the invariant culture, so the decimal separator
                // in the DBF does not depend on the machine running the export.
                IList<string> fieldData = new List<string>
                {
                     pipeline.Idx.ToString(),
                     pipeline.Code,
                     pipeline.Name,
                     pipeline.Material.Name,
                     pipeline.Length_m.ToString(CultureInfo.InvariantCulture),
                     LengthUnit,
                     StateToString(pipeline.State),
                     pipeline.Year.ToString(),
                     Math.Abs(pipeline.Calc.Q_m3h).ToString(CultureInfo.InvariantCulture),
                     FlowUnit,
                     pipeline.Calc.P1_Pa.ToString(CultureInfo.InvariantCulture),
                     PressureUnit,
                     pipeline.Calc.P2_Pa.ToString(CultureInfo.InvariantCulture),
                     PressureUnit,
                     (Math.Abs(pipeline.Calc.Speed_ms)).ToString(CultureInfo.InvariantCulture),
                     SpeedUnit
                 };

                // Coordinates are transformed in their stored order, so the polyline runs from the
                // first to the last coordinate; the point count passed to AddRecord equals the
                // number of coordinates.
                IList<PointD> pointList = new List<PointD>();
                foreach (var point in pipeline.Coordinates)
                {
                    // ToCS converts the point into the projection's coordinate system; only X and
                    // Y are copied into the writer's PointD type.
                    var transformedPoint = point.ToCS(_projection.CoordinateSystem);
                    pointList.Add(new PointD(transformedPoint.X, transformedPoint.Y));
                }

                sfw.AddRecord(pointList.ToArray(), pointList.Count, fieldData.ToArray());
            }

            sfw.Close();
        }

        /// <summary>
        /// Writes one point record per station at its position; 19 descriptors and 19 values,
        /// matched by position.
        /// </summary>
        private void WriteStations(IList<IStation> stations, string name, string path)
        {
            string StateToString(eStationState state)
            {
                return state switch
                {
                    eStationState.Active => "In bedrijf",
                    eStationState.Inactive => "Uit bedrijf",
                    _ => "Onbekende status",
                };
            }

            // Feeds the Limited column from the calculated state (station.Calc.State), not from
            // the configured State.
            string LimitedStateToString(eStationLimited state)
            {
                return state switch
                {
                    eStationLimited.Open => "Open",
                    eStationLimited.LimitedMax => "Begrensd op maximum",
                    eStationLimited.LimitedMin => "Begrensd op minimum",
                    eStationLimited.Closed => "Gesloten",
                    _ => "Onbekende status",
                };
            }

            // Fields without an explicit width take the helpers' default of 10 characters.
            DbfFieldDesc[] GetStationFieldDesc()
            {
                var fields = new List<DbfFieldDesc>
                {
                    IntegerField("Idx"),
                    StringField("Code"),
                    StringField("Name"),
                    DoubleField("pin"),
                    StringField("pin_Unit"),
                    DoubleField("p"),
                    StringField("p_Unit"),
                    StringField("State"),
                    DoubleField("qmax"),
                    StringField("qmax_Unit"),
                    DoubleField("qmin"),
                    StringField("qmin_Unit"),
                    DoubleField("calcCap"),
                    StringField("cap_Unit"),
                    DoubleField("calcPin"),
                    StringField("cPin_Unit"),
                    StringField("Reg_Brand"),
                    DoubleField("Vp_refProc"),
                    StringField("Limited")
                };

                return fields.ToArray();
            }

            if (stations.Count == 0) return;

            string fileName = $"{name}_stations";
            CreateProjectionFile(fileName, path);
            var sfw = ShapeFileWriter.CreateWriter(path, fileName, ShapeType.Point, GetStationFieldDesc());

            foreach (var station in stations)
            {
                // Vp_ref is divided by 100 before writing, so a stored 250 appears as 2.5; a
                // station without a regulator gets the fixed label instead of a null entry.
                IList<string> fieldData = new List<string>
                {
                    station.Idx.ToString(),
                    station.Code,
                    station.Name,
                    station.Pinnom_Pa.ToString(CultureInfo.InvariantCulture),
                    PressureUnit,
                    station.Pset_Pa.ToString(CultureInfo.InvariantCulture),
                    PressureUnit,
                    StateToString(station.State),
                    station.Qmax_m3h.ToString(CultureInfo.InvariantCulture),
                    FlowUnit,
                    station.Qmin_m3h.ToString(CultureInfo.InvariantCulture),
                    FlowUnit,
                    station.Calc.Q_m3h.ToString(CultureInfo.InvariantCulture),
                    FlowUnit,
                    station.Calc.Pin_Pa.ToString(CultureInfo.InvariantCulture),
                    PressureUnit,
                    (station.Regulator?.Name ?? "Geen"),
                    (station.Vp_ref / 100d).ToString(CultureInfo.InvariantCulture),
                    LimitedStateToString(station.Calc.State)
                };

                // Point layers share AddRecord, which transforms the single position.
                AddRecord(sfw, station.Position, fieldData);
            }

            sfw.Close();
        }

        /// <summary>
        /// Valves carry only identity and open or closed state; Code, Name and State are widened to
        /// 20 characters.
        /// </summary>
        private void WriteValves(IList<IValve> valves, string name, string path)
        {
            string StateToString(eValveState state)
            {
                return state switch
                {
                    eValveState.Open => "Open",
                    eValveState.Closed => "Gesloten",
                    _ => "Onbekende status",
                };
            }

            DbfFieldDesc[] GetValveFieldDesc()
            {
                var fields = new List<DbfFieldDesc>
                {
                    IntegerField("Idx"),
                    StringField("Code", 20),
                    StringField("Name", 20),
                    StringField("State", 20)
                };

                return fields.ToArray();
            }

            if (valves.Count == 0) return;

            string fileName = $"{name}_valves";
            CreateProjectionFile(fileName, path);
            var sfw = ShapeFileWriter.CreateWriter(path, fileName, ShapeType.Point, GetValveFieldDesc());

            foreach (var valve in valves)
            {
                IList<string> fieldData = new List<string>
                {
                    valve.Idx.ToString(),
                    valve.Code,
                    valve.Name,
                    StateToString(valve.State)
                };

                AddRecord(sfw, valve.Position, fieldData);
            }

            sfw.Close();
        }

        /// <summary>
        /// The q column receives the consumer's E_kW value labelled with the energy unit, while
        /// qcalc holds the calculated flow in m³/h.
        /// </summary>
        private void WriteConsumers(IList<INodeConsumer> consumers, string name, string path)
        {
            DbfFieldDesc[] GetConsumersFieldDesc()
            {
                var fields = new List<DbfFieldDesc>
                {
                    IntegerField("Idx"),
                    StringField("Code", 20),
                    StringField("Name", 20),
                    StringField("DefName", 20),
                    DoubleField("q", 10, 5),
                    StringField("q_Unit", 10),
                    DoubleField("qcalc", 10, 5),
                    StringField("qcalc_Unit", 10),
                    DoubleField("p", 10, 5),
                    StringField("p_Unit", 10)
                };

                return fields.ToArray();
            }

            if (consumers.Count == 0) return;

            string fileName = $"{name}_consumers";
            CreateProjectionFile(fileName, path);
            var sfw = ShapeFileWriter.CreateWriter(path, fileName, ShapeType.Point, GetConsumersFieldDesc());

            foreach (var consumer in consumers)
            {
                // LargeCustomerDefinition must be set on every consumer, because its Name is read
                // without a null check.
                IList<string> fieldData = new List<string>
                {
                    consumer.Idx.ToString(),
                    consumer.Code,
                    consumer.Name,
                    consumer.LargeCustomerDefinition.Name,
                    consumer.E_kW.ToString(CultureInfo.InvariantCulture),
                    EnergyUnit,
                    consumer.Calc.Q_m3h.ToString(CultureInfo.InvariantCulture),
                    FlowUnit,
                    consumer.Calc.P_Pa.ToString(CultureInfo.InvariantCulture),
                    PressureUnit
                };

                AddRecord(sfw, consumer.Position, fieldData);
            }

            sfw.Close();
        }

        /// <summary>
        /// Height nodes have no Idx column, unlike the other sub-grid layers, so Code is the first
        /// value.
        /// </summary>
        private void WriteHeightNodes(IList<IHeightNode> heightNodes, string name, string path)
        {
            DbfFieldDesc[] GetHeightNodesFieldDesc()
            {
                var fields = new List<DbfFieldDesc>
                {
                    StringField("Code", 20),
                    StringField("Name", 20),
                    DoubleField("Height", 10, 5),
                    StringField("H_Unit", 10)
                };

                return fields.ToArray();
            }

            if (heightNodes.Count == 0) return;

            string fileName = $"{name}_heightnodes";
            CreateProjectionFile(fileName, path);
            var sfw = ShapeFileWriter.CreateWriter(path, fileName, ShapeType.Point, GetHeightNodesFieldDesc());

            foreach (var heightNode in heightNodes)
            {
                IList<string> fieldData = new List<string>
                {
                    heightNode.Code,
                    heightNode.Name,
                    heightNode.H_m.ToString(CultureInfo.InvariantCulture),
                    LengthUnit
                };

                AddRecord(sfw, heightNode.Position, fieldData);
            }

            sfw.Close();
        }

        /// <summary>
        /// Every element must be a ProfileConsumer, since each item is cast to that class before
        /// its properties are read.
        /// </summary>
        private void WriteProfileConsumers(IList<IProfileConsumer> profileConsumers, string name, string path)
        {
            string ConnectionToString(GeoPointD point)
            {
                // Formats the connection point with three decimals and thousands separators in the
                // current culture, for example "(155,000.000, 463,000.000)"; the 40-character field
                // holds two coordinates of up to eight integer digits.
                return $"({point.X.ToString("#,0.000", CultureInfo.CurrentCulture)}, {point.Y.ToString("#,0.000", CultureInfo.CurrentCulture)})";
            }

            // Connected is a logical column and receives the text of a bool, True or False.
            DbfFieldDesc[] GetProfileConsumersFieldDesc()
            {
                var fields = new List<DbfFieldDesc>
                {
                    StringField("EAN", 20),
                    StringField("Name", 20),
                    StringField("ProfName", 20),
                    DoubleField("SYC", 10, 5),
                    StringField("SYC_Unit", 10),
                    DoubleField("PEAK", 10, 5),
                    StringField("PEAK_Unit", 10),
                    DoubleField("QCalc", 10, 5),
                    StringField("QCalc_Unit", 10),
                    StringField("TimeStamp", 30),
                    StringField("PipeID", 20),
                    StringField("Connection", 40),
                    StringField("CDefName", 20),
                    BooleanField("Connected"),
                    DoubleField("p", 10, 5),
                    StringField("p_Unit", 10)
                };

                return fields.ToArray();
            }

            if (profileConsumers.Count == 0) return;

            string fileName = $"{name}_profileconsumers";
            CreateProjectionFile(fileName, path);
            var sfw = ShapeFileWriter.CreateWriter(path, fileName, ShapeType.Point, GetProfileConsumersFieldDesc());

            foreach (var pc in profileConsumers)
            {
                var pConsumer = (ProfileConsumer)pc;
                // Timestamp and the connection text are formatted with the current culture while
                // numbers use the invariant culture, so those two columns can differ between
                // machines; a missing PipelineId becomes an empty string.
                IList<string> fieldData = new List<string>
                {
                pConsumer.Code,
                pConsumer.Name,
                pConsumer.FlowProfile.Name,
                pConsumer.Qsyc_m3y.ToString(CultureInfo.InvariantCulture),
                FlowUnitm3y,
                pConsumer.Qpeak_m3h.ToString(CultureInfo.InvariantCulture),
                FlowUnit,
                pConsumer.Calc.Q_m3h.ToString(CultureInfo.InvariantCulture),
                FlowUnit,
                pConsumer.Timestamp.ToString(),
                pConsumer.PipelineId ?? string.Empty,
                ConnectionToString(pConsumer.Connection),
                pConsumer.LargeCustomerDefinition.Name,
                pConsumer.Calc.IsConnected.ToString(),
                pConsumer.Calc.P_Pa.ToString(CultureInfo.InvariantCulture),
                PressureUnit
                };

                AddRecord(sfw, pConsumer.Position, fieldData);
            }

            sfw.Close();
        }

        /// <summary>
        /// The writer sits in a using block, so it is disposed when the block ends, including when
        /// an exception leaves the loop.
        /// </summary>
        private void WritePostIts(IList<IPostIt> postIts, string name, string path)
        {
            DbfFieldDesc[] GetPostItFieldDesc()
            {
                var fields = new List<DbfFieldDesc>
                {
                    StringField("ShortText", 20),
                    StringField("LongText", MaxFieldLength)
                };

                return fields.ToArray();
            }

            if (postIts.Count == 0) return;

            string fileName = $"{name}_postits";
            CreateProjectionFile(fileName, path);
            using (var sfw = ShapeFileWriter.CreateWriter(path, fileName, ShapeType.Point, GetPostItFieldDesc()))
            {
                foreach (var postIt in postIts)
                {
                    // Both texts are cut to their field widths: a 300-character FullText keeps its
                    // first 250 characters, and a 12-character ShortText is kept whole; both must
                    // be non-null because Length is read.
                    IList<string> fieldData = new List<string>
                    {
                        postIt.ShortText[..Math.Min(postIt.ShortText.Length, 20)],
                        postIt.FullText[..Math.Min(postIt.FullText.Length, MaxFieldLength)]
                    };

                    AddRecord(sfw, postIt.Position, fieldData);
                }
            }
        }

        /// <summary>
        /// Writes the projection text as name.prj next to the shape file.
        /// </summary>
        private void CreateProjectionFile(string name, string path)
        {
            // Creating a StreamWriter on a path creates the file or overwrites an existing one, so
            // rerunning an export replaces the .prj.
            var prjFile = new StreamWriter(Path.Combine(path, $"{name}.prj"));
            prjFile.Write(_projection.Projection);
            prjFile.Close();
        }

        /// <summary>
        /// Builds a point record: the one position is transformed and wrapped in a one-element
        /// array, with count 1.
        /// </summary>
        private void AddRecord(ShapeFileWriter sfw, GeoPointD position, IList<string> fieldData)
        {
            IList<PointD> pointList = new List<PointD>();
            var transformedPoint = position.ToCS(_projection.CoordinateSystem);
            pointList.Add(new PointD(transformedPoint.X, transformedPoint.Y));
            sfw.AddRecord(pointList.ToArray(), pointList.Count, fieldData.ToArray());
        }

        /// <summary>
        /// Text column; width defaults to 10 characters unless the caller passes another.
        /// </summary>
        private static DbfFieldDesc StringField(string name, int length = 10)
        {
            return new DbfFieldDesc
            {
                FieldName = name,
                FieldType = DbfFieldType.Character,
                FieldLength = length
            };
        }

        /// <summary>
        /// Numeric column with no decimal count set; width defaults to 10.
        /// </summary>
        private static DbfFieldDesc IntegerField(string name, int length = 10)
        {
            return new DbfFieldDesc
            {
                FieldName = name,
                FieldType = DbfFieldType.Numeric,
                FieldLength = length
            };
        }

        /// <summary>
        /// Float column, by default 10 characters wide with 5 digits after the decimal point.
        /// </summary>
        private static DbfFieldDesc DoubleField(string name, int length = 10, int precision = 5)
        {
            return new DbfFieldDesc
            {
                FieldName = name,
                FieldType = DbfFieldType.Float,
                FieldLength = length,
                DecimalCount = precision
            };
        }

        /// <summary>
        /// Logical column; no width is set here, so the descriptor keeps its own default length.
        /// </summary>
        private static DbfFieldDesc BooleanField(string name)
        {
            return new DbfFieldDesc
            {
                FieldName = name,
                FieldType = DbfFieldType.Logical
            };
        }

        private static DbfFieldDesc DateField(string name)
        {
            return new DbfFieldDesc
            {
                FieldName = name,
                FieldType = DbfFieldType.Date,
            };
        }
    }
}
