/*
 * Computes steady gas flows and pressures for every subgrid of a grid, then derives pipe speeds
 * and the delay time from feed points. Each subgrid gets a node tree built from pipeline end
 * points, with demand loaded onto its nodes. Pipe flows are solved by mesh flow correction on
 * squared pressures, and station and supplier limits are switched until their states settle.
 * CalcGrid visits subgrids by rising nominal pressure and passes stations of earlier subgrids on
 * as demand. With external pressure it repeats whole passes while UpdateStationQmax still changes
 * capacities. Results live in each element's Calc object and on the shared knp nodes; return codes
 * are 0, 1, 3 and 8.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZaldeRex;
using ZaldeRex.Model.GeoObjects;
using TelviLia.Properties;
using Serilog;
using Conversion = ZaldeRex.Conversion;
using Enums = ZaldeRex.Enums;

namespace TelviLia
{
    public static class CapacityCalc
    {
        /// <summary>
        /// Fixed part of the flow tolerance used by UpdateStationQmax: offset = acca + accr * Q, so
        /// Q = 500 m3/h gives 0.2 + 0.5 = 0.7 m3/h.
        /// </summary>
        private static readonly double acca = 0.2;
        /// <summary>
        /// Flow-proportional part of the same tolerance, in m3/h of tolerance per m3/h of station
        /// flow.
        /// </summary>
        private static readonly double accr = 0.001;
        /// <summary>
        /// Weight kept by the old Qmax when a Normal station's Qmax is blended in
        /// UpdateStationQmax; also the base of the damping factor corr.
        /// </summary>
        private static readonly double rlx = 0.3;     // relaxation factor

        /// <summary>
        /// CalcGrid returns 8 only when the pass counter exceeds both this value and the number of
        /// subgrids.
        /// </summary>
        public const int MAXPRESSURELOOPS = 20;
        /// <summary>
        /// Cap on the sum of SolveHC iterations across all state-resolution rounds of one
        /// CalcSubGrid call.
        /// </summary>
        public const int ITERTOTALMAX = 5000;
        /// <summary>
        /// Cap on mesh iterations inside a single SolveHC call.
        /// </summary>
        public const int ITERINNERMAX = 2000;
        /// <summary>
        /// Cap on the rounds in which CalcSubGrid re-solves after station or supplier states
        /// change.
        /// </summary>
        public const int ITERSTATIONLIMITMAX = 10;
        /// <summary>
        /// Iteration at which SolveHC rebuilds its spanning tree and meshes from the flows found so
        /// far.
        /// </summary>
        private const int innerIterationTreshold = 75;

        /// <summary>
        /// Wraps the callback in a Progress&lt;string&gt;, which raises it through the
        /// synchronization context captured at construction, so reports can arrive after this call
        /// has moved on.
        /// </summary>
        public static int CalcGrid(IGrid grid, ICapacityOptions capacityOptions, ISubGrid activeSubGrid, bool initDemand, ConcurrentQueue<IGridError> errors, CalculationInfo calculationInfo)
        {
            IProgress<string> progress = new Progress<string>(value => { calculationInfo?.Invoke(value); });
            return CalcGrid(grid, capacityOptions, activeSubGrid, initDemand, errors, progress, CancellationToken.None);
        }

        /// <summary>
        /// Resets station and consumer state, then runs passes over all subgrids, lowest nominal
        /// pressure first, so that each subgrid's station flows are known before higher-pressure
        /// subgrids take them as demand. With UseExternalPressure it repeats passes until
        /// UpdateStationQmax finds no station to change. It returns the first non-zero CalcSubGrid
        /// code, 8 when the pass limit is exceeded, or else the last CalcSubGrid result, which is 0
        /// when no subgrid was calculated.
        /// </summary>
        public static int CalcGrid(IGrid grid, ICapacityOptions capacityOptions, ISubGrid activeSubGrid, bool initDemand, ConcurrentQueue<IGridError> errors, IProgress<string> progress, CancellationToken cancellationToken, int itertotalMax = ITERTOTALMAX, int iterInnerMax = ITERINNERMAX, int iterStationLimitMax = ITERSTATIONLIMITMAX, int maxPressureLoops = MAXPRESSURELOOPS)
        {
            int result = 0;
            int pressureLoopNr = 0;
            string message;

            // Ascending order is what lets stations of lower-pressure subgrids be collected as
            // sinks before the subgrids that feed them are solved.
            IOrderedEnumerable<ISubGrid> orderedSubGrids = grid.SubGrids.OrderBy(s => s.NominalPressure_Pa);

            // Each station starts from its nominal inlet pressure and its static capacity; later
            // passes narrow Calc.Qmax_m3h from here.
            foreach (IStation station in orderedSubGrids.SelectMany(sg => sg.Stations))
            {
                cancellationToken.ThrowIfCancellationRequested();
                station.Calc.Pin_Pa = station.Pinnom_Pa;
                station.Calc.Qmax_m3h = station.Qmax_m3h;
                // Closed when either the configured state or the error state is out of service;
                // every other station starts Normal.
                station.Calc.State = (station.State == Enums.eStationState.Out_Of_Service || station.Calc.ErrorState == Enums.eGreenState.Out_Of_Service) ? Enums.eStationLimited.Closed : Enums.eStationLimited.Normal;
            }

            // Consumer pressures are zeroed so results from an earlier run do not show for
            // consumers that are not reached in this one.
            foreach (IProfileConsumer consumer in orderedSubGrids.SelectMany(sg => sg.ProfileConsumers))
            {
                cancellationToken.ThrowIfCancellationRequested();
                consumer.Calc.P_Pa = 0;
            }

            foreach (INodeConsumer nc in orderedSubGrids.SelectMany(sg => sg.Consumers))
            {
                cancellationToken.ThrowIfCancellationRequested();
                nc.Calc.P_Pa = 0;
            }

            // Stations of subgrids already visited, handed to CalcSubGrid as sinks; it is declared
            // outside the loop, so its content carries over from one pass to the next.
            List<IStation> stationsfromhigherzones = new List<IStation>();
            // Stations closed by UpdateStationQmax, gathered across passes; the set keeps each one
            // to a single error report.
            HashSet<IStation> closedStations = new HashSet<IStation>();
            // One iteration is one pass over the subgrids; without UseExternalPressure the loop
            // ends after the first pass.
            do
            {
                foreach (ISubGrid subGrid in orderedSubGrids)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    // A null activeSubGrid or UseAllSubgrids calculates every subgrid; otherwise
                    // only the active one is solved, but the rest still pass on demand below.
                    if (activeSubGrid == null || capacityOptions.UseAllSubgrids || subGrid == activeSubGrid)
                    {
                        result = CalcSubGrid(subGrid, capacityOptions, initDemand, stationsfromhigherzones, grid.Gasbags, errors, subGrid.Result, progress, cancellationToken, itertotalMax, iterInnerMax, iterStationLimitMax);
                        // Any non-zero code (1 or 3) aborts the whole grid run at once.
                        if (result != 0)
                            return result;
                    }

                    if (capacityOptions.UseExternalDemand && subGrid.Result.Qtree != null) // add stations, with a higher pressure than the rest of the subgrid and qt is initialized, to stationsfromhigherzones
                    {
                        message = string.Format(Messages.CALC_PassOnDemand);
                        errors?.Enqueue(new GridError(GridErrorLevel.Info, GeoPointD.Invalid, $"    {DateTime.Now:hh:mm:ss}: {message}"));
                        progress?.Report(message);
                        // Stations that lie on this subgrid's tree and belong to a lower-pressure
                        // subgrid were just consumed as demand here, so they are dropped and not
                        // charged again upstream.
                        stationsfromhigherzones.RemoveAll(st => subGrid.Result.Qtree.Find(st.Position) != null && st.Calc.Parent.NominalPressure_Pa < subGrid.NominalPressure_Pa);
                        // This subgrid's in-service stations become sinks for the higher-pressure
                        // subgrids that follow.
                        stationsfromhigherzones.AddRange(subGrid.Stations.Where(st => st.State == Enums.eStationState.In_Service));
                    }

                    // When only the active subgrid matters and no pressure feedback is wanted, the
                    // higher subgrids are not visited at all.
                    if (!capacityOptions.UseAllSubgrids && subGrid == activeSubGrid && !capacityOptions.UseExternalPressure)
                        break;
                }

                // Without external pressure there is nothing to feed back, so one pass is final.
                if (!capacityOptions.UseExternalPressure) break;

                message = string.Format(Messages.CALC_CalculateStationCapacities);
                errors?.Enqueue(new GridError(GridErrorLevel.Info, GeoPointD.Invalid, $"    {DateTime.Now:hh:mm:ss}: {message}"));
                progress?.Report(message);

                // UpdateStationQmax returns true only when no station's Qmax or state changed,
                // which means the passes have settled.
                if (UpdateStationQmax(grid, capacityOptions, closedStations, pressureLoopNr))
                    break;

                // Both limits must be exceeded: with maxPressureLoops 20 and 25 subgrids, the run
                // stops only when the counter reaches 26.
                if (++pressureLoopNr > maxPressureLoops && pressureLoopNr > grid.SubGrids.Count())
                {
                    message = string.Format(Messages.CALC_TooManyIterationsPressureLoop, maxPressureLoops);
                    errors?.Enqueue(new GridError(GridErrorLevel.Error, GeoPointD.Invalid, message));
                    return 8;
                }
                
                message = string.Format(Messages.CALC_StartSuperLoop, pressureLoopNr);
                errors?.Enqueue(new GridError(GridErrorLevel.Info, GeoPointD.Invalid, $" {DateTime.Now:hh:mm:ss}: {message}"));
                progress?.Report(message);
            } while (true);

            // With external pressure, stations closed for lack of capacity are reported and the
            // pressures they would have supplied are invalidated.
            if (capacityOptions.UseExternalPressure)
            {
                foreach (IStation st in closedStations)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Error, st.Position, $"Station {st.Code} in {st.Calc.Parent.NomPresId} closed due to insufficient capacity"));
                }

                foreach (ISubGrid grd in grid.SubGrids)
                {
                    // Picks stations still marked Normal that got no inlet pressure and carry no
                    // flow; the area they feed was solved without any real supply.
                    foreach (IStation station in grd.Stations.Where(x => x.Calc.State == Enums.eStationLimited.Normal && x.Calc.Pin_Pa == Constants.InvalidPressure && x.Calc.Q_m3h == 0 && x.Calc.Node != null))
                    {
                        // Flood fill over pipelines: it starts with the station node's pipelines
                        // that still have valid pressure at both ends, and sets both end pressures
                        // of each pipeline it reaches to InvalidPressure.
                        HashSet<IPipeline> relevantpipelines = new HashSet<IPipeline>(station.Calc.Node.lp);
                        relevantpipelines.RemoveWhere(x => x.Calc.Node1.P_Pa == Constants.InvalidPressure || x.Calc.Node2.P_Pa == Constants.InvalidPressure);
                        // It ends because a pipeline is only added while one of its ends is valid,
                        // and processing it makes both ends invalid, so it cannot be added again.
                        while (relevantpipelines.Count > 0)
                        {
                            IPipeline p = relevantpipelines.First();
                            p.Calc.Node1.P_Pa = Constants.InvalidPressure;
                            p.Calc.Node2.P_Pa = Constants.InvalidPressure;
                            relevantpipelines.Remove(p);
                            foreach (IPipeline pp in p.Calc.Node1.lp.Where(x => x.Calc.Node1.P_Pa != Constants.InvalidPressure || x.Calc.Node2.P_Pa != Constants.InvalidPressure))
                            {
                                relevantpipelines.Add(pp);
                            }
                            foreach (IPipeline pp in p.Calc.Node2.lp.Where(x => x.Calc.Node1.P_Pa != Constants.InvalidPressure || x.Calc.Node2.P_Pa != Constants.InvalidPressure))
                            {
                                relevantpipelines.Add(pp);
                            }
                        }
                    }
                }
            }

            message = string.Format(Messages.CALC_CalculateStationDelayTime);
            errors?.Enqueue(new GridError(GridErrorLevel.Info, GeoPointD.Invalid, $"    {DateTime.Now:hh:mm:ss}: {message}"));
            progress?.Report(message);
            // Runs for every subgrid, including those not calculated in this run;
            // CalculateDelayTime returns early when a subgrid has no tree.
            foreach (ISubGrid sg in grid.SubGrids)
            {
                CalculateDelayTime(sg);
            }

            return result;
        }

        /// <summary>
        /// Callback overload of CalcSubGrid; it adapts the callback exactly as CalcGrid's wrapper
        /// does and cannot be cancelled.
        /// </summary>
        public static int CalcSubGrid(ISubGrid subGrid, ICapacityOptions settings, bool initDemand, IEnumerable<IStation> sinks, IEnumerable<Gasbag> gasbags, ConcurrentQueue<IGridError> errors, ISubGridResult result, CalculationInfo calculationInfo)
        {
            IProgress<string> progress = new Progress<string>(value => { calculationInfo?.Invoke(value); });
            return CalcSubGrid(subGrid, settings, initDemand, sinks, gasbags, errors, result, progress, CancellationToken.None);
        }

        /// <summary>
        /// Solves one subgrid: it builds the node tree on first use, binds stations, loads demand
        /// and then alternates SolveHC with limit checks until no state changes. Afterwards it
        /// derives pipe speeds, sets the inlet pressure of each sink from this tree and writes
        /// warnings. It returns 0 on success or when the tree is empty, 1 when SolveHC did not
        /// converge or the total iteration cap was hit, and 3 when states kept changing.
        /// </summary>
        public static int CalcSubGrid(ISubGrid subGrid, ICapacityOptions settings, bool initDemand, IEnumerable<IStation> sinks, IEnumerable<Gasbag> gasbags, ConcurrentQueue<IGridError> errors, ISubGridResult result, IProgress<string> progress, CancellationToken cancellationToken, int itertotalMax = ITERTOTALMAX, int iterInnerMax = ITERINNERMAX, int iterStationLimitMax = ITERSTATIONLIMITMAX)
        {
            string message = string.Format(Messages.CALC_Started, subGrid.Municipality, subGrid.NomPresId);
            errors?.Enqueue(new GridError(GridErrorLevel.Info, GeoPointD.Invalid, $"    {DateTime.Now:hh:mm:ss}: {message}"));
            progress?.Report(message);

            bool resolveNeeded = false;
            int initIterCount = 0;
            int iterCountHC = 0;
            int result2;
            bool unconnected;

            // The tree is built only once per result; later calls, such as further passes of
            // CalcGrid, reuse it with its nodes and station bindings.
            if (result.Qtree == null)
            {
                result.Qtree = new QuadTree(settings.CS, subGrid);
                // A subgrid whose pipelines yield no nodes is reported as finished and counts as
                // success, with no solve.
                if (!InitializeQuadtree(result.Qtree, settings, subGrid, gasbags, progress, cancellationToken))
                {
                    message = string.Format(Messages.CALC_SubgridFinished, iterCountHC);
                    errors?.Enqueue(new GridError(GridErrorLevel.Info, GeoPointD.Invalid, $"{DateTime.Now:hh:mm:ss}: {message}"));
                    progress?.Report(message);
                    return 0;
                }

                AddStations(result.Qtree, subGrid);
                Green.InitBuffers(subGrid, progress, cancellationToken);
            }

            // Runs on every call, so station nodes are pinned again to their set pressures before
            // each solve.
            InitializeStations(settings, subGrid.Stations);
            cancellationToken.ThrowIfCancellationRequested();

            // With initDemand false, the Qtot_m3h left on the nodes by the previous call is solved
            // again unchanged.
            if (initDemand)
            {
                InitDemand(result.Qtree, settings, subGrid, sinks, progress, cancellationToken);
            }

            // Only connected suppliers take part; each starts Normal, that is, as a fixed load
            // rather than a pressure source.
            List<IProfileConsumer> suppliers = subGrid.ProfileConsumers.Where(pc => pc.IsSupplier && pc.Calc.IsConnected).ToList();
            InitializeSuppliers(suppliers);

            // Tolerance as a share of the squared-pressure span from minimal to nominal pressure:
            // Accuracy 1 with a span S gives 0.01 * S.
            double pressureAccuracy = (settings.Accuracy / 100) * (ToBara2(subGrid.NominalPressure_Pa) - ToBara2(subGrid.MinimalPressure_Pa));
            // Each round solves the network and then lets stations and suppliers switch state; a
            // `continue` below still runs the while test, so it also increments initIterCount.
            do
            {
                cancellationToken.ThrowIfCancellationRequested();

                // SolveHC returns its iteration count, sets result2 to 1 when its meshes did not
                // converge, and sets unconnected when some node hangs from no pressure node.
                iterCountHC += SolveHC(result.Qtree, subGrid, iterInnerMax, settings, errors, out result2, out unconnected, progress, cancellationToken);
                if (iterCountHC >= itertotalMax || result2 == 1)
                {
                    if (iterCountHC >= itertotalMax)
                    {
                        message = string.Format(Messages.CALC_TooManyIterations, itertotalMax, subGrid.NomPresId);
                        errors?.Enqueue(new GridError(GridErrorLevel.Error, GeoPointD.Invalid, message));
                    }
                    return 1;
                }

                resolveNeeded = false;
                // All() is true on an empty list, so with no suppliers CheckLimits always runs
                // when either option is set.
                if (settings.UseStationLimits || settings.UseRegulators)
                {
                    if (suppliers.All(su => su.Calc.ErrorState != Enums.eGreenState.Closed && (su.Calc.State != Enums.eGreenState.Normal)))
                    {
                        // A change here triggers an immediate re-solve, before buffers or the
                        // pressure-driven limits are checked.
                        resolveNeeded = CheckLimits(settings, subGrid.Stations, suppliers);
                        if (resolveNeeded)
                            continue;
                    }
                }

                // Buffers are handled only while some station or supplier node is left without a
                // valid pressure after the solve.
                if (result.Buffers.Count > 0)
                {
                    if (subGrid.Stations.Any(s => s.Calc.Node != null && s.Calc.Node.P_Pa == Constants.InvalidPressure) || suppliers.Any(pc => pc.Calc.IsConnected && pc.Calc.Node.P_Pa == Constants.InvalidPressure))
                    {
                        foreach (double[] b in result.Buffers)
                        {
                            // A buffer with at least one valid node pressure is already fed and
                            // needs no change.
                            if (result.Qtree.Any(n => n.buffer == b && n.P_Pa != Constants.InvalidPressure))
                                continue;
                            // Positive net demand in an unfed buffer: stations held at their
                            // minimum and suppliers switched off in it are reopened as pressure
                            // sources.
                            if (result.Qtree.Sum(n => n.buffer == b ? n.Qtot_m3h : 0) > 0)
                            {
                                foreach (IStation st in subGrid.Stations.Where(station => station.Calc.Node != null))
                                {
                                    if (st.Calc.Node.buffer == b && st.State != Enums.eStationState.Out_Of_Service && st.Calc.State == Enums.eStationLimited.LowerCap)
                                    {
                                        // Adds back the Qmin that SetStationLimits or CheckLimits
                                        // subtracted, so that station's node is no longer charged
                                        // twice.
                                        st.Calc.Node.Qtot_m3h += st.Qmin_m3h;
                                        st.Calc.State = Enums.eStationLimited.Normal;
                                        st.Calc.Node.P_Pa = st.Pset_Pa;
                                        resolveNeeded = true;
                                    }
                                }
                                foreach (IProfileConsumer su in suppliers)
                                {
                                    if (su.Calc.Node.buffer == b && su.Calc.State != Enums.eGreenState.Out_Of_Service && (su.Calc.ErrorState == Enums.eGreenState.Out_Of_Service))
                                    {
                                        su.Calc.ErrorState = Enums.eGreenState.Assumed;

                                        // The supplier's node is pinned to its set pressure for
                                        // the date and day temperature, which makes the next solve
                                        // treat it as a source.
                                        su.Calc.Node.P_Pa = su.Pset(settings.DateTime, settings.DayTemperature_Celsius);
                                        resolveNeeded = true;
                                    }
                                    
                                }
                            }
                            else
                            {
                                // Zero or negative net demand: capped stations and supplying
                                // suppliers in this buffer are released instead.
                                foreach (IStation station in subGrid.Stations)
                                {
                                    if (station.Calc.Node != null && station.Calc.Node.buffer == b && station.State != Enums.eStationState.Out_Of_Service && station.Calc.State == Enums.eStationLimited.UpperCap)
                                    {
                                        // Adds back the flow subtracted when the station was
                                        // capped, turning the node into a free pressure node
                                        // again.
                                        station.Calc.Node.Qtot_m3h += station.Calc.Q_m3h;
                                        station.Calc.State = Enums.eStationLimited.Normal;
                                        station.Calc.Node.P_Pa = station.Pset_Pa;
                                        resolveNeeded = true;
                                    }
                                }
                                foreach (IProfileConsumer su in suppliers)
                                {
                                    if (su.Calc.IsConnected && su.Calc.Node.buffer == b && su.Calc.ErrorState != Enums.eGreenState.Out_Of_Service && su.Calc.State == Enums.eGreenState.Normal)
                                    {
                                        // The consumption booked as a fixed load is removed
                                        // because an Assumed supplier is solved as a pressure node
                                        // instead.
                                        su.Calc.Node.Qtot_m3h -= su.Consumption(settings.DateTime, settings.DayTemperature_Celsius);
                                        su.Calc.State = Enums.eGreenState.Assumed;
                                        su.Calc.Node.P_Pa = su.Pset(settings.DateTime, settings.DayTemperature_Celsius);
                                        resolveNeeded = true;
                                    }
                                }
                            } // else
                        } // foreach buffer
                        // Re-solves at once after any buffer change, skipping the limit checks for
                        // this round.
                        if (resolveNeeded) continue;
                    }
                }

                // The compound assignment means both limit passes always run in a round, even when
                // the first one already reports a change.
                resolveNeeded |= SetStationLimits(settings, subGrid.Stations, pressureAccuracy, errors, initIterCount);
                resolveNeeded |= SetSupplierLimits(settings, suppliers, pressureAccuracy, initIterCount);

            } while (resolveNeeded && ++initIterCount < iterStationLimitMax);

            // The loop only reaches the cap while resolveNeeded is still true, so this means
            // states were still changing.
            if (initIterCount >= iterStationLimitMax)
            {
                string str = string.Format(Messages.CALC_TooManyIterationsStationStates, iterCountHC, initIterCount);
                progress?.Report(str);
                errors?.Enqueue(new GridError(GridErrorLevel.Fatal, GeoPointD.Invalid, str));
                return 3;
            }

            progress?.Report(Messages.CALC_CalculateSpeeds);

            // Speeds come from the final pipe flows and node pressures of the last SolveHC.
            foreach (IPipeline pp in subGrid.Pipelines)
            {
                pp.Calc.Speed_ms = CalculateMaxVelocity(settings, pp);
            }

            // Every sink is looked up in this subgrid's tree: a station standing on its own outlet
            // node or on no node keeps its nominal inlet pressure, and any other gets the solved
            // pressure of the node it hits.
            foreach (IStation sink in sinks)
            {
                knp n = subGrid.Result.Qtree.Find(sink.Position);
                sink.Calc.NodeIn = n;
                sink.Calc.Pin_Pa = (n == null || sink.Calc.Node == n) ? sink.Pinnom_Pa : n.P_Pa;
            }

            if (unconnected)
            {
                progress?.Report(". " + string.Format(Messages.CALC_NetworkWithoutSupply, subGrid.Municipality, subGrid.NomPresId));
                errors?.Enqueue(new GridError(GridErrorLevel.Warning, GeoPointD.Invalid, string.Format(Messages.CALC_NetworkWithoutSupply, subGrid.Municipality, subGrid.NomPresId)));
            }
            foreach (INodeConsumer consumer in subGrid.Consumers)
            {
                if (!consumer.Calc.IsConnected)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Warning, consumer.Position, $"{string.Format(Messages.CALC_ConsumerNotConnected, consumer.Code)}"));
                    progress?.Report($"{string.Format(Messages.CALC_ConsumerNotConnected, consumer.Code)}");
                }
            }

            // A sink whose solved inlet pressure fell below nominal is only warned about when its
            // capacity is not already tied to inlet pressure through a regulator and external
            // pressure.
            if (settings.UseExternalDemand)
            {
                foreach (IStation sink in sinks)
                {
                    if (sink.Calc.Pin_Pa < sink.Pinnom_Pa)
                    {
                        if (sink.Regulator == null || !settings.UseExternalPressure)
                        {
                            errors?.Enqueue(new GridError(GridErrorLevel.Warning, sink.Position, $"{string.Format(Messages.CALC_LowUpstreamStationPressure, sink.Code, sink.Calc.Parent.Municipality, sink.Calc.Parent.NomPresId)}"));
                            progress?.Report($"{string.Format(Messages.CALC_LowUpstreamStationPressure, sink.Code, sink.Calc.Parent.Municipality, sink.Calc.Parent.NomPresId)}");
                        }
                    }
                }
            }

            result.UpdateStationFeed();

            message = string.Format(Messages.CALC_Completed, iterCountHC, initIterCount);
            errors?.Enqueue(new GridError(GridErrorLevel.Info, GeoPointD.Invalid, $"    {DateTime.Now:hh:mm:ss}: {message}"));
            progress?.Report(message);
            // result2 is 0 here, because SolveHC sets it only to 0 or 1 and a value of 1 has
            // already returned above.
            return result2;
        }

        /// <summary>
        /// Computes, for each pipeline, the time gas needs from the nearest feed point to reach it,
        /// in the manner of a shortest-path search. Seeds are the nodes of stations with positive
        /// flow and of node or profile consumers with negative flow, that is, feed-in. Time
        /// advances along each pipe by length over signed speed, and only in the direction of flow.
        /// </summary>
        public static void CalculateDelayTime(ISubGrid sg)
        {
            if (sg.Result.Qtree == null || sg.Result.Qtree.Count == 0)
            {
                Log.Debug("Qt==null || count==0");
                return;
            }

            TimeSpan delayTimeIncrement, delayTimeFrom, delayTimeTo;
            // The sorted list is keyed by node and ordered by tmpIdx; the indexes handed out below
            // are unique, so every node can appear only once.
            var listTodo = new SortedList<knp, TimeSpan>(new KnpCompareIdx());

            int cnt = 0;
            // Gives each node a distinct index; -1 is later written to mark a node as done.
            foreach (knp k in sg.Result.Qtree)
            {
                k.tmpIdx = cnt++;
            }

            foreach (IStation st in sg.Stations)
            {
                if (st.Calc.Q_m3h > 0 && st.Calc.Node != null && !listTodo.TryGetValue(st.Calc.Node, out _))
                    listTodo.Add(st.Calc.Node, TimeSpan.Zero);
            }
            foreach (INodeConsumer nc in sg.Consumers)
            {
                if (nc.Calc.Q_m3h < 0 && nc.Calc.Node!=null && !listTodo.TryGetValue(nc.Calc.Node, out _))
                    listTodo.Add(nc.Calc.Node, TimeSpan.Zero);
            }
            foreach (IProfileConsumer pc in sg.ProfileConsumers)
            {
                if (pc.Calc.Q_m3h < 0 && pc.Calc.Node != null && !listTodo.TryGetValue(pc.Calc.Node, out _))
                    listTodo.Add(pc.Calc.Node, TimeSpan.Zero);
            }
            // Zero doubles as the mark for a pipe not yet reached, so each pipe takes the first
            // delay time assigned to it.
            foreach (IPipeline pp in sg.Pipelines)
            {
                pp.Calc.DelayTime = TimeSpan.Zero;
            }

            cnt = 0;
            while (listTodo.Count > 0)
            {
                // Takes the queued node with the smallest arrival time; Min and First both scan
                // the list, so each step costs time linear in the queue size.
                delayTimeIncrement = listTodo.Values.Min();
                var kvp = listTodo.First(kv => kv.Value == delayTimeIncrement);
                knp node = kvp.Key;
                delayTimeFrom = kvp.Value;
                listTodo.Remove(node);
                // Removed before its index changes, so the comparer never sees a stored key whose
                // index has moved.
                node.tmpIdx = -1;
                cnt++;

                foreach (IPipeline pp in node.lp)
                {
                    if (pp.Calc.DelayTime != TimeSpan.Zero)
                        continue;
                    // A near-zero speed gives a one-day step with the speed's sign; an exact zero
                    // counts as negative and is then only propagated from Node1.
                    if (Math.Abs(pp.Calc.Speed_ms) < 1e-10)
                    {
                        delayTimeIncrement = pp.Calc.Speed_ms > 0 ? TimeSpan.FromDays(1) : -TimeSpan.FromDays(1);
                    }
                    else
                    {
                        // For example, 100 m at 2 m/s gives a 50-second step; a negative speed
                        // gives a negative step.
                        delayTimeIncrement = TimeSpan.FromSeconds(pp.Length_m / pp.Calc.Speed_ms);
                    }
                    // A positive speed means flow from Node2 to Node1, so arrival time is
                    // propagated from Node2 onwards to Node1.
                    if (pp.Calc.Node2 == node && delayTimeIncrement > TimeSpan.Zero)
                    {
                        delayTimeTo = delayTimeFrom + delayTimeIncrement;
                        pp.Calc.DelayTime = delayTimeTo;
                        if (pp.Calc.Node1.tmpIdx >= 0)
                        {
                            if (listTodo.TryGetValue(pp.Calc.Node1, out TimeSpan existingDelayTime))
                            {
                                // A later, shorter path lowers a queued node's time; the entry is
                                // removed and added again because SortedList has no in-place
                                // update by key.
                                if (existingDelayTime > delayTimeTo)
                                {
                                    listTodo.Remove(pp.Calc.Node1);
                                    listTodo.Add(pp.Calc.Node1, delayTimeTo);
                                }
                            }
                            else
                            {
                                listTodo.Add(pp.Calc.Node1, delayTimeTo);
                            }
                        }
                    }
                    // A negative speed means flow from Node1 to Node2; subtracting the negative
                    // step increases the arrival time.
                    if (pp.Calc.Node1 == node && delayTimeIncrement < TimeSpan.Zero)
                    {
                        delayTimeTo = delayTimeFrom - delayTimeIncrement;
                        pp.Calc.DelayTime = delayTimeTo;
                        if (pp.Calc.Node2.tmpIdx >= 0)
                        {
                            if (listTodo.TryGetValue(pp.Calc.Node2, out TimeSpan existingDelayTime))
                            {
                                if (existingDelayTime > delayTimeTo)
                                {
                                    listTodo.Remove(pp.Calc.Node2);
                                    listTodo.Add(pp.Calc.Node2, delayTimeTo);
                                }
                            }
                            else
                            {
                                listTodo.Add(pp.Calc.Node2, delayTimeTo);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops results of subgrids no longer in the grid, creates results for new ones, and
        /// rebinds every element's Calc to its entry in the matching dictionary.
        /// </summary>
        public static void UpdateGridResults(IGrid grid, IDictionary<ISubGrid, ISubGridResult> results)
        {
            // The keys are copied first, so entries can be removed from the dictionary during the
            // loop.
            foreach (ISubGrid sg in results.Keys.ToList())
                if (!((grid.SubGrids.Contains(sg))))
                    results.Remove(sg);

            foreach (ISubGrid sg in grid.SubGrids)
            {
                if (!results.ContainsKey(sg) || results[sg] == null)
                {
                    // New results are created through the concrete SubGrid type, so each subgrid
                    // passed in here must be a SubGrid.
                    results[sg] = ((SubGrid)sg).CreateSubGridResult();
                }
                UpdateSubGridResult(sg, results[sg]);
            }
        }

        /// <summary>
        /// Removes results for deleted elements first, then makes every current element point at
        /// its own result object.
        /// </summary>
        private static void UpdateSubGridResult(ISubGrid sg, ISubGridResult result)
        {
            RemoveResultsForNonExistingStations(sg.Stations, result.StationResults);
            RemoveResultsForNonExistingPipelines(sg.Pipelines, result.MainResults);
            RemoveResultsForNonExistingNodeConsumers(sg.Consumers, result.NodeConsumerResults);
            RemoveResultsForNonExistingProfileConsumers(sg.ProfileConsumers, result.ProfileConsumerResults);

            UpdateResultStations(sg, result.StationResults);
            UpdateResultPipelines(sg, result.MainResults);
            UpdateResultNodeConsumers(sg, result.NodeConsumerResults);
            UpdateResultProfileConsumers(sg, result.ProfileConsumerResults);
        }

        /// <summary>
        /// Deletes dictionary entries for stations no longer found in the subgrid; the set turns
        /// each membership test into a hash lookup.
        /// </summary>
        private static void RemoveResultsForNonExistingStations(IEnumerable<IStation> stations, IDictionary<IStation, IStationResult> result)
        {
            HashSet<IStation> stateSt = new HashSet<IStation>(stations);
            foreach (IStation st in result.Keys)
            {
                if (!stateSt.Contains(st))
                    result.Remove(st);
            }
        }

        private static void RemoveResultsForNonExistingPipelines(IEnumerable<IPipeline> pipelines, IDictionary<IPipeline, IMainResult> result)
        {
            HashSet<IPipeline> statePp = new HashSet<IPipeline>(pipelines);
            foreach (IPipeline pp in result.Keys)
            {
                if (!statePp.Contains(pp))
                    result.Remove(pp);
            }
        }

        private static void RemoveResultsForNonExistingNodeConsumers(IEnumerable<INodeConsumer> consumers, IDictionary<INodeConsumer, INodeConsumerResult> result)
        {
            HashSet<INodeConsumer> stateNc = new HashSet<INodeConsumer>(consumers);
            foreach (INodeConsumer nc in result.Keys)
            {
                if (!stateNc.Contains(nc))
                    result.Remove(nc);
            }
        }

        private static void RemoveResultsForNonExistingProfileConsumers(IEnumerable<IProfileConsumer> profileConsumers, IDictionary<IProfileConsumer, IProfileConsumerResult> result)
        {
            var state = new HashSet<IProfileConsumer>(profileConsumers);
            foreach (IProfileConsumer pc in result.Keys)
            {
                if (!state.Contains(pc))
                    result.Remove(pc);
            }
        }

        /// <summary>
        /// A new station result starts Normal or Closed from the configured state, like AddStations
        /// does for stations that have no node.
        /// </summary>
        private static void UpdateResultStations(ISubGrid sg, IDictionary<IStation, IStationResult> result)
        {
            foreach (IStation st in sg.Stations)
            {
                if (!result.ContainsKey(st) || result[st] == null)
                {
                    result[st] = new StationResult(sg)
                    {
                        State = st.State == Enums.eStationState.In_Service ? Enums.eStationLimited.Normal : Enums.eStationLimited.Closed
                    };
                }
                // After this, writes through st.Calc land directly in the result dictionary, which
                // is how the solver's output reaches the subgrid result.
                st.Calc = result[st];
            }
        }

        /// <summary>
        /// Same binding for pipelines; a fresh MainResult has no nodes until NodesFromPipelines
        /// assigns them.
        /// </summary>
        private static void UpdateResultPipelines(ISubGrid sg, IDictionary<IPipeline, IMainResult> result)
        {
            foreach (IPipeline pp in sg.Pipelines)
            {
                if (!result.ContainsKey(pp) || result[pp] == null)
                {
                    result[pp] = new MainResult(sg);
                }
                pp.Calc = result[pp];
            }
        }

        private static void UpdateResultNodeConsumers(ISubGrid sg, IDictionary<INodeConsumer, INodeConsumerResult> result)
        {
            foreach (INodeConsumer nc in sg.Consumers)
            {
                if (!result.ContainsKey(nc) || result[nc] == null)
                {
                    result[nc] = new NodeConsumerResult(sg);
                }
                nc.Calc = result[nc];
            }
        }

        private static void UpdateResultProfileConsumers(ISubGrid sg, IDictionary<IProfileConsumer, IProfileConsumerResult> result)
        {
            foreach (IProfileConsumer pc in sg.ProfileConsumers)
            {
                if (!result.ContainsKey(pc) || result[pc] == null)
                {
                    result[pc] = new ProfileConsumerResult(sg);
                }
                pc.Calc = result[pc];
            }
        }

        /// <summary>
        /// Adjusts station capacities after a pass of CalcGrid under external pressure, using the
        /// capacity each station has at its solved inlet pressure. Capped flows that no longer
        /// match that capacity are blended toward it, overloaded stations get a lower Qmax, and
        /// stations without inlet pressure may be closed. It returns true only if no station
        /// changed.
        /// </summary>
        private static bool UpdateStationQmax(IGrid grid, ICapacityOptions settings, HashSet<IStation> closedstations, int loopnr)
        {
            bool result = true;
            int pressureloop = 0;

            // Visited from the highest nominal pressure down; pressureloop counts the subgrids
            // seen so far in this order.
            foreach (ISubGrid subGrid in grid.SubGrids.OrderByDescending(sg => sg.NominalPressure_Pa))
            {
                // On loop 0 no subgrid qualifies, on loop 1 only the highest-pressure one, and
                // each further loop adds the next lower subgrid.
                bool isInitialLoop = (pressureloop < loopnr);

                foreach (IStation station in subGrid.Stations)
                {
                    // Compressors are never capped or closed here.
                    if (station.IsCompressor)
                        continue;
                    bool stationchanged = false;

                    // Tolerance band around qmax: Q = 1000 m3/h gives 0.2 + 1.0 = 1.2 m3/h.
                    double offset = acca + accr * station.Calc.Q_m3h;
                    int posExtremes = loopnr - (grid.SubGrids.Count - 2);
                    // With 4 subgrids and loopnr 6, posExtremes is 4 and corr is 0.3^(1/3), about
                    // 0.669; while posExtremes is 0 or less, corr stays 0.3, and it never exceeds
                    // 0.995, so damping rises with the loop count.
                    double corr = Math.Min(Math.Pow(rlx, 1.0 / (1.0 + (posExtremes > 0 ? posExtremes / 2.0 : 0))), 0.995);

                    double qmaxtemp = station.Calc.Qmax_m3h;
                    // Without a valid inlet pressure, and outside the subgrids that qualify, the
                    // previous Calc.Qmax is kept as the target.
                    double qmax = isInitialLoop || station.Calc.Pin_Pa != Constants.InvalidPressure ? station.Qmax(station.Calc.Pin_Pa, settings.UseRegulators, settings.UseExternalPressure) : qmaxtemp;

                    switch (station.Calc.State)
                    {
                        case Enums.eStationLimited.Normal:
                            // Overload: with old Qmax 1000 and qmax 800, the new value is 0.3 *
                            // 1000 + 0.7 * 800 = 860.
                            if (station.Calc.Q_m3h > qmax + offset)
                            {
                                double newQmax = rlx * station.Calc.Qmax_m3h + (1.0 - rlx) * qmax;
                                station.Calc.Qmax_m3h = newQmax;
                                stationchanged = true;
                            }
                            else if (isInitialLoop && station.Calc.Q_m3h < offset && station.Calc.Pin_Pa == Constants.InvalidPressure)
                            {
                                // A station that got no inlet pressure and carries almost no flow
                                // is closed and collected for the final report.
                                station.Calc.State = Enums.eStationLimited.Closed;
                                closedstations.Add(station);
                                stationchanged = true;
                            }
                            break;

                        case Enums.eStationLimited.UpperCap:
                            // A capped station left without inlet pressure on a qualifying subgrid
                            // is closed instead of adjusted.
                            if (isInitialLoop && station.Calc.Pin_Pa == Constants.InvalidPressure)
                            {
                                station.Calc.State = Enums.eStationLimited.Closed;
                                closedstations.Add(station);
                                stationchanged = true;
                            }
                            else if (station.Calc.Q_m3h > qmax + offset)
                            {
                                double newQmax = corr * station.Calc.Qmax_m3h + (1.0 - corr) * qmax;
                                station.Calc.Qmax_m3h = newQmax;
                                stationchanged = true;
                            }
                            else if (station.Calc.Q_m3h < qmax - offset)
                            {
                                double newQmax = corr * station.Calc.Qmax_m3h + (1.0 - corr) * qmax;
                                station.Calc.Qmax_m3h = newQmax;
                                if (!isInitialLoop) station.Calc.State = Enums.eStationLimited.Normal;
                                stationchanged = true;
                            }
                            break;

                        // Stations held at minimum or closed are left as they are, so they never
                        // make this method report a change.
                        case Enums.eStationLimited.LowerCap:
                            break;

                        case Enums.eStationLimited.Closed:
                            break;
                    }

                    if (stationchanged)
                    {
                        result = false;
                    }
                }
                pressureloop++;
            }
            return result;
        }

        /// <summary>
        /// Runs after each solve: it caps Normal stations whose flow is above Qmax or below their
        /// minimum, and releases capped stations when their node pressure moves past the set
        /// pressure by more than pressureAccuracy. A capped flow is subtracted from node demand so
        /// the next solve sees it as a fixed injection. It returns true when any state changed.
        /// </summary>
        private static bool SetStationLimits(ICapacityOptions settings, IList<IStation> stations, double pressureAccuracy, ConcurrentQueue<IGridError> errors, int iterations)
        {
            bool HClimitschanged = false;
            double currentpressure = 0.0;
            double nominalp = 0.0;
            double nominalq = 0;
            double qcorr = 0.0000001;

            foreach (IStation station in stations)
            {

                // Only stations that sit on a node and are not closed are checked.
                if (!(station.Calc.Node != null && station.Calc.State != Enums.eStationLimited.Closed))
                {
                    continue;
                }

                // Regulator behaviour applies only when regulators are enabled and the station has
                // one; capacity limits apply to regulated stations, or to all stations when
                // regulators are off.
                bool isregulator = settings.UseRegulators && station.Regulator != null;
                bool limitstation = settings.UseStationLimits && (station.Regulator != null || !settings.UseRegulators);
                if (isregulator)
                {
                    // With a regulator, the pressure limits come from PoutSQr called with 1.0 and
                    // with 0.0; nominalq stays 0 on every path.
                    currentpressure = station.Regulator.PoutSQr(1.0, station.Vp_ref, station.Calc.Pin_Pa, station.Pset_Pa);
                    nominalp = station.Regulator.PoutSQr(0.0, station.Vp_ref, station.Calc.Pin_Pa, station.Pset_Pa);
                    nominalq = 0.0;
                }
                else
                {
                    currentpressure = station.Pset_Pa;
                    nominalp = station.Pset_Pa;
                }

                // A limited station whose node got no pressure is skipped, so a state change is
                // never based on InvalidPressure.
                if (station.Calc.Node.P_Pa == Constants.InvalidPressure & limitstation)
                    continue;

                if (station.Calc.State == Enums.eStationLimited.Normal)
                {
                    // qcorr keeps float noise from flipping a state: the flow must exceed Qmax by
                    // more than 1e-7 m3/h.
                    if (limitstation && station.Calc.Q_m3h - qcorr > station.Calc.Qmax_m3h)
                    {
                        station.Calc.State = Enums.eStationLimited.UpperCap;
                        station.Calc.Q_m3h = station.Calc.Qmax_m3h;
                        // Subtracting the capped flow books the station as a fixed supply of Qmax
                        // on its node.
                        station.Calc.Node.Qtot_m3h -= station.Calc.Q_m3h;
                        HClimitschanged = true;
                    }
                    // Also sees a flow just capped above, so with Qmax below the minimum one
                    // station can be switched twice in a single call.
                    if (station.Calc.Q_m3h + qcorr < (isregulator ? nominalq : station.Qmin_m3h))
                    {
                        station.Calc.State = Enums.eStationLimited.LowerCap;
                        station.Calc.Q_m3h = isregulator ? 0 : station.Qmin_m3h;
                        station.Calc.Node.Qtot_m3h -= station.Calc.Q_m3h;
                        HClimitschanged = true;
                    }
                }
                else if (station.Calc.State == Enums.eStationLimited.LowerCap)
                {
                    // A station at its minimum reopens once its node pressure falls clearly below
                    // the lower limit; its booked flow is added back and the node is pinned again.
                    if (station.Calc.Node.P_Pa < currentpressure - pressureAccuracy)
                    {
                        station.Calc.State = Enums.eStationLimited.Normal;
                        station.Calc.Node.Qtot_m3h += isregulator ? nominalq : station.Qmin_m3h;
                        station.Calc.Node.P_Pa = currentpressure;
                        HClimitschanged = true;
                    }
                }
                else if (station.Calc.State == Enums.eStationLimited.UpperCap)
                {
                    // A capped station reopens when its node pressure rises clearly above the
                    // upper limit, meaning it is no longer short of capacity.
                    if (station.Calc.Node.P_Pa > nominalp + pressureAccuracy)
                    {
                        station.Calc.State = Enums.eStationLimited.Normal;
                        station.Calc.Node.Qtot_m3h += station.Calc.Qmax_m3h;
                        station.Calc.Node.P_Pa = nominalp;
                        
                        errors?.Enqueue(new GridError(GridErrorLevel.Info, station.Position, $"{string.Format(Messages.CALC_StationStateToOpen, iterations, station.Code, station.Calc.State)}"));
                        HClimitschanged = true;
                    }
                }
            }
            return HClimitschanged;
        }

        /// <summary>
        /// A pipeline with a missing end node gets speed 0.
        /// </summary>
        private static double CalculateMaxVelocity(ICapacityOptions settings, IPipeline pp)
        {
            if (pp.Calc.Node1 == null || pp.Calc.Node2 == null)
                return 0;
            return CalculateMaxVelocity(pp, pp.Calc.Node1.P_Pa, pp.Calc.Node2.P_Pa, settings.GasTemperature_Celsius);
        }

        /// <summary>
        /// Gives the signed gas speed at the lower of the two end pressures, where the gas is least
        /// dense and so moves fastest. For Q = 360 m3/h, a diameter of 0.1 m, a temperature of 0 °C
        /// and a gauge pressure equal to P0_Pa, it gives 0.1 m3/s / 0.007854 m2 / 2, about 6.4 m/s.
        /// The sign of Q is kept, and CalculateDelayTime relies on it.
        /// </summary>
        public static double CalculateMaxVelocity(IPipeline pp, double p1_Pa, double p2_Pa, double gasTemperature_Celsius)
        {
            double lowpressure_Pa = Math.Min(p1_Pa, p2_Pa);
            // An absolute pressure at or below zero would divide by zero or flip the sign, so it
            // yields 0.
            if (lowpressure_Pa <= -Constants.P0_Pa) return 0;
            double area_m2 = Math.PI / 4 * Math.Pow(pp.Material.Diameter_m, 2);
            if (area_m2 == 0) return 0;
            return pp.Calc.Q_m3h / 3600 / area_m2 * (gasTemperature_Celsius / Constants.T0_K + 1) / (lowpressure_Pa / Constants.P0_Pa + 1);
        }

        /// <summary>
        /// Quick check made right after a solve, when every supplier is active: Normal stations
        /// below their minimum flow go to LowerCap, and an Assumed supplier that draws gas, that
        /// is, has positive flow, is switched out of service. It returns true when anything
        /// changed.
        /// </summary>
        private static bool CheckLimits(ICapacityOptions settings, IList<IStation> stations, IList<IProfileConsumer> suppliers)
        {
            bool anychanged = false;
            const double qcorr = 0.0000001;

            foreach (IStation station in stations)
            {
                // Unconnected, unpressurised or already limited stations are skipped.
                if (!station.Calc.IsConnected || station.Calc.Node.P_Pa == Constants.InvalidPressure || station.Calc.State != Enums.eStationLimited.Normal)
                    continue;

                bool isregulator = (settings.UseRegulators && station.Regulator != null);
                double min_p1_Pa = 0, max_p1_Pa = 0;
                if (isregulator)
                {
                    max_p1_Pa = station.Regulator.PoutSQr(1.0, station.Vp_ref, station.Calc.Pin_Pa, station.Pset_Pa);
                    min_p1_Pa = station.Regulator.PoutSQr(0.0, station.Vp_ref, station.Calc.Pin_Pa, station.Pset_Pa);
                }

                if (station.Calc.Q_m3h + qcorr < (isregulator ? 0 : station.Qmin_m3h))
                {
                    station.Calc.State = Enums.eStationLimited.LowerCap;
                    // Unlike SetStationLimits, this leaves Calc.Q_m3h as it is; only the node
                    // demand is reduced by Qmin for unregulated stations.
                    if (!isregulator && station.Qmin_m3h != 0) station.Calc.Node.Qtot_m3h -= station.Qmin_m3h;
                    anychanged = true;
                }
            }
            foreach (IProfileConsumer supply in suppliers)
            {
                if (supply.Calc.State == Enums.eGreenState.Assumed && supply.Calc.Q_m3h > 0)
                {
                    supply.Calc.State = Enums.eGreenState.Out_Of_Service;
                    anychanged = true;
                }
            }
            return anychanged;
        }

        /// <summary>
        /// Switches suppliers between fixed load (Normal), pressure source (Assumed) and out of
        /// service, based on their node pressure against the set pressure and on their solved flow.
        /// They are visited by falling pressure, so in one call only the highest-pressure Normal
        /// suppliers, within pressureAccuracy of each other, become sources.
        /// </summary>
        private static bool SetSupplierLimits(ICapacityOptions settings, IList<IProfileConsumer> Suppliers, double pressureAccuracy, int iterations)
        {
            bool anychanged = false;
            // Starts at -P0_Pa, an absolute pressure of zero, so the first eligible supplier
            // always passes the maxP test.
            double maxP = -Constants.P0_Pa;
            double qcorr = 0.0000001;

            foreach (IProfileConsumer supply in Suppliers.OrderByDescending(ps => ps.Calc.P_Pa))
            {
                if (supply.Calc.P_Pa == Constants.InvalidPressure)
                    continue;
                switch (supply.Calc.State)
                {

                    case Enums.eGreenState.Out_Of_Service:
                        // An out-of-service supplier whose node pressure drops below its set
                        // pressure is turned back on as a pressure source at that set pressure.
                        if (supply.Calc.ErrorState != Enums.eGreenState.Out_Of_Service && supply.Calc.P_Pa != Constants.InvalidPressure && supply.Calc.P_Pa + pressureAccuracy < supply.Pset(settings.DateTime, settings.DayTemperature_Celsius))
                        {
                            supply.Calc.State = Enums.eGreenState.Assumed;
                            supply.Calc.P_Pa = supply.Pset(settings.DateTime, settings.DayTemperature_Celsius);
                            supply.Calc.Node.P_Pa = supply.Calc.P_Pa;
                            anychanged = true;
                        }
                        break;

                    case Enums.eGreenState.Assumed:
                        // An Assumed supplier that supplies less than its scheduled consumption
                        // returns to being a fixed load, and that load is added to its node.
                        if (supply.Calc.Q_m3h + qcorr < supply.Consumption(settings.DateTime, settings.DayTemperature_Celsius))
                        {
                            supply.Calc.State = Enums.eGreenState.Normal;
                            supply.Calc.Q_m3h = supply.Consumption(settings.DateTime, settings.DayTemperature_Celsius);
                            supply.Calc.Node.Qtot_m3h += supply.Calc.Q_m3h;
                            anychanged = true;
                        }
                        // Checks the flow as it is now, including a value just set by the branch
                        // above.
                        if (supply.Calc.Q_m3h > 0)
                        {
                            supply.Calc.State = Enums.eGreenState.Out_Of_Service;
                            supply.Calc.Q_m3h = 0;
                            anychanged = true;
                        }
                        break;

                    case Enums.eGreenState.Normal:
                        // These tests skip suppliers whose node is already clearly below the set
                        // pressure, or below the nominal pressure when the error state is Closed.
                        if (supply.Calc.ErrorState == Enums.eGreenState.Closed && supply.Calc.P_Pa != Constants.InvalidPressure && supply.Calc.P_Pa + pressureAccuracy < supply.Calc.Parent.NominalPressure_Pa)
                        {
                            continue;
                        }

                        if (supply.Calc.ErrorState != Enums.eGreenState.Closed && supply.Calc.P_Pa != Constants.InvalidPressure && supply.Calc.P_Pa + pressureAccuracy < supply.Pset(settings.DateTime, settings.DayTemperature_Celsius))
                        {
                            continue;
                        }

                        if (supply.Calc.P_Pa != Constants.InvalidPressure && supply.Calc.P_Pa + pressureAccuracy < supply.Pset(settings.DateTime, settings.DayTemperature_Celsius))
                        {
                            continue;
                        }

                        // Normal suppliers become pressure sources only when station limits are
                        // on.
                        if (!settings.UseStationLimits)
                        {
                            continue;
                        }

                        // For example, with pressures 3000, 2995 and 2500 and an accuracy of 10,
                        // the first two switch and the third is skipped.
                        if (supply.Calc.P_Pa + pressureAccuracy < maxP)
                        {
                            continue;
                        }

                        maxP = supply.Calc.P_Pa;
                        supply.Calc.State = Enums.eGreenState.Assumed;
                        // The fixed load is removed because the supplier's flow now comes out of
                        // the solve.
                        supply.Calc.Node.Qtot_m3h -= supply.Consumption(settings.DateTime, settings.DayTemperature_Celsius);
                        supply.Calc.P_Pa = supply.Pset(settings.DateTime, settings.DayTemperature_Celsius);
                        supply.Calc.Node.P_Pa = supply.Calc.P_Pa;
                        anychanged = true;
                        break;
                }
            }
            return anychanged;
        }

        /// <summary>
        /// Builds the node tree for a subgrid: nodes at pipeline ends, then heights when enabled,
        /// then separate nodes at open valves and gasbags. It returns false when no pipeline
        /// produced a node, and the caller then skips the subgrid.
        /// </summary>
        public static bool InitializeQuadtree(QuadTree qt, ICapacityOptions capaOptions, ISubGrid subGrid, IEnumerable<Gasbag> gasbags, IProgress<string> progress, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            NodesFromPipelines(qt, capaOptions, subGrid, progress, cancellationToken);
            if (qt.Count == 0)
            {
                return false;
            }
            if (capaOptions.UseHeight)
            {
                FillNodeAltitude(qt, capaOptions, subGrid, progress, cancellationToken);
            }
            NodesFromValves(qt, subGrid, gasbags, progress, cancellationToken);
            return true;
        }

        /// <summary>
        /// Rebuilds all demand on the tree: it zeros node, station and pipeline-end flows, adds the
        /// external sinks and the fixed flows of capped stations, then the node, line and profile
        /// consumers. It must run after InitializeStations, since it reads the station states that
        /// step leaves.
        /// </summary>
        public static void InitDemand(QuadTree qt, ICapacityOptions settings, ISubGrid subGrid, IEnumerable<IStation> sinks, IProgress<string> progress, CancellationToken cancellationToken)
        {
            // The first two zeroing passes reach only nodes that are in the tree or hold a
            // station; the pipeline pass also clears end nodes that pipelines keep after the tree
            // was rebuilt.
            foreach (knp node in qt.Cast<knp>())
            {
                node.Qtot_m3h = 0.0;
            }
            foreach (IStation station in subGrid.Stations)
            {
                if (station.Calc != null && station.Calc.Node != null)
                {
                    station.Calc.Q_m3h = (station.Calc.Node.Qtot_m3h = 0.0);
                }
            }
            foreach (IPipeline pipeline in subGrid.Pipelines)
            {
                if (pipeline.Calc != null && pipeline.Calc.Node1 != null)
                {
                    // NodesFromPipelines sets both end nodes together, so a non-null Node1 implies
                    // a Node2.
                    pipeline.Calc.Node1.Qtot_m3h = (pipeline.Calc.Node2.Qtot_m3h = 0.0);
                }
            }

            if (settings.UseExternalDemand)
            {
                AddExternalDemand(qt, subGrid, sinks);
            }
            // Capped stations are booked as fixed negative demand, matching the bookkeeping of
            // SetStationLimits.
            if (settings.UseExternalPressure)
            {
                foreach (IStation station in subGrid.Stations)
                {
                    if (station.Calc.State == Enums.eStationLimited.UpperCap)
                        station.Calc.Node.Qtot_m3h -= station.Calc.Qmax_m3h;
                    if (station.Calc.State == Enums.eStationLimited.LowerCap)
                        station.Calc.Node.Qtot_m3h -= station.Qmin_m3h;
                }
            }
            // The three consumer kinds run one at a time, since all add to knp.Qtot_m3h and
            // may share nodes, and the profile pass also adds nodes to the tree.
            Parallel.Invoke(new ParallelOptions
            {
                CancellationToken = cancellationToken,
                MaxDegreeOfParallelism = 1
            }, () =>
            {
                AddConsumers(qt, subGrid, settings, progress, cancellationToken);
            }, () =>
            {
                AddLineConsumers(subGrid, settings, progress, cancellationToken);
            }, () =>
            {
                AddProfileConsumers(qt, subGrid, settings, progress, cancellationToken);
            });
            // Parallel.Invoke rethrows a cancellation seen during the actions; this check also
            // catches one requested after the last of them ends.
            cancellationToken.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Binds each station to the tree node at its position and sets the node's back-reference;
        /// a station with no node gets a fresh result, Normal or Closed from its configured state.
        /// </summary>
        public static void AddStations(QuadTree qt, ISubGrid subGrid)
        {
            foreach (IStation station in subGrid.Stations)
            {
                station.Calc.Node = qt.Find(station.Position);
                if (station.Calc.Node == null)
                    station.Calc = new StationResult(subGrid)
                    {
                        State = station.State == Enums.eStationState.In_Service ? Enums.eStationLimited.Normal : Enums.eStationLimited.Closed
                    };
                else
                    station.Calc.Node.station = station;
            }
        }

        /// <summary>
        /// Pins each connected station's node to the station's set pressure; without external
        /// pressure it also resets the state from service and error state, while with external
        /// pressure the states kept across CalcGrid passes are left alone.
        /// </summary>
        private static void InitializeStations(ICapacityOptions settings, IList<IStation> stations)
        {
            foreach (IStation station in stations)
            {
                if (station.Calc.IsConnected)
                {
                    station.Calc.Node.station = station;
                    station.Calc.Node.P_Pa = station.Pset_Pa;
                    if (settings.UseExternalPressure)
                        continue;
                    if (station.State == Enums.eStationState.Out_Of_Service || station.Calc.ErrorState == Enums.eGreenState.Out_Of_Service)
                        station.Calc.State = Enums.eStationLimited.Closed;
                    else
                        station.Calc.State = Enums.eStationLimited.Normal;
                }
            }
        }

        /// <summary>
        /// Every supplier starts each CalcSubGrid as a fixed load.
        /// </summary>
        private static void InitializeSuppliers(IList<IProfileConsumer> suppliers)
        {
            foreach (IProfileConsumer supply in suppliers)
            {
                supply.Calc.State = Enums.eGreenState.Normal;
            }
        }

        /// <summary>
        /// Adds the flow of each sink from a lower-pressure subgrid that lies on this tree as
        /// demand on its node.
        /// </summary>
        private static void AddExternalDemand(QuadTree qt, ISubGrid subGrid, IEnumerable<IStation> sinks)
        {
            foreach (IStation station in sinks.Where(x => x.Calc.Parent.NominalPressure_Pa < subGrid.NominalPressure_Pa))
            {
                knp node = qt.Find(station.Position);
                // A node whose n is -1 is skipped, like nodes missing from the tree.
                if (node != null && node.n != -1)
                {
                    node.Qtot_m3h += station.Calc.Q_m3h;
                }
            }
        }

        /// <summary>
        /// Binds node consumers to the tree node at their position and adds their
        /// temperature-dependent flow; a consumer with no node gets a fresh result and no flow.
        /// </summary>
        private static void AddConsumers(QuadTree qt, ISubGrid subGrid, ICapacityOptions settings, IProgress<string> progress, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            foreach (INodeConsumer consumer in subGrid.Consumers)
            {
                knp node = qt.Find(consumer.Position);
                if (node != null && node.n != -1)
                {
                    consumer.Calc.Node = node;
                    consumer.Calc.Q_m3h = consumer.Qt(settings.DayTemperature_Celsius);
                    node.Qtot_m3h += consumer.Calc.Q_m3h;
                }
                else
                {
                    consumer.Calc = new NodeConsumerResult(subGrid);
                }
            }
        }

        /// <summary>
        /// Spreads the small consumers of each usable pipeline as half of their total on each end
        /// node.
        /// </summary>
        private static void AddLineConsumers(ISubGrid subGrid, ICapacityOptions settings, IProgress<string> progress, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            IEnumerable<IPipeline> pipelinesSubset;

            if (settings.UseProjected)
                pipelinesSubset = subGrid.Pipelines.Where(p => p.State == Enums.ePipelineState.In_Service || p.State == Enums.ePipelineState.Projected); // also consider the SmallConsumers on Projected pipelines
            else
                pipelinesSubset = subGrid.Pipelines.Where(p => p.State == Enums.ePipelineState.In_Service);

            foreach (IPipeline pp in pipelinesSubset)
            {
                // For example, 3 small consumers of 1.2 m3/h each give 3.6 m3/h, so 1.8 m3/h goes
                // to each end.
                var conloadHalfConsumption_m3h = 0.5 * SCConsumption(pp, settings.DayTemperature_Celsius);
                pp.Calc.Node1.Qtot_m3h += conloadHalfConsumption_m3h;
                pp.Calc.Node2.Qtot_m3h += conloadHalfConsumption_m3h;
            }
        }

        /// <summary>
        /// Sum of count times the definition's flow at the given temperature over all
        /// small-consumer groups of the pipeline.
        /// </summary>
        private static double SCConsumption(IPipeline pp, double t_Celsius)
        {
            return pp.SmallConsumers.Sum(sc => sc.Count * sc.SmallCustomerDefinition.Q(t_Celsius));
        }

        /// <summary>
        /// Links profile consumers to the tree and books their flow. Point-connected consumers are
        /// snapped to the nearest pipeline within ProfileTolerance_m and assigned the closer end
        /// node of that pipeline; line-connected consumers connect through Connect with a lookup by
        /// pipeline code. Each connected consumer then adds its scheduled consumption, or nothing
        /// when its error state is not Normal.
        /// </summary>
        private static void AddProfileConsumers(QuadTree qt, ISubGrid subGrid, ICapacityOptions capaOptions, IProgress<string> progress, CancellationToken cancellationToken)
        {
            if (subGrid.ProfileConsumers.Count == 0)
            {
                return;
            }
            // Clears the consumer lists so links from the previous run do not carry over.
            foreach (knp node in qt)
            {
                node.lc.Clear();
            }
            foreach (IProfileConsumer consumer in subGrid.ProfileConsumers.Where(x => x.ConnectionState == Enums.eConnectionState.Connected))
            {
                // Adds the consumer's position to the tree and lists it on the node returned; the
                // result is reset but the error state is kept, since it is set outside this
                // calculation.
                qt.Add(consumer.Position).lc.Add(consumer);
                Enums.eGreenState errorstate = consumer.Calc.ErrorState;
                consumer.Calc = new ProfileConsumerResult(subGrid) { ErrorState = errorstate };
            }
            cancellationToken.ThrowIfCancellationRequested();
            // The search box is inflated by the tolerance converted from metres to millimetres at
            // the subgrid centre in the tree's coordinate system.
            SizeD tolerance = subGrid.Bounds.Centre.ToCS(qt.CS).ToleranceSize(capaOptions.ProfileTolerance_m * 1000);
            foreach (IPipeline pp in subGrid.Pipelines)
            {
                if (pp.State == Enums.ePipelineState.Abandoned)
                    continue;
                if (!capaOptions.UseProjected && pp.State == Enums.ePipelineState.Projected)
                    continue;

                // Only tree nodes inside the pipeline's inflated bounds that hold consumers are
                // tested, which avoids comparing every consumer with every pipeline.
                foreach (knp n in qt.FindAll(GeoRectangleD.Inflate(pp.Bounds, tolerance.Width, tolerance.Height)).Where(x => x.lc.Count > 0))
                {
                    foreach (IProfileConsumer ns in n.lc)
                    {
                        GeoPointD p, nearestPoint;
                        EllaDex.PipelineUtilities.ClosestNode(pp.Coordinates, ns.Position, out p, out nearestPoint);
                        // Distances are in millimetres, hence the factor 1000 on the tolerance in
                        // metres.
                        if (ns.Position.Distance_mm(p) > capaOptions.ProfileTolerance_m * 1000)
                        {
                            continue;
                        }

                        // A consumer keeps the nearest pipeline found so far; a closer one
                        // replaces the connection point and the node.
                        if (!ns.Calc.IsConnected || ((ns.Position.Distance_mm(p) < ns.Position.Distance_mm(ns.Calc.Connection))))
                        {
                            ns.Calc.Connection = p;
                            if (pp.Calc.Node1.pt.Distance_mm(nearestPoint, qt.CS) < pp.Calc.Node2.pt.Distance_mm(nearestPoint, qt.CS))
                            {
                                ns.Calc.Node = pp.Calc.Node1;
                            }
                            else
                            {
                                ns.Calc.Node = pp.Calc.Node2;
                            }
                            ns.Calc.AutoConnected = true;
                        }
                    }
                }
            }
            cancellationToken.ThrowIfCancellationRequested();
            progress?.Report(Messages.SubGrid36);

            IEnumerable<IPipeline> filteredPipelines = subGrid.Pipelines.Where(p => p.Code != null);
            // Codes are grouped without regard to case and only the first pipeline of each code is
            // kept, so duplicate codes cannot make the dictionary throw.
            List<IGrouping<string, IPipeline>> groupedPipelines = filteredPipelines.GroupBy(p => p.Code, StringComparer.OrdinalIgnoreCase).ToList();
            Dictionary<string, IPipeline> uniquePipelinesByCode = groupedPipelines.ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
            progress?.Report(Messages.SubGrid37);
            foreach (IProfileConsumer consumer in subGrid.ProfileConsumers.Where(x => x.ConnectionState == Enums.eConnectionState.ConnectedLine))
            {
                consumer.Connect(qt, capaOptions, subGrid.Pipelines, uniquePipelinesByCode);
                // Flow is reset here and set again in the next loop for every consumer that ended
                // up connected.
                consumer.Calc.Q_m3h = 0.0;
            }

            foreach (IProfileConsumer consumer in subGrid.ProfileConsumers.Where(x => x.Calc.IsConnected))
            {
                if (consumer.Calc.ErrorState == Enums.eGreenState.Normal)
                {
                    consumer.Calc.Q_m3h = consumer.Consumption(capaOptions.DateTime, capaOptions.DayTemperature_Celsius);
                }
                else
                {
                    // A consumer with an error state takes that state and no flow, so it adds
                    // nothing to its node.
                    consumer.Calc.State = consumer.Calc.ErrorState;
                    consumer.Calc.Q_m3h = 0;
                }
                consumer.Calc.Node.Qtot_m3h += consumer.Calc.Q_m3h;
            }
        }

        /// <summary>
        /// Creates a tree node for both ends of each usable pipeline and then records each pipeline
        /// in the adjacency list and count of both end nodes. Abandoned and other pipelines, and
        /// projected ones unless enabled, get a fresh result without nodes and stay out of the
        /// network.
        /// </summary>
        private static void NodesFromPipelines(QuadTree qt, ICapacityOptions capaOptions, ISubGrid subGrid, IProgress<string> progress, CancellationToken token)
        {
            // The connectivity tolerance is converted from metres to millimetres for the tree.
            qt.Tolerance = 1000.0 * capaOptions.ConnectivityTolerance_m;
            token.ThrowIfCancellationRequested();
            foreach (IPipeline pp in subGrid.Pipelines)
            {
                if (pp.State == Enums.ePipelineState.Abandoned || pp.State == Enums.ePipelineState.Other || (pp.State == Enums.ePipelineState.Projected && !capaOptions.UseProjected))
                {
                    pp.Calc = new MainResult(subGrid);
                    continue;
                }
                // The previous end pressures are read before the nodes are replaced, so pressures
                // from an earlier solve carry over into the new tree.
                double p1cur = pp.Calc.Node1 == null ? 0 : pp.Calc.Node1.P_Pa;
                pp.Calc.Node1 = qt.Add(pp.Coordinates.First());
                pp.Calc.Node1.P_Pa = p1cur;
                double p2cur = pp.Calc.Node2 == null ? 0 : pp.Calc.Node2.P_Pa;
                pp.Calc.Node2 = qt.Add(pp.Coordinates.Last());
                pp.Calc.Node2.P_Pa = p2cur;
            }
            token.ThrowIfCancellationRequested();
            // Adjacency is built in a second pass, after every pipeline has its final end nodes.
            foreach (IPipeline pp in subGrid.Pipelines)
            {
                if (pp.Calc.Node1 != null && pp.Calc.Node2 != null)
                {
                    pp.Calc.Node1.lp.Add(pp);
                    pp.Calc.Node2.lp.Add(pp);
                    pp.Calc.Node1.np++;
                    pp.Calc.Node2.np++;
                }
            }
            token.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Splits the node of each open valve and each gasbag that joins exactly two pipelines: the
        /// shorter pipeline moves to a copy of the node marked second, so the two pipelines no
        /// longer share a node. Positions without a tree node are skipped.
        /// </summary>
        internal static void NodesFromValves(QuadTree qt, ISubGrid subGrid, IEnumerable<Gasbag> Gasbags, IProgress<string> progress, CancellationToken cancellationToken)
        {
            // Moves one pipeline from oldNode to a copy of it and points the matching end of that
            // pipeline at the copy.
            void UpdateNode(knp oldNode, IPipeline pp)
            {
                oldNode.lp.Remove(pp);
                var newNode = qt.AddCopy(oldNode);
                newNode.second = true;
                newNode.lp.Add(pp);

                if (pp.Calc.Node1 == oldNode)
                {
                    pp.Calc.Node1 = newNode;
                    return;
                }
                pp.Calc.Node2 = newNode;
            }

            cancellationToken.ThrowIfCancellationRequested();
            foreach(IValve valve in subGrid.Valves.Where(v => v.State == Enums.eValveState.Open))
            {
                knp node = qt.Find(valve.Position);
                if (node == null)
                    continue;

                // Neighbours are found by scanning all pipelines for this node as an end, sorted
                // so that the shortest comes first.
                var neighborPipelines = subGrid.Pipelines
                    .Where(pp => pp.Calc.Node1 != null && pp.Calc.Node2 != null && (pp.Calc.Node1 == node || pp.Calc.Node2 == node))
                    .OrderBy(pp => pp.Length_m)
                    .ToList();

                // Only valves with 2 connecting pipes, might be an issue if there are more pipelines connected to the same node
                if (neighborPipelines.Count == 2)
                    UpdateNode(node, neighborPipelines.First());
            }

            foreach (Gasbag Gasbag in Gasbags)
            {
                knp node = qt.Find(Gasbag.Position);
                if (node == null)
                    continue;

                // For gasbags the node's own adjacency list gives the neighbours.
                var neighborPipelines = node.lp
                    .OrderBy(pp => pp.Length_m)
                    .ToList();

                // Only gasbag with 2 connecting pipes, might be an issue if there are more pipelines connected to the same node
                if(neighborPipelines.Count == 2)
                    UpdateNode(node, neighborPipelines.First());
            }
        }

        /// <summary>
        /// Copies the height of each height node onto the tree node found at its position; nodes
        /// with no height node keep their current height.
        /// </summary>
        private static void FillNodeAltitude(QuadTree qt, ICapacityOptions capaOptions, ISubGrid subGrid, IProgress<string> progress, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            foreach (IHeightNode area_level_node in subGrid.HeightNodes)
            {
                knp knp = qt.Find(area_level_node.Position);
                if (knp != null)
                {
                    knp.Height_m = area_level_node.H_m;
                }
            }
        }

        /// <summary>
        /// Orders nodes by tmpIdx, the indexes CalculateDelayTime hands out.
        /// </summary>
        private class KnpCompareIdx : Comparer<knp>
        {
            public override int Compare(knp a, knp b)
            {
                return a.tmpIdx.CompareTo(b.tmpIdx);
            }
        }

        /// <summary>
        /// Overload without cancellation that discards the error messages and the result code.
        /// </summary>
        private static int SolveHC(QuadTree qt, ISubGrid subGrid, int iterMax, ICapacityOptions capaOptions, out bool unconnected, CalculationInfo calculationInfo)
        {
            ConcurrentQueue<IGridError> errors = new ConcurrentQueue<IGridError>();
            int result;
            IProgress<string> progress = new Progress<string>(value => { calculationInfo?.Invoke(value); });
            return SolveHC(qt, subGrid, iterMax, capaOptions, errors, out result, out unconnected, progress, CancellationToken.None);
        }

        /// <summary>
        /// Solves pipe flows and node pressures for a fixed set of pressure nodes. It builds a
        /// skeleton of solver nodes and pipes, a spanning tree hanging from the pressure nodes, and
        /// one mesh per pipe outside the tree. It then applies loop flow corrections in the Hardy
        /// Cross manner until the largest mesh pressure error is within the accuracy, and writes
        /// pressures and flows back onto the model. It returns the iteration count and sets result
        /// to 1 when the limit was reached first.
        /// </summary>
        private static int SolveHC(QuadTree qt, ISubGrid subGrid, int iterMax, ICapacityOptions capaOptions, ConcurrentQueue<IGridError> errors, out int result, out bool unconnected, IProgress<string> progress, CancellationToken cancellationToken)
        {
            result = 0;
            var hcSolverData = new HCSolverData(subGrid.Gas, capaOptions);
            FillSkeleton(qt, subGrid, hcSolverData);
            // The tree must be built before the meshes, because every mesh follows tree parent
            // links.
            unconnected = CreateTree(hcSolverData);
            IList<Mesh> meshes = CreateMeshes(subGrid, hcSolverData);
            // The initial guess makes tree flows satisfy continuity and sets pressures along the
            // tree; with no meshes this already is the solution, and itercount stays 0.
            InitialGuess(false, hcSolverData);

            // Same squared-pressure tolerance as CalcSubGrid's pressureAccuracy, compared here
            // with the mesh errors.
            double accuracy = (capaOptions.Accuracy / 100) * (ToBara2(subGrid.NominalPressure_Pa) - ToBara2(subGrid.MinimalPressure_Pa));
            double maxError = double.MaxValue;
            int itercount = 0;
            if (meshes.Count != 0)
            {
                // The pre-increment runs at most iterMax - 1 corrections, and itercount equals
                // iterMax when the limit stops the loop.
                while ((++itercount) < iterMax && maxError > accuracy)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // By iteration 75 the flows are realistic, so the tree is rebuilt around the
                    // current low-resistance pipes and the meshes follow it.
                    if (itercount == innerIterationTreshold)
                    {
                        CreateTree(hcSolverData);
                        meshes = CreateMeshes(subGrid, hcSolverData);
                    }
                    // The resistance depends on flow through the Reynolds number, so it is
                    // refreshed before each correction.
                    foreach (Pipe pp in hcSolverData._pipes)
                    {
                        pp.w = W(pp, pp.q, hcSolverData);
                    }
                    if (capaOptions.UseRegulators)
                    {
                        foreach (Mesh m in meshes)
                        {
                            // Regulated station pairs move their node pressures with flow, which
                            // changes the pressure difference each mesh must balance.
                            m.pp = m.CalcPP(m.pp, hcSolverData);
                        }
                    }
                    foreach (Mesh m in meshes)
                    {
                        // Meshes are corrected one after another, so each sees the flows already
                        // changed by the meshes before it.
                        m.CorrQ(m.Qcorr());
                    }
                    // The error is the remaining squared-pressure mismatch around the worst mesh;
                    // the message shows it as a percentage of the span.
                    maxError = meshes.Max(m => Math.Abs(m.perr));
                    string info = string.Format(Messages.SOLV_IterationProgress, itercount, maxError * 100 / (ToBara2(subGrid.NominalPressure_Pa) - ToBara2(subGrid.MinimalPressure_Pa)));
                    progress?.Report(info);
                }

                if (itercount >= iterMax && maxError > accuracy)
                {
                    string error = string.Format(Messages.SOLV_TooManyIterations, iterMax, subGrid.NomPresId, maxError * 100 / (ToBara2(subGrid.NominalPressure_Pa) - ToBara2(subGrid.MinimalPressure_Pa)));
                    progress?.Report(error);
                    errors?.Enqueue(new GridError(GridErrorLevel.Error, GeoPointD.Invalid, error));
                    result = 1;
                }
            }

            // Pressures are recomputed from the final flows, since the mesh loop changes only
            // flows.
            CalculateNodePressures(hcSolverData);
            foreach (Node n in hcSolverData._nodes)
            {
                if (n.IsPressureNode)
                {
                    // For pressure nodes, q becomes the net flow arriving through pipes, the
                    // amount their sources must supply.
                    n.q = n.PipesB.Sum(p => p.q) - n.PipesA.Sum(p => p.q);
                }
            }
            ExtractSkeleton(qt, subGrid, hcSolverData);
            return itercount;
        }

        /// <summary>
        /// Common factor of hc_air and hc_gas in the height correction.
        /// </summary>
        private static readonly double hc_fraction = 370.950027457441;

        /// <summary>
        /// Solver node made from one tree node: q is the fixed demand, p the squared pressure, r
        /// the tree depth (0 at pressure nodes, -1 when unreached), pr the parent pipe, and dq
        /// scratch space that holds imbalances, flows or pressures depending on the step.
        /// </summary>
        private class Node
        {
            public double q;
            public double p;
            public bool IsPressureNode;
            public int r;
            /// <summary>
            /// PipesA lists pipes that start at this node and PipesB pipes that end here; positive
            /// pipe flow runs from start to end.
            /// </summary>
            public IList<Pipe> PipesA = new List<Pipe>(3);
            public IList<Pipe> PipesB = new List<Pipe>(3);
            public Pipe pr;
            public double dq;
            /// <summary>
            /// The tree node's n, kept because nodes without pipes are removed and list positions
            /// stop matching n.
            /// </summary>
            public int idx;
        }

        /// <summary>
        /// Solver pipe: l length, d diameter and h roughness in metres; q flow with sign from nA to
        /// nB; w the resistance, such that the squared-pressure drop is w * |q| * q; intree marks
        /// spanning-tree pipes.
        /// </summary>
        private class Pipe
        {
            public double l;
            public double d;
            public double h;
            public Node nA;
            public Node nB;
            public double q;
            public double w;
            public bool intree;
        }

        /// <summary>
        /// Working set of one SolveHC call, together with the gas and settings the formulas read.
        /// </summary>
        private class HCSolverData
        {
            public List<Pipe> _pipes = new List<Pipe>();
            public List<Node> _nodes = new List<Node>();
            public readonly IGas _gas;
            public readonly ICapacityOptions _settings;
            public readonly double hc_gas;
            public readonly double hc_air;

            public HCSolverData(IGas gas, ICapacityOptions settings)
            {
                this._gas = gas;
                this._settings = settings;
                // Height-correction factors for air at day temperature and for gas at gas
                // temperature; both grow with absolute temperature and fall with density.
                this.hc_air = hc_fraction * (this._settings.DayTemperature_Celsius + Constants.T0_K) / Constants.SpecificMassAir_kg_m3n / Constants.Gravity_m2_s;
                this.hc_gas = hc_fraction * (this._settings.GasTemperature_Celsius + Constants.T0_K) / this._gas.Dens / Constants.Gravity_m2_s;
            }
        }

        /// <summary>
        /// Squared pressure corrected to the reference height for the difference between the gas
        /// and air columns; at h_m equal to RefHeight_m it reduces to ToBara2(p_Pa).
        /// </summary>
        private static double Pcorr2(double p_Pa, double h_m, HCSolverData data)
        {
            return ToBara2(Constants.P0_Pa * (((p_Pa / Constants.P0_Pa) + 1 - ((h_m - data._settings.RefHeight_m) / data.hc_air)) / (1 - ((h_m - data._settings.RefHeight_m) / data.hc_gas)) - 1));
        }

        /// <summary>
        /// Adds P0_Pa to the gauge pressure and squares it; the factor 1e-10 turns Pa² into bar².
        /// </summary>
        private static double ToBara2(double p_Pa)
        {
            return Math.Pow(p_Pa + Constants.P0_Pa, 2) * 0.0000000001;
        }

        /// <summary>
        /// Inverse of ToBara2 for pressures at or above -P0_Pa; a negative input is clamped to 0,
        /// which returns -P0_Pa.
        /// </summary>
        private static double ToPa(double p_bara2)
        {
            return Math.Sqrt(Math.Max(0, p_bara2) * 10000000000.0) - Constants.P0_Pa;
        }

        /// <summary>
        /// Inverse of Pcorr2: Ploc(Pcorr2(p, h), h) gives p back, which follows from applying ToPa
        /// to a ToBara2 result.
        /// </summary>
        private static double Ploc(double Pcorr2, double h_m, HCSolverData hcSolverData)
        {
            return Constants.P0_Pa * ((ToPa(Pcorr2) / Constants.P0_Pa + 1) * (1 - (h_m - hcSolverData._settings.RefHeight_m) / hcSolverData.hc_gas) - 1 + (h_m - hcSolverData._settings.RefHeight_m) / hcSolverData.hc_air);
        }

        /// <summary>
        /// Turns the tree into solver nodes and pipes. A node is a pressure node when at least one
        /// connected Normal station or active Assumed supplier stands on it, and ns counts them.
        /// Tree nodes are numbered in enumeration order, and pipes take the previous solution's
        /// flow as a warm start.
        /// </summary>
        private static void FillSkeleton(QuadTree qt, ISubGrid subGrid, HCSolverData hcSolverData)
        {
            int c;
            // Every count is reset first, so only stations and suppliers in an active state count.
            foreach (knp node in qt)
            {
                node.ns = 0;
            }
            foreach (IStation station in subGrid.Stations)
            {
                if (station.Calc.IsConnected && station.Calc.State == Enums.eStationLimited.Normal)
                    station.Calc.Node.ns++;
            }
            foreach (IProfileConsumer supply in subGrid.ProfileConsumers.Where(s => s.Calc.IsConnected && s.IsSupplier && s.Calc.State == Enums.eGreenState.Assumed && s.Calc.ErrorState != Enums.eGreenState.Out_Of_Service))
            {
                supply.Calc.Node.ns++;
            }

            hcSolverData._nodes.Clear();
            hcSolverData._nodes.Capacity = qt.Count;
            hcSolverData._pipes.Clear();
            hcSolverData._pipes.Capacity = subGrid.Pipelines.Count;
            c = 0;
            // The tree's enumeration order defines n and the solver node index; p uses the height
            // correction when UseHeight is set.
            foreach (knp node in qt)
            {
                node.n = c++;
                hcSolverData._nodes.Add(new Node()
                {
                    idx = node.n,
                    IsPressureNode = node.ns > 0,
                    q = node.Qtot_m3h,
                    p = hcSolverData._settings.UseHeight ? Pcorr2(node.P_Pa, node.Height_m, hcSolverData) : ToBara2(node.P_Pa)
                });
            }
            // Only pipelines with both ends and a positive diameter become pipes;
            // ExtractCalculatedValuesPipelines repeats this exact filter and order to pair pipes
            // back by index.
            hcSolverData._pipes.AddRange(from p in subGrid.Pipelines
                                         where p.Calc.Node1 != null && p.Calc.Node2 != null && p.Material.Diameter_m > 0
                                         select new Pipe()
                                         {
                                             l = p.Length_m,
                                             d = p.Material.Diameter_m,
                                             h = p.Material.Roughness_m,
                                             nA = hcSolverData._nodes[p.Calc.Node1.n],
                                             nB = hcSolverData._nodes[p.Calc.Node2.n],
                                             q = -p.Calc.Q_m3h
                                         });
            foreach (Node n in hcSolverData._nodes)
            {
                n.PipesA.Clear();
                n.PipesB.Clear();
            }
            foreach (Pipe p in hcSolverData._pipes)
            {
                p.nA.PipesA.Add(p);
                p.nB.PipesB.Add(p);
            }
            // Nodes with no pipes are dropped, so they never join the tree and their pressures are
            // not written back.
            hcSolverData._nodes.RemoveAll(n => n.PipesA.Count + n.PipesB.Count == 0);
        }

        /// <summary>
        /// Writes the solved state back: every tree node is first set to InvalidPressure, so nodes
        /// not reached from a pressure node stay invalid, and then pipelines, stations and
        /// consumers copy their values.
        /// </summary>
        private static void ExtractSkeleton(QuadTree qt, ISubGrid subgrid, HCSolverData hcSolverData)
        {
            foreach (knp node in qt)
            {
                node.P_Pa = Constants.InvalidPressure;
            }

            ExtractCalculatedValuesPipelines(subgrid.Pipelines, hcSolverData);
            ExtractCalculatedValuesStations(subgrid.Stations, hcSolverData);
            ExtractCalculatedValuesNodeConsumers(subgrid.Consumers);
            ExtractCalculatedValuesProfileConsumers(subgrid.ProfileConsumers);
        }

        private static void ExtractCalculatedValuesPipelines(IList<IPipeline> pipelines, HCSolverData hcSolverData)
        {
            int i = 0;
            // Relies on pairing by position with the pipe list from FillSkeleton; any change to
            // either filter or order would mismatch pipes.
            foreach (IPipeline pp in pipelines.Where(p => p.Calc.Node1 != null && p.Calc.Node2 != null && p.Material.Diameter_m > 0))
            {
                Pipe gp = hcSolverData._pipes[i++];
                // r is -1 for nodes not reached from a pressure node; such a pipeline gets invalid
                // pressures and no flow.
                if (gp.nA.r >= 0)
                {
                    pp.Calc.Node1.P_Pa = hcSolverData._settings.UseHeight ? Ploc(gp.nA.p, pp.Calc.Node1.Height_m, hcSolverData) : ToPa(gp.nA.p);
                    pp.Calc.Node2.P_Pa = hcSolverData._settings.UseHeight ? Ploc(gp.nB.p, pp.Calc.Node2.Height_m, hcSolverData) : ToPa(gp.nB.p);
                    pp.Calc.P1_Pa = pp.Calc.Node1.P_Pa;
                    pp.Calc.P2_Pa = pp.Calc.Node2.P_Pa;
                    // The model flow has the opposite sign to the solver's: positive Q_m3h runs
                    // from Node2 to Node1.
                    pp.Calc.Q_m3h = -gp.q;
                }
                else
                {
                    pp.Calc.P1_Pa = Constants.InvalidPressure;
                    pp.Calc.P2_Pa = Constants.InvalidPressure;
                    pp.Calc.Q_m3h = 0;
                }
                // Difference of squared absolute pressures in Pa², Node2 minus Node1.
                pp.Calc.dp2 = 10000000000.0 * (ToBara2(pp.Calc.Node2.P_Pa) - ToBara2(pp.Calc.Node1.P_Pa));
            }
        }

        /// <summary>
        /// A Normal station's flow is the net outflow through its node's pipelines plus the node
        /// demand, shared equally among the ns pressure sources there: 90 out through pipes plus 10
        /// demand with two stations gives 50 each.
        /// </summary>
        private static void ExtractCalculatedValuesStations(IList<IStation> stations, HCSolverData hcSolverData)
        {
            foreach (IStation st in stations)
            {
                switch (st.Calc.State)
                {
                    case Enums.eStationLimited.Normal:
                        if (st.Calc.Node != null)
                        {
                            st.Calc.Q_m3h = st.Calc.Node.lp.Sum(p => p.Calc.Q_m3h * (p.Calc.Node1 == st.Calc.Node ? -1 : 1));
                            st.Calc.Q_m3h += st.Calc.Node.Qtot_m3h;
                            st.Calc.Q_m3h /= st.Calc.Node.ns;
                        }
                        break;

                    case Enums.eStationLimited.UpperCap:
                        // With external pressure the narrowed Calc.Qmax is the capped flow;
                        // otherwise the station's static Qmax is used.
                        st.Calc.Q_m3h = hcSolverData._settings.UseExternalPressure ? st.Calc.Qmax_m3h : st.Qmax_m3h;
                        break;
                    case Enums.eStationLimited.LowerCap:
                        st.Calc.Q_m3h = st.Qmin_m3h;
                        break;

                    case Enums.eStationLimited.Closed:
                        st.Calc.Q_m3h = 0;
                        break;
                }
                if (st.Calc.IsConnected)
                {
                    st.Calc.P_Pa = st.Calc.Node.P_Pa;
                }
            }
        }

        /// <summary>
        /// Node consumers only take their node pressure; their flow was fixed when demand was
        /// loaded.
        /// </summary>
        private static void ExtractCalculatedValuesNodeConsumers(IList<INodeConsumer> nodeConsumers)
        {
            foreach (INodeConsumer consumer in nodeConsumers)
            {
                if (consumer.Calc.IsConnected)
                {
                    consumer.Calc.P_Pa = consumer.Calc.Node.P_Pa;
                }
            }
        }

        private static void ExtractCalculatedValuesProfileConsumers(IList<IProfileConsumer> profileConsumers)
        {
            foreach (IProfileConsumer consumer in profileConsumers)
            {
                if (consumer.Calc.State == Enums.eGreenState.Assumed && consumer.Calc.IsConnected)
                {
                    // Sign opposite to stations: net inflow minus demand, so a supplier that feeds
                    // the network gets a negative flow, the value CalculateDelayTime looks for.
                    consumer.Calc.Q_m3h = consumer.Calc.Node.lp.Sum(p => p.Calc.Q_m3h * (p.Calc.Node1 == consumer.Calc.Node ? 1 : -1));
                    consumer.Calc.Q_m3h -= consumer.Calc.Node.Qtot_m3h;
                    consumer.Calc.Q_m3h /= consumer.Calc.Node.ns;
                }
                if (consumer.Calc.State == Enums.eGreenState.Out_Of_Service)
                {
                    consumer.Calc.Q_m3h = 0;
                }
                if (consumer.Calc.IsConnected)
                {
                    consumer.Calc.P_Pa = consumer.Calc.Node.P_Pa;
                }
            }
        }

        /// <summary>
        /// Resistance of a pipe at flow q, such that the squared-pressure drop in bar² is w * |q| *
        /// q with q in m3/h. The Reynolds number is kept at 100 or more so the logarithms stay
        /// defined at zero flow; the friction factor starts from an explicit estimate and takes one
        /// Colebrook-White step.
        /// </summary>
        private static double W(Pipe p, double q, HCSolverData hcSolverData)
        {
            double rynolds = Math.Max(Math.Abs(q) / 3600 * 4 / Math.PI / p.d * hcSolverData._gas.Dens / hcSolverData._gas.Visc, 100);
            double lambda = Math.Pow(-0.8685 * Math.Log((1.964 * Math.Log(rynolds) - 3.8215) / rynolds + p.h / 3.71 / p.d), -2);
            lambda = Math.Pow(-2 * Math.Log10(2.51 / rynolds / Math.Sqrt(lambda) + p.h / 3.71 / p.d), -2);
            return Math.Pow(4 / Math.PI, 2) * hcSolverData._gas.Dens * Constants.P0_Pa * (hcSolverData._settings.GasTemperature_Celsius / Constants.T0_K + 1) * lambda * hcSolverData._gas.Z * p.l / Math.Pow(p.d, 5) * 1E-10 / 3600 / 3600;
        }

        /// <summary>
        /// With NewTree set, the tree is rebuilt before flows and pressures are derived; SolveHC
        /// builds the tree itself and passes false.
        /// </summary>
        private static void InitialGuess(bool NewTree, HCSolverData hcSolverData)
        {
            if (NewTree)
            {
                CreateTree(hcSolverData);
            }
            AdjustQ(hcSolverData);
            CalculateNodePressures(hcSolverData);
        }

        /// <summary>
        /// Makes tree flows satisfy continuity at every non-pressure node. Each node's imbalance
        /// (demand plus outflow minus inflow) is summed up the tree, and each tree pipe takes the
        /// whole imbalance of the subtree below it. Example: a leaf end node with demand 10 and a
        /// tree pipe carrying 4 has imbalance 6, so the pipe flow becomes 10.
        /// </summary>
        private static void AdjustQ(HCSolverData hcSolverData)
        {
            foreach (Node node in hcSolverData._nodes)
            {
                node.dq = node.q + node.PipesA.Sum(p => p.q) - node.PipesB.Sum(p => p.q);
            }
            // Sums start only at pressure nodes, so subtrees of unreached nodes keep their
            // imbalance and their pipes are left unchanged.
            foreach (Node node in hcSolverData._nodes)
            {
                if (node.IsPressureNode)
                {
                    SumDq(node);
                }
            }
            // A pipe is corrected only by the child at its lower end: the sign depends on whether
            // the child is its start or its end.
            foreach (Pipe p in hcSolverData._pipes)
            {
                if (p.nA.pr == p)
                {
                    p.q -= p.nA.dq;
                }
                if (p.nB.pr == p)
                {
                    p.q += p.nB.dq;
                }
            }
        }

        /// <summary>
        /// Derives pressures from the tree: each non-pressure node first stores in dq the flow
        /// arriving through its parent pipe, then pressures are pushed down from every pressure
        /// node, and finally each reached node copies dq into p. Unreached nodes keep their old p.
        /// </summary>
        private static void CalculateNodePressures(HCSolverData hcSolverData)
        {
            foreach (Node n in hcSolverData._nodes)
            {
                if (!n.IsPressureNode && n.pr != null)
                {
                    n.dq = (n.pr.nB == n ? n.pr.q : -n.pr.q);
                }
            }

            // A pressure node's fixed p seeds its subtree.
            foreach (Node node in hcSolverData._nodes)
            {
                if (node.IsPressureNode)
                {
                    node.dq = node.p;
                    SumP(node, hcSolverData);
                }
            }

            foreach (Node node in hcSolverData._nodes)
            {
                if (node.r >= 0)
                {
                    node.p = node.dq;
                }
            }
        }

        /// <summary>
        /// Adds each child's subtree imbalance to this node's; children are tree neighbours with a
        /// greater depth r.
        /// </summary>
        private static void SumDq(Node n)
        {
            foreach (Pipe p in n.PipesA.Where(pc => pc.intree && pc.nB.r > n.r))
            {
                SumDq(p.nB);
                n.dq += p.nB.dq;
            }
            foreach (Pipe p in n.PipesB.Where(pc => pc.intree && pc.nA.r > n.r))
            {
                SumDq(p.nA);
                n.dq += p.nA.dq;
            }
        }

        /// <summary>
        /// Replaces each child's stored arrival flow with its pressure, parent pressure minus w *
        /// |q| * q, before visiting its children, whose dq still holds flows. Example: parent 1.21,
        /// flow 100 and w 1e-6 give 1.21 - 0.01 = 1.20.
        /// </summary>
        private static void SumP(Node n, HCSolverData hcSolverData)
        {
            foreach (Pipe p in n.PipesA.Where(pc => pc.intree && pc.nB.r > n.r))
            {
                p.nB.dq = n.dq - W(p, p.nB.dq, hcSolverData) * Math.Abs(p.nB.dq) * p.nB.dq;
                SumP(p.nB, hcSolverData);
            }
            foreach (Pipe p in n.PipesB.Where(pc => pc.intree && pc.nA.r > n.r))
            {
                p.nA.dq = n.dq - W(p, p.nA.dq, hcSolverData) * Math.Abs(p.nA.dq) * p.nA.dq;
                SumP(p.nA, hcSolverData);
            }
        }

        /// <summary>
        /// Relabels the whole tree component around n with label r; it stops at nodes that already
        /// carry r.
        /// </summary>
        private static void Renumber(Node n, int r)
        {
            n.r = r;
            foreach (Pipe p in n.PipesA)
            {
                if (p.intree && p.nB.r != r)
                {
                    Renumber(p.nB, r);
                }
            }
            foreach (Pipe p in n.PipesB)
            {
                if (p.intree && p.nA.r != r)
                {
                    Renumber(p.nA, r);
                }
            }
        }

        /// <summary>
        /// Walks the tree from a pressure node and assigns each node its depth and parent pipe;
        /// skipping the parent pipe keeps the walk from going back up.
        /// </summary>
        private static void RenumberInc(Node n, int r)
        {
            n.r = r;
            r++;
            foreach (Pipe pc in n.PipesA)
            {
                if (pc.intree && pc != n.pr)
                {
                    pc.nB.pr = pc;
                    RenumberInc(pc.nB, r);
                }
            }
            foreach (Pipe pc in n.PipesB)
            {
                if (pc.intree && pc != n.pr)
                {
                    pc.nA.pr = pc;
                    RenumberInc(pc.nA, r);
                }
            }
        }

        /// <summary>
        /// Builds a spanning forest in the manner of Kruskal: pipes are taken by rising resistance,
        /// and a pipe joins the tree when its ends carry different component labels. All pressure
        /// nodes share label 0, so they act as one root and no tree pipe links two of them. It
        /// returns true when some non-pressure node has no parent, that is, it is not connected to
        /// any source.
        /// </summary>
        private static bool CreateTree(HCSolverData hcSolverData)
        {
            var pipesSorted = new List<Pipe>(hcSolverData._pipes);

            // With no flows yet, resistance is evaluated at a reference flow of d² * 3600 so that
            // pipes can still be ranked.
            if (hcSolverData._pipes.All(p => p.q == 0.0))
            {
                foreach (Pipe pp in hcSolverData._pipes)
                {
                    pp.w = W(pp, pp.d * pp.d * 3600, hcSolverData);
                }
                pipesSorted.Sort((p1, p2) => p1.w.CompareTo(p2.w));
            }
            else
            {
                foreach (Pipe pp in hcSolverData._pipes)
                {
                    pp.w = W(pp, pp.q, hcSolverData);
                }
                // With flows, pipes are ranked by their local gradient w * |q|, so the pipes with
                // the largest drops end up closing meshes.
                pipesSorted.Sort((p1, p2) => (p1.w * Math.Abs(p1.q)).CompareTo(p2.w * Math.Abs(p2.q)));
            }

            // Non-pressure nodes start with distinct labels from 1, so merging into the smaller
            // label always spreads label 0 outward from the sources.
            int num = 1;
            foreach (Node n in hcSolverData._nodes)
            {
                n.r = n.IsPressureNode ? 0 : num++;
            }

            foreach (Pipe p in hcSolverData._pipes)
            {
                p.intree = false;
            }

            foreach (Pipe p in pipesSorted)
            {
                if (p.nA.r != p.nB.r)
                {
                    p.intree = true;
                    if (p.nA.r < p.nB.r)
                    {
                        Renumber(p.nB, p.nA.r);
                    }
                    else
                    {
                        Renumber(p.nA, p.nB.r);
                    }
                }
            }

            // The component labels are discarded; RenumberInc rewrites r as depth, and every node
            // it does not reach stays at -1.
            foreach (Node n in hcSolverData._nodes)
            {
                n.r = -1;
                n.pr = null;
            }
            foreach (Node n in hcSolverData._nodes)
            {
                if (n.IsPressureNode)
                {
                    RenumberInc(n, 0);
                }
            }
            return hcSolverData._nodes.Any(n => !n.IsPressureNode && n.pr == null);
        }

        /// <summary>
        /// Makes one mesh per non-tree pipe whose start is reached: the pipe plus the two tree
        /// paths from its ends upward until they meet, or until both ends have reached pressure
        /// nodes. Pipes go into PipesAB or PipesBA by whether their direction matches the loop's.
        /// </summary>
        private static IList<Mesh> CreateMeshes(ISubGrid subGrid, HCSolverData hcSolverData)
        {
            IList<Mesh> meshes = new List<Mesh>(hcSolverData._pipes.Count(pc => !pc.intree));

            foreach (Pipe pc in hcSolverData._pipes)
            {
                if (pc.intree)
                {
                    continue;
                }
                if (pc.nA.IsPressureNode || pc.nA.pr != null)
                {
                    Mesh m = new Mesh();
                    m.PipesAB.Add(pc);
                    Node n = pc.nA;
                    Node node = pc.nB;
                    // Climbs from whichever side is deeper, so the two walks meet at the common
                    // ancestor, or both stop at pressure nodes.
                    while (!n.Equals(node) && (!n.IsPressureNode || !node.IsPressureNode))
                    {
                        if (n != null && (node == null || node.r < n.r))
                        {
                            Pipe p;
                            // A pipe followed from its end node toward its start runs with the
                            // loop direction on this side of the walk.
                            if ((p = n.pr).nB == n)
                            {
                                m.PipesAB.Add(p);
                                n = p.nA;
                            }
                            else
                            {
                                m.PipesBA.Add(p);
                                n = p.nB;
                            }
                        }
                        else
                        {
                            Pipe p;
                            // On the other side, a pipe followed from its start toward its end
                            // runs with the loop direction.
                            if ((p = node.pr).nA == node)
                            {
                                m.PipesAB.Add(p);
                                node = p.nB;
                            }
                            else
                            {
                                m.PipesBA.Add(p);
                                node = p.nA;
                            }
                        }
                    }
                    // The pressure difference the loop must balance: 0 when both walks meet at one
                    // node, the source difference when they end at two pressure nodes.
                    m.pp = n.p - node.p;

                    // Only meshes between two pressure nodes can have regulated stations at both
                    // ends.
                    if (hcSolverData._settings.UseRegulators && n.IsPressureNode && node.IsPressureNode)
                    {
                        m.FillStationData(subGrid.Stations, n, node, hcSolverData);
                    }
                    meshes.Add(m);
                }
            }
            return meshes;
        }

        /// <summary>
        /// One loop of pipes with its pressure balance target pp and, for meshes between two
        /// pressure nodes, the regulated stations that set those pressures.
        /// </summary>
        private class Mesh
        {
            public IList<Pipe> PipesAB = new List<Pipe>();
            public IList<Pipe> PipesBA = new List<Pipe>();
            /// <summary>
            /// Starts at MaxValue so an unchecked mesh never counts as converged.
            /// </summary>
            public double perr { get; private set; } = double.MaxValue;
            public double pp;
            public IStation stA;
            public IStation stB;
            public Node nA;
            public Node nB;
            double _qcor;

            /// <summary>
            /// Correction of the Hardy Cross kind: the error is the sum of signed drops along the
            /// loop minus pp, divided by twice the sum of w * |q|. Example: a 20 flow against a 10
            /// flow, both with w 1e-4 and pp 0, give an error of 0.03 and a correction of 5, which
            /// evens both flows to 15.
            /// </summary>
            public double Qcorr()
            {
                double abw = PipesAB.Sum(p => p.w * Math.Abs(p.q) * p.q) - PipesBA.Sum(p => p.w * Math.Abs(p.q) * p.q);
                double awq = PipesAB.Sum(p => p.w * Math.Abs(p.q)) + PipesBA.Sum(p => p.w * Math.Abs(p.q));
                // With no flow in the loop: a zero target means the loop is balanced, otherwise a
                // unit correction starts flow and the error stays at maximum.
                if (awq == 0)
                {
                    if (pp == 0)
                    {
                        perr = 0;
                        _qcor = 0;
                        return _qcor;
                    }
                    else
                    {
                        perr = double.MaxValue;
                        _qcor = 1;
                        return _qcor;
                    }
                }

                perr = abw - pp;
                _qcor = perr / awq / 2;
                return _qcor;
            }

            /// <summary>
            /// Adding the same amount around the loop keeps continuity at every node on it.
            /// </summary>
            public void CorrQ(double q)
            {
                foreach (Pipe ap in PipesAB)
                {
                    ap.q -= q;
                }
                foreach (Pipe ap in PipesBA)
                {
                    ap.q += q;
                }
            }

            /// <summary>
            /// Looks up Normal regulated stations on the two end nodes by comparing node n with the
            /// solver index; nA and nB are kept only when at least one is found.
            /// </summary>
            public void FillStationData(IList<IStation> stations, Node A, Node B, HCSolverData hcSolverData)
            {
                stA = stations.FirstOrDefault(s => s.Calc.IsConnected && s.Calc.Node.n == A.idx && s.Calc.State == Enums.eStationLimited.Normal && s.Regulator != null);
                stB = stations.FirstOrDefault(s => s.Calc.IsConnected && s.Calc.Node.n == B.idx && s.Calc.State == Enums.eStationLimited.Normal && s.Regulator != null);

                if(stA != null || stB != null)
                {
                    nA = A;
                    nB = B;
                    return;
                }
                nA = null;
                nB = null;
            }

            /// <summary>
            /// Sets each end's pressure from its station's flow-dependent set pressure and returns
            /// the new difference; with no stations, the current target is returned without
            /// touching nA or nB, which are null then.
            /// </summary>
            public double CalcPP(double currentpressure, HCSolverData hcSolverData)
            {
                if (stA == null && stB == null)
                {
                    return currentpressure;
                }

                if (stA != null)
                {
                    // Net flow at the node is demand plus pipe outflow minus inflow, the same
                    // balance AdjustQ uses.
                    double netflow = nA.q + nA.PipesA.Sum(p => p.q) - nA.PipesB.Sum(p => p.q);
                    nA.p = ToBara2(stA.Pset(netflow, hcSolverData._settings));
                }

                if (stB != null)
                {
                    double netflow = nB.q + nB.PipesA.Sum(p => p.q) - nB.PipesB.Sum(p => p.q);
                    nB.p = ToBara2(stB.Pset(netflow, hcSolverData._settings));
                }

                // Writing p on the pressure nodes also moves the pressures the tree propagates
                // from them in CalculateNodePressures.
                return nA.p - nB.p;
            }
        }
    }
}
