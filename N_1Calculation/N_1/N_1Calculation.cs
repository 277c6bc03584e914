using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZaldeRex;
using ZaldeRex.Enums;
using TelviLia;

namespace N_1
{
    /// <summary>
    /// This class contains the logic to perform an N-1 calculation.
    /// </summary>
    public class N_1Calculation
    {
        /// <summary>
        /// Indicates the number of simultaneous N-1 calculations.
        /// </summary>
        public int SimultaneousCalculations = 1;

        /// <summary>
        /// A list of the available Irene grid objects.
        /// </summary>
        private IList<IGrid> _grids = new List<IGrid>();

        /// <summary>
        /// A list of the available subgrid objects within the Irene grid.
        /// </summary>
        private IList<ISubGrid> _subGrids = new List<ISubGrid>();

        /// <summary>
        /// An observable collection of subgrid calculation results.
        /// </summary>
        private readonly ObservableCollection<ISubGridResult> _results = new ObservableCollection<ISubGridResult>();

        /// <summary>
        /// A list of all sinks of the Irene grid.
        /// </summary>
        private IList<IStation> _sinks = new List<IStation>();

        /// <summary>
        /// A list of (subsets of) sinks of the Irene grid.
        /// </summary>
        private IList<IList<IStation>> _sinksList { get; } = new List<IList<IStation>>();

        /// <summary>
        /// A list of outages for each Irene grid in _grids
        /// and each (nominal pressure) subgrid.
        /// </summary>
        private IList<ConcurrentDictionary<IStation, int>> _listStatGroups =
            new List<ConcurrentDictionary<IStation, int>>();

        /// <summary>
        /// The fence points of the N-1 calculation area.
        /// </summary>
        private IList<GeoPointD> _fencePoints;

        /// <summary>
        /// The grid resolution of the outage area.
        /// </summary>
        private double _resolution = 2;

        /// <summary>
        /// The minimum capacity of a station to consider it for outage.
        /// </summary>
        private double _minimumStationCapacity_m3h;

        /// <summary>
        /// The calculation results of the initial calculation.
        /// </summary>
        private ConcurrentDictionary<ISubGrid, ISubGridResult> _savedInitialResults =
            new ConcurrentDictionary<ISubGrid, ISubGridResult>();

        /// <summary>
        /// The initial states of the stations.
        /// </summary>
        private readonly ConcurrentDictionary<IStation, eStationState> _savedInitialStationStates
            = new ConcurrentDictionary<IStation, eStationState>();

        public N_1Calculation(IGrid grid)
        {
            _grids.Clear();
            _grids.Add(grid);
            // One group dictionary exists from the start, so StatGroups can read index 0 before
            // any calculation.
            _listStatGroups.Add(new ConcurrentDictionary<IStation, int>());
            _fencePoints = new List<GeoPointD>();
        }

        /// <summary>
        /// Get the collection of observable subgrids
        /// that reflect the N-1 calculation process.
        /// </summary>
        public ObservableCollection<ISubGridResult> Results => _results;

        /// <summary>
        /// Get a list of all sinks of the Irene grid.
        /// </summary>
        public IList<IStation> Sinks => _sinks;

        /// <summary>
        /// Provides access to the list of calculation states
        /// of the subset of outages that belong to one calculation group.
        /// </summary>
        public ConcurrentDictionary<IStation, int> StatGroups => _listStatGroups[0];

        public double MinimumStationCapacity_m3h
        {
            get { return _minimumStationCapacity_m3h; }
            set { _minimumStationCapacity_m3h = value; }
        }

        public double Resolution
        {
            get => _resolution;
            set => _resolution = value;
        }

        /// <summary>
        /// Resolution is scaled by 1000 into millimetres for Distance_mm. The default of 2 gives
        /// 2000 mm.
        /// </summary>
        private double GetResolution_mm() => _resolution * 1000;

        /// <summary>
        /// Provides access to the results of the initial calculation.
        /// </summary>
        public ConcurrentDictionary<ISubGrid, ISubGridResult> SavedInitialResults => _savedInitialResults;

        /// <summary>
        /// Clones the network grid this.SimultaneousCalculations times.
        /// </summary>
        /// <param name="subGrid">
        /// Indicates the grid container (subgrid).
        /// </param>
        private void CreateGridClones(ISubGrid subGrid)
        {
            IGrid firstGrid = _grids.First();
            _grids.Clear();
            _grids.Add(firstGrid);
            _subGrids.Clear();
            _subGrids.Add(subGrid);
            _listStatGroups.Clear();
            // FillStationGroup appends its dictionary, so after Clear the list index matches the
            // grid index. It reads the saved station states, so SaveInitialStationStates must run
            // before this.
            FillStationGroup(0, _subGrids[0]);
            _sinksList.Clear();
            _sinksList.Add(_sinks);
            // Index 0 is the original grid, so only the extra parallel slots get deep clones.
            for (var i = 1; i < SimultaneousCalculations; i += 1)
            {
                _grids.Add(((Grid) _grids[0]).DeepClone());
                // The clone holds new objects, so the matching subgrid is found by Uid rather than
                // by reference.
                _subGrids.Add(_grids[i].SubGrids.First(sg => sg.Uid == subGrid.Uid));
                FillStationGroup(i, _subGrids[i]);
                // Slot 0 shares _sinks, while every other slot gets its own list built from its clone.
                _sinksList.Add(_sinks.Count == 0 ? new List<IStation>() : _grids[i].SubGrids
                    .Where(sg => sg.NominalPressure_Pa < subGrid.NominalPressure_Pa).SelectMany(sg => sg.Stations).ToList());
            }
        }

        /// <summary>
        /// Perform an grid N-1 calculation.
        /// </summary>
        /// <param name="subGrid">
        /// Indicates the grid container (subgrid).
        /// </param>
        /// <param name="fencePoints">
        /// Indicate the stations to consider for outage,
        /// if the list is empty consider all stations.
        /// </param>
        /// <param name="errors">
        /// A reference to append errors and warnings.
        /// </param>
        /// <param name="progress">
        /// An object to report back a progress.
        /// </param>
        /// <param name="cancellationToken">
        /// Cancel an ongoing calculation.
        /// </param>
        /// <param name="itertotalMax">
        /// The maximum number of iterations.
        /// </param>
        /// <param name="iterInnerMax">
        /// The maximum inner count of iterations.
        /// </param>
        /// <param name="iterStationStateMax">
        /// The maximum number of iterations to set the states of the stations.
        /// </param>
        /// <param name="maxPressureLoops">
        /// The maximum number of loops to calculate pressures
        /// between two stations.
        /// </param>
        /// <returns>
        /// 0 for a successfully calculation, -1 for a failed calculation.
        /// </returns>
        public int CalculateN1(ISubGrid subGrid, IList<GeoPointD> fencePoints,
            ConcurrentQueue<IGridError> errors, IProgress<string> progress,
            CancellationToken cancellationToken, int itertotalMax = 5000, int iterInnerMax = 2000,
            int iterStationStateMax = 10, int maxPressureLoops = 20)
        {
            _fencePoints = fencePoints;
            _savedInitialStationStates.Clear();
            _savedInitialResults.Clear();
            var options = _grids[0].CapacityOptions;
            bool useAllSubgrids = options.UseAllSubgrids;
            try
            {
                #region Check license and create result dictionary
                // A failed license check returns -1 without calculating anything, but the finally
                // block still runs.
                if (!TelviLia.TelviLia.CheckLicense(_grids[0], false))
                {
                    return -1;
                }

                TelviLia.TelviLia.CreateResultDictionary(_grids[0]);
                Results.Clear();
                #endregion

                #region Perform initial calculation
                cancellationToken.ThrowIfCancellationRequested();
                _sinks.Clear();
                // With external demand, the stations of all lower-pressure subgrids are used as
                // sinks. UseAllSubgrids is forced on for this and set back in the finally block.
                if (options.UseExternalDemand && _grids[0].SubGrids.Count > 1)
                {
                    options.UseAllSubgrids = true;
                    foreach (ISubGrid sg in _grids[0].SubGrids.Where
                                 (sg => sg.NominalPressure_Pa < subGrid.NominalPressure_Pa))
                    {
                        ((List<IStation>)_sinks).AddRange(sg.Stations);
                    }
                }
                errors.Enqueue(new GridError(GridErrorLevel.Information, GeoPointD.Invalid,
                    global::N_1Calculation.Properties.Resources.N_1_StartInitialCalculation));
                // The baseline calculation runs on the whole grid before any clone is made, so the
                // clones start from the computed state.
                CapacityCalc.CalcGrid(_grids[0], _grids[0].CapacityOptions, null, true,
                    errors, progress, cancellationToken,
                    itertotalMax, iterInnerMax, iterStationStateMax, maxPressureLoops);
                // This copies the nominal inlet pressure and Qmax into the calculation data. A
                // station counts as closed when it is closed by its state or by its error state.
                InitializeStations(subGrid);
                Results.Add(subGrid.GetCapacityResult());
                // The saved results and states are taken after the baseline and before any station
                // group is closed.
                SaveInitialResults();
                SaveInitialStationStates();
                #endregion

                CreateGridClones(subGrid);
                // Groups are numbered from 0 to the highest value, so the count is the maximum
                // plus one. With no groups at all, one pass still runs, and it closes no station.
                var ng = _listStatGroups[0].Values.Count > 0 ? _listStatGroups[0].Values.Max() + 1 : 1;
                for (var i = 0; i < ng; i += 1)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // Each slot j works on its own grid copy, subgrid, sink list and group
                    // dictionary. Parallel runs therefore never set the state of the same station
                    // objects.
                    Parallel.For(0, SimultaneousCalculations, j =>
                    {
                        // Slot j takes group i + j. With SimultaneousCalculations = 3 and ng = 7
                        // the batches start at i = 0, 3 and 6, and the last batch runs only k = 6.
                        int k = i + j;
                        if (k < ng)
                        {
                            errors.Enqueue(new GridError(GridErrorLevel.Information, GeoPointD.Invalid,
                                string.Format(global::N_1Calculation.Properties.Resources.N_1_StartCalculationStationGroup,
                                    (k + 1).ToString())));
                            CalculateGrid(k, _grids[j], _subGrids[j], _sinksList[j], _listStatGroups[j], errors,
                                progress,
                                cancellationToken, itertotalMax, iterInnerMax, iterStationStateMax);
                        }
                    });
                    // Together with the loop's own i += 1, this moves i on by
                    // SimultaneousCalculations per batch. Parallel.For has returned before this
                    // line, so no worker reads i while it changes.
                    i += SimultaneousCalculations - 1;
                    progress?.Report(string.Format(global::N_1Calculation.Properties.Resources.N_1_StationGroupOutOfOperation,
                        i + 1, ng));
                    // Update subgrid calculation results.
                    for (var j = 0; j < SimultaneousCalculations; j += 1)
                    {
                        if (i - SimultaneousCalculations + 1 + j < ng)
                            Results.Add(_subGrids[j].GetCapacityResult());
                    }
                }

                return 0;
            }
            finally
            {
                // This runs on every exit, including a failed license check and cancellation. It
                // puts the option, the station states and the results back to their values from
                // before the N-1 runs.
                options.UseAllSubgrids = useAllSubgrids;
                RestoreStationStates();
                RestoreInitialResults();
            }
        }

        /// <summary>
        /// Perform an Irene grid N-1 calculation.
        /// </summary>
        /// <param name="i">
        /// The station group calculation number.
        /// </param>
        /// <param name="grid">
        /// The Irene grid container.
        /// </param>
        /// <param name="subGrid">
        /// The subrid container.
        /// </param>
        /// <param name="sinks">
        /// The feeding stations in the grid.
        /// </param>
        /// <param name="statGroups">
        /// A dictionary of outages with their
        /// status for the current calculation.
        /// </param>
        /// <param name="errors">
        /// A reference to append errors and warnings.
        /// </param>
        /// <param name="progress">
        /// An object to report back a progress.
        /// </param>
        /// <param name="cancellationToken">
        /// Cancel an ongoing calculation.
        /// </param>
        /// <param name="itertotalMax">
        /// The maximum number of iterations.
        /// </param>
        /// <param name="iterInnerMax">
        /// The maximum inner count of iterations.
        /// </param>
        /// <param name="iterStationStateMax">
        /// The maximum number of iterations to set the states of the stations.
        /// </param>
        private static void CalculateGrid(int i, IGrid grid, ISubGrid subGrid,
            IList<IStation> sinks, ConcurrentDictionary<IStation, int> statGroups,
            ConcurrentQueue<IGridError> errors,
            IProgress<string> progress, CancellationToken cancellationToken,
            int itertotalMax, int iterInnerMax, int iterStationStateMax)
        {
            foreach (var kvp in statGroups)
            {
                // Only the stations of group i are closed. Every other grouped station is
                // reopened, and stations that are not in the dictionary keep their state.
                kvp.Key.State = kvp.Value == i ? eStationState.Closed : eStationState.Opened;
                if (subGrid.Result.StationResults.ContainsKey(kvp.Key))
                {
                    // The stored station result is brought in line with the new state, so the
                    // subgrid calculation sees the outage.
                    subGrid.Result.StationResults[kvp.Key].StationState = kvp.Key.State;
                }
            }

            CapacityCalc.CalcSubGrid(subGrid, grid.CapacityOptions, true, sinks, grid.Gasbags, errors,
                subGrid.Result, progress, cancellationToken, itertotalMax, iterInnerMax, iterStationStateMax);
        }

        /// <summary>
        /// Populates the grids' stations and
        /// their status for current calculation iteration.
        /// </summary>
        /// <param name="i">
        /// The station group number.
        /// </param>
        /// <param name="subGrid">
        /// The Irene subgrid container.
        /// </param>
        private void FillStationGroup(int i, ISubGrid subGrid)
        {
            var ng = 0;
            _listStatGroups.Add(new ConcurrentDictionary<IStation, int>());
            foreach (var st in GetStations(subGrid))
            {
                // Do not consider stations that are closed by user configuration.
                if (IsSavedStationClosed(st) || st.State == eStationState.Closed)
                {
                    continue;
                }
                // Stations arrive sorted by descending Qmax. A station joins the group of the
                // first grouped station lying closer than the resolution, otherwise it opens a new
                // group. A station can join through any group member, not only the first one in
                // the group.
                var nearStation = _listStatGroups[i].Keys.FirstOrDefault(s =>
                    Conversion.Distance_mm(s.Position, st.Position) < GetResolution_mm() ? true : false);
                // If no near station has found, add a new group.
                if (nearStation == null)
                {
                    // Group numbers start at 0 and have no gaps, which the group count in
                    // CalculateN1 depends on.
                    _listStatGroups[i].TryAdd(st, ng++);
                }
                else
                {
                    _listStatGroups[i].TryAdd(st, _listStatGroups[i][nearStation]);
                }
            }
        }

        /// <summary>
        /// Initializes variables before calculation.
        /// </summary>
        /// <param name="subGrid">
        /// Indicates the grid container (subgrid).
        /// </param>
        private void InitializeStations(ISubGrid subGrid)
        {
            foreach (var st in subGrid.Stations)
            {
                st.Calc.Pin_Pa = st.Pinnom_Pa;
                st.Calc.Qmax_m3h = st.Qmax_m3h;
                st.Calc.State = st.State == eStationState.Closed ||
                    st.Calc.ErrorState == eGreenState.Closed ?
                    eStationLimited.Closed : eStationLimited.Opened;
            }
        }

        /// <summary>
        /// Saves the results of the initial calculation.
        /// </summary>
        private void SaveInitialResults()
        {
            foreach (var subGrid in _grids[0].SubGrids)
            {
                // As with the station states, a subgrid that is already saved keeps its earlier
                // result.
                _savedInitialResults.TryAdd(subGrid, subGrid.GetCapacityResult());
            }
        }

        /// <summary>
        /// Restore the results of the initail calculation.
        /// </summary>
        private void RestoreInitialResults()
        {
            // The initial results may never have been saved if an exception came before
            // SaveInitialResults.
            if (!_savedInitialResults.IsEmpty)
            {
                foreach (var subGrid in _grids[0].SubGrids)
                {
                    subGrid.UpdateResults(_savedInitialResults[subGrid]);
                }
            }
        }

        /// <summary>
        /// Saves the initial states of the stations.
        /// </summary>
        private void SaveInitialStationStates()
        {
            foreach (var subGrid in _grids[0].SubGrids)
            {
                foreach (var station in subGrid.Stations)
                {
                    // TryAdd keeps the first state stored for a station. CalculateN1 empties the
                    // map at the start of each run, so the states come from the current run.
                    _savedInitialStationStates.TryAdd(station, station.State);
                }
            }
        }

        /// <summary>
        /// Restores the states of the stations.
        /// </summary>
        private void RestoreStationStates()
        {
            foreach (var item in _savedInitialStationStates)
            {
                item.Key.State = item.Value;
            }
        }

        /// <summary>
        /// Returns the outages of the N-1 calculation in a sorted way.
        /// Stations with highest capacity at first.
        /// </summary>
        /// <param name="subGrid"></param>
        /// <returns></returns>
        private IOrderedEnumerable<IStation> GetStations(ISubGrid subGrid)
        {
            // Order by descending Qmax, such that stations with highest capacity
            // are grouped first.
            IOrderedEnumerable<IStation> orderedStations =
                subGrid.Stations.Where(s => s.IsStation && s.Qmax_m3h >= _minimumStationCapacity_m3h)
                    .OrderByDescending(s => s.Qmax_m3h);
            // Fewer than three fence points cannot form a polygon, so every station that qualifies
            // is considered.
            if (_fencePoints.Count > 2)
            {
                orderedStations = orderedStations.Where(s => GeoUtils.InPoly(s.Position, _fencePoints))
                    .OrderByDescending(s => s.Qmax_m3h);
            }

            return orderedStations;
        }

        /// <summary>
        /// Determines if a station is closed by user and therfore should not be considered for outage.
        /// </summary>
        /// <param name="station">
        /// The network element.
        /// </param>
        /// <returns>
        /// True if the station is closed by user, otherwise False.
        /// </returns>
        private bool IsSavedStationClosed(IStation station)
        {
            // A station with no saved state is not treated as closed.
            return station != null &&
                   _savedInitialStationStates.TryGetValue(station, out eStationState stationState) &&
                   stationState == eStationState.Closed;
        }
    }
}
