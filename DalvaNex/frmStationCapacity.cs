/*
 * Runs an N-1 capacity study on the active subgrid and shows the results in a grid. The form first
 * groups the subgrid's stations by distance. It runs a reference capacity calculation, then one
 * calculation per group with only that group closed. Each run is compared with the reference to
 * find pipelines and consumers whose pressure moved by more than RelevantPressure. One row per
 * group is built from that comparison. Runs are kept in the subgrid: N1Result[0] is the reference,
 * N1Result[i + 1] is the run with group i closed, and StationsQmaxn1 holds the row values.
 * Selecting a row loads its run into the subgrid, and SaveResults/RestoreResults snapshot and
 * restore the subgrid results around the study.
 */
using DalvaNex.GeoObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ExtensionMethods;

namespace DalvaNex
{
    /// <summary>
    /// Owns the grouping (StatGroups), the sink list and the cancellation source for one run at a
    /// time; the subgrid owns the stored results and rows, so they outlive the form.
    /// </summary>
    public class frmStationCapacity : Form
    {
        /// <summary>
        /// Event that gets raised when a calculation starts
        /// </summary>
        public event EventHandler Calculating;
        
        /// <summary>
        /// Locks the inputs for the duration of a run and clears the yellow "changed" marks,
        /// because the run now uses the edited values.
        /// </summary>
        private void OnCalculating(EventArgs e)
        {
            btnStart.Enabled = false;
            btnStop.Enabled = true;
            BlockInterface(true);
            fldMinimumStationCapacity.BackColor = System.Drawing.SystemColors.Window;
            edtResolution.BackColor = System.Drawing.SystemColors.Window;
            Calculating?.Invoke(this, e);
        }

        /// <summary>
        /// Event that gets raised when calculation has stopped
        /// </summary>
        public event EventHandler CalculatingStopped;

        /// <summary>
        /// Re-enables every input; fldUseFence stays disabled unless the view still has a valid
        /// fence.
        /// </summary>
        private void OnCalculatingStopped(EventArgs e)
        {
            btnStart.Enabled = true;
            btnStop.Enabled = false;
            BlockInterface(false);
            CalculatingStopped?.Invoke(this, e);
        }

        /// <summary>
        /// Message raised when the shown calculation results change.
        /// </summary>
        internal Action<string> CalculationResultsChange;

        /// <summary>
        /// Raise the event for the change of the calculation result.
        /// </summary>
        /// <param name="Message">Message to raise</param>
        private void OnCalculationResultsChange(string Message)
        {
            // With no subscriber this is a no-op.
            CalculationResultsChange?.Invoke(Message);
        }

        /// <summary>
        /// The fence checkbox needs both an unlocked form and ViewInterface.FenceValid, so
        /// unlocking alone never enables it.
        /// </summary>
        void BlockInterface(bool blocked)
        {
            dgvStationCap.Enabled = !blocked;
            cbActiveSubGrid.Enabled = !blocked;
            edtResolution.Enabled = !blocked;
            fldMinimumStationCapacity.Enabled = !blocked;
            fldRelevantPressure.Enabled = !blocked;
            fldAllColumns.Enabled = !blocked;
            fldLowPressureStations.Enabled = !blocked;
            fldShowPerLCCategory.Enabled = !blocked;
            fldUseFence.Enabled = !blocked && ViewInterface.FenceValid;
        }
        /// <summary>
        /// Setting this rebinds GridbindingSource, which feeds subGridsBindingSource and the
        /// ActiveSubGrid binding of cbActiveSubGrid.
        /// </summary>
        public Grid MyGrid
        {
            get { return (Grid)GridbindingSource.DataSource; }
            set { GridbindingSource.DataSource = value; }
        }

        /// <summary>
        /// Distance within which stations are grouped together.
        /// </summary>
        private Length Resolution = new Length { m = 2.0 };


        /// <summary>
        /// Dictionary with the different stations. The value indicates the group that the station belongs to.
        /// </summary>
        private Dictionary<Station, int> StatGroups = new Dictionary<Station, int>();

        /// <summary>
        /// Rebuilt at the start of every CalculateN1 run and filled only on the external-demand
        /// path; on the other path an empty list is passed to CapV4. RelevantPressureChanged reuses
        /// the list from the last run.
        /// </summary>
        private List<Station> Sinks;

        /// <summary>
        /// Non-null only while a run started by btnStart_Click is active; StopCalculation relies on
        /// the null check.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        /// <summary>
        /// The property is get-only but the Flow object is mutable; the default of 0 m3/h lets
        /// every station with a non-negative qmax take part.
        /// </summary>
        public Flow MinimumStationCapacity { get; } = new Flow { m3h = 0.0 };
        /// <summary>
        /// The change threshold: a pressure counts as affected only if it differs from the
        /// reference run by more than this value (1 mbar by default).
        /// </summary>
        public Pressure RelevantPressure { get; } = new Pressure { mbar = 1.0 };

        public frmStationCapacity()
        {
            InitializeComponent();
            subGridsBindingSource.FollowMemberOf("SubGrids");
            // The minimum-capacity and resolution handlers only mark their fields yellow. A change
            // of RelevantPressure rebuilds the rows from stored runs without recalculating.
            MinimumStationCapacity.PropertyChanged += MinimumStationCapacityChanged;
            Resolution.PropertyChanged += ResolutionChanged;
            RelevantPressure.PropertyChanged += RelevantPressureChanged;
        }

        /// <summary>
        /// Order matters here. Fields are filled from the defaults, then all subgrid results are
        /// snapshotted. Setting Checked may fire CheckedChanged and reach ShowColumns or
        /// UpdateGrid. Finally the groups, columns and stored rows are built and the buttons are
        /// reset.
        /// </summary>
        private void frmStationCapacity_Load(object sender, EventArgs e)
        {
            edtResolution.Text = Resolution.m.ToString();
            fldMinimumStationCapacity.Text = MinimumStationCapacity.m3h.ToString();
            fldRelevantPressure.Text = RelevantPressure.mbar.ToString();
            // FillStationGroup, reached through UpdateGrid, reads SavedResults through
            // IsOriginalStationClosed, so the snapshot is taken before the grid is built.
            SaveResults();
            fldAllColumns.Checked = AllColumns;
            fldShowPerLCCategory.Checked = ShowPerLargeCustomerDefinition;
            fldLowPressureStations.Checked = LowPressureStations;
            fldUseFence.Enabled = ViewInterface.FenceValid;
            UpdateGrid();
            ResetForm();
        }

        private void edtResolution_Validated(object sender, EventArgs e)
        {
            // The text is parsed with the current culture. A change of Resolution raises
            // PropertyChanged, which marks the field yellow until the next run starts.
            Resolution.m = Convert.ToDouble(edtResolution.Text);
        }

        /// <summary>
        /// oo[0] is the pressure flag from CreateDataGridValues. With LowPressureStations set, only
        /// rows whose closure caused a pressure change are shown. StationsQmaxn1 keeps every row,
        /// so switching the filter back can restore them through FillGrid.
        /// </summary>
        private void AddRow(object[] oo)
        {
            if (LowPressureStations)
            {
                if ((bool)oo[0])
                {
                    dgvStationCap.Rows.Add(oo);
                }
            }
            else
            {
                dgvStationCap.Rows.Add(oo);
            }
        }

        /// <summary>
        /// Loads the result of the current row (when enough runs exist) before unlocking the form.
        /// </summary>
        private void ResetForm()
        {
            dgvStationCap.Cursor = Cursors.Default;
            SelectCalculationResult();
            OnCalculatingStopped(EventArgs.Empty);
        }
        
        /// <summary>
        /// Runs on a thread-pool thread. The reference result is appended first, then one result
        /// per group, so with 3 groups N1Result ends with 4 entries and rows are numbered 1 to 3.
        /// Cancellation is checked before each group, so a cancelled run keeps the groups already
        /// done.
        /// </summary>
        private Task CalculateN1(CancellationToken cancellationToken)
        {
            Task t = Task.Run(() =>
            {
                Sinks = new List<Station>();

                SubGrid sg = MyGrid.ActiveSubGrid;
                var calcOptions = MyGrid.CapacityOptions;

                // This path runs a whole-grid calculation with UseAllSubgrids forced true and then
                // puts back the user's setting. It collects sinks from the lower-pressure
                // subgrids, and the reference result is whatever that calculation left on sg.
                if (calcOptions.UseExternalDemand)
                {
                    var calculateAllSubGrids = calcOptions.UseAllSubgrids;
                    calcOptions.UseAllSubgrids = true;
                    MyGrid.CapacityCalculation(null, DateTime.MinValue, false);
                    calcOptions.UseAllSubgrids = calculateAllSubGrids;

                    foreach (SubGrid subGrid in MyGrid.SubGrids)
                    {
                        // The strict comparison excludes the active subgrid itself and any subgrid
                        // with equal nominal pressure.
                        if (subGrid.NominalPressure < sg.NominalPressure)
                        {
                            Sinks.AddRange(subGrid.Stations);
                        }
                    }
                    InitializeStations();
                }
                else
                {
                    // Stations are reset before the reference CapV4 on this path, but after the
                    // whole-grid calculation on the other.
                    InitializeStations();
                    sg.CapV4(MyGrid.CapacityOptions, null, Sinks, true, true, DateTime.MinValue, MyGrid.CapacityOptions.DayTemperature);
                }
                
                //Add the reference calculation to the n-1 results
                sg.N1Result.Add(sg.GetCapacityResult());

                // FillStationGroup numbers groups 0..n-1 without gaps, so max + 1 is the group
                // count; values {0, 0, 1, 2} give ng = 3.
                int ng = StatGroups.Values.Max() + 1;
                for (int i = 0; i < ng; i++)
                {
                    if (cancellationToken.IsCancellationRequested)
                        return;

                    // Only stations in StatGroups are touched; stations filtered out by capacity,
                    // fence or a closed reference state keep their current state.
                    foreach (var kv in StatGroups)
                    {
                        kv.Key.State = ((kv.Value == i) ? Station.eStationState.closed : Station.eStationState.open);
                    }

                    sg.CapV4(MyGrid.CapacityOptions, null, Sinks, true, true, DateTime.MinValue, MyGrid.CapacityOptions.DayTemperature);

                    //Save the calculation result
                    sg.N1Result.Add(sg.GetCapacityResult());

                    // Must follow the Add above, because CreateDataGridValues reads N1Result[i +
                    // 1], the result just stored.
                    var oo = CreateDataGridValues(sg, ng, i, Sinks);
                    sg.StationsQmaxn1.Add(oo);
                    // Invoke marshals the row to the UI thread that owns the DataGridView and
                    // waits until it has been added.
                    Invoke(new Action<object[]>(AddRow), oo);
                }
            }
            , cancellationToken);

            return t;
        }

        /// <summary>
        /// Create an array of values that is entered in the datagridview.
        /// </summary>
        /// <param name="subGrid">Subgrid for which to make the calculations</param>
        /// <param name="ng">Number of station groups</param>
        /// <param name="i">Current station column</param>
        /// <param name="sinks">Delivered stations</param>
        /// <returns>A list of objects as values for the datagridview </returns>
        private object[] CreateDataGridValues(SubGrid subGrid, int ng, int i, List<Station> sinks)
        {
            // The order of values must match SetColumnHeaders exactly: 8 leading values, 2
            // large-customer sums, 2 per consumer definition, 5 further sums, then one flow per
            // group. That gives 10 + 2 × definitions + 5 + ng values, one for each column.
            bool pressureTooLow;
            // Total flow of each group in this run, indexed by group number.
            double[] sh = new double[ng];
            N1MinimumPressure minimumPressure;
            GVGroup sumLargeCustomers;
            N1Flow sumCustomers;
            N1Flow sumProfileConsumers;
            Flow sumDoorgegevenVerbruik;
            CalculateInformationalValues(subGrid, i, out pressureTooLow, out minimumPressure, out sumLargeCustomers, out sumCustomers, out sumProfileConsumers, out sumDoorgegevenVerbruik, sinks);

            // Offset by one because N1Result[0] is the reference run.
            var stationResults = subGrid.N1Result[i + 1].StationResults;
            foreach (var kv in StatGroups)
            {
                var station = kv.Key;
                // Each station's flow in this run is added to its group's slot; two stations of
                // group 1 at 400 and 250 m3/h give sh[1] = 650.
                var stationCapacity = stationResults.Where(s => s.Key == station).FirstOrDefault();
                sh[kv.Value] += stationCapacity.Value.Q.m3h;

                // QMaxn1 therefore holds the value from the most recently built row.
                station.QMaxn1 = stationCapacity.Value.Q;
            }

            var col = new List<Object>();
            col.Add(pressureTooLow);
            col.Add(i + 1);
            // The first entry found with group i stands for the whole group; SetColumnHeaders uses
            // the same lookup to name the per-group columns.
            col.Add(StatGroups.First(kv => kv.Value == i).Key);
            // GeoPointD.Invalid marks rows where no pipeline pressure changed beyond the
            // threshold.
            col.Add(minimumPressure?.locationLowestPressure ?? GeoPointD.Invalid);
            col.Add(StatGroups.First(kv => kv.Value == i).Key.calculatedQmax.ToString("h"));
            col.Add(StatGroups.First(kv => kv.Value == i).Key.ToString());
            col.Add(minimumPressure?.MinimumPressureReference.ToString("MBAR") ?? "-");
            col.Add(minimumPressure?.MinimumPressure.ToString("MBAR") ?? "-");

            // When no large customer qualifies, placeholders are still written for every distinct
            // definition of the active subgrid, so the row keeps the same width as the headers.
            if (sumLargeCustomers != null)
            {
                col.Add(sumLargeCustomers.SumQ.ToString("h"));
                col.Add(sumLargeCustomers.SumQCalc.ToString("h"));
                foreach (var gv in sumLargeCustomers.GVDefinitions)
                {
                    // Definitions without qualifying consumers keep an empty N1Flow, whose null Q
                    // and QCalc show as "-".
                    col.Add(gv.Value.Q?.ToString("h") ?? "-");
                    col.Add(gv.Value.QCalc?.ToString("h") ?? "-");
                }
            }
            else
            {
                col.Add("-");
                col.Add("-");
                var grouped = MyGrid.ActiveSubGrid.Consumers.Select(o => new { o.definitionName }).Distinct();
                foreach (var entry in grouped)
                {
                    col.Add("-");
                    col.Add("-");
                }
            }

            col.Add(sumCustomers?.Q.ToString("h") ?? "-");
            col.Add(sumCustomers?.QCalc.ToString("h") ?? "-");
            col.Add(sumProfileConsumers?.Q.ToString("h") ?? "-");
            col.Add(sumProfileConsumers?.QCalc.ToString("h") ?? "-");
            col.Add(sumDoorgegevenVerbruik?.ToString("h") ?? "-");

            // One value per group, in group order, matching the "sg" columns.
            for (int j = 0; j < ng; j++)
            {
                col.Add(sh[j]);
            }
            return col.ToArray();
        }


        /// <summary>
        /// Calculate the informational values such as minimum pressure in the subgrid, number of critical pressure points, ect.
        /// </summary>
        /// <param name="subGrid">The active subgrid</param>
        /// <param name="i">Count </param>
        /// <param name="pressureToLow">(out) flag that shows if the pressure in the subgrid is too low.</param>
        /// <param name="minimumPressure">(out) the minimum pressure in the subgrid. </param>
        private void CalculateInformationalValues(SubGrid subGrid, int i, out bool pressureToLow, out N1MinimumPressure minimumPressure, out GVGroup somLargeCustomers, out N1Flow sumCustomers, out N1Flow sumProfileConsumers, out Flow somDoorgegevenVerbruik, List<Station> sinks)
        {
            // Every value compares run i (N1Result[i + 1]) with the reference N1Result[0].
            // RelevantPressure is the change threshold and the subgrid's minimalPressure is the
            // floor.
            double minPa = subGrid.minimalPressure.Pa;
            minimumPressure = SelectMinimumPressure(subGrid.N1Result[0], RelevantPressure.Pa, subGrid.N1Result[i + 1], minPa);
            // The flag is true whenever SelectMinimumPressure found any pipeline whose end
            // pressure moved by more than the threshold.
            pressureToLow = minimumPressure != null;
            somLargeCustomers = SelectSumAansluitwaarde(subGrid.Consumers, subGrid.N1Result[0], subGrid.N1Result[i + 1], RelevantPressure.Pa, minPa);
            sumCustomers = SelectSumKleinverbruikers(subGrid.N1Result[0], subGrid.N1Result[i + 1], RelevantPressure.Pa, minPa, MyGrid.CapacityOptions.DayTemperature);
            sumProfileConsumers = SelectSumPiekverbruik(subGrid.N1Result[0], subGrid.N1Result[i + 1], RelevantPressure.Pa, minPa);
            somDoorgegevenVerbruik = SelectSumDoorgegevenverbruik(subGrid.N1Result[0], subGrid.N1Result[i + 1], RelevantPressure.Pa, minPa, sinks);
        }

        /// <summary>
        /// Initialize stations state
        /// </summary>
        private void InitializeStations()
        {
            // Resets each station's calculated inlet pressure and qmax to its configured values
            // before a capacity run.
            foreach (Station st in MyGrid.ActiveSubGrid.Stations)
            {
                st.calculatedPin.Pa = st.pin.Pa;
                st.calculatedQmax.m3h = st.qmax.m3h;
                // Closed or non-supplying stations start the run closed; all others start open.
                st.Limited = ((st.State == Station.eStationState.closed || st.iState == GreenPlus.eState.notSupplying) ? Station.eStationLimited.closed : Station.eStationLimited.open);
            }
        }

        /// <summary>
        /// Determine of the pressure of a calculation is too low
        /// </summary>
        private static bool IsPressureToLow(CapacityResult calculationResult, double pmin)
        {
            // True as soon as either end of any pipeline is below pmin; with no pipeline results
            // it returns false.
            foreach (KeyValuePair<Pipeline, MainResult> kv in calculationResult.MainResults)
            {
                if ((kv.Value.P1.Pa < pmin) || (kv.Value.P2.Pa < pmin))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Find the lowest pressure in a calculation. 
        /// </summary>
        /// <param name="referenceCalculationResults">Reference calculation results</param>
        private static N1MinimumPressure SelectMinimumPressure(CapacityResult referenceCalculationResults, double relevantPressure, CapacityResult calculationResult, double pmin)
        {
            // Joins current and reference pipeline results by pipeline and keeps those where
            // either end moved by more than relevantPressure. For each, it takes the lower end's
            // pressure, the reference pressure at that same end and that end's node location. With
            // P1 = 1500 Pa and P2 = 1200 Pa, this gives pmin 1200, the reference P2, and LastNode.
            // Equal ends fall to P2 and LastNode.
            N1MinimumPressure pressure = null;

            try
            {
                // dummy only satisfies the ref parameter of FirstNode and LastNode; its value is
                // not read afterwards.
                double dummy = 0;
                var lowestPressures = (from v1 in calculationResult.MainResults.AsEnumerable()
                                       join v2 in referenceCalculationResults.MainResults on v1.Key equals v2.Key
                                       where (Math.Abs(v1.Value.P1.Pa - v2.Value.P1.Pa) > relevantPressure || Math.Abs(v1.Value.P2.Pa - v2.Value.P2.Pa) > relevantPressure)
                                       select new
                                       {
                                           key = v1.Key,
                                           pmin = Math.Min(v1.Value.P1.Pa, v1.Value.P2.Pa),
                                           pref = v1.Value.P1.Pa < v1.Value.P2.Pa ? v2.Value.P1.Pa : v2.Value.P2.Pa,
                                           loc = new GeoPointD(v1.Value.P1.Pa < v1.Value.P2.Pa ? v1.Key.FirstNode(ref dummy) : v1.Key.LastNode(ref dummy), Conversion.DisplayCoordinateSystem)
                                       }).ToList();

                if (lowestPressures.Count > 0)
                {
                    // The strict comparison keeps the earlier pipeline when two share the lowest
                    // pressure.
                    var minPressureData = lowestPressures.Aggregate((curMin, x) => (curMin == null || x.pmin < curMin.pmin ? x : curMin));
                    pressure = new N1MinimumPressure
                    {
                        MinimumPressure = { Pa = minPressureData.pmin },
                        MinimumPressureReference = { Pa = minPressureData.pref },
                        locationLowestPressure = minPressureData.loc
                    };
                }
            }
            catch (NullReferenceException)
            {
                // Any null reached while reading the results gives null, the same outcome as "no
                // affected pipeline", so the row's pressure flag is false.
                return null;
            }

            return pressure;
        }

        /// <summary>
        /// Sum of the dewelling consumption at pressures below pmin.
        /// 
        /// Note that lange afnemers don't have a possibility to say: With this pressure I can consume for a smaller amount. The amount is always independent of the actual pressure.
        /// </summary>
        /// <param name="referenceCalculationResults">Reference calculation results.</param>
        /// <param name="calculationResult">Active calculation results</param>
        /// <param name="pmin">Pressure in the subgrid</param>
        private static N1Flow SelectSumKleinverbruikers(CapacityResult referenceCalculationResults, CapacityResult calculationResult, double relevantPressure, double pmin, Temperature temperature)
        {
            // A pipeline counts when its pressure moved beyond the threshold and at least one end
            // is below pmin. Q sums SCConsumption at the given temperature and QCalc sums
            // SumQmaxConsumption. The query is deferred, so Any and each Sum enumerate the join
            // again.
            var res = (from v1 in calculationResult.MainResults.AsEnumerable()
                       join v2 in referenceCalculationResults.MainResults on v1.Key equals v2.Key
                       where (Math.Abs(v1.Value.P1.Pa - v2.Value.P1.Pa) > relevantPressure || Math.Abs(v1.Value.P2.Pa - v2.Value.P2.Pa) > relevantPressure) &&
                             (v1.Value.P1.Pa < pmin || v1.Value.P2.Pa < pmin)
                       select v1.Key);
            if (res.Any())
            {
                return new N1Flow { Q = new Flow { m3h = res.Sum(x => x.SCConsumption(temperature).m3h) }, QCalc = new Flow { m3h = res.Sum(x => x.SumQmaxConsumption().m3h) } };
            }
            // Null shows as "-" in both small-consumer columns.
            return null;
        }


        /// <summary>
        /// Sum of consumption of profile consumers at pressures lower than pmin
        /// 
        /// Profile consumers are set on the average maximum demand.
        /// </summary>
        /// <param name="referenceCalculationResults">Reference calculation results.</param>
        /// <param name="pmin">Pressure in the subgrid.</param>
        private static N1Flow SelectSumPiekverbruik(CapacityResult referenceCalculationResults, CapacityResult calculationResult, double relevantPressure, double pmin)
        {
            // Unlike the pipeline checks, a profile consumer needs both a pressure change beyond
            // the threshold and a pressure below pmin at its single pressure point.
            var res = (from v1 in calculationResult.ProfileConsumerResults.AsEnumerable()
                       join v2 in referenceCalculationResults.ProfileConsumerResults on v1.Key equals v2.Key
                       where (Math.Abs(v1.Value.P.Pa - v2.Value.P.Pa) > relevantPressure && v1.Value.P.Pa < pmin)
                       select v1.Key);
            if (res.Any())
            {
                return new N1Flow { Q = new Flow { m3h = res.Sum(x => x.PeakConsumption.m3h) }, QCalc = new Flow { m3h = res.Sum(x => x.Qcalc.m3h) } };
            }
            return null;
        }


        /// <summary>
        /// Sum of the flows of delivered to other exploitations.
        /// </summary>
        /// <param name="referenceCalculationResults">Reference calculation results.</param>
        /// <param name="pmin">Pressure in the subgrid.</param>
        /// <param name="sinks">List of sinks</param>
        /// <returns>flow delivered to other exploitations</returns>
        private static Flow SelectSumDoorgegevenverbruik(CapacityResult referenceCalculationResults, CapacityResult calculationResult, double relevantPressure, double pmin, List<Station> sinks)
        {
            // Without a sink list the flow is zero.
            if (sinks == null)
                return new Flow { m3s = 0.0 };
                
            // Unlike the other Select methods, this sum is not compared with the reference run or
            // the pressure thresholds. It adds every connected sink whose subgrid has a lower
            // nominal pressure than this result's subgrid.
            var somDoorgegven = 0.0;

            foreach (Station sink in sinks)
            {
                // A sink is found by looking up its position in the parent subgrid's qt structure;
                // no match, or a match with n == -1, skips the sink.
                var knp = calculationResult.Parent.qt.Find(sink.Position.P);

                //Check if the station is connected. 
                if (knp == null || knp.n == -1)
                    continue;
                    
                //Only take into account stations with a lower nominal pressure from the parent. The other stations must be supplied proper. 
                if (sink.Parent.NominalPressure.Pa < calculationResult.Parent.NominalPressure.Pa)
                    somDoorgegven += sink.calculatedCapacity.m3s; 
            }
            // Summed in m3/s; the grid prints it through Flow.ToString("h").
            return new Flow { m3s = somDoorgegven };
        }

        /// <summary>
        /// Sum of the large customers with a pressure lower that the minimum pressure in the subgrid.
        /// </summary>
        /// <param name="referenceCalculationResults">Reference ca</param>
        /// <param name="pmin">Pressure in the subgrid.</param>
        /// <returns>Min, max and grouped by information</returns>
        private static GVGroup SelectSumAansluitwaarde(IEnumerable<Consumer> consumers, CapacityResult referenceCalculationResults, CapacityResult calculationResult, double relevantPressure, double pmin)
        {
            // The GVGroup is preloaded with an entry for every consumer definition, so each
            // definition has a pair of columns even when none of its consumers qualifies.
            // Qualifying node consumers are grouped by definitionName and their q and Qcalc
            // summed.
            var res = new GVGroup(consumers);
            var large = from v1 in calculationResult.NodeConsumerResults.AsEnumerable()
                        join v2 in referenceCalculationResults.NodeConsumerResults on v1.Key equals v2.Key
                        where (Math.Abs(v1.Value.P.Pa - v2.Value.P.Pa) > relevantPressure && v1.Value.P.Pa < pmin)
                        select v1.Key;
            if (large.Any())
            {
                var gg = from newgroup in large.GroupBy(q => q.definitionName)
                         select new { Definition = newgroup.Key, Q = new Flow { m3h = newgroup.Sum(c => c.q.m3h) }, QCalc = new Flow { m3h = newgroup.Sum(c => c.Qcalc.m3h) } };
                // The totals replace the double.MaxValue defaults of GVGroup; when nothing
                // qualifies the method returns null, so those defaults never reach the grid.
                res.SumQ.m3h = gg.Sum(y => y.Q.m3h);
                res.SumQCalc.m3h = gg.Sum(y => y.QCalc.m3h);
                foreach (var def in gg)
                {
                    res.GVDefinitions[def.Definition] = new N1Flow { Q = def.Q.Clone(), QCalc = def.QCalc.Clone() };
                }
                return res;
            }
            return null;
        }

        /// <summary>
        /// Order matters. The form is locked, a token source is created and the license is checked;
        /// a LicenseException skips the run. Results are restored to the snapshot and the stored
        /// runs cleared. Stations are grouped off the UI thread, then the N-1 run is awaited. The
        /// finally block always unlocks the form and drops the token source, so Stop after a run
        /// does nothing.
        /// </summary>
        private async void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                OnCalculating(EventArgs.Empty);

                cancellationTokenSource = new CancellationTokenSource();

                // The callback runs on the thread that calls Cancel, here the UI thread in
                // StopCalculation, and zeroes QMaxn1 on every station of the active subgrid.
                cancellationTokenSource.Token.Register(() =>
                {
                    foreach (Station st in MyGrid.ActiveSubGrid.Stations)
                    {
                        st.QMaxn1.m3h = 0.0;
                    }
                });

                var sg = MyGrid.ActiveSubGrid;
                License.Instance.CanStartCapacityCalculation(sg.Pipelines.Count, sg.Stations.Count, MyGrid.SubGrids.Count);
                // Each run starts from the snapshot taken at load, not from the state left by an
                // earlier run.
                RestoreResults(false);
                sg.StationsQmaxn1.Clear();
                sg.N1Result.Clear();
                int ng = await Task.Run<int>(() => { return FillStationGroup(); });
                dgvStationCap.Rows.Clear();
                dgvStationCap.Cursor = Cursors.WaitCursor;
                // With no qualifying station nothing is calculated and the grid stays empty.
                if (StatGroups.Count() > 0 && cancellationTokenSource != null)
                {
                    await CalculateN1(cancellationTokenSource.Token);
                }
            }
            catch (LicenseException license)
            {
                // Only license failures are reported here; any other exception still passes
                // through the finally block.
                MessageBox.Show(license.Message, Properties.Messages.License01, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                ResetForm();
                cancellationTokenSource = null;
            }
        }

        /// <summary>
        /// Builds the columns in the exact order CreateDataGridValues fills them. The hidden
        /// "pressureToLow", "station" and "lowestPressure" columns carry the row flag and the
        /// objects used by the context menu.
        /// </summary>
        private void SetColumnHeaders()
        {
            try
            {
                var grouped = MyGrid.ActiveSubGrid.Consumers.Select(o => new { o.definitionName }).Distinct();
                dgvStationCap.Columns.Clear();
                var column = new DataGridViewTextBoxColumn
                {
                    Name = "pressureToLow",
                    HeaderText = Properties.Messages.CapacityStation01,
                    Visible = false
                };
                dgvStationCap.Columns.Add(column);
                column = new DataGridViewTextBoxColumn
                {
                    Name = "index",
                    HeaderText = Properties.Messages.CapacityStation02
                };
                dgvStationCap.Columns.Add(column);
                column = new DataGridViewTextBoxColumn
                {
                    Name = "station",
                    HeaderText = Properties.Messages.CapacityStation03,
                    Visible = false
                };
                dgvStationCap.Columns.Add(column);
                column = new DataGridViewTextBoxColumn
                {
                    Name = "lowestPressure",
                    HeaderText = Properties.Messages.CapacityStation04,
                    Visible = false
                };
                dgvStationCap.Columns.Add(column);
                column = new DataGridViewTextBoxColumn
                {
                    Name = "stationCapacity",
                    HeaderText = Properties.Messages.CapacityStation05
                };
                dgvStationCap.Columns.Add(column);
                dgvStationCap.Columns.Add("columnClosed", Properties.Messages.StationCapacity1);
                dgvStationCap.Columns.Add("minPressureRef", Properties.Messages.CapacityStation06);
                dgvStationCap.Columns.Add("minPressure", Properties.Messages.CapacityStation07);
                dgvStationCap.Columns.Add("sumqlarge", Properties.Messages.CapacityStation08);
                dgvStationCap.Columns.Add("sumverbruik", Properties.Messages.CapacityStation09);
                // j counts both columns of a pair, so the names run gv_a_0, gv_v_1, gv_a_2,
                // gv_v_3; ShowColumns finds them by the "gv_" prefix.
                int j = 0;
                foreach (var entry in grouped)
                {
                    column = new DataGridViewTextBoxColumn
                    {
                        Name = "gv_a_" + j++,
                        HeaderText = Properties.Messages.CapacityStation10 + entry.definitionName + "\n[m³h]",
                        Visible = ShowPerLargeCustomerDefinition
                    };
                    dgvStationCap.Columns.Add(column);
                    column = new DataGridViewTextBoxColumn
                    {
                        Name = "gv_v_" + j++,
                        HeaderText = Properties.Messages.CapacityStation11 + entry.definitionName + "\n[m³h]",
                        Visible = ShowPerLargeCustomerDefinition,
                    };
                    dgvStationCap.Columns.Add(column);
                }
                dgvStationCap.Columns.Add("sumqsmall", Properties.Messages.CapacityStation12);
                dgvStationCap.Columns.Add("sumleidingverbruik", Properties.Messages.CapacityStation13);
                dgvStationCap.Columns.Add("sumpiekverbruik", Properties.Messages.CapacityStation14);
                dgvStationCap.Columns.Add("sumcalcverbruik", Properties.Messages.CapacityStation15);
                dgvStationCap.Columns.Add("sumpasson", Properties.Messages.CapacityStation16);
                // The per-group columns start with "sg", which no other column name does, so
                // ShowColumns can toggle them by prefix.
                int ng = StatGroups.Values.Max() + 1;
                for (int i = 0; i < ng; i++)
                {
                    column = new DataGridViewTextBoxColumn
                    {
                        Name = "sg" + i,
                        HeaderText = "Q_" + StatGroups.First(kv => kv.Value == i).Key.ToString() + "\n[m3h]",
                        Visible = AllColumns
                    };
                    dgvStationCap.Columns.Add(column);
                }
            }
            catch (System.InvalidOperationException)
            {
                MessageBox.Show("Er worden te veel kolommen gegenereerd, dit past niet in het grid!");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Fill the dictionary of stationsgroups.
        /// 
        /// Stations that are within the resolution from each other end up in the same group.
        /// </summary>
        ///<returns>Number of attached groups</returns>
        private int FillStationGroup()
        {
            // Each qualifying station joins the group of an already grouped station within
            // Resolution, or else opens a new group. Stations are visited largest qmax first. With
            // a 2000 mm resolution, A(500) opens group 0. B(300), 1500 mm from A, joins group 0.
            // C(200), 3000 mm from A and 1500 mm from B, also joins group 0 through B.
            StatGroups.Clear();

            int ig = 0;
            SubGrid sg = MyGrid.ActiveSubGrid;
            IEnumerable<Station> stations;
            // The fence filter applies only when the view has a valid fence and the checkbox is
            // ticked.
            if (ViewInterface.FenceValid && fldUseFence.Checked)
            {
                stations = sg.GetStations().Where(station => station.Position.P.InPoly(ViewInterface.FenceAsPointD()));
            }
            else
            {
                stations = sg.GetStations();
            }

            var qq = stations
                    .Where(station => station.qmax.m3h >= MinimumStationCapacity.m3h)
                    .OrderByDescending(station => station.qmax.m3h);

            foreach (var st in qq)
            {
                // Stations closed in the saved reference state are left out, so they are never
                // closed or reopened as a group.
                if (IsOriginalStationClosed(st))
                    continue;

                // The distance is compared with Resolution.mm, and the first grouped station
                // within range decides the group.
                var stAssigned = StatGroups.Keys.FirstOrDefault(s => s.Position.Distance(st.Position) < Resolution.mm);
                if (stAssigned == null)
                {
                    StatGroups.Add(st, ig++);
                }
                else
                {
                    StatGroups.Add(st, StatGroups[stAssigned]);
                }
            }
           // Equals the number of groups, which is also StatGroups.Values.Max() + 1 when any
           // station was grouped.
           return ig;
        }

        /// <summary>
        /// Check if a station is closed in the reference calculation.
        /// </summary>
        /// <param name="station">The station to look for</param>
        /// <returns>True if the station is closed </returns>
        private bool IsOriginalStationClosed(Station station)
        {
            SubGrid sg = station.Parent;

            // Reads the snapshot of the station's own subgrid taken by SaveResults.
            StationResult res = sg.SavedResults.StationResults[station];
            return res.StationState == Station.eStationState.closed;
        }

       
        /// <summary>
        /// Replays the rows stored for the active subgrid through the LowPressureStations filter,
        /// so switching subgrid or filter needs no recalculation.
        /// </summary>
        private void FillGrid()
        {
            foreach (object[] oo in MyGrid.ActiveSubGrid.StationsQmaxn1)
            {
                AddRow(oo);
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            StopCalculation();
        }

        /// <summary>
        /// Null when no run is active. Cancel fires the zeroing callback, and CalculateN1 stops
        /// before its next group; a CapV4 already running completes first.
        /// </summary>
        void StopCalculation()
        {
            if (cancellationTokenSource != null)
            {
                cancellationTokenSource.Cancel();
            }
        }

        private void frmStationCapacity_FormClosing(object sender, FormClosingEventArgs e)
        {
            StopCalculation();
            // Cancels first so no further group run changes the subgrids after they are restored.
            RestoreResults(true);
        }

        /// <summary>
        /// Save the results for all subgrids.
        /// </summary>
        private void SaveResults()
        {
            foreach (var sg in MyGrid.SubGrids)
            {
                sg.SaveResults();
            }
        }

        

        /// <summary>
        /// Restore the results for all subgrids.
        /// </summary>
        private void RestoreResults(bool setNull)
        {
            foreach (var sg in MyGrid.SubGrids)
            {
                sg.RestoreResults(setNull);
            }
            // Tells listeners the shown results changed; the fixed text is the only payload.
            OnCalculationResultsChange("N-1 Calculation (Restore)");
        }

        #region Fill out Form

        /// <summary>
        /// Set Focus on form, in order to prevent mouse wheel problems.
        /// </summary>
        private void SetFormFocus(object sender, System.EventArgs e)
        {
            // Wired to MouseEnter of both the form and the grid.
            this.Focus();
        }

        /// <summary>
        /// Yellow marks a value that differs from the one the last run used; OnCalculating clears
        /// it.
        /// </summary>
        private void MinimumStationCapacityChanged(object sender, PropertyChangedEventArgs e)
        {
            fldMinimumStationCapacity.BackColor = System.Drawing.Color.Yellow;
        }
        private void ResolutionChanged(object sender, PropertyChangedEventArgs e)
        {
            edtResolution.BackColor = System.Drawing.Color.Yellow;
        }
        /// <summary>
        /// Rebuilds all rows from the stored runs with the new threshold, without a new capacity
        /// calculation. It needs the reference plus at least one group run: with 4 results, i runs
        /// 0, 1, 2. StatGroups and Sinks must still describe the run that produced the results.
        /// </summary>
        private void RelevantPressureChanged(object sender, PropertyChangedEventArgs e)
        {
            var sg = MyGrid.ActiveSubGrid;
            sg.StationsQmaxn1.Clear();
            if (sg.N1Result.Count > 1)
            {
                dgvStationCap.Rows.Clear();
                int ng = StatGroups.Values.Max() + 1;
                for (int i = 0; (i + 1) < sg.N1Result.Count; i++)
                {
                    var oo = CreateDataGridValues(sg, ng, i, Sinks);
                    sg.StationsQmaxn1.Add(oo);
                    AddRow(oo);
                }
            }
        }

        private void fldMinimumStationCapacity_Validated(object sender, EventArgs e)
        {
            // Parsed with the current culture; the value takes effect at the next
            // FillStationGroup.
            MinimumStationCapacity.m3h = Convert.ToDouble(fldMinimumStationCapacity.Text);
        }

        private void fldRelevantPressure_Validated(object sender, EventArgs e)
        {
            RelevantPressure.mbar = Convert.ToDouble(fldRelevantPressure.Text);
        }

        /// <summary>
        /// Show all columns or just sum columns.
        /// </summary>
        public bool AllColumns
        {
            get { return _allColumns; }
            set
            {
                if (value != _allColumns)
                {
                    _allColumns = value;
                    ShowColumns();
                }
            }
        }
        private bool _allColumns;
        /// <summary>
        /// Controls the per-definition "gv_" columns the same way AllColumns controls the "sg"
        /// columns.
        /// </summary>
        public bool ShowPerLargeCustomerDefinition
        {
            get { return _showPerLargeCustomerDefinition; }
            set
            {
                if (value != _showPerLargeCustomerDefinition)
                {
                    _showPerLargeCustomerDefinition = value;
                    ShowColumns();
                }
            }
        }
        private bool _showPerLargeCustomerDefinition;

        /// <summary>
        /// Only toggles visibility of existing columns; the row values stay as they are.
        /// </summary>
        private void ShowColumns()
        {
            //Show extened columns per station.
            var query = from DataGridViewColumn col in dgvStationCap.Columns.Cast<DataGridViewColumn>()
                        where (col.Name.StartsWith("sg"))
                        select col;
            foreach (var col in query)
            {
                col.Visible = AllColumns;
            }
            //Show extended columns per large customer definition
            query = from DataGridViewColumn col in dgvStationCap.Columns.Cast<DataGridViewColumn>()
                    where (col.Name.StartsWith("gv_"))
                    select col;
            foreach (var col in query)
            {
                col.Visible = ShowPerLargeCustomerDefinition;
            }
        }

        /// <summary>
        /// Groups must exist before the headers, because SetColumnHeaders names one column per
        /// group; the stored rows are added last.
        /// </summary>
        private void UpdateGrid()
        {
            FillStationGroup();
            SetColumnHeaders();
            FillGrid();
        }

        private void fldAllColumns_CheckedChanged(object sender, EventArgs e)
        {
            AllColumns = fldAllColumns.Checked;
        }

        /// <summary>
        /// Unlike the column switches, a change here rebuilds groups, columns and rows, because
        /// filtered rows are not in the grid at all.
        /// </summary>
        public bool LowPressureStations
        {
            get { return _lowPressureStations; }
            set
            {
                if (value != _lowPressureStations)
                {
                    _lowPressureStations = value;
                    UpdateGrid();
                }
            }
        }
        private bool _lowPressureStations;

        private void fldLowPressureStations_CheckedChanged(object sender, EventArgs e)
        {
            LowPressureStations = fldLowPressureStations.Checked;
        }

        private void cbActiveSubGrid_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // WriteValue pushes the combo selection into Grid.ActiveSubGrid and ReadValue reads it
            // back before the grid is rebuilt for that subgrid.
            cbActiveSubGrid.DataBindings[0].WriteValue();
            cbActiveSubGrid.DataBindings[0].ReadValue();
            UpdateGrid();
        }

        private static void ZoomToSelected(IreneObject selectedItem)
        {
            if (selectedItem != null)
            {
                ViewInterface.SelectedItm = selectedItem;
                ViewInterface.ZoomToObject(selectedItem);
            }
        }

        private void lokaliseerStationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (dgvStationCap.SelectedCells.Count > 0)
                {
                    // The hidden "station" column holds the Station object of the row's group.
                    var selectedItem = (Station)dgvStationCap.CurrentCell.OwningRow.Cells["station"].Value;
                    ZoomToSelected(selectedItem);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void lokaliseerPuntMetLaagsteDrukToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (dgvStationCap.SelectedCells.Count > 0)
                {
                    // When the row had no affected pipeline this cell holds GeoPointD.Invalid.
                    var pd = (GeoPointD)dgvStationCap.CurrentCell.OwningRow.Cells["lowestPressure"].Value;
                    ViewInterface.ZoomTo(pd);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void fldShowPerLCCategory_CheckedChanged(object sender, EventArgs e)
        {
            ShowPerLargeCustomerDefinition = fldShowPerLCCategory.Checked;
        }

        private void dgvStationCap_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            // Every column gets the same weight, so fill mode spreads width evenly.
            e.Column.FillWeight = 10;
        }

        private void dgvStationCap_SelectionChanged(object sender, EventArgs e)
        {
            SelectCalculationResult();
        }

        /// <summary>
        /// Requires more than two results, so at least two group runs exist. The "index" cell holds
        /// i + 1, which is directly the N1Result position of that run; index 3 loads the run with
        /// group 2 closed.
        /// </summary>
        private void SelectCalculationResult()
        {
            //Select the row cell from the grid.
            if ((dgvStationCap.CurrentCell != null) && (MyGrid.ActiveSubGrid.N1Result.Count > 2))
            {
                int index = (int)dgvStationCap.CurrentCell.OwningRow.Cells["index"].Value;
                var nn = MyGrid.ActiveSubGrid.N1Result[index];
                MyGrid.ActiveSubGrid.SetCapacityResult(nn);

                OnCalculationResultsChange("N-1 Calculation");
            }
        }

        #endregion

        // <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which holds the binding sources and the context
            // menu.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStationCapacity));
            this.gbCalculate = new System.Windows.Forms.GroupBox();
            this.fldUseFence = new System.Windows.Forms.CheckBox();
            this.fldShowPerLCCategory = new System.Windows.Forms.CheckBox();
            this.fldLowPressureStations = new System.Windows.Forms.CheckBox();
            this.fldAllColumns = new System.Windows.Forms.CheckBox();
            this.fldRelevantPressure = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.fldMinimumStationCapacity = new System.Windows.Forms.TextBox();
            this.edtResolution = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.cbActiveSubGrid = new System.Windows.Forms.ComboBox();
            this.GridbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.subGridsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnStart = new System.Windows.Forms.Button();
            this.dgvStationCap = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lokaliseerStationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lokaliseerPuntMetLaagsteDrukToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gbCalculate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridbindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStationCap)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbCalculate
            // 
            this.gbCalculate.Controls.Add(this.fldUseFence);
            this.gbCalculate.Controls.Add(this.fldShowPerLCCategory);
            this.gbCalculate.Controls.Add(this.fldLowPressureStations);
            this.gbCalculate.Controls.Add(this.fldAllColumns);
            this.gbCalculate.Controls.Add(this.fldRelevantPressure);
            this.gbCalculate.Controls.Add(this.label3);
            this.gbCalculate.Controls.Add(this.label2);
            this.gbCalculate.Controls.Add(this.fldMinimumStationCapacity);
            this.gbCalculate.Controls.Add(this.edtResolution);
            this.gbCalculate.Controls.Add(this.label1);
            this.gbCalculate.Controls.Add(this.btnStop);
            this.gbCalculate.Controls.Add(this.cbActiveSubGrid);
            this.gbCalculate.Controls.Add(this.btnStart);
            resources.ApplyResources(this.gbCalculate, "gbCalculate");
            this.gbCalculate.Name = "gbCalculate";
            this.gbCalculate.TabStop = false;
            // 
            // fldUseFence
            // 
            resources.ApplyResources(this.fldUseFence, "fldUseFence");
            this.fldUseFence.Name = "fldUseFence";
            this.fldUseFence.UseVisualStyleBackColor = true;
            // 
            // fldShowPerLCCategory
            // 
            resources.ApplyResources(this.fldShowPerLCCategory, "fldShowPerLCCategory");
            this.fldShowPerLCCategory.Name = "fldShowPerLCCategory";
            this.fldShowPerLCCategory.UseVisualStyleBackColor = true;
            this.fldShowPerLCCategory.CheckedChanged += new System.EventHandler(this.fldShowPerLCCategory_CheckedChanged);
            // 
            // fldLowPressureStations
            // 
            resources.ApplyResources(this.fldLowPressureStations, "fldLowPressureStations");
            this.fldLowPressureStations.Name = "fldLowPressureStations";
            this.fldLowPressureStations.UseVisualStyleBackColor = true;
            this.fldLowPressureStations.CheckedChanged += new System.EventHandler(this.fldLowPressureStations_CheckedChanged);
            // 
            // fldAllColumns
            // 
            resources.ApplyResources(this.fldAllColumns, "fldAllColumns");
            this.fldAllColumns.Name = "fldAllColumns";
            this.fldAllColumns.UseVisualStyleBackColor = true;
            this.fldAllColumns.CheckedChanged += new System.EventHandler(this.fldAllColumns_CheckedChanged);
            // 
            // fldRelevantPressure
            // 
            resources.ApplyResources(this.fldRelevantPressure, "fldRelevantPressure");
            this.fldRelevantPressure.Name = "fldRelevantPressure";
            this.fldRelevantPressure.Validated += new System.EventHandler(this.fldRelevantPressure_Validated);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // fldMinimumStationCapacity
            // 
            resources.ApplyResources(this.fldMinimumStationCapacity, "fldMinimumStationCapacity");
            this.fldMinimumStationCapacity.Name = "fldMinimumStationCapacity";
            this.fldMinimumStationCapacity.Validated += new System.EventHandler(this.fldMinimumStationCapacity_Validated);
            // 
            // edtResolution
            // 
            resources.ApplyResources(this.edtResolution, "edtResolution");
            this.edtResolution.Name = "edtResolution";
            this.edtResolution.Validated += new System.EventHandler(this.edtResolution_Validated);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnStop
            // 
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.Name = "btnStop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // cbActiveSubGrid
            // 
            this.cbActiveSubGrid.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.GridbindingSource, "ActiveSubGrid", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbActiveSubGrid.DataSource = this.subGridsBindingSource;
            this.cbActiveSubGrid.FormattingEnabled = true;
            resources.ApplyResources(this.cbActiveSubGrid, "cbActiveSubGrid");
            this.cbActiveSubGrid.Name = "cbActiveSubGrid";
            this.cbActiveSubGrid.SelectionChangeCommitted += new System.EventHandler(this.cbActiveSubGrid_SelectionChangeCommitted);
            // 
            // GridbindingSource
            // 
            this.GridbindingSource.DataSource = typeof(Grid);
            // 
            // subGridsBindingSource
            // 
            this.subGridsBindingSource.DataMember = "SubGrids";
            this.subGridsBindingSource.DataSource = this.GridbindingSource;
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // dgvStationCap
            // 
            this.dgvStationCap.AllowUserToAddRows = false;
            this.dgvStationCap.AllowUserToDeleteRows = false;
            this.dgvStationCap.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.dgvStationCap.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvStationCap.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.dgvStationCap, "dgvStationCap");
            this.dgvStationCap.Name = "dgvStationCap";
            this.dgvStationCap.ReadOnly = true;
            this.dgvStationCap.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dgvStationCap.RowTemplate.DefaultCellStyle.Format = "0";
            this.dgvStationCap.RowTemplate.DefaultCellStyle.NullValue = null;
            this.dgvStationCap.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvStationCap.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgvStationCap_ColumnAdded);
            this.dgvStationCap.SelectionChanged += new System.EventHandler(this.dgvStationCap_SelectionChanged);
            this.dgvStationCap.MouseEnter += new System.EventHandler(this.SetFormFocus);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lokaliseerStationToolStripMenuItem,
            this.lokaliseerPuntMetLaagsteDrukToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // lokaliseerStationToolStripMenuItem
            // 
            this.lokaliseerStationToolStripMenuItem.Name = "lokaliseerStationToolStripMenuItem";
            resources.ApplyResources(this.lokaliseerStationToolStripMenuItem, "lokaliseerStationToolStripMenuItem");
            this.lokaliseerStationToolStripMenuItem.Click += new System.EventHandler(this.lokaliseerStationToolStripMenuItem_Click);
            // 
            // lokaliseerPuntMetLaagsteDrukToolStripMenuItem
            // 
            this.lokaliseerPuntMetLaagsteDrukToolStripMenuItem.Name = "lokaliseerPuntMetLaagsteDrukToolStripMenuItem";
            resources.ApplyResources(this.lokaliseerPuntMetLaagsteDrukToolStripMenuItem, "lokaliseerPuntMetLaagsteDrukToolStripMenuItem");
            this.lokaliseerPuntMetLaagsteDrukToolStripMenuItem.Click += new System.EventHandler(this.lokaliseerPuntMetLaagsteDrukToolStripMenuItem_Click);
            // 
            // frmStationCapacity
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvStationCap);
            this.Controls.Add(this.gbCalculate);
            this.Name = "frmStationCapacity";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmStationCapacity_FormClosing);
            this.Load += new System.EventHandler(this.frmStationCapacity_Load);
            this.MouseEnter += new System.EventHandler(this.SetFormFocus);
            this.gbCalculate.ResumeLayout(false);
            this.gbCalculate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridbindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subGridsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStationCap)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbCalculate;
        private System.Windows.Forms.TextBox edtResolution;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.ComboBox cbActiveSubGrid;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.DataGridView dgvStationCap;
        private System.Windows.Forms.BindingSource GridbindingSource;
        private System.Windows.Forms.BindingSource subGridsBindingSource;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox fldMinimumStationCapacity;
        private System.Windows.Forms.TextBox fldRelevantPressure;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox fldLowPressureStations;
        private System.Windows.Forms.CheckBox fldAllColumns;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem lokaliseerStationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lokaliseerPuntMetLaagsteDrukToolStripMenuItem;
        private System.Windows.Forms.CheckBox fldShowPerLCCategory;
        private System.Windows.Forms.CheckBox fldUseFence;

        /// <summary>
        /// The nested initializers in SelectMinimumPressure set Pa on these existing Pressure
        /// objects. The MaxValue and Invalid defaults stay only when a field is not set.
        /// </summary>
        internal class N1MinimumPressure
        {
            public Pressure MinimumPressure = new Pressure { Pa = double.MaxValue };
            public Pressure MinimumPressureReference = new Pressure { Pa = double.MaxValue };
            public GeoPointD locationLowestPressure = GeoPointD.Invalid;
        }
        /// <summary>
        /// Both flows stay null until set, and the grid shows null as "-".
        /// </summary>
        internal class N1Flow
        {
            public Flow Q;
            public Flow QCalc;
        }

        /// <summary>
        /// Created with one empty N1Flow per distinct consumer definition, so the per-definition
        /// columns keep a fixed count; the MaxValue sums are replaced whenever the group is
        /// returned.
        /// </summary>
        internal class GVGroup
        {
            public Flow SumQ = new Flow { m3h = double.MaxValue };
            public Flow SumQCalc = new Flow { m3h = double.MaxValue };
            public IDictionary<String, N1Flow> GVDefinitions = new Dictionary<String, N1Flow>();
            public GVGroup(IEnumerable<Consumer> consumers)
            {
                var grouped = consumers.Select(c => c.definitionName).Distinct();
                foreach (var entry in grouped)
                {
                    GVDefinitions[entry] = new N1Flow();
                }
            }
        }
    }
}
