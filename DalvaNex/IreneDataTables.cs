/*
 * Builds ADO.NET tables that list network objects as rows for display: post-its, consumers,
 * pipelines, stations, compressors, valves, profile consumers, suppliers and height nodes. Each
 * public Table method pairs with a private schema builder. The schema's column order must match
 * the object array the method adds per row, and every schema ends with a "This" column holding the
 * source object so a row can be traced back to it. Most methods can first keep only the items
 * inside, or outside, the fence polygon from ViewInterface. Measured quantities are converted to
 * the units in the shared ViewOptions.Instance, and some energy columns are computed with an
 * m3-to-kWh converter built from the first item's gas.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using DalvaNex.IreneObjects;
using ConversionLibrary.Energy;
using ConversionLibrary.Energy.Converters;

namespace DalvaNex
{
    public static class IreneDataTables
    {
        /// <summary>
        /// Rows.Add with an object array fills columns by position, so TablePostIts must supply
        /// values in exactly this order: timestamp, short text, full text, position, then the
        /// object itself.
        /// </summary>
        static DataTable PostItAsDataTable()
        {
            var t = new DataTable();
            t.Columns.Add("TimeStamp", typeof(DateTime));
            t.Columns.Add("ShortText", typeof(string));
            t.Columns.Add("FullText", typeof(string));
            t.Columns.Add("Position", typeof(DalvaNex.GeoObjects.GeoPointD));
            t.Columns.Add("This", typeof(PostIt));
            return t;
        }
        /// <summary>
        /// When usePolyFence is false, insideSelection is ignored and every post-it becomes a row.
        /// Post-its need no unit conversion or energy converter, so an empty input simply returns a
        /// table that has columns but no rows.
        /// </summary>
        public static DataTable TablePostIts(bool usePolyFence, bool insideSelection, IEnumerable<PostIt> postIts)
        {
            DataTable table = PostItAsDataTable();
            ViewOptions viewOptions = ViewOptions.Instance;

            if (usePolyFence == true)
            {
                if (insideSelection == true)
                {
                    // Where is deferred, so nothing is tested until the foreach below runs. Then
                    // FenceAsPointD is called for each item, and the item is kept when its
                    // Position.P lies in that polygon.
                    postIts = postIts.Where(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
                }
                else
                {
                    postIts = postIts.Where(item => !item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
                }
            }
            foreach (var item in postIts)
            {
                // Values are passed in schema order. Position goes in as the position object
                // itself and is not split into X and Y.
                table.Rows.Add(new object[] { item.TimeStamp, item.ShortText, item.FullText, item.Position, item });
            }

            return table;
        }
        /// <summary>
        /// Q_E comes straight from the consumer, while Qcalc_E is computed from Qcalc by
        /// TableConsumers. q, Qcalc and p are filled in the user's display units, so the numbers in
        /// these columns change when the view units change.
        /// </summary>
        static DataTable ConsumerAsTable()
        {
            var t = new DataTable();
            t.Columns.Add("idx", typeof(int));
            t.Columns.Add("code", typeof(string));
            t.Columns.Add("name", typeof(string));
            t.Columns.Add("definitionName", typeof(string));
            t.Columns.Add("q", typeof(double));
            t.Columns.Add("Q_E", typeof(double));
            t.Columns.Add("Qcalc", typeof(double));
            t.Columns.Add("Qcalc_E", typeof(double));
            t.Columns.Add("X", typeof(double));
            t.Columns.Add("Y", typeof(double));
            t.Columns.Add("p", typeof(double));
            t.Columns.Add("NearestFeed", typeof(string));
            t.Columns.Add("This", typeof(Consumer));
            return t;
        }
        /// <summary>
        /// Filters like TablePostIts and then fills one row per remaining consumer. The Count check
        /// keeps First from throwing on an empty sequence. With no consumers, the table is returned
        /// with its columns and no rows.
        /// </summary>
        public static DataTable TableConsumers(bool usePolyFence, bool insideSelection, IEnumerable<Consumer> consumers)
        {
            DataTable table = ConsumerAsTable();
            ViewOptions viewOptions = ViewOptions.Instance;

            if (usePolyFence == true)
            {
                if (insideSelection == true)
                {
                    consumers = consumers.Where(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
                }
                else
                {
                    consumers = consumers.Where(item => !item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
                }
            }
            if (consumers.Count() > 0)
            {
                // The calorific value is read only from the first consumer's Parent gas, and the
                // converter built from it is applied to every row. Consumers from different
                // parents would still all be converted with this one value.
                var calorificValue = consumers.First().Parent.selectedGas.Hi;
                // The converter maps volume (m3 scale) to energy (kWh scale) using the calorific
                // value just read.
                IEnergyConverter converter = EnergyConverterFactory.CreateConvertor(EnergyScale.SCALE_M3, EnergyScale.SCALE_KWH, calorificValue);
                foreach (var item in consumers)
                {
                    // q, Qcalc and P are converted to the view's flow and pressure units. Qcalc_E
                    // is always computed from Qcalc in m3/h, whatever flow unit is on screen, so
                    // the energy column does not depend on the display setting.
                    table.Rows.Add(new object[] { item.Idx, item.Code, item.Name, item.definitionName, item.q.GetValueInUnit(viewOptions.FlowUnits), item.Q_E, item.Qcalc.GetValueInUnit(viewOptions.FlowUnits), converter.Convert(item.Qcalc.m3h), item.X, item.Y, item.P.GetValueInUnit(viewOptions.PressureUnits), item.NearestFeed, item });
                }
            }
            return table;
        }
        /// <summary>
        /// numberofconsumers is typed double because TablePipelines fills it with a sum of the
        /// consumer entries' count values.
        /// </summary>
        static DataTable PipelineAsDataTable()
        {
            var t = new DataTable();
            t.Columns.Add("code", typeof(string));
            t.Columns.Add("name", typeof(string));
            t.Columns.Add("materialName", typeof(string));
            t.Columns.Add("diameter", typeof(double));
            t.Columns.Add("length", typeof(double));
            t.Columns.Add("state", typeof(string));
            t.Columns.Add("year", typeof(int));
            t.Columns.Add("flowAbs", typeof(double));
            t.Columns.Add("flowAbs_E", typeof(double));
            t.Columns.Add("remainingPressure1", typeof(double));
            t.Columns.Add("remainingPressure2", typeof(double));
            t.Columns.Add("speedAbs", typeof(double));
            t.Columns.Add("numberofconsumers", typeof(double));
            t.Columns.Add("This", typeof(Pipeline));
            return t;
        }
        /// <summary>
        /// Child table with one row per consumer entry of a pipeline. Its This column holds the
        /// owning Pipeline, and that column is what links it to the parent table.
        /// </summary>
        static DataTable PipelineConsumerAsDataTable()
        {
            var t = new DataTable();
            t.Columns.Add("name", typeof(string));
            t.Columns.Add("count", typeof(double));
            t.Columns.Add("This", typeof(Pipeline));
            return t;
        }
        /// <summary>
        /// Returns a DataSet rather than a single table: table 0 holds one row per pipeline, table
        /// 1 holds their consumer entries, and the two are linked by a relation named "consumers".
        /// </summary>
        public static DataSet TablePipelines(bool usePolyFence, bool insideSelection, IEnumerable<Pipeline> pipelines)
        {
            ViewOptions viewOptions = ViewOptions.Instance;

            if (usePolyFence == true)
            {
                if (insideSelection == true)
                {
                    // A pipeline counts as inside only when both its first and its last coordinate
                    // lie in the fence. Points between the two ends are not tested.
                    pipelines = pipelines.Where(item => item.Coordinates.First().P.InPoly(ViewInterface.FenceAsPointD()) && item.Coordinates.Last().P.InPoly(ViewInterface.FenceAsPointD()));
                }
                else
                {
                    // The exact complement of the inside test. A pipeline with one end inside and
                    // the other outside appears in this outside list and never in the inside list.
                    pipelines = pipelines.Where(item => !item.Coordinates.First().P.InPoly(ViewInterface.FenceAsPointD()) || !item.Coordinates.Last().P.InPoly(ViewInterface.FenceAsPointD()));
                }
            }
            DataTable tp = PipelineAsDataTable();
            DataTable tc = PipelineConsumerAsDataTable();
            // With no pipelines left after filtering, both tables stay empty. The DataSet and
            // relation are still built below.
            if (pipelines.Count() > 0)
            {
                var calorificValue = pipelines.First().Parent.selectedGas.Hi;
                IEnergyConverter converter = EnergyConverterFactory.CreateConvertor(EnergyScale.SCALE_M3, EnergyScale.SCALE_KWH, calorificValue);
                foreach (var pipeline in pipelines)
                {
                    // The count is reset for each pipeline. For example, consumer entries with
                    // counts 3 and 2 add two child rows and give numberofconsumers 5.
                    double count = 0;
                    foreach (var item in pipeline.consumers)
                    {
                        count += item.count;
                        // Entries that have no small-customer definition get a fixed label in
                        // place of a name, so the child row is still added and still counted.
                        if (item.smallCustomerDefinition == null)
                        {
                            tc.Rows.Add(new object[] { "Onbekende definitie", item.count, pipeline });
                        }
                        else
                        {
                            tc.Rows.Add(new object[] { item.smallCustomerDefinition.name, item.count, pipeline });
                        }
                    }
                    // flowAbs_E is computed from flowAbs in m3/h, the same way Qcalc_E is for
                    // consumers. The count computed in the loop above goes into numberofconsumers.
                    tp.Rows.Add(new object[] { pipeline.Code, pipeline.Name, pipeline.materialName, pipeline.diameter.GetValueInUnit(viewOptions.DiameterUnits), pipeline.length.GetValueInUnit(viewOptions.LengthUnits), pipeline.StateToStr, pipeline.year, pipeline.flowAbs.GetValueInUnit(viewOptions.FlowUnits), converter.Convert(pipeline.flowAbs.m3h), pipeline.remainingPressure1.GetValueInUnit(viewOptions.PressureUnits), pipeline.remainingPressure2.GetValueInUnit(viewOptions.PressureUnits), pipeline.speedAbs.GetValueInUnit(viewOptions.SpeedUnits), count, pipeline });
                }
            }
            // The order in which the tables are added matters, because the relation below refers
            // to them by index 0 (parent) and 1 (child).
            DataSet tablePipelines = new DataSet();
            tablePipelines.Tables.Add(tp);
            tablePipelines.Tables.Add(tc);
            // Links each pipeline row to its consumer rows through the shared This object. If
            // adding the relation throws, the exception is discarded and the DataSet is returned
            // without the relation, while both tables keep their rows.
            try
            {
                tablePipelines.Relations.Add("consumers", tablePipelines.Tables[0].Columns["This"], tablePipelines.Tables[1].Columns["This"]);
            }
            catch (Exception)
            {
            }
            return tablePipelines;
        }

        /// <summary>
        /// Station schema. Pressures and flows are filled in view units, the _E columns hold
        /// energy, and Limited and State hold text produced by the station.
        /// </summary>
        static DataTable StationAsDataTable()
        {
            var t = new DataTable();
            t.Columns.Add("idx", typeof(int));
            t.Columns.Add("code", typeof(string));
            t.Columns.Add("name", typeof(string));
            t.Columns.Add("pin", typeof(double));
            t.Columns.Add("p", typeof(double));
            t.Columns.Add("State", typeof(string));
            t.Columns.Add("qmax", typeof(double));
            t.Columns.Add("qmin", typeof(double));
            t.Columns.Add("Qmax_E", typeof(double));
            t.Columns.Add("Qmin_E", typeof(double));
            t.Columns.Add("calculatedCapacity", typeof(double));
            t.Columns.Add("calculatedCapacity_E", typeof(double));
            t.Columns.Add("calculatedPin", typeof(double));
            t.Columns.Add("RegulatorBrand", typeof(string));
            t.Columns.Add("Vp_refProc", typeof(double));
            t.Columns.Add("Limited", typeof(string));
            t.Columns.Add("FeedCount", typeof(int));
            t.Columns.Add("X", typeof(double));
            t.Columns.Add("Y", typeof(double));
            t.Columns.Add("This", typeof(Station));
            return t;
        }
        /// <summary>
        /// Uses the same Station type as StationAsDataTable. It drops RegulatorBrand, Vp_refProc,
        /// FeedCount, X and Y, and adds PressureProfileName after Limited.
        /// </summary>
        static DataTable CompressorAsDataTable()
        {
            var t = new DataTable();
            t.Columns.Add("idx", typeof(int));
            t.Columns.Add("code", typeof(string));
            t.Columns.Add("name", typeof(string));
            t.Columns.Add("pin", typeof(double));
            t.Columns.Add("p", typeof(double));
            t.Columns.Add("State", typeof(string));
            t.Columns.Add("qmax", typeof(double));
            t.Columns.Add("qmin", typeof(double));
            t.Columns.Add("Qmax_E", typeof(double));
            t.Columns.Add("Qmin_E", typeof(double));
            t.Columns.Add("calculatedCapacity", typeof(double));
            t.Columns.Add("calculatedCapacity_E", typeof(double));
            t.Columns.Add("calculatedPin", typeof(double));
            t.Columns.Add("Limited", typeof(string));
            t.Columns.Add("PressureProfileName", typeof(string));
            t.Columns.Add("This", typeof(Station));
            return t;
        }
        /// <summary>
        /// Unlike most methods here, it takes no fence arguments: every station passed in is
        /// listed. The Count guard protects the First call on the next lines.
        /// </summary>
        public static DataTable TableStations(IEnumerable<Station> stations)
        {
            DataTable table = StationAsDataTable();
            ViewOptions viewOptions = ViewOptions.Instance;

            if (stations.Count() > 0)
            {
                var calorificValue = stations.First().Parent.selectedGas.Hi;
                IEnergyConverter converter = EnergyConverterFactory.CreateConvertor(EnergyScale.SCALE_M3, EnergyScale.SCALE_KWH, calorificValue);
                foreach (var item in stations)
                {
                    // Only calculatedCapacity_E is computed, from calculatedCapacity in m3/h.
                    // Qmax_E, Qmin_E and Vp_refProc are copied as stored.
                    table.Rows.Add(new object[] { item.Idx, item.Code, item.Name, item.pin.GetValueInUnit(viewOptions.PressureUnits), item.p.GetValueInUnit(viewOptions.PressureUnits), item.StateToStr, item.qmax.GetValueInUnit(viewOptions.FlowUnits), item.qmin.GetValueInUnit(viewOptions.FlowUnits), item.Qmax_E, item.Qmin_E, item.calculatedCapacity.GetValueInUnit(viewOptions.FlowUnits), converter.Convert(item.calculatedCapacity.m3h), item.calculatedPin.GetValueInUnit(viewOptions.PressureUnits), item.RegulatorBrand, item.Vp_refProc, item.LimitedString, item.FeedCount, item.X, item.Y, item });
                }
            }
            return table;
        }
        /// <summary>
        /// Lists compressors using the station fields, with flow signs inverted. There is no fence
        /// filtering, and an empty input returns a table with no rows.
        /// </summary>
        public static DataTable TableCompressors(IEnumerable<Station> compressors)
        {
            DataTable table = CompressorAsDataTable();
            ViewOptions viewOptions = ViewOptions.Instance;

            if (compressors.Count() > 0)
            {
                var calorificValue = compressors.First().Parent.selectedGas.Hi;
                IEnergyConverter converter = EnergyConverterFactory.CreateConvertor(EnergyScale.SCALE_M3, EnergyScale.SCALE_KWH, calorificValue);
                foreach (var item in compressors)
                {
                    // Every flow and energy value is multiplied by -1, and the min and max values
                    // trade columns. For example, qmin -100 and qmax -20 show as qmax 100 and qmin
                    // 20, so qmax stays at least qmin after the sign flip. Pressures are not
                    // negated.
                    table.Rows.Add(new object[] { item.Idx, item.Code, item.Name, item.pin.GetValueInUnit(viewOptions.PressureUnits), item.p.GetValueInUnit(viewOptions.PressureUnits), item.StateToStr, item.qmin.GetValueInUnit(viewOptions.FlowUnits) * -1, item.qmax.GetValueInUnit(viewOptions.FlowUnits) * -1, item.Qmin_E * -1, item.Qmax_E * -1, item.calculatedCapacity.GetValueInUnit(viewOptions.FlowUnits) * -1, converter.Convert(item.calculatedCapacity.m3h) * -1, item.calculatedPin.GetValueInUnit(viewOptions.PressureUnits), item.LimitedString, item.PressureProfileName, item });
                }
            }
            return table;
        }
        /// <summary>
        /// Minimal schema: index, code, name, state text and the valve itself.
        /// </summary>
        static DataTable ValveAsDataTable()
        {
            var t = new DataTable();
            t.Columns.Add("idx", typeof(int));
            t.Columns.Add("code", typeof(string));
            t.Columns.Add("name", typeof(string));
            t.Columns.Add("state", typeof(string));
            t.Columns.Add("This", typeof(Valve));
            return t;
        }
        /// <summary>
        /// Valves need no unit conversion and no energy converter. After the optional fence filter,
        /// each valve becomes one row, and an empty input yields a table with no rows.
        /// </summary>
        public static DataTable TableValves(bool usePolyFence, bool insideSelection, IEnumerable<Valve> valves)
        {
            DataTable table = ValveAsDataTable();

            if (usePolyFence == true)
            {
                if (insideSelection == true)
                {
                    valves = valves.Where(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
                }
                else
                {
                    valves = valves.Where(item => !item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
                }
            }
            foreach (var item in valves)
            {
                table.Rows.Add(new object[] { item.Idx, item.Code, item.Name, item.StateToStr, item });
            }
            return table;
        }
        /// <summary>
        /// Shared by TableProfileConsumers and TableSuppliers, so both lists have identical
        /// columns. connection receives the point taken from the item's Connection, and X and Y are
        /// copied as stored.
        /// </summary>
        static DataTable ProfileConsumerAsDataTable()
        {
            var t = new DataTable();
            t.Columns.Add("eanAsText", typeof(string));
            t.Columns.Add("name", typeof(string));
            t.Columns.Add("ProfileName", typeof(string));
            t.Columns.Add("syc", typeof(double));
            t.Columns.Add("SYC_E", typeof(double));
            t.Columns.Add("peakConsumption", typeof(double));
            t.Columns.Add("Peak_E", typeof(double));
            t.Columns.Add("Qcalc", typeof(double));
            t.Columns.Add("Qcalc_E", typeof(double));
            t.Columns.Add("timeStamp", typeof(DateTime));
            t.Columns.Add("pipelineId", typeof(string));
            t.Columns.Add("connection", typeof(PointD));
            t.Columns.Add("CdefName", typeof(string));
            t.Columns.Add("Connected", typeof(bool));
            t.Columns.Add("X", typeof(double));
            t.Columns.Add("Y", typeof(double));
            t.Columns.Add("NearestFeed", typeof(string));
            t.Columns.Add("P", typeof(double));
            t.Columns.Add("This", typeof(ProfileConsumer));
            return t;
        }
        /// <summary>
        /// Same filter-then-fill pattern as TableConsumers, with the same empty-input behavior and
        /// the calorific value taken from the first item's parent.
        /// </summary>
        public static DataTable TableProfileConsumers(bool usePolyFence, bool insideSelection, IEnumerable<ProfileConsumer> profileConsumers)
        {
            DataTable table = ProfileConsumerAsDataTable();
            ViewOptions viewOptions = ViewOptions.Instance;

            if (usePolyFence == true)
            {
                if (insideSelection == true)
                {
                    profileConsumers = profileConsumers.Where(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
                }
                else
                {
                    profileConsumers = profileConsumers.Where(item => !item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
                }
            }
            if (profileConsumers.Count() > 0)
            {
                var calorificValue = profileConsumers.First().Parent.selectedGas.Hi;
                IEnergyConverter converter = EnergyConverterFactory.CreateConvertor(EnergyScale.SCALE_M3, EnergyScale.SCALE_KWH, calorificValue);
                foreach (var item in profileConsumers)
                {
                    // syc is always given in m3 per year, regardless of the view's flow unit,
                    // while PeakConsumption and Qcalc use the view's flow unit. SYC_E and Peak_E
                    // are copied as stored, and Qcalc_E is converted from Qcalc in m3/h.
                    table.Rows.Add(new object[] { item.eanAsText, item.Name, item.ProfileName, item.syc.GetValueInUnit(Flow.eFlowUnit.m3y), item.SYC_E, item.PeakConsumption.GetValueInUnit(viewOptions.FlowUnits), item.Peak_E, item.Qcalc.GetValueInUnit(viewOptions.FlowUnits), converter.Convert(item.Qcalc.m3h), item.timeStamp, item.pipelineId, item.Connection.P, item.CdefName, item.Connected, item.X, item.Y, item.NearestFeed, item.P.GetValueInUnit(viewOptions.PressureUnits), item });
                }
            }
            return table;
        }

        /// <summary>
        /// Uses the profile-consumer schema and field mapping, but flips the sign of every
        /// consumption and energy value, so suppliers come out with the opposite sign from
        /// consumers.
        /// </summary>
        public static DataTable TableSuppliers(bool usePolyFence, bool insideSelection, IEnumerable<ProfileConsumer> suppliers)
        {
            DataTable table = ProfileConsumerAsDataTable();
            ViewOptions viewOptions = ViewOptions.Instance;

            if (usePolyFence == true)
            {
                if (insideSelection == true)
                {
                    suppliers = suppliers.Where(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
                }
                else
                {
                    suppliers = suppliers.Where(item => !item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
                }
            }
            if (suppliers.Count() > 0)
            {
                var calorificValue = suppliers.First().Parent.selectedGas.Hi;
                IEnergyConverter converter = EnergyConverterFactory.CreateConvertor(EnergyScale.SCALE_M3, EnergyScale.SCALE_KWH, calorificValue);
                foreach (var item in suppliers)
                {
                    // Here Qcalc in m3/h is negated before it is passed to the converter, while
                    // the other columns are negated after they are read. Pressure, coordinates and
                    // text fields keep their sign.
                    table.Rows.Add(new object[] { item.eanAsText, item.Name, item.ProfileName, item.syc.GetValueInUnit(Flow.eFlowUnit.m3y) * -1, item.SYC_E * -1, item.PeakConsumption.GetValueInUnit(viewOptions.FlowUnits) * -1, item.Peak_E * -1, item.Qcalc.GetValueInUnit(viewOptions.FlowUnits) * -1, converter.Convert(item.Qcalc.m3h * -1), item.timeStamp, item.pipelineId, item.Connection.P, item.CdefName, item.Connected, item.X, item.Y, item.NearestFeed, item.P.GetValueInUnit(viewOptions.PressureUnits), item });
                }
            }
            return table;
        }
        /// <summary>
        /// Height node schema: height is stored in the view's length unit, and X and Y are copied
        /// as stored.
        /// </summary>
        static DataTable HeightNodeAsDataTable()
        {
            var t = new DataTable();
            t.Columns.Add("idx", typeof(int));
            t.Columns.Add("code", typeof(string));
            t.Columns.Add("name", typeof(string));
            t.Columns.Add("height", typeof(double));
            t.Columns.Add("X", typeof(double));
            t.Columns.Add("Y", typeof(double));
            t.Columns.Add("This", typeof(HeightNode));
            return t;
        }
        /// <summary>
        /// Optional fence filter, then one row per node, with the height converted to
        /// viewOptions.LengthUnits. An empty input returns a table with no rows.
        /// </summary>
        public static DataTable TableHeightNodes(bool usePolyFence, bool insideSelection, IEnumerable<HeightNode> heightNodes)
        {
            DataTable table = HeightNodeAsDataTable();
            ViewOptions viewOptions = ViewOptions.Instance;

            if (usePolyFence == true)
            {
                if (insideSelection == true)
                {
                    heightNodes = heightNodes.Where(item => item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
                }
                else
                {
                    heightNodes = heightNodes.Where(item => !item.Position.P.InPoly(ViewInterface.FenceAsPointD()));
                }
            }
            foreach (var item in heightNodes)
            {
                table.Rows.Add(new object[] { item.Idx, item.Code, item.Name, item.height.GetValueInUnit(viewOptions.LengthUnits), item.X, item.Y, item });
            }
            return table;
        }
    }
}
