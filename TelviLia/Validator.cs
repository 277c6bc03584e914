/*
 * Validates a grid model made of sub-grids, workplans and their assets, and reports each finding
 * as a GridError on a caller-supplied ConcurrentQueue instead of throwing. CheckGrid is the main
 * pass: for each sub-grid it runs data checks, then UpdateNodes fills in missing result objects,
 * bounds and nodes, and only after that do the rotation, connectivity, valve and crossing checks
 * read those nodes. Grid-wide station checks run after the loop. The three bool Check methods
 * repeat narrower regulator and material checks for one active sub-grid or for all of them.
 * CheckWorkplans checks workplans in stages and stops after its first stage if the queue holds any
 * Error or Warning. Every enqueue uses errors?., so a null queue still runs all checks and model
 * changes but drops the findings.
 */
using ZaldeRex;
using ZaldeRex.Enums;
using ZaldeRex.Green;
using ZaldeRex.Operations;
using EllaDex;
using TelviLia.Properties;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace TelviLia
{
    /// <summary>
    /// A static class whose only field is the date format constant. All state the checks read or
    /// change lives in the grid objects passed in, and most checks change nothing: UpdateNodes and
    /// the profile and temperature checks (which re-sort value lists) are the exceptions.
    /// </summary>
    public static class Validator
    {
        /// <summary>
        /// Format for the first and last timestamps in the profile messages. TestYearTemperatures
        /// declares a local constant with the same value, which hides this field inside that
        /// method.
        /// </summary>
        private const string dts = "dd-MMM-yyyy HH:mm"; // datetime style

        /// <summary>
        /// fullCheck adds the pairwise pipe crossing test, whose cost grows with the square of the
        /// pipe count in a sub-grid. rotateValves writes a rotation angle into each valve's result.
        /// The order inside the loop matters: UpdateNodes must run before the rotation,
        /// TestConnectivity, TestValves and the crossing test, because they dereference Calc,
        /// Calc.Node, Node1, Node2 and Bounds, which UpdateNodes creates when they are missing.
        /// </summary>
        public static void CheckGrid(IGrid grid,
                                bool fullCheck,
                                bool rotateValves,
                                ConcurrentQueue<IGridError> errors)
        {

            // Converted once because every distance comparison below works in millimetres. For
            // example, a tolerance of 0.01 m becomes 10 mm.
            double tol_mm = grid.CapacityOptions.ConnectivityTolerance_m * 1000; // connectivity tolreance in mm
            // The coordinate system is passed on to every QuadTree, to the pipe bounds rectangles
            // and to the coordinate conversion in the crossing test.
            eCoordinateSystem cs = grid.CapacityOptions.CS;

            // On a grid with no sub-grids this only queues a warning. The loop then does nothing,
            // but the grid-wide checks after it still run.
            TestForPresenceOfSubGrids(grid, errors);

            foreach (ISubGrid subGrid in grid.SubGrids)
            {
                // These first checks only read the sub-grid and enqueue findings, so their order
                // among themselves does not change the result.
                TestForPresenceOfMaterials(errors, subGrid);
                TestForMaterialsWithDiameterOfZeroOrLess(errors, subGrid);
                TestRegulators(errors, subGrid);
                // TestRegulators above runs for every sub-grid, but checking each station's
                // regulator, Vp_ref and set pressure happens only when the capacity options enable
                // regulators.
                if (grid.CapacityOptions.UseRegulators)
                {
                    TestStationsForCorrectUseOfRegulators(errors, subGrid);
                }
                TestForPresenceOfOpenStations(errors, subGrid);
                TestPipes(errors, tol_mm, subGrid);

                // materialen?
                if (subGrid.Materials.Count > 0)
                {
                    // Diameter problems are reported only when the sub-grid defines materials.
                    // With an empty list, TestForPresenceOfMaterials has already warned and pipes
                    // keep a null Material, which this check skips.
                    TestForPipesWithDiameterZeroOrLess(errors, subGrid.Pipelines);
                }

                // Fills in missing result objects, pipe bounds and nodes for this sub-grid. The
                // steps below depend on them, so this call cannot be moved later.
                UpdateNodes(subGrid, tol_mm, cs);

                if (rotateValves)
                {
                    // calculate the valve angle in radians required to render the valves (iconvisuals)
                    foreach (IValve valve in subGrid.Valves)
                    {
                        // Uses the node tolerance in millimetres, so valves are placed with the
                        // same tolerance that UpdateNodes used when it snapped them to nodes.
                        valve.Calc.RotationAngle = subGrid.CalcRotationAngle(valve, tol_mm);
                    }
                }

                TestConnectivity(errors, subGrid);

                TestValves(errors, subGrid);

                // This check and the two profile checks below sort their value lists by time and
                // assign the sorted list back, so they reorder data in the model as a side effect.
                TestYearTemperatures(errors, subGrid);

                CheckFlowProfiles(errors, subGrid.FlowProfiles);

                CheckPressureProfiles(errors, subGrid.PressureProfiles);
                // now only for pipes in same grid - not those in test_grid
                if (fullCheck)
                {
                    // Runs only when fullCheck is set, and only compares pipes within this
                    // sub-grid. The municipality and NomPresId go into the message text as its
                    // last two arguments.
                    TestForCrossingAndTouchingPipes(errors,
                                                           subGrid.Pipelines,
                                                           tol_mm,
                                                           cs,
                                                           subGrid.Municipality,
                                                           subGrid.NomPresId);
                }

            }

            // These three checks look across sub-grids, so they run after the loop has given every
            // station a result and a node.
            TestSubGridsSortingAndStationsPressure(grid, errors);
            TestForStationsWithIdenticalPositions(grid, errors, tol_mm, cs);
            // Reads station.Calc.Parent, so it needs the station results that UpdateNodes creates
            // for stations that had none.
            TestForStationsWithoutNodeInUpstreamSubGrid(grid, errors, tol_mm, cs);

        }


        /// <summary>
        /// A sub-grid is checked when no active sub-grid is given, when it is the active one, or
        /// when UseAllSubgrids is set. Only regulators that at least one station in the same
        /// sub-grid references are checked; unused regulators are skipped. Any failing flow table
        /// enqueues an Error and makes the result false, and the loop keeps going so every failure
        /// is reported.
        /// </summary>
        public static bool CheckRegulatorValvePositionFlowTables(IGrid grid, ICapacityOptions settings, ISubGrid activeSubGrid, ConcurrentQueue<IGridError> errors)
        {
            bool result = true;
            foreach (ISubGrid subGrid in grid.SubGrids)
            {
                if (activeSubGrid == null || subGrid == activeSubGrid || settings.UseAllSubgrids)
                {
                    foreach (IRegulator regulator in subGrid.Regulators)
                    {
                        // Any is evaluated first, so CheckValvePositionFlowTable is called only
                        // for regulators in use.
                        if (subGrid.Stations.Any(s => s.Regulator == regulator) && !regulator.CheckValvePositionFlowTable())
                        {
                            if (!regulator.CheckValvePositionFlowTable())
                            {
                                errors?.Enqueue(new GridError(GridErrorLevel.Error,
                                                                     GeoPointD.Invalid,
                                                                     String.Format(Messages.Grid32, regulator.Name, subGrid.Municipality, subGrid.NomPresId)));
                                result = false;
                            }
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Uses the same sub-grid selection as CheckRegulatorValvePositionFlowTables. A station
        /// counts only if it has a regulator and its set pressure is strictly above its nominal
        /// inlet pressure. For example, Pset_Pa 110000 against Pinnom_Pa 100000 enqueues an Error,
        /// while equal values pass. The Error level differs from the Warning that
        /// TestStationsForCorrectUseOfRegulators queues for the same comparison.
        /// </summary>
        public static bool CheckRegulatorInletPressures(IGrid grid, ICapacityOptions settings, ISubGrid activeSubGrid, ConcurrentQueue<IGridError> errors)
        {
            bool result = true;
            foreach (ISubGrid subGrid in grid.SubGrids)
            {
                if (activeSubGrid == null || subGrid == activeSubGrid || settings.UseAllSubgrids)
                {
                    foreach (IStation station in subGrid.Stations)
                    {
                        if (station.Regulator != null && station.Pset_Pa > station.Pinnom_Pa)
                        {
                            errors?.Enqueue(new GridError(GridErrorLevel.Error,
                                                             GeoPointD.Invalid,
                                                             String.Format(Messages.Grid33, station.Name, subGrid.Municipality, subGrid.NomPresId)));
                            result = false;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the same sub-grid selection as the two methods above. Each pipeline with a null
        /// Material gets its own Warning, but the result is set to false once per affected
        /// sub-grid. An empty result keeps the true value.
        /// </summary>
        public static bool CheckPipelineMaterialDiameters(IGrid grid, ICapacityOptions settings, ISubGrid activeSubGrid, ConcurrentQueue<IGridError> errors)
        {
            bool result = true;
            foreach (ISubGrid subGrid in grid.SubGrids)
            {
                if (activeSubGrid == null || subGrid == activeSubGrid || settings.UseAllSubgrids)
                {
                    // This is a deferred LINQ query, so Any and the foreach each re-run the Where
                    // over the pipelines.
                    IEnumerable<(string code, string name)> pls = subGrid.Pipelines.Where(p => p.Material == null)
                                                                            .Select(p => (p.Code, p.Name));

                    if (pls.Any())
                    {
                        foreach (var pl in pls)
                        {
                            errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                            GeoPointD.Invalid,
                                                            String.Format(Messages.Grid35, pl.code, pl.name)));
                        }
                        result = false;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Works through the sub-grids from lowest to highest nominal pressure and carries a list
        /// of stations seen so far. When it reaches a sub-grid, it adds that sub-grid's pipe end
        /// points to one shared tree. It then drops carried stations from strictly lower-pressure
        /// parents whose position the tree finds. At the end, stations still carried are reported
        /// as Info, except those whose parent has the highest nominal pressure. Example with levels
        /// of 10000 Pa and 400000 Pa: the 10000 Pa stations are carried, then matched against the
        /// 400000 Pa pipe ends, and those with no match are reported.
        /// </summary>
        private static void TestForStationsWithoutNodeInUpstreamSubGrid(IGrid grid,
                                                                ConcurrentQueue<IGridError> errors,
                                                                double tol_mm,
                                                                eCoordinateSystem cs)
        {
            // asset problems are not discovered in this method. see TestSubGrids...

            if (grid == null || grid.SubGrids == null || grid.SubGrids.Count == 0)
            {
                return;
            }

            // The highest nominal pressure decides which sub-grid seeds the tree and which
            // stations are never reported.
            double pnommax = grid.SubGrids.Max(x => x.NominalPressure_Pa);

            // When several sub-grids share the maximum pressure, First picks the earliest in list
            // order. All of them are still excluded from reporting at the HashSet below.
            var sg1stlevel = grid.SubGrids.Where(x => x.NominalPressure_Pa == pnommax).First();

            QuadTree gqt = new QuadTree(cs, sg1stlevel) { Tolerance = tol_mm };

            List<IStation> stts = new List<IStation>();

            // The tree is never cleared, so at each level a carried station is looked up among the
            // end points of every level added so far, not only the current one.
            foreach (ISubGrid sg in grid.SubGrids.OrderBy(x => x.NominalPressure_Pa))
            {
                // End points are added only once some station is carried. While no station has
                // been seen yet, levels contribute nothing to the tree.
                if (stts.Count > 0)
                {
                    foreach (IPipeline pl in sg.Pipelines)
                    {
                        // Invalid and Waypoint pipelines never supply end points. OutsideModel
                        // pipelines supply them only when the UseProjected option is set.
                        if (pl.State != ePipelineState.Invalid && pl.State != ePipelineState.Waypoint)
                        {
                            if (pl.State != ePipelineState.OutsideModel || grid.CapacityOptions.UseProjected)
                            {
                                // Only the first and last coordinate are added. A station lying on
                                // an inner vertex of an upstream pipe therefore does not count as
                                // matched.
                                gqt.Add(pl.Coordinates.First());
                                gqt.Add(pl.Coordinates.Last());
                            }
                        }
                    }

                    // The pressure condition is checked first, so Find runs only for stations
                    // whose parent is at a lower pressure than the current sub-grid.
                    stts.RemoveAll(ss => ss.Calc.Parent.NominalPressure_Pa < sg.NominalPressure_Pa && (gqt.Find(ss.Position) != null));
                }
                // This sub-grid's stations are added after the removal step, so they are only
                // tested against higher-pressure levels visited later.
                stts.AddRange(sg.Stations);
            }
            HashSet<ISubGrid> sgs = new HashSet<ISubGrid>(grid.SubGrids.Where(x => x.NominalPressure_Pa != pnommax));

            // Filters the remaining stations down to those whose parent is not at the maximum
            // pressure.
            var debug = stts.Where(s => sgs.Contains(s.Calc.Parent));

            foreach (var s in debug)
            {
                errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                s.Position,
                                                String.Format(Messages.Grid31, s.Code, s.Calc.Parent.Municipality, s.Calc.Parent.NomPresId)));

            }
        }



        /// <summary>
        /// Puts every station of every sub-grid into one tree with the connectivity tolerance. A
        /// station is reported when adding its position leaves gqt.Count unchanged, meaning the
        /// tree did not store it as a new point. The first station at a spot is not reported; the
        /// second and each later one are, even when they belong to different sub-grids.
        /// </summary>
        private static void TestForStationsWithIdenticalPositions(IGrid grid,
                                                                ConcurrentQueue<IGridError> errors,
                                                                double tol_mm,
                                                                eCoordinateSystem cs)
        {
            // asset problems are not discovered in this method. see TestSubGrids...

            if (grid == null || grid.SubGrids == null || grid.SubGrids.Count == 0)
            {
                return;
            }

            // The tree is built for the first sub-grid, yet it then takes positions from all
            // sub-grids.
            QuadTree gqt = new QuadTree(cs, grid.SubGrids.FirstOrDefault()) { Tolerance = tol_mm };

            foreach (ISubGrid sg in grid.SubGrids)
            {
                foreach (IStation stt in sg.Stations)
                {

                    int count1 = gqt.Count;
                    gqt.Add(stt.Position);

                    if (count1 == gqt.Count)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Info, stt.Position,
                                                         String.Format(Messages.Grid30, stt.Code, sg.Municipality, sg.NomPresId)));
                    }
                }
            }
        }

        /// <summary>
        /// Reports each station whose set pressure falls outside 80% to 120% of its sub-grid's
        /// nominal pressure. For example, at a nominal 100000 Pa the accepted band is 80000 to
        /// 120000 Pa, so 125000 Pa gets an Info and 120000 Pa does not.
        /// </summary>
        private static void TestSubGridsSortingAndStationsPressure(IGrid grid,
                                                                    ConcurrentQueue<IGridError> errors)
        {
            foreach (ISubGrid sg in grid.SubGrids)
            {
                foreach (IStation stt in sg.Stations)
                {
                    if (stt.Pset_Pa < 0.8 * sg.NominalPressure_Pa || stt.Pset_Pa > 1.2 * sg.NominalPressure_Pa)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Info, stt.Position,
                                                                    string.Format(Messages.Grid29, stt.Code, sg.Municipality, sg.NomPresId)));
                    }
                }
            }
        }


        /// <summary>
        /// Compares every pipeline with every other one whose bounds overlap and that shares no
        /// node with it. The node test compares references, which also excludes the pipe itself.
        /// Each unordered pair is visited twice, once in each role, so one pair can be reported
        /// twice. The touching test wins over the crossing test: a pair whose end point lies within
        /// tolerance is never also reported as crossing.
        /// </summary>
        private static void TestForCrossingAndTouchingPipes(ConcurrentQueue<IGridError> errors,
                                                           IList<IPipeline> pipelines,
                                                           double tol_mm,
                                                           eCoordinateSystem cs,
                                                           string m1,
                                                           string m2)
        {

            foreach (IPipeline pl1 in pipelines)
            {
                // Bounds intersection is a cheap filter before the distance and crossing tests. It
                // relies on UpdateNodes having filled in empty bounds.
                foreach (IPipeline pl2 in pipelines.Where(qq => qq.Bounds.IntersectsWith(pl1.Bounds) && // performance
                                                                   qq.Calc.Node1 != pl1.Calc.Node1 &&
                                                                   qq.Calc.Node1 != pl1.Calc.Node2 &&
                                                                   qq.Calc.Node2 != pl1.Calc.Node1 &&
                                                                   qq.Calc.Node2 != pl1.Calc.Node2))
                {

                    // distance from node 1 and node 2 to pl1

                    if (PipelineUtilities.DistanceToPoint(pl1.Coordinates, pl2.Coordinates.First()) < tol_mm ||
                        PipelineUtilities.DistanceToPoint(pl1.Coordinates, pl2.Coordinates.Last()) < tol_mm)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                        pl1.Position,
                                                        string.Format(Messages.Grid47, pl1.Code, pl2.Code, m1, m2)));
                    }
                    else if (GeoUtils.Crossing(pl1.Coordinates.Select(x => x.ToCS(cs)).ToArray(),
                                                pl2.Coordinates.Select(x => x.ToCS(cs)).ToArray()))
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                        pl1.Position,
                                                        string.Format(Messages.Grid48, pl1.Code, pl2.Code, m1, m2)));

                    }

                }
            }
        }


        /// <summary>
        /// Empty series get an Info and are skipped. Otherwise the values are sorted by UTC,
        /// written back to the model, and the first and last timestamps are reported as Info. Then
        /// each gap between neighbours is checked against a 30 to 90 minute window, with both ends
        /// allowed. For example, 10:00 then 11:30 passes, while 10:00 then 11:31 is reported with
        /// the earlier time, 10:00. Two equal timestamps give a 0 minute gap and are reported too.
        /// </summary>
        private static void TestYearTemperatures(ConcurrentQueue<IGridError> errors,
                                                                ISubGrid subGrid)
        {
            const string dts = "dd-MMM-yyyy HH:mm"; // datetime style

            foreach (IYearTemperatures cons in subGrid.YearTemperatures)
            {
                if (cons.YearTemperatureValues.Count == 0)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                         GeoPointD.Invalid,
                                                         string.Format(Messages.Grid22, cons.Name)));
                    continue;
                }
                // sort values first
                cons.YearTemperatureValues = cons.YearTemperatureValues.OrderBy(x => x.UTC).ToList();

                // test for first and last date
                errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                     GeoPointD.Invalid,
                                                     string.Format(Messages.Grid23,
                                                                 cons.Name,
                                                                 cons.YearTemperatureValues[0].UTC.ToString(dts),
                                                                 cons.YearTemperatureValues.Last().UTC.ToString(dts))));

                // test for 24 values

                IYearTemperatureValue ptv = cons.YearTemperatureValues.First();
                foreach (IYearTemperatureValue tv in cons.YearTemperatureValues.Skip(1))
                {
                    if ((tv.UTC - ptv.UTC).TotalMinutes < 30 || (tv.UTC - ptv.UTC).TotalMinutes > 90)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                             GeoPointD.Invalid,
                                                             string.Format(Messages.Grid24,
                                                                         cons.Name,
                                                                         ptv.UTC.ToString(dts))));
                    }
                    // The previous value moves forward on every step, so each reported gap names
                    // the value before it.
                    ptv = tv;
                }
            }
        }

        /// <summary>
        /// Both loops read counters on each valve's result node, so UpdateNodes must have given
        /// every valve a node first. The first loop queues exactly one message for each valve whose
        /// np is not 2: one message for 0, one for 1, and a third for any other value, such as 3.
        /// The second loop checks nv, ns and nc separately, so one valve can get up to three more
        /// messages.
        /// </summary>
        private static void TestValves(ConcurrentQueue<IGridError> errors,
                                                    ISubGrid subGrid)
        {
            // valves
            foreach (IValve vv in subGrid.Valves.Where(vv => vv.Calc.Node.np != 2))
            {
                switch (vv.Calc.Node.np)
                {
                    case 0: errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                                vv.Position,
                                                                string.Format(Messages.Grid40, vv.Code, subGrid.Municipality))); break;

                    case 1: errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                                vv.Position,
                                                                string.Format(Messages.Grid41, vv.Code, subGrid.Municipality))); break;

                    default: errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                                vv.Position,
                                                                string.Format(Messages.Grid42, vv.Code, subGrid.Municipality))); break;
                }
            }

            // valves properties
            foreach (IValve vv in subGrid.Valves.Where(vv => vv.Calc.Node.nv != 1 || vv.Calc.Node.ns != 0 || vv.Calc.Node.nc != 0))
            {
                // niet aan valve
                if (vv.Calc.Node.nv != 1)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                     vv.Position,
                                                     string.Format(Messages.Grid43, vv.Code, subGrid.Municipality)));
                }
                // aan station
                if (vv.Calc.Node.ns != 0)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                     vv.Position,
                                                     string.Format(Messages.Grid45, vv.Code, subGrid.Municipality)));
                }
                // aan consument
                if (vv.Calc.Node.nc != 0)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                     vv.Position,
                                                     string.Format(Messages.Grid46, vv.Code, subGrid.Municipality)));
                }

            }
        }


        /// <summary>
        /// Reads the same node counters for stations and node consumers. A station with np equal to
        /// 0 and an ns other than 1 gets both of the first two messages. A consumer is flagged for
        /// np 0, for any nv other than 0, and for an nc above 1, each as its own Info.
        /// </summary>
        private static void TestConnectivity(ConcurrentQueue<IGridError> errors,
                                                            ISubGrid sg)
        {
            // stations
            foreach (IStation ss in sg.Stations.Where(ss => ss.Calc.Node.np == 0))
            {
                errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                    ss.Position,
                                                    string.Format(Messages.Grid36, ss.Code, sg.Municipality)));
            }
            foreach (IStation ss in sg.Stations.Where(ss => ss.Calc.Node.nv != 0 || ss.Calc.Node.ns != 1))
            {
                errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                    ss.Position,
                                                    string.Format(Messages.Grid37, ss.Code, sg.Municipality)));
            }

            // consumers
            foreach (INodeConsumer nn in sg.Consumers.Where(nn => nn.Calc.Node.np == 0))
            {
                errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                    nn.Position,
                                                    string.Format(Messages.Grid38, nn.Code, sg.Municipality)));
            }
            foreach (INodeConsumer nn in sg.Consumers.Where(nn => nn.Calc.Node.nv != 0))
            {
                errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                    nn.Position,
                                                    string.Format(Messages.Grid39, nn.Code, sg.Municipality)));
            }

            foreach (INodeConsumer nn in sg.Consumers.Where(nn => nn.Calc.Node.nc > 1))
            {
                errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                    nn.Position,
                                                    string.Format(Messages.Grid44, nn.Code, sg.Municipality)));
            }
        }


        /// <summary>
        /// Makes sure every object in the sub-grid has a result object and, where the checks need
        /// one, a node. It uses ??= and null tests, so objects that already have these are left
        /// alone and a second call changes nothing already set. The tree from an earlier result is
        /// reused when there is one, so new nodes can merge with nodes already created. Otherwise a
        /// new tree is built with the same tolerance.
        /// </summary>
        private static void UpdateNodes(ISubGrid sg,
                                             double tol_mm,
                                             eCoordinateSystem cs)
        {
            // update nodes
            QuadTree qqtree;
            if (sg.Result != null && sg.Result.Qtree != null)
            {
                // reuse the previous Qtree
                qqtree = sg.Result.Qtree;
            }
            else
            {
                qqtree = new QuadTree(cs, sg) { Tolerance = tol_mm };
            }

            foreach (IPipeline pipe in sg.Pipelines)
            {
                // update the boundaries
                if (pipe.Bounds.IsEmpty)
                {
                    pipe.Bounds = new GeoRectangleD(pipe.Coordinates, cs);
                    sg.Bounds = GeoRectangleD.Union(sg.Bounds, pipe.Bounds);
                }

                // sometimes we have geography without any calculation
                pipe.Calc ??= new MainResult(sg);

                // sometimes the assets have been synchronized well
                if (pipe.Calc.Node1 == null || pipe.Calc.Node2 == null)
                {
                    pipe.Calc.Node1 = qqtree.AddFromPipe(pipe.Coordinates.First());
                    pipe.Calc.Node1.lp.Add(pipe);
                    pipe.Calc.Node2 = qqtree.AddFromPipe(pipe.Coordinates.Last());
                    pipe.Calc.Node2.lp.Add(pipe);
                }
            }

            // for the case of a new model, create (empty) results from all objects
            foreach (IStation station in sg.Stations)
            {
                // A new station result starts as OnNominal for an Open station and as slInvalid
                // otherwise. An existing result keeps its state.
                station.Calc ??= new StationResult(sg) { State = station.State == eStationState.Open ? eStationLimited.OnNominal : eStationLimited.slInvalid };

                station.Calc.Node ??= qqtree.AddFromStation(station.Position);
            }
            foreach (IValve valve in sg.Valves)
            {
                valve.Calc ??= new ValveResult(sg);

                valve.Calc.Node ??= qqtree.AddFromValve(valve.Position);
            }
            foreach (INodeConsumer consumer in sg.Consumers)
            {
                consumer.Calc ??= new NodeConsumerResult(sg);

                consumer.Calc.Node ??= qqtree.AddFromNodeConsumer(consumer.Position);
            }

            // Profile consumers and height nodes get only a result object. No node is created for
            // them here.
            foreach (IProfileConsumer consumer in sg.ProfileConsumers)
            {
                consumer.Calc ??= new ProfileConsumerResult(sg);
            }

            foreach (IHeightNode hn in sg.HeightNodes)
            {
                hn.Calc ??= new HeightNodeResult(sg);
            }

        }

        /// <summary>
        /// Each pipe can get up to three separate warnings. One is for a length of zero or less.
        /// Another is for end points that lie no more than twice the tolerance apart; for example,
        /// a 10 mm tolerance flags ends within 20 mm. The third is for a missing material, but only
        /// when the sub-grid defines materials.
        /// </summary>
        private static void TestPipes(ConcurrentQueue<IGridError> errors,
                                                    double tol_mm,
                                                    ISubGrid subGrid)
        {
            double tol2 = tol_mm * 2;

            foreach (IPipeline pipe in subGrid.Pipelines)
            {
                // length was not properly defined
                if (pipe.Length_m <= 0.0)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                     pipe.Position,
                                                     string.Format(Messages.Grid06, pipe.Code, subGrid.Municipality)));
                }

                if (Conversion.Distance_mm(pipe.Coordinates.First(), pipe.Coordinates.Last()) <= tol2)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                     pipe.Position,
                                                     string.Format(Messages.Grid51, pipe.Code, subGrid.Municipality)));

                }

                // material undefined
                if (subGrid.Materials.Count > 0)
                {
                    if (pipe.Material == null)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                         pipe.Position,
                                                         String.Format(Messages.Grid08, pipe.Code, subGrid.Municipality)));
                    }
                }
            }
        }

        /// <summary>
        /// Also warns when the sub-grid has no stations at all, because Any on an empty list is
        /// false.
        /// </summary>
        private static void TestForPresenceOfOpenStations(ConcurrentQueue<IGridError> errors,
                                                                        ISubGrid subGrid)
        {
            if (!subGrid.Stations.Any(s => s.State == eStationState.Open))
            {
                errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                      GeoPointD.Invalid,
                                                      string.Format(Messages.Grid05, subGrid.Municipality)));
            }
        }

        /// <summary>
        /// Each station is checked three times, independently: for a missing regulator, for a
        /// Vp_ref exactly equal to 0.0, and for a set pressure above the nominal inlet pressure. A
        /// station can get up to three warnings.
        /// </summary>
        private static void TestStationsForCorrectUseOfRegulators(ConcurrentQueue<IGridError> errors,
                                                                                ISubGrid subGrid)
        {
            foreach (IStation stat in subGrid.Stations)
            {
                if (stat.Regulator == null)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                       stat.Position,
                                                       String.Format(Messages.Grid18, stat.Code, subGrid.Municipality)));

                }

                if (stat.Vp_ref == 0.0)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                       stat.Position,
                                                       String.Format(Messages.Grid19, stat.Code, subGrid.Municipality)));
                }

                // Pset_Pa > Pinnom_Pa
                if (stat.Pset_Pa > stat.Pinnom_Pa)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                      stat.Position,
                                                      String.Format(Messages.Grid20, stat.Code, subGrid.Municipality)));
                }
            }
        }

        /// <summary>
        /// Regulators with a positive KG skip both nominal-value checks, so only the flow table
        /// check applies to them. With KG of zero or less, a Warning is queued if the nominal
        /// capacity or the inlet pressure is not positive. A separate Info is queued if the inlet
        /// pressure is not above the outlet pressure. For example, KG 0 with inlet and outlet both
        /// at 100000 Pa gives only the Info.
        /// </summary>
        private static void TestRegulators(ConcurrentQueue<IGridError> errors,
                                                            ISubGrid subGrid)
        {
            foreach (IRegulator reg in subGrid.Regulators)
            {
                // test of de cap regelafsluiter in orde is
                if (!reg.CheckValvePositionFlowTable())
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                               GeoPointD.Invalid,
                                                               String.Format(Messages.Grid16,
                                                                           reg.Name,
                                                                           subGrid.Municipality, subGrid.NomPresId)));
                }

                if (reg.KG <= 0)
                {
                    if (reg.NominalCapacity_m3h <= 0 || reg.NominalInletPressure_Pa <= 0)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                            GeoPointD.Invalid,
                                                            String.Format(Messages.Grid17,
                                                                        reg.Name,
                                                                        subGrid.Municipality, subGrid.NomPresId)));
                    }
                }

                // nominal pressures
                if (reg.KG <= 0 && reg.NominalInletPressure_Pa <= reg.NominalOutletPressure_Pa)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                              GeoPointD.Invalid,
                                                              String.Format(Messages.Grid11,
                                                                          reg.Name,
                                                                          subGrid.Municipality, subGrid.NomPresId)));
                }

            }
        }

        /// <summary>
        /// Each material with a diameter of zero or less gets its own Info.
        /// </summary>
        private static void TestForMaterialsWithDiameterOfZeroOrLess(ConcurrentQueue<IGridError> errors,
                                                                                    ISubGrid subGrid)
        {
            foreach (IMaterialDiameter md in subGrid.Materials.Where(md => md.Diameter_m <= 0.0))
            {
                errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                           GeoPointD.Invalid,
                                                           string.Format(Messages.Grid04, md.Name, subGrid.Municipality)));
            }
        }

        /// <summary>
        /// An empty material list also turns off the material checks in TestPipes and the pipe
        /// diameter check in CheckGrid.
        /// </summary>
        private static void TestForPresenceOfMaterials(ConcurrentQueue<IGridError> errors,
                                                                     ISubGrid subGrid)
        {
            if (subGrid.Materials.Count == 0)
            {
                errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                      GeoPointD.Invalid,
                                                      String.Format(Messages.Grid03, subGrid.Municipality)));
            }
        }

        /// <summary>
        /// Unlike the grid-wide tests, this one does not check grid or SubGrids for null.
        /// </summary>
        private static void TestForPresenceOfSubGrids(IGrid grid,
                                                                    ConcurrentQueue<IGridError> errors)
        {
            if (grid.SubGrids.Count == 0)
            {
                errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                        GeoPointD.Invalid,
                                                        Messages.Grid01));
            }
        }

        /// <summary>
        /// Queues at most one warning for the whole list, however many pipes match. Pipes with no
        /// material are ignored.
        /// </summary>
        public static void TestForPipesWithDiameterZeroOrLess(ConcurrentQueue<IGridError> errors,
                                                                    IList<IPipeline> pipeLines)
        {
            if (pipeLines.Any(p => p.Material != null && p.Material.Diameter_m <= 0.0))
            {
                errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                           GeoPointD.Invalid,
                                                           Messages.Grid09));
            }
        }


        /// <summary>
        /// Profiles with UseDays set are checked only for empty DayDefinitions and Days lists, then
        /// skipped. All others follow the same steps as TestYearTemperatures: empty lists are
        /// reported and skipped, the values are sorted and written back, the first and last dates
        /// are reported, and gaps outside 30 to 90 minutes are flagged with the earlier timestamp.
        /// </summary>
        private static void CheckFlowProfiles(ConcurrentQueue<IGridError> errors,
                                                            IList<IProfile> profiles)
        {
            foreach (IProfile profile in profiles)
            {
                if (profile.UseDays)
                {

                    if (profile.DayDefinitions.Count == 0)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                               GeoPointD.Invalid,
                                                               String.Format(Messages.Grid49, profile.Name)));

                    }

                    if (profile.Days.Count == 0)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                         GeoPointD.Invalid,
                                                         String.Format(Messages.Grid50, profile.Name)));
                    }
                    continue;
                }

                // sort it
                if (profile.ProfileValues.Count == 0)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                         GeoPointD.Invalid,
                                                         string.Format(Messages.Grid25, profile.Name)));
                    continue;
                }

                ((Profile)profile).ProfileValues = profile.ProfileValues.OrderBy(x => x.dateUTC).ToList();

                // test for first and last date
                errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                     GeoPointD.Invalid,
                                                     string.Format(Messages.Grid26,
                                                                 profile.Name,
                                                                 profile.ProfileValues[0].dateUTC.ToString(dts),
                                                                 profile.ProfileValues.Last().dateUTC.ToString(dts))));

                // test for 24 values

                IProfileValue ptv = profile.ProfileValues.First();
                foreach (IProfileValue tv in profile.ProfileValues.Skip(1))
                {
                    if ((tv.dateUTC - ptv.dateUTC).TotalMinutes < 30 || (tv.dateUTC - ptv.dateUTC).TotalMinutes > 90)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                             GeoPointD.Invalid,
                                                             String.Format(Messages.Grid27,
                                                                         profile.Name,
                                                                         ptv.dateUTC.ToString(dts))));
                    }
                    ptv = tv;
                }
            }
        }

        /// <summary>
        /// Same logic and same message keys as CheckFlowProfiles. Findings from the two are told
        /// apart only by the profile name in the text.
        /// </summary>
        private static void CheckPressureProfiles(ConcurrentQueue<IGridError> errors,
                                                                IList<IProfile> profiles)
        {
            foreach (IProfile profile in profiles)
            {

                if (profile.UseDays)
                {

                    if (profile.DayDefinitions.Count == 0)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                               GeoPointD.Invalid,
                                                               String.Format(Messages.Grid49, profile.Name)));

                    }

                    if (profile.Days.Count == 0)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                         GeoPointD.Invalid,
                                                         String.Format(Messages.Grid50, profile.Name)));
                    }
                    continue;
                }

                // sort it
                if (profile.ProfileValues.Count == 0)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                         GeoPointD.Invalid,
                                                         string.Format(Messages.Grid25, profile.Name)));
                    continue;
                }
                ((Profile)profile).ProfileValues = profile.ProfileValues.OrderBy(x => x.dateUTC).ToList();

                // test for first and last date
                errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                     GeoPointD.Invalid,
                                                     string.Format(Messages.Grid26,
                                                                 profile.Name,
                                                                 profile.ProfileValues[0].dateUTC.ToString(dts),
                                                                 profile.ProfileValues.Last().dateUTC.ToString(dts))));

                // test for 24 values
                IProfileValue ptv = profile.ProfileValues[0];
                foreach (IProfileValue tv in profile.ProfileValues.Skip(1))
                {
                    if ((tv.dateUTC - ptv.dateUTC).TotalMinutes < 30 || (tv.dateUTC - ptv.dateUTC).TotalMinutes > 90)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Info,
                                                             GeoPointD.Invalid,
                                                             String.Format(Messages.Grid27,
                                                                         profile.Name,
                                                                         ptv.dateUTC.ToString(dts))));
                    }
                    ptv = tv;
                }
            }
        }

        /// <summary>
        /// Runs in stages. First, workplans other than those with Code "****" or Name "Operator"
        /// are checked for parent and asset membership. If the queue then holds any Error or
        /// Warning, the method returns. Later stages check every workplan, including those two, for
        /// asset matching, action data, materials, timing, repeated and overlapping actions, and
        /// distance to target assets. All findings are Warnings except the out-of-order scheduling
        /// notice, which is Debug.
        /// </summary>
        public static void CheckWorkplans(IGrid grid, ConcurrentQueue<IGridError> errors)
        {
            // Called before any action's Asset or Parent is read below.
            grid.SetAssets();

            // no GridErrorLevel.Errors
            foreach (IWorkplan wp in grid.Workplans.Where(wp => !wp.Code.Equals("****") && !wp.Name.Equals("Operator")))
            {
                // A workplan with no parent is not reported here. Only a parent that is not among
                // the grid's sub-grids is.
                if (wp.Parent != null && !grid.SubGrids.Contains(wp.Parent))
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Warning, wp.Position, string.Format(Messages.WpCheck02, wp.Code, wp.Parent?.Municipality)));
                }

                foreach (IWorkplanAction action in wp.Actions)
                {
                    // Flags an action whose Parent is not the workplan that lists it.
                    if (action.Parent != wp)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Warning, action.Position, string.Format(Messages.WpCheck03, action.Ad, wp.Code, action.Parent?.Code)));
                    }
                    // Gasbag, Bypass, Leak and Pipesplit assets are left out of the membership
                    // check. For stations, valves and profile consumers, the parent sub-grid taken
                    // from the asset's own result must contain the asset.
                    if (action.Asset != null &&
                        action.Asset is not Gasbag &&
                        action.Asset is not Bypass &&
                        action.Asset is not Leak &&
                        action.Asset is not Pipesplit)
                    {
                        if (action.Asset is IStation station)
                        {
                            if (!(station.Calc?.Parent).ContainsAsset(action.Asset))
                            {
                                errors?.Enqueue(new GridError(GridErrorLevel.Warning, action.Position, string.Format(Messages.WpCheck04, action.Ad, wp.Code, action.Asset.Code)));
                            }
                        }
                        if (action.Asset is IValve valve)
                        {
                            if (!(valve.Calc?.Parent).ContainsAsset(action.Asset))
                            {
                                errors?.Enqueue(new GridError(GridErrorLevel.Warning, action.Position, string.Format(Messages.WpCheck04, action.Ad, wp.Code, action.Asset.Code)));
                            }
                        }
                        if (action.Asset is IProfileConsumer consumer)
                        {
                            if (!(consumer.Calc?.Parent).ContainsAsset(action.Asset))
                            {
                                errors?.Enqueue(new GridError(GridErrorLevel.Warning, action.Position, string.Format(Messages.WpCheck04, action.Ad, wp.Code, action.Asset.Code)));
                            }
                        }
                    }
                }
            }

            // if problems are found in the loop above, we return to show the user first those
            if (errors != null && errors.Any(x => x.Severity == GridErrorLevel.Error || x.Severity == GridErrorLevel.Warning))
            {
                return;
            }


            foreach (IWorkplan wp in grid.Workplans)
            {
                foreach (IWorkplanAction action in wp.Actions)
                {
                    // A missing asset and a mismatched asset are mutually exclusive messages. The
                    // target ambiguity and action data checks after them run in either case.
                    if (action.Asset == null)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Warning, action.Position, string.Format(Messages.WpCheck05, action.Ad, wp.Code)));
                    }
                    else if (!((WorkplanAction)action).IsMatchingAsset(action.Asset))
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Warning, action.Position, string.Format(Messages.WpCheck06, action.Ad, wp.Code)));
                    }

                    CheckOnMoreThanOneTargetAsset(grid, errors, wp, action);

                    if (!((WorkplanAction)action).IsMatchingActionData(action.ActionData))
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Warning, action.Position, string.Format(Messages.WpCheck08, action.Ad, wp.Code)));
                    }

                    // Queues a warning only when the data really is ConstructPipelineData, the
                    // workplan has a parent, and that parent's material list does not contain the
                    // chosen MatDiam.
                    if (action.Ad == eActionDescriptor.ConstructPipeline &&
                        action.ActionData != null &&
                        action.ActionData is WorkplanAction.ConstructPipelineData &&
                        wp.Parent != null &&
                        !wp.Parent.Materials.Contains((action.ActionData as WorkplanAction.ConstructPipelineData).MatDiam))
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Warning, action.Position, string.Format(Messages.WpCheck09, action.Ad, wp.Code)));
                    }

                    // The same material test for BypassBuild, with its own message key.
                    if (action.Ad == eActionDescriptor.BypassBuild &&
                        action.ActionData != null &&
                        action.ActionData is WorkplanAction.BypassBuildData &&
                        wp.Parent != null &&
                        !wp.Parent.Materials.Contains((action.ActionData as WorkplanAction.BypassBuildData).MatDiam))
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Warning, action.Position, string.Format(Messages.WpCheck10, action.Ad, wp.Code)));
                    }
                }
            }


            foreach (IWorkplan wp in grid.Workplans)
            {
                // workplan duration must be positive
                if (wp.Duration <= TimeSpan.Zero)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                      wp.Position,
                                                      string.Format(Messages.WpCheck21,
                                                                    wp.Code)));

                }

                // actions scheduled in time
                if (wp.Actions.Count >= 2)
                {
                    // Queues one Debug message per workplan however many inversions there are. For
                    // example, times 0h, 2h, 1h give one message, because 1h comes after 2h.
                    bool ascending = true;
                    TimeSpan t = wp.Actions[0].ScheduledAt;
                    foreach (IWorkplanAction action in wp.Actions.Skip(1))
                    {
                        if (action.ScheduledAt < t)
                        {
                            ascending = false;
                        }

                        t = action.ScheduledAt;
                    }
                    if (!ascending)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Debug,
                                                            wp.Position,
                                                            string.Format(Messages.WpCheck11,
                                                                        wp.Code)));
                    }
                }
            }

            foreach (IWorkplanAction wpa in grid.Workplans.SelectMany(x => x.Actions))
            {
                if (wpa.Asset != null)
                {
                    // if removed or modified, no earlier removal actions
                    if (((WorkplanAction)wpa).IsRemoval() || ((WorkplanAction)wpa).IsModification())
                    {
                        // The OrderBy and LastOrDefault result is non-null exactly when at least
                        // one earlier removal of the same asset exists in the same workplan.
                        if (wpa.Parent.Actions.Where(x => x.Asset == wpa.Asset &&
                                                          x.ScheduledAt < wpa.ScheduledAt &&
                                                          (((WorkplanAction)x).IsRemoval())).OrderBy(x => x.ScheduledAt).LastOrDefault() != null)
                        {
                            errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                              wpa.Position,
                                                              string.Format(Messages.WpCheck12,
                                                                            wpa.Ad,
                                                                            wpa.Parent.Code)));
                        }
                    }

                    if (((WorkplanAction)wpa).IsBuild())
                    {
                        // Flags a build that follows an earlier build of the same asset within the
                        // same workplan.
                        if (wpa.Parent.Actions.Where(x => x.Asset == wpa.Asset &&
                                                          x.ScheduledAt < wpa.ScheduledAt &&
                                                          ((WorkplanAction)x).IsBuild()).OrderBy(x => x.ScheduledAt).LastOrDefault() != null)
                        {
                            errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                             wpa.Position,
                                                             String.Format(Messages.WpCheck13,
                                                                           wpa.Ad,
                                                                           wpa.Parent.Code)));
                        }
                    }
                    // actions are only performed once
                    if (wpa.Persistent)
                    {
                        // Compares absolute times, meaning the workplan start date plus the
                        // action's offset, across all workplans. The comparison is strict, so the
                        // action itself is not counted and the warning needs at least two actions
                        // on the same asset after it.
                        if (grid.Workplans.SelectMany(x => x.Actions).Where(x => x.Asset == wpa.Asset &&
                                                        x.Parent.StartDate + x.ScheduledAt > wpa.Parent.StartDate + wpa.ScheduledAt).Count() > 1)
                        {
                            errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                              wpa.Position,
                                                              String.Format(Messages.WpCheck14,
                                                                            wpa.Ad,
                                                                            wpa.Parent.Code)));
                        }
                    }
                    // actions are only performed once
                    if (wpa.Persistent)
                    {
                        // The >= comparison counts the action itself, so Count above 1 means some
                        // other persistent action on the same asset falls at the same or a later
                        // absolute time. For example, a persistent action at day 1 02:00 and
                        // another at day 1 03:00 in a different workplan flag the earlier one.
                        if (grid.Workplans.SelectMany(x => x.Actions).Where(x => x.Persistent &&
                                                                    x.Asset == wpa.Asset &&
                                                                    x.Parent.StartDate + x.ScheduledAt >= wpa.Parent.StartDate + wpa.ScheduledAt).Count() > 1)
                        {
                            errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                             wpa.Position,
                                                             String.Format(Messages.WpCheck15,
                                                                            wpa.Ad,
                                                                            wpa.Parent.Code)));
                        }
                    }
                }
            }

            foreach (IWorkplanAction action in grid.Workplans.SelectMany(x => x.Actions))
            {
                // The allowed range includes both ends. With a duration of 4h, an action at 4h
                // passes and one at 5h is flagged.
                if (action.ScheduledAt < TimeSpan.Zero || action.ScheduledAt > action.Parent.Duration)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                         action.Position,
                                                         String.Format(Messages.WpCheck16, action.Ad,
                                                                                           action.Parent.Code)));
                }
            }


            foreach (IWorkplanAction action in grid.Workplans.SelectMany(x => x.Actions))
            {
                bool ok = true;
                if (action.ActionData != null)
                {

                    // Only Drill, Cut, SplitPipeline and BypassBuild are tested. Any other
                    // descriptor leaves ok true. Each search is limited to 200 around the
                    // position, within the sub-grid that owns the action's workplan.
                    switch (action.Ad)
                    {
                        case eActionDescriptor.Drill:
                        case eActionDescriptor.Cut:
                        case eActionDescriptor.SplitPipeline:
                            var position = action.Position;
                            ok = grid.SearchPipeline(position, 200.0, action.Parent.Parent).Any();
                            break;

                        case eActionDescriptor.BypassBuild:
                            var positionA = action.Position;
                            // BypassBuild needs a pipeline near both the action position and
                            // NodeB.
                            var positionB = (action.ActionData as WorkplanAction.BypassBuildData).NodeB;
                            ok = grid.SearchPipeline(positionA, 200.0, action.Parent.Parent).Any() &&
                                    grid.SearchPipeline(positionB, 200.0, action.Parent.Parent).Any();
                            break;
                    }

                }
                // Actions with no ActionData are never reported here, because ok stays true for
                // them.
                if ((action.ActionData != null) && !ok)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                     action.Position,
                                                     String.Format(Messages.WpCheck17,
                                                                  action.Ad,
                                                                  action.Parent.Code)));
                }
            }


            // Maps each workplan to its distinct non-null assets. Both the overlap check and the
            // duplicate-time check below reuse this map.
            Dictionary<IWorkplan, HashSet<IIreneObject>> wpToAssets = new Dictionary<IWorkplan, HashSet<IIreneObject>>();

            // get all assets for each workplan
            foreach (IWorkplan wp in grid.Workplans)
            {
                wpToAssets.Add(wp, new HashSet<IIreneObject>(wp.Actions.Select(x => x.Asset).Where(x => x != null).Distinct()));
            }

            // Visits ordered pairs and skips a pair unless wpq.StartDate is at or before
            // wpt.StartDate and wpt starts no later than wpq ends. Example: wpq running day 1 to 5
            // and wpt day 3 to 7 is checked in that order only. When start dates are equal, both
            // orders pass, so each shared asset is reported twice.
            foreach (IWorkplan wpq in grid.Workplans)
            {
                foreach (IWorkplan wpt in grid.Workplans)
                {
                    // not the same...
                    if (wpq == wpt) continue;

                    // ignore if wpq started after wpt or finished before wpt was started
                    if (wpq.StartDate > wpt.StartDate) continue;
                    if (wpq.EndDate < wpt.StartDate) continue;

                    // get assets the same in wpq and wpt
                    var s = wpToAssets[wpq].Intersect(wpToAssets[wpt]);
                    foreach (IIreneObject asset in s)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                        asset.Position,
                                                        String.Format(Messages.WpCheck18, asset.Code,
                                                                                          wpq.Code,
                                                                                          wpt.Code)));

                    }


                }
            }
            // actions on the same asset scheduled at same time
            foreach (IWorkplan wp in grid.Workplans)
            {
                // get assets for each workplan
                foreach (IIreneObject a in wpToAssets[wp])
                {
                    // More entries than distinct values means two actions on this asset share a
                    // ScheduledAt. For example, 1h, 2h, 1h gives 3 against 2, and one warning is
                    // queued per asset.
                    List<TimeSpan> q = wp.Actions.Where(x => x.Asset == a).Select(x => x.ScheduledAt).ToList();
                    if (q.Count > new HashSet<TimeSpan>(q).Count)
                    {
                        errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                         a.Position,
                                                         String.Format(Messages.WpCheck19, a.Code, wp.Code)));
                    }
                }

            }


            // no actions too far away from target asset
            foreach (IWorkplanAction action in grid.Workplans.SelectMany(x => x.Actions))
            {
                List<IIreneObject> assets = new List<IIreneObject>();
                GeoPointD position = action.Position;
                ISubGrid sg = action.Parent.Parent;

                bool ok = true;

                // Inspect and Repair need a station, Operate a valve, OperateTap a consumer and
                // ConstructPipeline a pipeline within 200 of the action position, searched in the
                // workplan's parent sub-grid. Other descriptors pass. The collected list is used
                // only to test whether it is empty.
                switch (action.Ad)
                {
                    case eActionDescriptor.Inspect:
                        assets.AddRange(grid.SearchStation(position, 200.0, sg));
                        ok = assets.Any();
                        break;

                    case eActionDescriptor.Operate:
                        assets.AddRange(grid.SearchValve(position, 200.0, sg));
                        ok = assets.Any();
                        break;

                    case eActionDescriptor.OperateTap:
                        assets.AddRange(grid.SearchConsumer(position, 200.0, sg));
                        ok = assets.Any();
                        break;

                    case eActionDescriptor.Repair:
                        assets.AddRange(grid.SearchStation(position, 200.0, sg));
                        ok = assets.Any();
                        break;

                    case eActionDescriptor.ConstructPipeline:
                        assets.AddRange(grid.SearchPipeline(position, 200.0, sg));
                        ok = assets.Any();
                        break;
                }

                if (!ok)
                {
                    errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                     action.Position,
                                                     String.Format(Messages.WpCheck20, action.Ad,
                                                                                       action.Parent.Code)));
                }
            }
        }


        /// <summary>
        /// Collects candidate assets of the kind that matches the action descriptor, within 200 of
        /// the action position in the workplan's parent sub-grid, and warns when more than one is
        /// found. Descriptors not listed collect nothing and are never reported. A search with no
        /// hit is not reported here either.
        /// </summary>
        private static void CheckOnMoreThanOneTargetAsset(IGrid grid, ConcurrentQueue<IGridError> errors, IWorkplan wp, IWorkplanAction wpa)
        {
            // check on more than one check possibility

            List<IIreneObject> assets = new List<IIreneObject>();
            switch (wpa.Ad)
            {
                case eActionDescriptor.GcsProfileConsumer:
                case eActionDescriptor.TotalLeakageProfileConsumer:
                case eActionDescriptor.OperateTap:
                    assets.AddRange(grid.SearchConsumer(wpa.Position, 200, wp.Parent));
                    break;

                case eActionDescriptor.Squeeze:
                case eActionDescriptor.ConstructPipeline:
                    assets.AddRange(grid.SearchPipeline(wpa.Position, 200, wp.Parent));
                    break;

                case eActionDescriptor.FlowProfileStation:
                case eActionDescriptor.PressureProfileStation:
                case eActionDescriptor.Repair:
                    assets.AddRange(grid.SearchProfileConsumer(wpa.Position, 200, wp.Parent));
                    break;

                case eActionDescriptor.Inspect:
                case eActionDescriptor.Maintain:
                case eActionDescriptor.Replace:
                case eActionDescriptor.Dig:
                    assets.AddRange(grid.SearchStation(wpa.Position, 200, wp.Parent));
                    break;

                case eActionDescriptor.Depressuriz:
                case eActionDescriptor.Operate:
                    assets.AddRange(grid.SearchValve(wpa.Position, 200, wp.Parent));
                    break;

            }
            if (assets.Count > 1)
            {
                errors?.Enqueue(new GridError(GridErrorLevel.Warning,
                                                 wpa.Position,
                                                 string.Format(Messages.WpCheck07, wpa.Ad,
                                                                                   wp.Code)));
            }
        }
    }
}
