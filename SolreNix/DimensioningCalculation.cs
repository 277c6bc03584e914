/*
 * Sizes the pipes of one sub grid so that every node that PressureOK checks stays at or above the
 * design pressure. Calculate picks the design pipes and saves their material and state in a shared
 * map. It sets them to the largest size to test that a solution can exist, then resets them and
 * grows diameters in stages, running a capacity calculation after each change. It can then repeat
 * the growth with each large station closed in turn. The saved map decides which pipes may change,
 * and it is what failures and Decline restore and what Accept commits.
 */
using ZaldeRex;
using ZaldeRex.Enums;
using IreneServices;
using TelviLia;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SolreNix
{
    public partial class DimensioningCalculation
    {
        /// <summary>
        /// Grid whose sub grids and gasbags are used by every capacity calculation in this class.
        /// It is read from the service once, when the object is built.
        /// </summary>
        private readonly IGrid _grid;
        /// <summary>
        /// Fence polygon of the current Calculate call. When DesignOptions.UseFence is on and this
        /// is not null, PressureOK, the extra fence step in Calculate and the N-1 station filter
        /// are limited to it.
        /// </summary>
        private IList<GeoPointD> _fencePoints;
        /// <summary>
        /// Supplies the fence coordinates read during pipe selection and the drawing surface whose
        /// marks choose pipes in MarkedPipes mode.
        /// </summary>
        private IIreneService _service;

        /// <summary>
        /// Snapshot of the material and state of each design pipe, taken before any change. Being a
        /// key here is what makes a pipe changeable in the growth stages. The values are what
        /// Decline and the failure paths put back, and what Accept turns into final states.
        /// </summary>
        private readonly IDictionary<IPipeline, OriginalPipelineValues> _originalPipelineValues = new Dictionary<IPipeline, OriginalPipelineValues>();

        /// <summary>
        /// Options for the network design.
        /// </summary>
        public DesignOptions DesignOptions { get; } = new DesignOptions();

        /// <summary>
        /// Only keeps the grid reference and the service; no calculation state is set until
        /// Calculate runs.
        /// </summary>
        public DimensioningCalculation(IIreneService service)
        {
            _grid = service.Grid;
            _service = service;
        }

        /// <summary>
        /// Returns the pipes a design may change. AllPipes keeps Existing and Designed pipes, plus
        /// Projected ones when useProjected is set. MarkedPipes keeps pipes marked on the drawing
        /// surface plus Designed ones. Any other selection keeps only Designed pipes, so Designed
        /// pipes inside the fence are part of every selection. The state filters are lazy Where
        /// queries, so they read pipe states when the result is enumerated, not when this method
        /// returns.
        /// </summary>
        private IEnumerable<IPipeline> GetDesignPipelines(IEnumerable<IPipeline> pipelines, bool useProjected)
        {
            IEnumerable<IPipeline> designPipelines = pipelines;
            var fencePoints = _service.FenceCoordinates;
            if (DesignOptions.UseFence && _fencePoints != null)
            {
                // A pipe stays only if both its first and its last coordinate lie inside the
                // service's fence polygon.
                designPipelines = designPipelines.Where(item => GeoUtils.InPoly(item.Coordinates.First(), fencePoints) && GeoUtils.InPoly(item.Coordinates.Last(), fencePoints)).ToList();

            }

            if (DesignOptions.DesignSelection == eDesignSelection.AllPipes)
            {
                if (useProjected)
                {
                    return designPipelines
                        .Where(p => p.State == ePipelineState.Existing || p.State == ePipelineState.Designed || p.State == ePipelineState.Projected);
                }
                else
                {
                    return designPipelines
                        .Where(p => p.State == ePipelineState.Existing || p.State == ePipelineState.Designed);
                }
            }
            if (DesignOptions.DesignSelection == eDesignSelection.MarkedPipes)
            {
                return designPipelines
                    .Where(p => _service.DrawingSurface.IsMarked(p) || p.State == ePipelineState.Designed);
            }
            return designPipelines
                    .Where(p => p.State == ePipelineState.Designed);
        }

        /// <summary>
        /// Contains the original pipelines before optimization
        /// </summary>
        public IDictionary<IPipeline, OriginalPipelineValues> OriginalPipelineValues => _originalPipelineValues;


        /// <summary>
        /// Replaces the whole snapshot with the current material and state of the given pipes; a
        /// pipe listed twice only overwrites its own entry. It must run before SetToMaxDiameter
        /// changes the pipes, or the saved values would already be design values.
        /// </summary>
        private void SaveOriginalPipelineDesignValues(IEnumerable<IPipeline> pipelines)
        {
            _originalPipelineValues.Clear();
            foreach (var item in pipelines)
            {
                _originalPipelineValues[item] = new OriginalPipelineValues(item.Material, item.State);
            }
        }

        /// <summary>
        /// Undoes a pending design: saved pipes get their material and state back, then the
        /// snapshot is emptied so a later Accept or Decline finds nothing to act on.
        /// </summary>
        private void Cleanup()
        {
            RestorePipelines();
            _originalPipelineValues.Clear();
        }

        /// <summary>
        /// Commits a pending design. Pipes saved as Existing, Projected or Deleted keep that state,
        /// pipes saved as Designed become Existing, and any other saved state leaves the pipe's
        /// current state unchanged. Materials are not touched, so the sizes chosen by Calculate
        /// stay. Clearing the snapshot afterwards means a later Decline has nothing left to
        /// restore.
        /// </summary>
        public void Accept()
        {
            foreach (var item in _originalPipelineValues)
            {
                switch (item.Value.State)
                {
                    case ePipelineState.Existing:
                        item.Key.State = ePipelineState.Existing;
                        break;
                    case ePipelineState.Projected:
                        item.Key.State = ePipelineState.Projected;
                        break;
                    // A pipe that was Designed before the run is committed as Existing, so the new
                    // size becomes part of the network.
                    case ePipelineState.Designed:
                        item.Key.State = ePipelineState.Existing;
                        break;
                    case ePipelineState.Deleted:
                        item.Key.State = ePipelineState.Deleted;
                        break;
                }
            }
            _originalPipelineValues.Clear();
        }

        /// <summary>
        /// Same rollback as the failure paths use: restores every saved pipe and drops the
        /// snapshot.
        /// </summary>
        public void Decline()
        {
            Cleanup();
        }

        /// <summary>
        /// Runs a full design on one sub grid and returns true when it finds sizes that keep the
        /// checked nodes at or above DesignOptions.DesignPressure_Pa. The stages are: check with
        /// the largest sizes, reset the sizes, a bulk first step, tree refinement, then tree-wise
        /// and one-by-one fallbacks if refinement stalls, and optionally N-1 checks. Every false
        /// return after the snapshot, and every exception, restores the pipes first. On true the
        /// new sizes stay and design pipes are left Designed until Accept or Decline is called.
        /// </summary>
        public bool Calculate(ISubGrid subGrid,
                        ICapacityOptions capacityOptions,
                        IList<IMaterialDiameter> designMaterials,
                        IList<GeoPointD> fencePoints,
                        bool resetAnyPreviousDesign,
                        ConcurrentQueue<IGridError> errors,
                        IProgress<string> progress,
                        CancellationToken cancellationToken,
                        int itertotalMax,
                        int iterInnerMax,
                        int iterStationStateMax,
                        int maxPressureLoops)
        {
            // The local is named DateTime, which is why the type on the next line needs its full
            // System name. The time and day temperature are switched to design values for the
            // whole run and are put back in the finally block.
            var DateTime = capacityOptions.DateTime;
            capacityOptions.DateTime = System.DateTime.MinValue;
            var temprerature = capacityOptions.DayTemperature_Celsius;
            capacityOptions.DayTemperature_Celsius = DesignOptions.DesignTemperature;
            capacityOptions.UseExternalPressure = false;
            // Stored in the field because PressureOK and the N-1 station filter read the field
            // rather than a parameter.
            _fencePoints = fencePoints;
            try
            {
                // Early cancellation check, before any pipe is selected or changed.
                cancellationToken.ThrowIfCancellationRequested();

                // A pending earlier design is rolled back when a reset is requested. Without a
                // reset, the snapshot below is taken over the current sizes. The earlier design
                // then becomes the starting point, and its pipes are saved with the Designed state
                // that RestoreDesignState left on them.
                if (OriginalPipelineValues.Count > 0 & resetAnyPreviousDesign)
                {
                    Decline();
                }

                // ToList fixes the selection now. SetToMaxDiameter later sets every chosen pipe to
                // Existing, which would change what a lazy state filter such as the Designed-only
                // one returns if it were enumerated afterwards.
                var designPipelines = GetDesignPipelines(subGrid.Pipelines, capacityOptions.UseProjected).ToList();
                // Drops every pipe with an end outside the fencePoints polygon, and warns only
                // when something was dropped. Example: 40 selected pipes with 3 of them reaching
                // outside leaves 37 and reports the warning.
                if (DesignOptions.UseFence && _fencePoints != null)
                {
                    var countPipesBefore = designPipelines.Count();

                    designPipelines = designPipelines.Where(item => GeoUtils.InPoly(item.Coordinates.First(), fencePoints) && GeoUtils.InPoly(item.Coordinates.Last(), fencePoints)).ToList();

                    var countPipesAfter = designPipelines.Count();

                    if (countPipesBefore != countPipesAfter)
                    {
                        // The notice goes to progress and is queued twice, once with a visible
                        // level and once with _Hidden, like the other outcome messages.
                        progress.Report(Properties.Resources.WARNING_PipesOutsideFence);

                        errors?.Enqueue(new GridError(GridErrorLevel.Warning, GeoPointD.Invalid, Properties.Resources.WARNING_PipesOutsideFence));

                        errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, Properties.Resources.WARNING_PipesOutsideFence));
                    }
                }

                // Nothing has been changed yet at this point, so returning needs no restore.
                if (designPipelines.Count == 0)
                {
                    progress?.Report(Properties.Resources.WARNING_NoPipesInDesign);
                    errors?.Enqueue(new GridError(GridErrorLevel.Information, GeoPointD.Invalid, Properties.Resources.WARNING_NoPipesInDesign));
                    errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, Properties.Resources.WARNING_NoPipesInDesign));
                    return false;
                }

                // Also checked before the snapshot is taken, so this return leaves the pipes
                // untouched as well.
                if (designMaterials.Count == 0)
                {
                    progress.Report(Properties.Resources.WARNING_NoMaterialsSelected);
                    errors.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, Properties.Resources.WARNING_NoMaterialsSelected));
                    errors.Enqueue(new GridError(GridErrorLevel.Information, GeoPointD.Invalid, Properties.Resources.WARNING_NoMaterialsSelected));
                    return false;
                }

                // Stations of lower-pressure sub grids, used only when external demand is on; the
                // same list goes to every sub grid calculation below.
                var downstreamStations = InitializeDownstreamStationList(capacityOptions.UseExternalDemand, subGrid.NominalPressure_Pa);

                // The first and last entries serve as the smallest and largest size, so the code
                // relies on designMaterials being ordered from small to large diameter. The
                // one-step enlargement moves to the next index for the same reason.
                var minimumDimension = designMaterials.First();

                var maximumDimension = designMaterials.Last();

                // The snapshot must come before any material or state below is changed.
                SaveOriginalPipelineDesignValues(designPipelines);

                // Every design pipe gets the largest size and the Existing state, so the
                // calculations treat it as a normal network pipe while sizes are tried.
                SetToMaxDiameter(designPipelines, maximumDimension);

                // Station inlet pressures start from their nominal values before the first
                // calculation.
                InitializeCalculatedPin(subGrid.Stations);

                // The all-largest check decides whether to go on; when it fails, the pipes are
                // restored and the run ends reporting that no solution exists.
                if (!CalculateWithMaxDiameters(_grid,
                                                subGrid,
                                                capacityOptions,
                                                DesignOptions,
                                                downstreamStations,
                                                errors,
                                                progress,
                                                cancellationToken,
                                                itertotalMax,
                                                iterInnerMax,
                                                iterStationStateMax,
                                                maxPressureLoops))
                {
                    // Restores before reporting, so the pipes already hold their saved values when
                    // the caller sees the failure.
                    Cleanup();
                    progress?.Report(Properties.Resources.ERROR_NoSolutionPossible);
                    errors?.Enqueue(new GridError(GridErrorLevel.Information, GeoPointD.Invalid, Properties.Resources.ERROR_NoSolutionPossible));
                    errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, Properties.Resources.ERROR_NoSolutionPossible));
                    return false;
                }

                // Starting point for the growth stages: either every design pipe at the smallest
                // size, or back at its saved size.
                if (DesignOptions.InitSmall)
                {
                    SetToMinDiameter(designPipelines, minimumDimension);
                }
                else
                {
                    RestoreOriginalDiameter();
                }

                // Total of size steps shown in the final progress message; each stage adds what it
                // changed.
                var countChanges = 0;

                // Bulk first step; it adds nothing when DesignOptions.MaxFirst is zero or less.
                countChanges += EnlargeDiameters(subGrid,
                                                 capacityOptions,
                                                 DesignOptions,
                                                 _grid.Gasbags,
                                                 errors,
                                                 downstreamStations,
                                                 designMaterials,
                                                 maximumDimension,
                                                 _originalPipelineValues,
                                                 progress,
                                                 cancellationToken,
                                                 itertotalMax,
                                                 iterInnerMax,
                                                 iterStationStateMax);

                // Repeated tree-based step-ups; SolutionFound is true only when PressureOK holds
                // at the end.
                var refineResult = RefineCalculation(subGrid,
                                                        capacityOptions,
                                                        DesignOptions,
                                                        _grid.Gasbags,
                                                        errors,
                                                        downstreamStations,
                                                        designMaterials,
                                                        maximumDimension,
                                                        _originalPipelineValues,
                                                        progress,
                                                        cancellationToken,
                                                        itertotalMax,
                                                        iterInnerMax,
                                                        iterStationStateMax);

                var refineSucceed = refineResult.SolutionFound;

                countChanges += refineResult.DiameterChanges;

                // Fallbacks when refinement stalls. The first repeatedly grows the steepest pipe
                // reached from the lowest node. The second grows design pipes one at a time,
                // steepest loss per metre first.
                if (!refineSucceed)
                {
                    countChanges += EnlargeDiametersInTree(subGrid,
                                                            capacityOptions,
                                                            DesignOptions,
                                                            _grid.Gasbags,
                                                            errors,
                                                            downstreamStations,
                                                            designMaterials,
                                                            maximumDimension,
                                                            progress,
                                                            cancellationToken,
                                                            itertotalMax,
                                                            iterInnerMax,
                                                            iterStationStateMax);

                    if (!PressureOK(subGrid, DesignOptions))
                    {
                        // Empties the caller's queue, dropping every message gathered so far,
                        // before the one-by-one stage adds its own.
                        while (errors.TryDequeue(out _)) { }
                        countChanges += EnlargeDiametersOneByOne(subGrid,
                                                                    capacityOptions,
                                                                    DesignOptions,
                                                                    _grid.Gasbags,
                                                                    errors,
                                                                    downstreamStations,
                                                                    designMaterials,
                                                                    maximumDimension,
                                                                    designPipelines,
                                                                    progress,
                                                                    cancellationToken,
                                                                    itertotalMax,
                                                                    iterInnerMax,
                                                                    iterStationStateMax);

                        // The run ends without a solution only when both fallbacks have failed.
                        if (!PressureOK(subGrid, DesignOptions))
                        {
                            Cleanup();
                            progress?.Report(Properties.Resources.ERROR_NoSolutionPossible);
                            errors?.Enqueue(new GridError(GridErrorLevel.Information, GeoPointD.Invalid, Properties.Resources.ERROR_NoSolutionPossible));
                            errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, Properties.Resources.ERROR_NoSolutionPossible));
                            return false;
                        }
                    }
                }

                // The N-1 check gets its own queue, so its step messages do not reach the caller's
                // errors; only the failure message below does.
                if (DesignOptions.NminOne)
                {
                    var n1Queue = new ConcurrentQueue<IGridError>();
                    var n1result = CalculateNminOne(_grid,
                                                            subGrid,
                                                            capacityOptions,
                                                            DesignOptions,
                                                            downstreamStations,
                                                            designMaterials,
                                                            maximumDimension,
                                                            designPipelines,
                                                            _originalPipelineValues,
                                                            n1Queue,
                                                            progress,
                                                            cancellationToken,
                                                            itertotalMax,
                                                            iterInnerMax,
                                                            iterStationStateMax,
                                                            maxPressureLoops);

                    // From here refineSucceed holds the N-1 outcome, which alone decides whether
                    // the run fails.
                    refineSucceed = n1result.Passed;

                    countChanges += n1result.DiameterChanges;

                    if (!refineSucceed)
                    {
                        Cleanup();

                        progress?.Report(Properties.Resources.ERROR_NotASolutionForAlleN_1Situations);

                        errors?.Enqueue(new GridError(GridErrorLevel.Information, GeoPointD.Invalid, Properties.Resources.ERROR_NotASolutionForAlleN_1Situations));

                        errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, Properties.Resources.ERROR_NotASolutionForAlleN_1Situations));

                        return false;
                    }
                }

                // Every pipe of the sub grid gets its pre-design material and state stored in
                // Calc. Design pipes take them from the snapshot, and all other pipes from their
                // current values.
                foreach (var pipeline in subGrid.Pipelines)
                {
                    pipeline.Calc.OrigionalMaterialDiameter = _originalPipelineValues.ContainsKey(pipeline) ?
                                                                                _originalPipelineValues[pipeline].Material :
                                                                                pipeline.Material;
                    pipeline.Calc.OrigionalPipelineState = _originalPipelineValues.ContainsKey(pipeline) ?
                                                                                _originalPipelineValues[pipeline].State :
                                                                                pipeline.State;
                }

                // Design pipes are switched from Existing back to Designed and the snapshot is
                // kept, so the result stays pending for Accept or Decline.
                RestoreDesignState();

                progress?.Report(string.Format(Properties.Resources.PROGRESS_SolutionProcessCorrect, countChanges));
                errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, string.Format(Properties.Resources.PROGRESS_SolutionProcessCorrect, countChanges)));
                return true;
            }
            catch (System.OperationCanceledException exception) when (exception.CancellationToken == cancellationToken)
            {
                Cleanup();
                progress?.Report(Properties.Resources.PROGRESS_Cancelled);
                errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, Properties.Resources.PROGRESS_Cancelled));
                return false;
            }
            catch (System.Exception)
            {
                Cleanup();
                throw;
            }
            finally
            {
                // Runs on every exit, including returns and rethrows, so the caller's options get
                // their time and temperature back.
                capacityOptions.DayTemperature_Celsius = temprerature;
                capacityOptions.DateTime = DateTime;
            }
        }

        /// <summary>
        /// Collects the stations of every sub grid whose nominal pressure is below the given one;
        /// when external demand is off the list stays empty. Example: for a sub grid at 400000 Pa,
        /// sub grids at 100000 Pa and 25000 Pa add all their stations, while another one at 400000
        /// Pa adds none.
        /// </summary>
        private IEnumerable<IStation> InitializeDownstreamStationList(bool externalDemand, double nominalPressure)
        {
            IEnumerable<IStation> downstreamStations = new List<IStation>();
            if (externalDemand)
            {
                foreach (var subGrid in _grid.SubGrids.Where(s => s.NominalPressure_Pa < nominalPressure))
                {
                    ((List<IStation>)downstreamStations).AddRange(subGrid.Stations);
                }
            }

            return downstreamStations;
        }

        /// <summary>
        /// Checks the design against the loss of each large station. Each candidate station is
        /// closed in turn, diameters are grown until the pressures hold again, and the station is
        /// set back to Normal. It returns Passed false as soon as one closure cannot be covered,
        /// together with the steps counted so far. Sizes grown for earlier closures stay in place
        /// for later ones.
        /// </summary>
        private (bool Passed, int DiameterChanges) CalculateNminOne(IGrid grid,
                                                ISubGrid subGrid,
                                                ICapacityOptions capacityOptions,
                                                DesignOptions designOptions,
                                                IEnumerable<IStation> downstreamStations,
                                                IList<IMaterialDiameter> dimensioningMaterials,
                                                IMaterialDiameter largestMaterialDiameter,
                                                IEnumerable<IPipeline> designPipelines,
                                                IDictionary<IPipeline, OriginalPipelineValues> originalPipelineValus,
                                                ConcurrentQueue<IGridError> errors,
                                                IProgress<string> progress,
                                                CancellationToken cancellationToken,
                                                int itertotalMax,
                                                int iterInnerMax,
                                                int iterStationStateMax,
                                                int maxPressureLoops)
        {
            // Sink for the messages of the repeated calculations inside the station loop.
            var queue = new ConcurrentQueue<IGridError>();

            cancellationToken.ThrowIfCancellationRequested();

            // With external demand, the whole grid is calculated first at the N-1 temperature with
            // all sub grids included. Both options are set back right after that call.
            if (capacityOptions.UseExternalDemand)
            {
                var temprerature = capacityOptions.DayTemperature_Celsius;
                capacityOptions.DayTemperature_Celsius = designOptions.NminOneTemperature;
                var useAllGrids = capacityOptions.UseAllSubgrids;
                capacityOptions.UseAllSubgrids = true;
                // Results of every sub grid are cleared first, so nothing from the earlier
                // calculations stays linked to the grid calculation.
                this.ClearPreviousCalculationResults(grid);
                if (capacityOptions.UseStationLimits)
                {
                    ResetCalcStationLimits(subGrid);
                }
                CapacityCalc.CalcGrid(grid,
                                                            capacityOptions,
                                                            subGrid,
                                                            true,
                                                            queue,
                                                            progress,
                                                            cancellationToken,
                                                            itertotalMax,
                                                            iterInnerMax,
                                                            iterStationStateMax,
                                                            maxPressureLoops);
                capacityOptions.DayTemperature_Celsius = temprerature;
                capacityOptions.UseAllSubgrids = useAllGrids;
            }

            // Candidates are stations that are not Closed and whose Qmax_m3h is zero or above
            // NminOneFlow, largest Qmax first. Example: with NminOneFlow 500, stations of 2000, 0
            // and 300 give the order 2000 then 0, and the 300 station is skipped.
            var stations = subGrid.Stations.Where(s => s.State != eStationState.Closed && (s.Qmax_m3h == 0 || s.Qmax_m3h > designOptions.NminOneFlow)).OrderByDescending(s => s.Qmax_m3h).ToList();

            // A fence narrows the candidates only when it has at least three points and
            // UseFenceForN1 is set.
            if (_fencePoints?.Count > 2 && designOptions.UseFenceForN1)
            {
                stations = stations.Where(s => GeoUtils.InPoly(s.Position, _fencePoints)).OrderByDescending(s => s.Qmax_m3h).ToList();
            }

            var allChanges = 0;

            foreach (var station in stations)
            {
                cancellationToken.ThrowIfCancellationRequested();
                int diameterChanges = 0;
                // Closing the station creates the N-1 case; the station is set back to Normal on
                // both exits below.
                station.State = eStationState.Closed;
                bool firstCalc = true;
                // Each closure starts from cleared results of this sub grid.
                ClearPreviousCalculationResults(subGrid);
                // steps numbers the passes for the progress message only.
                int steps = 0;
                do
                {
                    if (capacityOptions.UseStationLimits)
                    {
                        ResetCalcStationLimits(subGrid);
                    }
                    CapacityCalc.CalcSubGrid(subGrid,
                                                                capacityOptions,
                                                                firstCalc,
                                                                downstreamStations,
                                                                grid.Gasbags,
                                                                queue,
                                                                subGrid.Result,
                                                                progress,
                                                                cancellationToken,
                                                                itertotalMax,
                                                                iterInnerMax,
                                                                iterStationStateMax);
                    // The first pass for each station always starts fresh; later passes do so only
                    // when station limits are used.
                    firstCalc = capacityOptions.UseStationLimits ? true : false;

                    // The tree is rebuilt from the new flows on every pass.
                    InitializeUpstreamPipelines(subGrid, capacityOptions.Accuracy);

                    // Only nodes below design pressure get factors. Option 1 puts a factor on at
                    // most one node per chain, the one with the largest pu, so a pass grows fewer
                    // pipes than the refinement stage does.
                    foreach (var knoop in subGrid.Result.Qtree)
                    {
                        if (knoop.P_Pa < designOptions.DesignPressure_Pa)
                        {
                            IncreaseZ(knoop, largestMaterialDiameter, designOptions.DesignPressure_Pa, 1, designOptions.DesignSelection, originalPipelineValus);
                        }
                    }
                    diameterChanges = 0;
                    // A node's lu pipe gets one size step when the node's factor is above 1 and
                    // the pipe is in the snapshot.
                    foreach (var knot in subGrid.Result.Qtree)
                    {
                        if (knot.lu != null && knot.zu > 1 && originalPipelineValus.ContainsKey(knot.lu))
                            diameterChanges += IncreaseDiameter(knot.lu, dimensioningMaterials);

                    }
                    progress?.Report(string.Format(Properties.Resources.PROGRESS_N_1, station.Code, steps, diameterChanges));
                    errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, string.Format(Properties.Resources.PROGRESS_N_1, station.Code, steps, diameterChanges)));
                    ++steps;
                    // Steps of every pass are counted, even if this closure later fails.
                    allChanges += diameterChanges;
                    cancellationToken.ThrowIfCancellationRequested();
                } while (diameterChanges != 0 && !PressureOK(subGrid, designOptions));

                // The loop ended with nothing left to grow while pressure is still short, so fall
                // back to tree enlargement and, if needed, one-by-one enlargement.
                if (diameterChanges == 0 && !PressureOK(subGrid, designOptions))
                {
                    var changes = EnlargeDiametersInTree(subGrid,
                                                                            capacityOptions,
                                                                            designOptions,
                                                                            grid.Gasbags,
                                                                            errors,
                                                                            downstreamStations,
                                                                            dimensioningMaterials,
                                                                            largestMaterialDiameter,
                                                                            progress,
                                                                            cancellationToken,
                                                                            itertotalMax,
                                                                            iterInnerMax,
                                                                            iterStationStateMax);
                    if (!PressureOK(subGrid, designOptions))
                    {
                        changes += EnlargeDiametersOneByOne(subGrid,
                                                            capacityOptions,
                                                            designOptions,
                                                            grid.Gasbags,
                                                            errors,
                                                            downstreamStations,
                                                            dimensioningMaterials,
                                                            largestMaterialDiameter,
                                                            designPipelines,
                                                            progress,
                                                            cancellationToken,
                                                            itertotalMax,
                                                            iterInnerMax,
                                                            iterStationStateMax);
                    }
                    if (!PressureOK(subGrid, designOptions))
                    {
                        // The station is reopened before giving up, so it is back in service when
                        // the failure is returned.
                        station.State = eStationState.Normal;
                        return (false, allChanges);
                    }
                    // changes is added only when this closure was covered.
                    allChanges += changes;
                }

                station.State = eStationState.Normal;
            }

            progress?.Report(Properties.Resources.PROGRESS_N_1_Completed);
            errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, Properties.Resources.PROGRESS_N_1_Completed));

            // Final calculation with every station back to Normal, so subGrid.Result reflects
            // normal operation for the caller. Its messages do go to the passed queue.
            CapacityCalc.CalcSubGrid(subGrid,
                                                        capacityOptions,
                                                        true,
                                                        downstreamStations,
                                                        grid.Gasbags,
                                                        errors,
                                                        subGrid.Result,
                                                        progress,
                                                        cancellationToken,
                                                        itertotalMax,
                                                        iterInnerMax,
                                                        iterStationStateMax);

            return (true, allChanges);
        }

        /// <summary>
        /// First bulk step, run only when MaxFirst is above zero. It does one calculation with
        /// station limits switched off, builds the tree and computes a factor for every node's
        /// chain. Each design pipe is then raised by up to MaxFirst sizes toward its factor.
        /// Returns the number of size steps made.
        /// </summary>
        private int EnlargeDiameters(ISubGrid subGrid,
                                        ICapacityOptions capacityOptions,
                                        DesignOptions designOptions,
                                        IEnumerable<Gasbag> gasBags,
            ConcurrentQueue<IGridError> errors,
            IEnumerable<IStation> downstreamStations,
            IList<IMaterialDiameter> designMaterials,
            IMaterialDiameter largestDiameter,
            IDictionary<IPipeline, OriginalPipelineValues> originalPipelineValues,
            IProgress<string> progress,
            CancellationToken cancellationToken,
            int itertotalMax,
            int iterInnerMax,
            int iterStationStateMax)
        {
            var diameterChanges = 0;

            var queue = new ConcurrentQueue<IGridError>();

            if (designOptions.MaxFirst > 0)
            {
                progress?.Report(Properties.Resources.PROGRESS_StartFirstStep);
                errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, Properties.Resources.PROGRESS_StartFirstStep));
                // original is passed as the fresh-start argument, so with station limits in use
                // the calculation starts fresh. The option itself is off only during this call and
                // is set back afterwards.
                var original = capacityOptions.UseStationLimits;
                if (capacityOptions.UseStationLimits)
                {
                    ResetCalcStationLimits(subGrid);
                }
                var stationReset = capacityOptions.UseStationLimits;
                capacityOptions.UseStationLimits = false;
                CapacityCalc.CalcSubGrid(subGrid,
                                                            capacityOptions,
                                                            original,
                                                            downstreamStations,
                                                            gasBags,
                                                            queue,
                                                            subGrid.Result,
                                                            progress,
                                                            cancellationToken,
                                                            itertotalMax,
                                                            iterInnerMax,
                                                            iterStationStateMax);
                capacityOptions.UseStationLimits = stationReset;
                InitializeUpstreamPipelines(subGrid, capacityOptions.Accuracy);
                foreach (var knoop in subGrid.Result.Qtree)
                {
                    // Unlike the later stages, every node is passed here, not only the ones below
                    // design pressure; IncreaseZ itself skips chains whose pressure margin is used
                    // up.
                    IncreaseZ(knoop, largestDiameter, designOptions.DesignPressure_Pa, 0, designOptions.DesignSelection, originalPipelineValues);
                }
                // Only nodes whose lu pipe is in the snapshot are grown, each by at most MaxFirst
                // sizes.
                foreach (var knot in subGrid.Result.Qtree.Where(k => k.lu != null))
                {
                    if (originalPipelineValues.ContainsKey(knot.lu))
                    {
                        diameterChanges += IncreaseDiamMax(knot.lu, knot.zu, designOptions.MaxFirst, designMaterials);
                    }
                }
            }

            return diameterChanges;
        }

        /// <summary>
        /// Before each calculation that uses station limits, Normal stations become Unlimited and
        /// all others NetworkState, and calculated station flows are set to zero.
        /// </summary>
        private static void ResetCalcStationLimits(ISubGrid subGrid)
        {
            foreach (var station in subGrid.Stations)
            {
                station.Calc.State = station.State == eStationState.Normal ? eStationLimited.Unlimited : eStationLimited.NetworkState;
                station.Calc.Q_m3h = 0;
            }
        }

        /// <summary>
        /// Grows one pipe per pass until PressureOK holds. It finds the lowest node below design
        /// pressure, collects the pipes reached from it, enlarges the one with the steepest loss
        /// per metre by one size and recalculates. It stops early when no such node exists or no
        /// collected design pipe can grow. Returns the number of enlargements.
        /// </summary>
        private int EnlargeDiametersInTree(ISubGrid subGrid,
                                                ICapacityOptions capacityOptions,
                                                DesignOptions designOptions,
                                                IEnumerable<Gasbag> gasBags,
            ConcurrentQueue<IGridError> errors,
            IEnumerable<IStation> downstreamStations,
            IList<IMaterialDiameter> designMaterials,
            IMaterialDiameter largestMaterialDiameter,
            IProgress<string> progress,
            CancellationToken cancellationToken,
            int itertotalMax,
            int iterInnerMax,
            int iterStationStateMax)
        {
            var diameterChanges = 0;

            var queue = new ConcurrentQueue<IGridError>();
            progress?.Report(Properties.Resources.PROGRESS_EnlargeTreeIndividualPipes);
            errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, Properties.Resources.PROGRESS_EnlargeTreeIndividualPipes));

            while (!PressureOK(subGrid, designOptions))
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Starts at design pressure, so only nodes strictly below it qualify, and the
                // lowest of them wins.
                knp lowestPressureNode = null;
                double minimumPressure = designOptions.DesignPressure_Pa;
                foreach (var node in subGrid.Result.Qtree)
                {
                    // Nodes with n below 0 or np of 0 or less are ignored, matching the condition
                    // PressureOK tests.
                    if (node.P_Pa < minimumPressure && node.n >= 0 && node.np > 0)
                    {
                        lowestPressureNode = node;
                        minimumPressure = node.P_Pa;
                    }
                }
                // No qualifying low node means nothing to grow, so the count so far is returned.
                if (lowestPressureNode == null)
                    return diameterChanges;

                // Spreads out from that node. From a node that is Node1 of a pipe with negative
                // flow, or Node2 of a pipe with positive flow, it crosses to that pipe's other
                // end. Each pipe is taken once, so the spread ends when no new pipe is reached.
                var pipelines = new List<IPipeline>();
                var nodes = new List<knp>() { lowestPressureNode };
                while (nodes.Count > 0)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    lowestPressureNode = nodes.First();
                    foreach (var pipeline in lowestPressureNode.lp)
                    {
                        if (pipeline.Calc.Node1 == lowestPressureNode)
                        {
                            if (pipeline.Calc.Q_m3h < 0 && !pipelines.Contains(pipeline))
                            {
                                pipelines.Add(pipeline);
                                if (!nodes.Contains(pipeline.Calc.Node2))
                                {
                                    nodes.Add(pipeline.Calc.Node2);
                                }
                            }
                        }
                        else
                        {
                            if (pipeline.Calc.Q_m3h > 0 && !pipelines.Contains(pipeline))
                            {
                                pipelines.Add(pipeline);
                                if (!nodes.Contains(pipeline.Calc.Node1))
                                {
                                    nodes.Add(pipeline.Calc.Node1);
                                }
                            }
                        }
                    }
                    nodes.Remove(lowestPressureNode);
                }
                // Only design pipes that can still grow remain candidates.
                pipelines.RemoveAll(ps => !_originalPipelineValues.ContainsKey(ps) || ps.Material.Diameter_m >= largestMaterialDiameter.Diameter_m);
                if (pipelines.Count > 0)
                {
                    // Sorted by descending absolute loss per metre; only the first, steepest pipe
                    // grows in this pass.
                    pipelines.Sort((a, b) => Math.Abs(PressureLoss(b)).CompareTo(Math.Abs(PressureLoss(a))));
                    IncreaseDiameter(pipelines.First(), designMaterials);
                    // Recalculating after each single enlargement gives the next pass fresh
                    // pressures.
                    var original = capacityOptions.UseStationLimits;
                    if (capacityOptions.UseStationLimits)
                    {
                        ResetCalcStationLimits(subGrid);
                    }
                    CapacityCalc.CalcSubGrid(subGrid,
                                                            capacityOptions,
                                                            original,
                                                            downstreamStations,
                                                            gasBags,
                                                            queue,
                                                            subGrid.Result,
                                                            progress,
                                                            cancellationToken,
                                                            itertotalMax,
                                                            iterInnerMax,
                                                            iterStationStateMax);
                    // Candidates are all below the largest diameter, so IncreaseDiameter has a
                    // larger size to move to.
                    ++diameterChanges;
                    progress?.Report(string.Format(Properties.Resources.PROGRESS_EnlargeTreeIndividualPipesStep, diameterChanges));
                    errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, string.Format(Properties.Resources.PROGRESS_EnlargeTreeIndividualPipesStep, diameterChanges)));
                }
                else
                {
                    // Every collected pipe is outside the snapshot or already at the largest
                    // diameter, so this stage cannot help further.
                    return diameterChanges;
                }
            }
            return diameterChanges;
        }

        /// <summary>
        /// Last fallback. It repeatedly enlarges the candidate pipe with the steepest loss per
        /// metre by one size and recalculates, until PressureOK holds. A pipe leaves the candidate
        /// list once it cannot grow or reaches the largest material. Each pass adds one to the
        /// count.
        /// </summary>
        private int EnlargeDiametersOneByOne(ISubGrid subGrid,
                                        ICapacityOptions capacityOptions,
                                        DesignOptions designOptions,
                                        IEnumerable<Gasbag> gasBags,
            ConcurrentQueue<IGridError> errors,
            IEnumerable<IStation> downstreamStations,
            IList<IMaterialDiameter> dimensioningMaterials,
            IMaterialDiameter largestMaterialDiameter,
            IEnumerable<IPipeline> designPipelines,
            IProgress<string> progress,
            CancellationToken cancellationToken,
            int itertotalMax,
            int iterInnerMax,
            int iterStationStateMax)
        {
            int diameterChanges = 0;
            var queue = new ConcurrentQueue<IGridError>();
            progress?.Report(Properties.Resources.PROGRESS_EnlargeIndividualPipes);
            errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, Properties.Resources.PROGRESS_EnlargeIndividualPipes));

            // Candidates come from the pipe list the caller passes rather than from the snapshot,
            // and pipes already at the largest material are left out.
            var pipelines = designPipelines.Where(p => p.Material != largestMaterialDiameter).ToList();
            do
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (pipelines.Count == 0)
                {
                    return -1;
                }

                // Re-sorted on each pass because every recalculation changes the pressures.
                pipelines.Sort((a, b) => Math.Abs(PressureLoss(b)).CompareTo(Math.Abs(PressureLoss(a))));
                var pipeline = pipelines.First();

                // After a successful step the pipe stays in the list, unless it reached the
                // largest size, so it can grow again on the next pass.
                if (IncreaseDiameter(pipeline, dimensioningMaterials) == 0 || pipeline.Material == largestMaterialDiameter)
                {
                    pipelines.RemoveAt(0);
                }

                var original = capacityOptions.UseStationLimits;
                if (capacityOptions.UseStationLimits)
                {
                    ResetCalcStationLimits(subGrid);
                }
                CapacityCalc.CalcSubGrid(subGrid,
                                                        capacityOptions,
                                                        original,
                                                        downstreamStations,
                                                        gasBags,
                                                        queue,
                                                        subGrid.Result,
                                                        progress,
                                                        cancellationToken,
                                                        itertotalMax,
                                                        iterInnerMax,
                                                        iterStationStateMax);
                ++diameterChanges;
                progress?.Report(string.Format(Properties.Resources.PROGRESS_EnlargeIndividualPipesStep, diameterChanges));
                errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, string.Format(Properties.Resources.PROGRESS_EnlargeIndividualPipesStep, diameterChanges)));
            } while (!PressureOK(subGrid, designOptions)); return diameterChanges;
        }

        /// <summary>
        /// Main growth stage. After one calculation it repeats a pass: rebuild the tree, compute
        /// factors for the chains of nodes below design pressure, step every design pipe whose node
        /// factor exceeds 1 up one size, and recalculate. SolutionFound is true when PressureOK
        /// holds. A pass with no size change ends the stage with false.
        /// </summary>
        private (bool SolutionFound, int DiameterChanges) RefineCalculation(ISubGrid subGrid,
                                        ICapacityOptions capacityOptions,
                                        DesignOptions designOptions,
                                        IEnumerable<Gasbag> gasBags,
            ConcurrentQueue<IGridError> errors,
            IEnumerable<IStation> downstreamStations,
            IList<IMaterialDiameter> designMaterials,
            IMaterialDiameter largestMaterialDiameter,
            IDictionary<IPipeline, OriginalPipelineValues> originalPipelineValues,
            IProgress<string> progress,
            CancellationToken cancellationToken,
            int itertotalMax,
            int iterInnerMax,
            int iterStationStateMax)
        {
            var queue = new ConcurrentQueue<IGridError>();
            progress?.Report(Properties.Resources.PROGRESS_StartRefineDesign);
            errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, Properties.Resources.PROGRESS_StartRefineDesign));
            var original = capacityOptions.UseStationLimits;
            if (capacityOptions.UseStationLimits)
            {
                ResetCalcStationLimits(subGrid);
            }
            // The first calculation reports into the caller's errors; later ones use the local
            // queue.
            CapacityCalc.CalcSubGrid(subGrid,
                                                    capacityOptions,
                                                    original,
                                                    downstreamStations,
                                                    gasBags,
                                                    errors,
                                                    subGrid.Result,
                                                    progress,
                                                    cancellationToken,
                                                    itertotalMax,
                                                    iterInnerMax,
                                                    iterStationStateMax);
            int allDiameterChanges = 0;
            int refines = 1;
            while (!PressureOK(subGrid, designOptions))
            {
                cancellationToken.ThrowIfCancellationRequested();
                InitializeUpstreamPipelines(subGrid, capacityOptions.Accuracy);
                foreach (var knoop in subGrid.Result.Qtree)
                {
                    if (knoop.P_Pa < designOptions.DesignPressure_Pa)
                    {
                        IncreaseZ(knoop, largestMaterialDiameter, designOptions.DesignPressure_Pa, 0, designOptions.DesignSelection, originalPipelineValues);
                    }
                }
                // Every qualifying pipe grows in the same pass, unlike the single-pipe fallbacks.
                int diameterChanges = 0;
                foreach (var knot in subGrid.Result.Qtree)
                {
                    if (knot.lu != null && knot.zu > 1 && originalPipelineValues.ContainsKey(knot.lu))
                        diameterChanges += IncreaseDiameter(knot.lu, designMaterials);
                }
                if (diameterChanges == 0)
                {
                    return (false, 0);
                }
                ++refines;
                progress?.Report(string.Format(Properties.Resources.PROGRESS_StartRefineDesignSteps, refines, diameterChanges));
                errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, string.Format(Properties.Resources.PROGRESS_StartRefineDesignSteps, refines, diameterChanges)));
                if (capacityOptions.UseStationLimits)
                {
                    ResetCalcStationLimits(subGrid);
                }
                CapacityCalc.CalcSubGrid(subGrid,
                                                        capacityOptions,
                                                        original,
                                                        downstreamStations,
                                                        gasBags,
                                                        queue,
                                                        subGrid.Result,
                                                        progress,
                                                        cancellationToken,
                                                        itertotalMax,
                                                        iterInnerMax,
                                                        iterStationStateMax);

                allDiameterChanges += diameterChanges;
            }
            return (true, allDiameterChanges);
        }

        /// <summary>
        /// Moves a pipe up through designMaterials until its diameter reaches the old diameter
        /// times the factor, the step cap is hit, or the last entry is reached. Example with sizes
        /// 0.100, 0.125, 0.150 and 0.200 m, a current 0.100 and factor 1.6: the target is 0.160.
        /// With a cap of 3 it goes to 0.125, 0.150 and 0.200 and returns 3; with a cap of 2 it
        /// stops at 0.150.
        /// </summary>
        private int IncreaseDiamMax(IPipeline pipeline, double minimumEnlargementFactor, int maximumSteps, IList<IMaterialDiameter> designMaterials)
        {
            // A factor of 1 or less asks for no growth. This includes nodes whose factor was never
            // set and so stays at the 0 given by InitializeUpstreamPipelines.
            if (minimumEnlargementFactor <= 1)
            {
                return 0;
            }
            int steps = 0;
            double minimumDiameter = pipeline.Material.Diameter_m * minimumEnlargementFactor;
            while (pipeline.Material.Diameter_m < minimumDiameter && steps < maximumSteps)
            {
                // The index is looked up on each step, so the loop follows the list order of
                // designMaterials.
                int index = designMaterials.IndexOf(pipeline.Material);
                if (index == designMaterials.Count - 1)
                {
                    break;
                }
                pipeline.Material = designMaterials[++index];
                ++steps;
            }
            return steps;
        }

        /// <summary>
        /// One size step. Returns 1 when the material changed, and 0 when the pipe is already at
        /// the last entry or nothing larger exists. A material missing from the list is replaced by
        /// the first entry with a larger diameter; for example 0.110 m among 0.100, 0.125 and 0.150
        /// becomes 0.125.
        /// </summary>
        private int IncreaseDiameter(IPipeline pipeline, IList<IMaterialDiameter> designMaterials)
        {
            int index = designMaterials.IndexOf(pipeline.Material);
            if (index < 0)
            {
                var larger = designMaterials.FirstOrDefault(m => m.Diameter_m > pipeline.Material.Diameter_m);
                if (larger == null)
                {
                    return 0;
                }
                pipeline.Material = larger;
                return 1;
            }
            if (index == designMaterials.Count - 1)
            {
                return 0;
            }

            pipeline.Material = designMaterials[++index];
            return 1;
        }

        /// <summary>
        /// Walks the chain of lu pipes from startNode to the node with no lu and works out an
        /// allowed loss per metre for the changeable part. Changeable pipes not yet at the given
        /// material add their length. The others add a fixed drop: loss per metre times length. The
        /// allowed value is (end pressure minus minimal pressure minus fixed drop) divided by
        /// changeable length; 100000, 90000 and 4000 Pa over 2000 m give 3 Pa/m. Qualifying nodes
        /// then get zu raised to (pu / allowed)^0.2, so a pu of 96 gives 32^0.2 = 2.
        /// </summary>
        private void IncreaseZ(knp startNode,
                                IMaterialDiameter material,
                                double minimalPressure,
                                int option,
                                eDesignSelection designSelection,
                                IDictionary<IPipeline, OriginalPipelineValues> originalPipelineValues)
        {
            // Pipes outside the snapshot count with their current state.
            ePipelineState GetOriginalState(IPipeline pipeline)
            {
                if (!originalPipelineValues.ContainsKey(pipeline))
                {
                    return pipeline.State;
                }
                return originalPipelineValues[pipeline].State;
            }

            // Returns the other end of the pipe, matching the end InitializeUpstreamPipelines
            // chose to hold it as lu.
            knp GetNode(IPipeline pipeline)
            {
                if (pipeline.Calc.Q_m3h < 0)
                {
                    return pipeline.Calc.Node1;
                }
                return pipeline.Calc.Node2;
            }

            double designLength = 0;
            double drukdal = 0;
            double z;
            knp knoop = startNode;
            while (knoop.lu != null)
            {
                // A pipe counts as changeable in AllPipes mode, or when it was Designed before the
                // run.
                if (designSelection == eDesignSelection.AllPipes || GetOriginalState(knoop.lu) == ePipelineState.Designed)
                {
                    // Pipes already at the given material, which callers pass as the largest one,
                    // cannot grow, so they count toward the fixed drop.
                    if (knoop.lu.Material != material)
                    {
                        designLength += knoop.lu.Length_m;
                    }
                    else
                    {
                        drukdal += PressureLoss(knoop.lu) * knoop.lu.Length_m;
                    }
                }
                else
                {
                    drukdal += PressureLoss(knoop.lu) * knoop.lu.Length_m;
                }
                // Steps to the other end of the lu pipe, by the same rule as GetNode.
                knoop = knoop.lu.Calc.Q_m3h < 0 ? knoop.lu.Calc.Node1 : knoop.lu.Calc.Node2;
            }
            // With nothing left to size on this chain, or, in the next check, no pressure to
            // spare, the factors stay as they are.
            if (designLength == 0)
            {
                return;
            }
            drukdal = (knoop.P_Pa - minimalPressure - drukdal) / designLength;
            if (drukdal <= 0)
            {
                return;
            }

            knoop = startNode;
            // Option 0 raises the factor on every qualifying node of the chain; option 1 raises it
            // only on the node with the largest pu; any other value acts as 0. A factor only ever
            // grows here, so overlapping chains keep the largest value.
            switch (option)
            {
                case 0:
                default:
                    while (knoop.lu != null)
                    {
                        if (designSelection == eDesignSelection.AllPipes || GetOriginalState(knoop.lu) == ePipelineState.Designed)
                        {
                            if (knoop.pu != 0 && knoop.lu.Material != material)
                            {
                                // Only nodes with a nonzero pu whose lu pipe is not yet at the
                                // given material get a factor.
                                z = Math.Pow(knoop.pu / drukdal, 0.2);
                                if (z > knoop.zu)
                                {
                                    knoop.zu = z;
                                }
                            }
                        }
                        knoop = GetNode(knoop.lu);
                    }
                    break;
                case 1:
                    knp knopeinde = null;
                    double pumax = 0;
                    while (knoop.lu != null)
                    {
                        if (designSelection == eDesignSelection.AllPipes || GetOriginalState(knoop.lu) == ePipelineState.Designed)
                        {
                            if (knoop.pu != 0 && knoop.lu.Material != material)
                            {
                                if (knoop.pu > pumax)
                                {
                                    pumax = knoop.pu;
                                    knopeinde = knoop;
                                }
                            }
                        }
                        knoop = GetNode(knoop.lu);
                    }
                    z = Math.Pow(knopeinde.pu / drukdal, 0.2);
                    if (knopeinde != null && z > knopeinde.zu)
                    {
                        knopeinde.zu = z;
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the tree used by the growth stages. After lu, pu and zu are reset on every node,
        /// each flowing pipe with a large enough dp2 is offered to one of its ends: Node1 for
        /// positive flow, Node2 for negative. That end keeps, as lu, the pipe with the largest loss
        /// per metre, and stores that value as pu.
        /// </summary>
        private void InitializeUpstreamPipelines(ISubGrid subGrid, double Accuracy)
        {
            double ToPa2(double pressure) { return Math.Pow(pressure + Constants.P0_Pa, 2); }
            foreach (var node in subGrid.Result.Qtree)
            {
                // The reset is needed because the tree is rebuilt on every pass, and links from
                // earlier passes would otherwise survive.
                node.lu = null;
                node.pu = 0;
                node.zu = 0;
            }
            double pu = 0;
            // The threshold is one percent of Accuracy times the spread between the squared
            // nominal and minimal pressures, each first shifted by Constants.P0_Pa. Example: with
            // shifted values of 3 and 2 units and Accuracy 1 it is 0.01 × (9 − 4) = 0.05 squared
            // units. Pipes whose absolute dp2 is at or below it are left out.
            double peps = 0.01 * Accuracy * (ToPa2(subGrid.NominalPressure_Pa) - ToPa2(subGrid.MinimalPressure_Pa));
            foreach (var pipeline in subGrid.Pipelines
                .Where(p => p.Calc.Q_m3h != 0)
                .Where(p => Math.Abs(p.Calc.dp2) > peps)) //Hier Toegevoegd 23/09/2017 -> Als de pijp op een punt debiet werd en een veel te lage dp2 had, zou hij toch gebruikt worden voor het maken van de boom, terwijl dit niet de goede pijp is.
            {
                knp node = pipeline.Calc.Q_m3h > 0 ? pipeline.Calc.Node1 : pipeline.Calc.Node2;
                // A zero-length pipe gets 1e99, so it beats any finite loss, since PressureLoss
                // would return 0 for it.
                pu = pipeline.Length_m == 0 ? 1e99 : PressureLoss(pipeline);
                // Strictly greater, so the first of equal candidates is kept.
                if (pu > node.pu)
                {
                    node.pu = pu;
                    node.lu = pipeline;
                }
            }
        }

        /// <summary>
        /// Loss per metre as the absolute pressure difference over the length, or 0 when a node is
        /// missing or the length is zero. Example: ends at 3000 and 2500 Pa on a 250 m pipe give 2
        /// Pa/m.
        /// </summary>
        private double PressureLoss(IPipeline pipeline)
        {
            if (pipeline.Calc.Node1 != null && pipeline.Calc.Node2 != null && pipeline.Length_m != 0)
            {
                return Math.Abs((pipeline.Calc.Node1.P_Pa - pipeline.Calc.Node2.P_Pa)) / pipeline.Length_m;
            }
            return 0;
        }

        /// <summary>
        /// Clears the results of every sub grid of the grid.
        /// </summary>
        private void ClearPreviousCalculationResults(IGrid grid)
        {
            // Cleared per sub grid, so after this call no sub grid has a result tree.
            foreach (var sg in grid.SubGrids)
            {
                ClearPreviousCalculationResults(sg);
            }
        }

        /// <summary>
        /// Cuts the links from pipes, stations, consumers and profile consumers to calculation
        /// nodes, sets pipe and station flows to zero, and empties and drops the result tree so the
        /// next calculation starts from scratch. Stations, consumers and profile consumers are cast
        /// to their concrete types, and the cast throws for any other implementation.
        /// </summary>
        private static void ClearPreviousCalculationResults(ISubGrid sg)
        {
            foreach (var p in sg.Pipelines)
            {
                p.Calc.Node1 = null;
                p.Calc.Node2 = null;
                p.Calc.Q_m3h = 0;
            }
            foreach (var s in sg.Stations)
            {
                Station station = (Station)s;
                station.Calc.Node = null;
                station.Calc.Q_m3h = 0;
            }
            foreach (var c in sg.Consumers)
            {
                Consumer consumer = (Consumer)c;
                consumer.Calc.Node = (knp)null;
            }

            foreach (var pc in sg.ProfileConsumers)
            {
                ProfileConsumer profileConsumer = (ProfileConsumer)pc;
                profileConsumer.Calc.Node = (knp)null;
            }

            // After this Result.Qtree is null, so PressureOK and the tree steps need a calculation
            // to run first.
            if (sg.Result.Qtree != null)
            {
                sg.Result.Qtree.Clear();
                sg.Result.Qtree = null;
            }
        }

        /// <summary>
        /// Feasibility check, run while the design pipes have the largest size. Results are cleared
        /// for the whole grid. With external demand the whole grid is calculated with
        /// UseAllSubgrids forced on, and the option is restored even on exceptions. Otherwise only
        /// this sub grid is calculated, with the downstream stations. Returns PressureOK on the
        /// result.
        /// </summary>
        private bool CalculateWithMaxDiameters(IGrid grid,
                                                ISubGrid subGrid,
                                                ICapacityOptions capacityOptions,
            DesignOptions designOptions,
            IEnumerable<IStation> downstreamStations,
            ConcurrentQueue<IGridError> errors,
            IProgress<string> progress,
            CancellationToken cancellationToken,
            int itertotalMax,
            int iterInnerMax,
            int iterStationStateMax,
            int maxPressureLoops)
        {
            // The local queue takes the calculation's messages; only the progress line goes to
            // errors.
            var queue = new ConcurrentQueue<IGridError>();
            progress.Report(Properties.Resources.PROGRESS_CheckMaxDiameters);
            errors?.Enqueue(new GridError(GridErrorLevel._Hidden, GeoPointD.Invalid, Properties.Resources.PROGRESS_CheckMaxDiameters));
            this.ClearPreviousCalculationResults(grid);
            if (capacityOptions.UseExternalDemand)
            {
                var useAllGrids = capacityOptions.UseAllSubgrids;
                capacityOptions.UseAllSubgrids = true;
                try
                {
                    CapacityCalc.CalcGrid(grid,
                                        capacityOptions,
                                        null,
                                        true,
                                        queue,
                                        progress,
                                        cancellationToken,
                                        itertotalMax,
                                        iterInnerMax,
                                        iterStationStateMax,
                                        maxPressureLoops);
                }
                finally
                {
                    capacityOptions.UseAllSubgrids = useAllGrids;
                }
            }
            else
            {
                CapacityCalc.CalcSubGrid(subGrid,
                                            capacityOptions,
                                            true,
                                            downstreamStations,
                                            grid.Gasbags,
                                            queue,
                                            subGrid.Result,
                                            progress,
                                            cancellationToken,
                                            itertotalMax,
                                            iterInnerMax,
                                            iterStationStateMax);
            }
            // Pressure is judged on this sub grid only, even when the whole grid was calculated.
            return PressureOK(subGrid, designOptions);
        }

        /// <summary>
        /// True when no result node with n of at least 0 and np above 0 is below
        /// DesignOptions.DesignPressure_Pa; an empty tree counts as OK.
        /// </summary>
        private bool PressureOK(ISubGrid subGrid, DesignOptions designOptions)
        {
            if (designOptions.UseFence && _fencePoints != null)
            {
                // With the fence active, only the nodes that Qtree.FindAll returns for the fence
                // points are judged, so nodes outside it may stay low.
                return !subGrid.Result.Qtree.FindAll(_fencePoints).Any(k => k.P_Pa < designOptions.DesignPressure_Pa && k.n >= 0 && k.np > 0);
            }
            else
            {
                return !subGrid.Result.Qtree.Any(k => k.P_Pa < designOptions.DesignPressure_Pa && k.n >= 0 && k.np > 0);
            }
        }

        /// <summary>
        /// Each station's calculated inlet pressure starts at its nominal inlet pressure.
        /// </summary>
        private void InitializeCalculatedPin(IEnumerable<IStation> stations)
        {
            foreach (var station in stations)
            {
                station.Calc.Pin_Pa = station.Pinnom_Pa;
            }
        }

        /// <summary>
        /// Also sets Existing, so the capacity calculations include the design pipes as normal
        /// network pipes while sizes are tried.
        /// </summary>
        private void SetToMaxDiameter(IEnumerable<IPipeline> pipelines, IMaterialDiameter material)
        {
            foreach (var pipeline in pipelines)
            {
                pipeline.Material = material;
                pipeline.State = ePipelineState.Existing;
            }
        }

        /// <summary>
        /// Changes the material only; the states stay as SetToMaxDiameter left them.
        /// </summary>
        private void SetToMinDiameter(IEnumerable<IPipeline> pipelines, IMaterialDiameter material)
        {
            foreach (var pipeline in pipelines)
            {
                pipeline.Material = material;
            }
        }

        /// <summary>
        /// Puts back the saved materials only, keeping the Existing state set for the calculations.
        /// </summary>
        private void RestoreOriginalDiameter()
        {
            foreach (var item in _originalPipelineValues)
            {
                item.Key.Material = item.Value.Material;
            }
        }

        /// <summary>
        /// Marks every snapshot pipe Designed at the end of a successful run; the saved values stay
        /// for Accept or Decline.
        /// </summary>
        private void RestoreDesignState()
        {
            foreach (var item in _originalPipelineValues)
            {
                item.Key.State = ePipelineState.Designed;
            }
        }

        /// <summary>
        /// Full restore used by Cleanup. It puts back material and state together with their Calc
        /// copies, so Calc matches the pipe again after a rollback.
        /// </summary>
        private void RestorePipelines()
        {
            foreach (var item in _originalPipelineValues)
            {
                item.Key.Material = item.Value.Material;
                item.Key.State = item.Value.State;
                item.Key.Calc.OrigionalMaterialDiameter = item.Value.Material;
                item.Key.Calc.OrigionalPipelineState = item.Value.State;
            }
        }

        /// <summary>
        /// Puts back material and state from the snapshot and leaves the Calc copies as they are.
        /// </summary>
        private void SetDesignDiameter()
        {
            foreach (var item in _originalPipelineValues)
            {
                item.Key.Material = item.Value.Material;
                item.Key.State = item.Value.State;
            }
        }


    }
}
