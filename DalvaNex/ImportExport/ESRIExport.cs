using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ConversionLibrary;
using EGIS.ShapeFileLib;
using ExtensionMethods;
using DalvaNex.IreneObjects;

namespace DalvaNex.ImportExport
{
    // The shapefile writer takes its own point type, not DalvaNex.PointD.
    using PointD = EGIS.ShapeFileLib.PointD;

    /// <summary>
    /// Writes one set of shapefiles (.shp plus .prj) per object kind and sub-grid into a single
    /// folder. Files are named "&lt;Municipality&gt;_&lt;NomPresId&gt;_&lt;kind&gt;". Two sub-grids
    /// with the same municipality and presid would write to the same file names.
    /// Numbers are written with the invariant culture, so the DBF holds a decimal point on any
    /// machine.
    /// </summary>
    public static class ESRIExport
    {
        /// <summary>
        /// Exports the whole Grid to the given folder
        /// </summary>
        /// <param name="theGrid">the Grid</param>
        /// <param name="path">target folder to export</param>
        /// <param name="proj">coordinate system to export</param>
        public static void Export(Grid theGrid, string path, IProjection proj)
        {
            // export subgrids
            foreach (SubGrid subGrid in theGrid.SubGrids)
            {
                // generate file name prefix from municipality and presid
                string namePref = subGrid.Municipality + "_" + subGrid.NomPresId;

                // do the exports
                WritePipelines(subGrid.Pipelines, namePref, path, proj);
                // The order of these calls only affects the order in which files are created. Each
                // writer is independent and returns early on an empty list.
                WriteStations(subGrid.Stations, namePref, path, proj);
                WriteValves(subGrid.Valves, namePref, path, proj);
                WriteConsumers(subGrid.Consumers, namePref, path, proj);
                WriteProfileConsumers(subGrid.ProfileConsumers, namePref, path, proj);
                WriteHeightNodes(subGrid.HeightNodes, namePref, path, proj);
            }

            // export postits
            WritePostIts(theGrid.PostIts, "irene", path, proj);
        }

        /// <summary>
        /// Unit choices are read from the shared ViewOptions at each write. An export therefore
        /// uses whatever units are set at the moment it runs.
        /// </summary>
        static readonly ViewOptions opt = ViewOptions.Instance;

        #region Writers

        /// <summary>
        /// Writes a list of Pipeline objects to the specified folder and project 
        /// to a file name with extension ".shp"
        /// </summary>
        /// <param name="pipeLines">pipeline list</param>
        /// <param name="name">file name</param>
        /// <param name="path">path</param>
        /// <param name="projection">projection</param>
        private static void WritePipelines(IList<Pipeline> pipeLines, string name, string path, IProjection projection)
        {
            // An empty list produces no .prj and no shapefile. The folder then contains no file
            // for that kind, rather than an empty one.
            if (pipeLines.Count == 0) return;

            // write projection file
            var prjFile = new System.IO.StreamWriter(path + @"\" + name + "_pipelines.prj");
            // The .prj text comes from the same IProjection used to transform the coordinates
            // below. This keeps the declared system and the written numbers consistent.
            prjFile.Write(projection.Projection);
            prjFile.Close();

            // create general field descriptions
            DbfFieldDesc[] fieldDescs = GetPipelineFieldDesc();

            // create the file in the given path
            ShapeFileWriter w = ShapeFileWriter.CreateWriter(path, name + "_pipelines", ShapeType.PolyLine, fieldDescs);

            // write all the pipelines
            foreach (Pipeline pl in pipeLines)
            {
                // preparing all the fields as text...
                IList<string> fields = new List<string>
                {
                    pl.Idx.ToString(),
                    pl.Code,
                    pl.Name,
                    pl.material.name,
                    pl.length.GetValueInUnit(opt.LengthUnits).ToString(CultureInfo.InvariantCulture),
                    Length.UnitString(opt.LengthUnits),
                    pl.StateToStr,
                    pl.year.ToString(),
                    pl.flowAbs.GetValueInUnit(opt.FlowUnits).ToString(CultureInfo.InvariantCulture),
                    Flow.UnitString(opt.FlowUnits),
                    pl.remainingPressure1.GetValueInUnit(opt.PressureUnits).ToString(CultureInfo.InvariantCulture),
                    Pressure.UnitString(opt.PressureUnits),
                    pl.remainingPressure2.GetValueInUnit(opt.PressureUnits).ToString(CultureInfo.InvariantCulture),
                    Pressure.UnitString(opt.PressureUnits),
                    pl.speedAbs.GetValueInUnit(opt.SpeedUnits).ToString(CultureInfo.InvariantCulture),
                    Velocity.UnitString(opt.SpeedUnits)
                };

                // the coordinates of the pipeline, transformed to the target coordinate system
                IList<PointD> coords = new List<PointD>();

                // Each coordinate is reprojected one by one, so the polyline keeps the same vertex
                // count and order as pl.Coordinates.
                foreach (GeoObjects.GeoPointD c in pl.Coordinates)
                {
                    // The transformed point is read only for X and Y. Any height is dropped,
                    // because the file is written as a 2D PolyLine.
                    GeoObjects.GeoPointD c2 = c.ToCS(projection.CoordinateSystem);
                    coords.Add(new PointD(c2.X, c2.Y));
                }

                // call the ShapeFileLib method
                w.AddRecord(coords.ToArray(), coords.Count, fields.ToArray());
            }

            // close
            w.Close();
        }

        /// <summary>
        /// Writes a list of Station objects to the specified folder 
        /// to a file name with extension ".shp"
        /// </summary>
        /// <param name="stations">station list</param>
        /// <param name="name">file name</param>
        /// <param name="path">path</param>
        /// <param name="projection">projection</param>
        private static void WriteStations(IList<Station> stations, string name, string path, IProjection projection)
        {
            // An empty station list writes nothing at all, not even the .prj file.
            if (stations.Count == 0) return;

            // write projection file
            var prjFile = new System.IO.StreamWriter(path + @"\" + name + "_stations.prj");
            prjFile.Write(projection.Projection);
            prjFile.Close();

            // create general field descriptions
            DbfFieldDesc[] fieldDescs = GetStationFieldDesc();

            // create the file in the given path
            ShapeFileWriter w = ShapeFileWriter.CreateWriter(path, name + "_stations", ShapeType.Point, fieldDescs);

            // write all the stations
            foreach (Station st in stations)
            {
                // preparing all the fields as text...
                IList<string> fields = new List<string>
                {
                    st.Idx.ToString(),
                    st.Code,
                    st.Name,
                    st.pin.GetValueInUnit(opt.PressureUnits).ToString(CultureInfo.InvariantCulture),
                    Pressure.UnitString(opt.PressureUnits),
                    st.p.GetValueInUnit(opt.PressureUnits).ToString(CultureInfo.InvariantCulture),
                    Pressure.UnitString(opt.PressureUnits),
                    st.StateToStr,
                    st.qmax.GetValueInUnit(opt.FlowUnits).ToString(CultureInfo.InvariantCulture), 
                    Flow.UnitString(opt.FlowUnits),
                    st.qmin.GetValueInUnit(opt.FlowUnits).ToString(CultureInfo.InvariantCulture),
                    Flow.UnitString(opt.FlowUnits),
                    st.calculatedCapacity.GetValueInUnit(opt.FlowUnits).ToString(CultureInfo.InvariantCulture),
                    Flow.UnitString(opt.FlowUnits),
                    st.calculatedPin.GetValueInUnit(opt.PressureUnits).ToString(CultureInfo.InvariantCulture),
                    Pressure.UnitString(opt.PressureUnits),
                    st.RegulatorBrand,
                    st.Vp_refProc.ToString(CultureInfo.InvariantCulture),
                    st.LimitedString,
                    st.FeedCount.ToString(CultureInfo.InvariantCulture)
                };

                // the coordinates of the feed, transformed to the target coordinate system
                IList<PointD> coords = new List<PointD>();
                // Each station is a single point, so AddRecord is called with a one-element array
                // and a count of 1.
                GeoObjects.GeoPointD c = st.Position.ToCS(projection.CoordinateSystem);
                coords.Add(new PointD(c.X, c.Y));

                // call the ShapeFileLib method
                w.AddRecord(coords.ToArray(), coords.Count, fields.ToArray());
            }

            // close
            w.Close();
        }

        /// <summary>
        /// Writes a list of Valve objects to the specified folder 
        /// to a file name with extension ".shp"
        /// </summary>
        /// <param name="valves">valve list</param>
        /// <param name="name">file name</param>
        /// <param name="path">path</param>
        /// <param name="projection">projection</param>
        private static void WriteValves(IList<Valve> valves, string name, string path, IProjection projection)
        {
            // An empty valve list writes nothing at all, not even the .prj file.
            if (valves.Count == 0) return;

            // write projection file
            var prjFile = new System.IO.StreamWriter(path + @"\" + name + "_valves.prj");
            prjFile.Write(projection.Projection);
            prjFile.Close();

            // create general field descriptions
            DbfFieldDesc[] fieldDescs = GetValveFieldDesc();

            // create the file in the given path
            ShapeFileWriter w = ShapeFileWriter.CreateWriter(path, name + "_valves", ShapeType.Point, fieldDescs);

            // write all the valves
            foreach (Valve va in valves)
            {
                // preparing all the fields as text...
                IList<string> fields = new List<string>
                {
                    va.Idx.ToString(),
                    va.Code,
                    va.Name,
                    va.StateToStr,
                };

                // the coordinates of the valve, transformed to the target coordinate system
                IList<PointD> coords = new List<PointD>();
                // The valve position is reprojected to the target system before it is written as a
                // single point.
                GeoObjects.GeoPointD c = va.Position.ToCS(projection.CoordinateSystem);
                coords.Add(new PointD(c.X, c.Y));

                // call the ShapeFileLib method
                w.AddRecord(coords.ToArray(), coords.Count, fields.ToArray());
            }

            // close
            w.Close();
        }

        /// <summary>
        /// Writes a list of Consumer objects to the specified folder 
        /// to a file name with extension ".shp"
        /// </summary>
        /// <param name="consumers">consumer list</param>
        /// <param name="name">file name</param>
        /// <param name="path">path</param>
        /// <param name="projection">projection</param>
        private static void WriteConsumers(IList<Consumer> consumers, string name, string path, IProjection projection)
        {
            // An empty consumer list writes nothing at all, not even the .prj file.
            if (consumers.Count == 0) return;

            // write projection file
            var prjFile = new System.IO.StreamWriter(path + @"\" + name + "_consumers.prj");
            prjFile.Write(projection.Projection);
            prjFile.Close();

            // create general field descriptions
            DbfFieldDesc[] fieldDescs = GetConsumersFieldDesc();

            // create the file in the given path
            ShapeFileWriter w = ShapeFileWriter.CreateWriter(path, name + "_consumers", ShapeType.Point, fieldDescs);

            // write all the consumers
            foreach (Consumer c in consumers)
            {
                // preparing all the fields as text...
                IList<string> fields = new List<string>
                {
                    c.Idx.ToString(),
                    c.Code,
                    c.Name,
                    c.definitionName,
                    c.q.GetValueInUnit(opt.FlowUnits).ToString(CultureInfo.InvariantCulture),
                    Flow.UnitString(opt.FlowUnits),
                    c.Qcalc.GetValueInUnit(opt.FlowUnits).ToString(CultureInfo.InvariantCulture),
                    Flow.UnitString(opt.FlowUnits),
                    c.P.GetValueInUnit(opt.PressureUnits).ToString(CultureInfo.InvariantCulture),
                    Pressure.UnitString(opt.PressureUnits),
                    c.NearestFeed
                };

                // the coordinates of the consumer, transformed to the target coordinate system
                IList<PointD> coords = new List<PointD>();
                // The consumer position is reprojected to the target system before it is written
                // as a single point.
                GeoObjects.GeoPointD co = c.Position.ToCS(projection.CoordinateSystem);
                coords.Add(new PointD(co.X, co.Y));

                // call the ShapeFileLib method
                w.AddRecord(coords.ToArray(), coords.Count, fields.ToArray());
            }

            // close
            w.Close();
        }

        /// <summary>
        /// Writes a list of HeightNode objects to the specified folder 
        /// to a file name with extension ".shp"
        /// </summary>
        /// <param name="heightNodes">heightnode list</param>
        /// <param name="name">file name</param>
        /// <param name="path">path</param>
        /// <param name="projection">projection</param>
        private static void WriteHeightNodes(IList<HeightNode> heightNodes, string name, string path, IProjection projection)
        {
            // An empty height-node list writes nothing at all, not even the .prj file.
            if (heightNodes.Count == 0) return;

            // write projection file
            var prjFile = new System.IO.StreamWriter(path + @"\" + name + "_heightnodes.prj");
            prjFile.Write(projection.Projection);
            prjFile.Close();

            // create general field descriptions
            DbfFieldDesc[] fieldDescs = GetHeightNodesFieldDesc();

            // create the file in the given path
            ShapeFileWriter w = ShapeFileWriter.CreateWriter(path, name + "_heightnodes", ShapeType.Point, fieldDescs);

            // write all the height nodes
            foreach (HeightNode hn in heightNodes)
            {
                // preparing all the fields as text...
                IList<string> fields = new List<string>
                {
                    hn.Idx.ToString(),
                    hn.Code,
                    hn.Name,
                    hn.height.GetValueInUnit(opt.LengthUnits).ToString(CultureInfo.InvariantCulture),
                    Length.UnitString(opt.LengthUnits),
                };

                // the coordinates of the height node, transformed to the target coordinate system
                IList<PointD> coords = new List<PointD>();
                // Only X and Y are written here. The height is carried in the "Height" attribute,
                // converted to the display length unit.
                GeoObjects.GeoPointD c = hn.Position.ToCS(projection.CoordinateSystem);
                coords.Add(new PointD(c.X, c.Y));

                // call the ShapeFileLib method
                w.AddRecord(coords.ToArray(), coords.Count, fields.ToArray());
            }

            // close
            w.Close();
        }

        /// <summary>
        /// Writes a list of ProfileConsumer objects to the specified folder 
        /// to a file name with extension ".shp"
        /// </summary>
        /// <param name="profileConsumers">profile consumer list</param>
        /// <param name="name">file name</param>
        /// <param name="path">path</param>
        /// <param name="projection">projection</param>
        private static void WriteProfileConsumers(IList<ProfileConsumer> profileConsumers, string name, string path, IProjection projection)
        {
            // An empty profile-consumer list writes nothing at all, not even the .prj file.
            if (profileConsumers.Count == 0) return;

            // write projection file
            var prjFile = new System.IO.StreamWriter(path + @"\" + name + "_profileconsumers.prj");
            prjFile.Write(projection.Projection);
            prjFile.Close();

            // create general field descriptions
            DbfFieldDesc[] fieldDescs = GetProfileConsumersFieldDesc();

            // create the file in the given path
            ShapeFileWriter w = ShapeFileWriter.CreateWriter(path, name + "_profileconsumers", ShapeType.Point, fieldDescs);

            // write all the profile consumers
            foreach (ProfileConsumer c in profileConsumers)
            {
                // preparing all the fields as text...
                IList<string> fields = new List<string>
                {
                    c.eanAsText,
                    c.Name,
                    c.ProfileName,
                    c.syc.GetValueInUnit(opt.FlowUnits).ToString(CultureInfo.InvariantCulture),
                    Flow.UnitString(opt.FlowUnits),
                    c.PeakConsumption.GetValueInUnit(opt.FlowUnits).ToString(CultureInfo.InvariantCulture),
                    Flow.UnitString(opt.FlowUnits),
                    c.Qcalc.GetValueInUnit(opt.FlowUnits).ToString(CultureInfo.InvariantCulture),
                    Flow.UnitString(opt.FlowUnits),
                    c.timeStamp.ToString(),
                    c.pipelineId ?? string.Empty,
                    c.Connection.ToString(),
                    c.CdefName,
                    c.Connected.ToString(),
                    c.NearestFeed,
                    c.P.GetValueInUnit(opt.PressureUnits).ToString(CultureInfo.InvariantCulture),
                    Pressure.UnitString(opt.PressureUnits)
                };

                // the coordinates of the profile consumer, transformed to the target coordinate system
                IList<PointD> coords = new List<PointD>();
                // The profile consumer position is reprojected to the target system before it is
                // written as a single point.
                GeoObjects.GeoPointD co = c.Position.ToCS(projection.CoordinateSystem);
                coords.Add(new PointD(co.X, co.Y));

                // call the ShapeFileLib method
                w.AddRecord(coords.ToArray(), coords.Count, fields.ToArray());
            }

            // close
            w.Close();
        }

        /// <summary>
        /// Writes a list of PostIt objects to the specified folder 
        /// to a file name with extension ".shp"
        /// </summary>
        /// <param name="postIts">postit list</param>
        /// <param name="name">file name</param>
        /// <param name="path">path</param>
        /// <param name="projection">projection</param>
        private static void WritePostIts(IList<PostIt> postIts, string name, string path, IProjection projection)
        {
            // Post-its belong to the whole grid, not to a sub-grid. They are written once, after
            // all sub-grids, under the fixed prefix "irene". With no post-its, no file is written.
            if (postIts.Count == 0) return;

            // write projection file
            var prjFile = new System.IO.StreamWriter(path + @"\" + name + "_postits.prj");
            // The projection text is the same one used for every sub-grid file, so all layers in
            // the folder share one coordinate system.
            prjFile.Write(projection.Projection);
            prjFile.Close();

            // create general field descriptions
            DbfFieldDesc[] fieldDescs = GetPostItFieldDesc();

            // create the file in the given path
            ShapeFileWriter w = ShapeFileWriter.CreateWriter(path, name + "_postits", ShapeType.Point, fieldDescs);

            // write all the postits
            foreach (PostIt va in postIts)
            {
                // preparing all the fields as text...
                IList<string> fields = new List<string>
                {
                    va.ShortText,
                    va.FullText.Truncate(250),
                };

                // the coordinates of the postit, transformed to the target coordinate system
                IList<PointD> coords = new List<PointD>();
                // The post-it position is reprojected to the target system before it is written as
                // a single point.
                GeoObjects.GeoPointD c = va.Position.ToCS(projection.CoordinateSystem);
                coords.Add(new PointD(c.X, c.Y));

                // call the ShapeFileLib method
                w.AddRecord(coords.ToArray(), coords.Count, fields.ToArray());
            }

            // close
            w.Close();
        }
        #endregion

        #region Field descriptions routines

        /// <summary>
        /// Returns an array DbfFieldDesc to describe a Irene pipeline
        /// </summary>
        /// <returns>the dbf field desc</returns>
        private static DbfFieldDesc[] GetPipelineFieldDesc()
        {
            // The order of these descriptors must match, one to one, the order of the strings
            // built in WritePipelines. The library pairs values with fields by position, not by
            // name, so reordering either list shifts values into the wrong columns.
            var fd = new List<DbfFieldDesc>
            {
                IntegerField("Idx"),
                StringField("Id"),
                StringField("Name", 20),
                StringField("Material", 20),
                DoubleField("Length"),
                StringField("L_Unit"),
                StringField("State"),
                IntegerField("Year", 4),
                DoubleField("FlowAbs"),
                StringField("F_Unit"),
                DoubleField("RemP1"),
                StringField("RemP1_Unit"),
                DoubleField("RemP2"),
                StringField("RemP2_Unit"),
                DoubleField("SpeedAbs"),
                StringField("Speed_Unit"),
            };
            // The array is rebuilt on every call, so writers never share one descriptor instance.
            return fd.ToArray();
        }

        /// <summary>
        /// Returns an array DbfFieldDesc to describe a Irene station
        /// </summary>
        /// <returns>the dbf field desc</returns>
        private static DbfFieldDesc[] GetStationFieldDesc()
        {
            // The order must match the field list built in WriteStations. DBF field names are
            // case-insensitive, so the unit of calcPin is "cPin_Unit", apart from "pin_Unit".
            var fd = new List<DbfFieldDesc>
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
                StringField("Limited"),
                IntegerField("FeedCount"),
            };
            // Vp_refProc is a double column here, filled from the text of Vp_refProc.ToString().
            return fd.ToArray();
        }

        /// <summary>
        /// Returns an array DbfFieldDesc to describe a Irene valve
        /// </summary>
        /// <returns>the dbf field desc</returns>
        private static DbfFieldDesc[] GetValveFieldDesc()
        {
            // Code, Name and State are each 20 characters wide. This is wider than the default of
            // 10 used by StringField.
            var fd = new List<DbfFieldDesc>
            {
                IntegerField("Idx"),
                StringField("Code", 20),
                StringField("Name", 20),
                StringField("State", 20),
            };
            // The order must match the four strings built in WriteValves.
            return fd.ToArray();
        }

        /// <summary>
        /// Returns an array DbfFieldDesc to describe a Irene consumer
        /// </summary>
        /// <returns>the dbf field desc</returns>
        private static DbfFieldDesc[] GetConsumersFieldDesc()
        {
            // The order must match the eleven strings built in WriteConsumers. "nearestf" uses the
            // default width of 10.
            var fd = new List<DbfFieldDesc>
            {
                IntegerField("Idx"),
                StringField("Code", 20),
                StringField("Name", 20),
                StringField("DefName", 20),
                DoubleField("q"),
                StringField("q_Unit"),
                DoubleField("qcalc"),
                StringField("qcalc_Unit"),
                DoubleField("p"),
                StringField("p_Unit"),
                StringField("nearestf"),
            };
            // Each Double column uses the default width of 10 with 5 decimals.
            return fd.ToArray();
        }

        /// <summary>
        /// Returns an array DbfFieldDesc to describe a Irene heighnode
        /// </summary>
        /// <returns>the dbf field desc</returns>
        private static DbfFieldDesc[] GetHeightNodesFieldDesc()
        {
            // The order must match the five strings built in WriteHeightNodes.
            var fd = new List<DbfFieldDesc>
            {
                IntegerField("Idx"),
                StringField("Code", 20),
                StringField("Name", 20),
                DoubleField("Height"),
                StringField("H_Unit"),
            };
            // Height uses the default width of 10 with 5 decimals, leaving 4 characters for the
            // sign, the integer digits and the decimal point.
            return fd.ToArray();
        }

        /// <summary>
        /// Returns an array DbfFieldDesc to describe a ProfileConsumer
        /// </summary>
        /// <returns>the dbf field desc</returns>
        private static DbfFieldDesc[] GetProfileConsumersFieldDesc()
        {
            // The order must match the field list in WriteProfileConsumers. "Connected" is a
            // Logical field, but it receives bool.ToString(), which gives "True" or "False". The
            // DBF writer turns that text into the logical value.
            var fd = new List<DbfFieldDesc>
            {
                StringField("EAN", 20),
                StringField("Name", 20),
                StringField("ProfName", 20),
                DoubleField("SYC"),
                StringField("SYC_Unit"),
                DoubleField("PEAK"),
                StringField("PEAK_Unit"),
                DoubleField("QCalc"),
                StringField("QCalc_Unit"),
                StringField("TimeStamp", 30),
                StringField("PipeID", 20),
                StringField("Connection", 40),
                StringField("CDefName", 20),
                BooleanField("Connected"),
                StringField("NearestF", 20),
                DoubleField("p"),
                StringField("p_Unit"),
            };
            // EAN comes first here, with no Idx field, unlike the other kinds.
            return fd.ToArray();
        }

        /// <summary>
        /// Returns an array DbfFieldDesc to describe a Irene PostIt
        /// </summary>
        /// <returns>the dbf field desc</returns>
        private static DbfFieldDesc[] GetPostItFieldDesc()
        {
            // LongText is 250 characters wide, which matches the Truncate(250) in WritePostIts.
            // Change both together. ShortText is 20 wide and is not truncated before it is
            // written.
            var fd = new List<DbfFieldDesc>
            {
                StringField("ShortText", 20),
                StringField("LongText", 250),
            };
            // Only two columns are written, both as character fields.
            return fd.ToArray();
        }

        /// <summary>
        /// creates a DBF String field
        /// </summary>
        /// <param name="name">field name</param>
        /// <param name="length">length</param>
        /// <returns>the field desc</returns>
        private static DbfFieldDesc StringField(string name, int length = 10)
        {
            // The default width is 10 characters. Callers pass a wider length where longer text is
            // expected, such as names and codes.
            var fd = new DbfFieldDesc
            {
                FieldName = name,
                FieldType = DbfFieldType.Character,
                FieldLength = length,
            };
            return fd;
        }

        /// <summary>
        /// creates a DBF Integer field
        /// </summary>
        /// <param name="name">field name</param>
        /// <param name="length">length</param>
        /// <returns>the field desc</returns>
        private static DbfFieldDesc IntegerField(string name, int length = 10)
        {
            // A Number field with no DecimalCount set. A width of 4 is used for Year, which fits
            // four-digit years.
            var fd = new DbfFieldDesc
            {
                FieldName = name,
                FieldType = DbfFieldType.Number,
                FieldLength = length
            };
            return fd;
        }

        /// <summary>
        /// creates a DBF Double field
        /// </summary>
        /// <param name="name">field name</param>
        /// <param name="length">length</param>
        /// <param name="precision">number of decimals</param>
        /// <returns>the field desc</returns>
        private static DbfFieldDesc DoubleField(string name, int length = 10, int precision = 5)
        {
            // A width of 10 with 5 decimals means a value such as 12345.67891 needs 11 characters.
            // Only 4 characters remain before the point, including any sign. For example,
            // -123.45678 fills all 10.
            var fd = new DbfFieldDesc
            {
                FieldName = name,
                FieldType = DbfFieldType.FloatingPoint,
                FieldLength = length,
                DecimalCount = precision
            };
            return fd;
        }

        /// <summary>
        /// creates a DBF Boolean field
        /// </summary>
        /// <param name="name">field name</param>
        /// <returns>the field desc</returns>
        private static DbfFieldDesc BooleanField(string name)
        {
            // No length is set here. The field width of a Logical column is left to DbfFieldDesc.
            var fd = new DbfFieldDesc
            {
                FieldName = name,
                FieldType = DbfFieldType.Logical,
            };
            return fd;
        }

        /// <summary>
        /// creates a DBF Date field
        /// </summary>
        /// <param name="name">field name</param>
        /// <returns>the field desc</returns>
        private static DbfFieldDesc DateField(string name)
        {
            // DateField is not used by any of the field lists in this class.
            var fd = new DbfFieldDesc
            {
                FieldName = name,
                FieldType = DbfFieldType.Date,
            };
            return fd;
        }

        #endregion
    }
}
