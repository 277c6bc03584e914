/*
 * Runs a fixed series of checks over a grid and its subgrids and collects every finding as a
 * GridError in a list instead of throwing. CheckGrid runs the per-subgrid checks in order, then
 * grid-wide checks that compare subgrids by nominal pressure. Some checks change the data they
 * inspect: UpdateNodes attaches fresh nodes that the connectivity and valve checks then read,
 * TestValves rewrites valve rotation angles, and the profile and temperature checks sort their
 * value lists in place. Each subgrid's capacity result is saved before this work and put back
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalvaNex.GeoObjects;
using DalvaNex.Properties;

namespace DalvaNex.Validators
{
    public static class GridValidator
    {
        /// <summary>
        /// Timestamp format for the messages that report profile and temperature time ranges.
        /// </summary>
        const string dts = "dd-MMM-yyyy HH:mm";

        /// <summary>
        /// Returns an empty list when nothing is found. fullCheck adds the two pairwise pipe
        /// comparisons, which visit every pair of pipelines in a subgrid.
        /// </summary>
        public static IList<GridError> CheckGrid(Grid grid, bool fullCheck)
        {
            var errors = new List<GridError>();
            // The connectivity tolerance is cast to int, so it is truncated toward zero, e.g. 2.7
            // becomes 2; this integer is the distance threshold for all tolerance-based checks
            // below.
            var tol = (int)grid.CapacityOptions.ConnectivityTolerance.mm;
            TestForPresenceOfSubGrids(grid, errors);
            foreach (var subGrid in grid.SubGrids)
            {
                TestForPresenceOfMaterials(errors, subGrid);
                TestForMaterialsWithDiameterOfZeroOrLess(errors, subGrid);
                TestRegulators(errors, subGrid);
                if (grid.CapacityOptions.UseRegulators)
                    TestStationsForCorrectUseOfRegulators(errors, subGrid);
                TestForPresenceOfOpenStations(errors, subGrid);
                TestPipes(errors, tol, subGrid);
                // Skipped for a subgrid without materials; TestForPresenceOfMaterials has already
                // added an error for it.
                if (subGrid.materials.Count > 0)
                    TestForPipesWithDiameterZeroOrLess(errors, subGrid.Pipelines);
                // Saved before UpdateNodes and the checks run and restored in finally, so the
                // subgrid ends with the same capacity result even when one of them throws.
                var result = subGrid.GetCapacityResult();
                try
                {
                    // Must run before TestConnectivity and TestValves, which read the np, nv, ns
                    // and nc values on the nodes attached here.
                    UpdateNodes(grid.CapacityOptions, subGrid);
                    TestConnectivity(errors, subGrid);
                    TestValves(errors, subGrid);
                    TestYearTemperatures(errors, subGrid);
                    CheckDebietProfiles(errors, subGrid.DebietProfiles);
                    CheckPressureProfiles(errors, subGrid.DrukProfiles);
                    if (fullCheck)
                    {
                        TestForPipesWithinFactorOfConnectionTollerance(errors, tol, 2.0, subGrid);
                        TestForCrossingAndTouchingPipes(errors, tol, subGrid);
                    }
                    subGrid.NodesFromValves();
                }
                finally
                {
                    subGrid.SetCapacityResult(result);
                }
            }
            // Grid-wide checks run after the loop because they compare stations and pressures
            // across subgrids.
            TestSubGridsSortingAndStationsPressure(grid, errors);
            TestCorrectnessForPurposeOfPassingConsumption(grid, errors, tol);
            return errors;
        }

        private static void TestCorrectnessForPurposeOfPassingConsumption(Grid grid, IList<GridError> errors, int tol)
        {
            TestForStationsWithIdenticalPositions(grid, errors, tol);
            TestForStationsWithoutNodeInUpstreamSubGrid(grid, errors, tol);
        }

        /// <summary>
        /// Walks subgrids in list order, keeping a pending list of stations from earlier subgrids.
        /// For each later subgrid, the first and last coordinates of its pipelines go into gqt,
        /// skipping out-of-service and design pipes, and projected ones unless UseProjected is set.
        /// A pending station is dropped when its parent's nominal pressure is below the current
        /// subgrid's and Find returns non-null for its position. gqt is never cleared, so endpoints
        /// of every subgrid processed so far stay searchable.
        /// </summary>
        private static void TestForStationsWithoutNodeInUpstreamSubGrid(Grid grid, IList<GridError> errors, int tol)
        {
            var gqt = new QuadTree() { Tolerance = tol };
            var stations = new List<Station>();
            foreach (var subGrid in grid.SubGrids)
            {
                // The first subgrid only contributes stations; there is nothing earlier to match
                // against it.
                if (stations.Count > 0)
                {
                    foreach (var pl in subGrid.Pipelines)
                    {
                        if (pl.state == Pipeline.eState.OutOfService || pl.state == Pipeline.eState.Design)
                            continue;
                        if (pl.state == Pipeline.eState.Projected && !grid.CapacityOptions.UseProjected)
                            continue;
                        gqt.Add(pl.Coordinates.First().P);
                        gqt.Add(pl.Coordinates.Last().P);
                    }
                    stations.RemoveAll(ss => ss.Parent.NominalPressure < subGrid.NominalPressure && gqt.Find(ss.Position.P) != null);
                }
                stations.AddRange(subGrid.Stations);
            }
            // Stations whose parent has the last subgrid's nominal pressure are never reported.
            // With pressures A < B < C, a B station left unmatched is warned, while every C
            // station is skipped.
            foreach (var s in stations.Where(s => s.Parent.NominalPressure < grid.SubGrids.Last().NominalPressure))
                errors.Add(new GridError(GridErrorLevel.Warning, s.Position, string.Format(Messages.Grid31, s.Code, s.Parent.Municipality, s.Parent.NomPresId)));
        }

        /// <summary>
        /// A station is reported when adding its position does not increase qt.Count. The first
        /// station at a spot passes and only later ones are warned, across all subgrids, because
        /// the quadtree is shared.
        /// </summary>
        private static void TestForStationsWithIdenticalPositions(Grid grid, IList<GridError> errors, int tol)
        {
            var qt = new QuadTree() { Tolerance = tol };
            int c = 0;
            foreach (var subGrid in grid.SubGrids)
            {
                foreach (var s in subGrid.Stations)
                {
                    c = qt.Count;
                    qt.Add(s.Position.P);
                    if (c == qt.Count)
                        errors.Add(new GridError(GridErrorLevel.Warning, s.Position, string.Format(Messages.Grid30, s.Code, subGrid.Municipality, subGrid.NomPresId)));
                }
            }
        }

        /// <summary>
        /// Warns for each subgrid whose nominal pressure is below its predecessor's, so the list is
        /// expected in ascending order; the first subgrid is compared with itself and never
        /// flagged.
        /// </summary>
        private static void TestSubGridsSortingAndStationsPressure(Grid grid, IList<GridError> errors)
        {
            if (grid.SubGrids.Count == 0) return;
            var p = grid.SubGrids[0].NominalPressure;
            foreach (var subGrid in grid.SubGrids)
            {
                if (p > subGrid.NominalPressure)
                    errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid28, subGrid.Municipality, subGrid.NomPresId)));
                // s.p must lie within 80% to 120% of the nominal pressure, bounds included:
                // nominal 100000 Pa accepts 80000 to 120000 Pa, and 79000 Pa is warned.
                foreach (var s in subGrid.Stations)
                    if (s.p.Pa < 0.8 * subGrid.NominalPressure.Pa || s.p.Pa > 1.2 * subGrid.NominalPressure.Pa)
                        errors.Add(new GridError(GridErrorLevel.Warning, s.Position, string.Format(Messages.Grid29, s.Code, subGrid.Municipality, subGrid.NomPresId)));
                p = subGrid.NominalPressure;
            }

        }
        /// <summary>
        /// Compares each pipe with every other pipe whose bounds intersect its own and which shares
        /// neither knp1 nor knp2 with it, so a pipe never meets itself or a neighbour sharing a
        /// node. If either end of the other pipe is closer than tol to this pipe, a touching
        /// warning is added; otherwise a crossing is tested. A pair is visited from both sides and
        /// can be reported twice.
        /// </summary>
        private static void TestForCrossingAndTouchingPipes(IList<GridError> errors, int tol, SubGrid subGrid)
        {
            foreach (var pip in subGrid.Pipelines)
                foreach (var p in subGrid.Pipelines.Where(qq => qq.Bounds.IntersectsWith(pip.Bounds) && qq.knp1 != pip.knp1 && qq.knp1 != pip.knp2 && qq.knp2 != pip.knp1 && qq.knp2 != pip.knp2))
                    if (pip.DistanceToPoint(p.Coordinates.First()) < tol || pip.DistanceToPoint(p.Coordinates.Last()) < tol)
                        errors.Add(new GridError(GridErrorLevel.Warning, pip.Position, string.Format(Messages.Grid47, pip.Code, p.Code, subGrid.Municipality, subGrid.NomPresId)));
                    else if (pip.Crossing(p.Coordinates))
                        errors.Add(new GridError(GridErrorLevel.Warning, pip.Position, string.Format(Messages.Grid48, pip.Code, p.Code, subGrid.Municipality, subGrid.NomPresId)));
        }
        /// <summary>
        /// Adds a remark for pipe ends that are near each other but outside the connection
        /// tolerance. With minTol 2 and factor 2, the band is 2 to 4: distances 3, 10, 12 and 15
        /// give a remark because one is below 4 and all exceed 2. A single distance of 2 or less
        /// suppresses it, since those ends count as connected.
        /// </summary>
        private static void TestForPipesWithinFactorOfConnectionTollerance(IList<GridError> errors, double minTol, double factor, SubGrid subGrid)
        {
            double tol = minTol * factor;
            foreach (var pip in subGrid.Pipelines)
            {
                var p0 = pip.Coordinates.First();
                var p1 = pip.Coordinates.Last();
                // Excludes pipes sharing a knp1 or knp2 value with pip, including pip itself.
                foreach (var p in subGrid.Pipelines.Where(qq => qq.knp1 != pip.knp1 && qq.knp1 != pip.knp2 && qq.knp2 != pip.knp1 && qq.knp2 != pip.knp2))
                {
                    double d1 = p0.Distance(p.Coordinates.First());
                    double d2 = p0.Distance(p.Coordinates.Last());
                    double d3 = p1.Distance(p.Coordinates.First());
                    double d4 = p1.Distance(p.Coordinates.Last());
                    if (d1 < tol || d2 < tol || d3 < tol || d4 < tol)
                        if (d1 > minTol && d2 > minTol && d3 > minTol && d4 > minTol)
                            errors.Add(new GridError(GridErrorLevel.Remark, pip.Position, string.Format(Messages.Grid51, pip.Code, p.Code, factor, subGrid.Municipality, subGrid.NomPresId)));
                }
            }
        }

        /// <summary>
        /// An empty list gives a warning. Otherwise the values are sorted in place by UTC, and one
        /// warning always reports the first and last timestamps.
        /// </summary>
        private static void TestYearTemperatures(IList<GridError> errors, SubGrid subGrid)
        {
            foreach (var pr in subGrid.yearTemperatures)
            {
                if (pr.YearTemperatureValues.Count == 0)
                    errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid22, pr.Name)));
                else
                {
                    pr.YearTemperatureValues.Sort((a, b) => DateTime.Compare(a.UTC, b.UTC));
                    errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid23, pr.Name, pr.YearTemperatureValues[0].UTC.ToString(dts), pr.YearTemperatureValues.Last().UTC.ToString(dts))));
                    YearTemperatureValue vp = null;
                    // Each gap between consecutive timestamps must be 30 to 90 minutes, bounds
                    // included. Values at 10:00 and 11:45 are 105 minutes apart, so a warning is
                    // added citing 10:00, the earlier one.
                    foreach (var v in pr.YearTemperatureValues)
                    {
                        // The first element only seeds vp; it is matched by reference, not by
                        // date.
                        if (v == pr.YearTemperatureValues[0])
                        { vp = v; continue; }
                        if ((v.UTC - vp.UTC).TotalMinutes < 30 || (v.UTC - vp.UTC).TotalMinutes > 90)
                            errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid24, pr.Name, vp.UTC.ToString(dts))));
                        vp = v;
                    }
                }
            }

        }

        /// <summary>
        /// Every valve's RotationAngle is recomputed first, even when no warning follows.
        /// </summary>
        private static void TestValves(IList<GridError> errors, SubGrid subGrid)
        {
            subGrid.Valves.ForEach(v => v.RotationAngle = v.CalcRotationAngle());
            // A valve node is expected to have np of exactly 2. The values 0, 1 and anything
            // higher each get their own message.
            foreach (var v in subGrid.Valves.Where(vv => vv.node.np != 2))
                switch (v.node.np)
                {
                    case 0: errors.Add(new GridError(GridErrorLevel.Warning, v.Position, string.Format(Messages.Grid40, v.Code, subGrid.Municipality))); break;
                    case 1: errors.Add(new GridError(GridErrorLevel.Warning, v.Position, string.Format(Messages.Grid41, v.Code, subGrid.Municipality))); break;
                    default: errors.Add(new GridError(GridErrorLevel.Warning, v.Position, string.Format(Messages.Grid42, v.Code, subGrid.Municipality))); break;
                }
            // The node must also have nv of 1, ns of 0 and nc of 0. Each deviation adds its own
            // warning, so one valve can get up to three.
            foreach (var v in subGrid.Valves.Where(vv => vv.node.nv != 1 || vv.node.ns != 0 || vv.node.nc != 0))
            {
                if (v.node.nv != 1)
                    errors.Add(new GridError(GridErrorLevel.Warning, v.Position, string.Format(Messages.Grid43, v.Code, subGrid.Municipality)));
                if (v.node.ns != 0)
                    errors.Add(new GridError(GridErrorLevel.Warning, v.Position, string.Format(Messages.Grid45, v.Code, subGrid.Municipality)));
                if (v.node.nc != 0)
                    errors.Add(new GridError(GridErrorLevel.Warning, v.Position, string.Format(Messages.Grid46, v.Code, subGrid.Municipality)));
            }
        }
        /// <summary>
        /// Checks stations and consumers one condition at a time, so one object can get several
        /// warnings. Stations need a non-zero np, nv of 0 and ns of exactly 1; consumers need a
        /// non-zero np, nv of 0 and nc of at most 1.
        /// </summary>
        private static void TestConnectivity(IList<GridError> errors, SubGrid subGrid)
        {
            foreach (var s in subGrid.Stations.Where(ss => ss.node.np == 0))
                errors.Add(new GridError(GridErrorLevel.Warning, s.Position, string.Format(Messages.Grid36, s.Code, subGrid.Municipality)));
            foreach (var s in subGrid.Stations.Where(ss => ss.node.nv != 0 || ss.node.ns != 1))
                errors.Add(new GridError(GridErrorLevel.Warning, s.Position, string.Format(Messages.Grid37, s.Code, subGrid.Municipality)));
            foreach (var c in subGrid.Consumers.Where(nn => nn.node.np == 0))
                errors.Add(new GridError(GridErrorLevel.Warning, c.Position, string.Format(Messages.Grid38, c.Code, subGrid.Municipality)));
            foreach (var c in subGrid.Consumers.Where(nn => nn.node.nv != 0))
                errors.Add(new GridError(GridErrorLevel.Warning, c.Position, string.Format(Messages.Grid39, c.Code, subGrid.Municipality)));
            foreach (var c in subGrid.Consumers.Where(nn => nn.node.nc > 1))
                errors.Add(new GridError(GridErrorLevel.Warning, c.Position, string.Format(Messages.Grid44, c.Code, subGrid.Municipality)));
        }
        /// <summary>
        /// Pipelines are turned into nodes first, so the AddFrom calls on subGrid.qt for stations,
        /// valves and consumers run against those nodes. Each object's node field is overwritten.
        /// </summary>
        private static void UpdateNodes(CapacityOptions capacityOptions, SubGrid subGrid)
        {
            subGrid.NodesFromPipelines(capacityOptions);
            foreach (var s in subGrid.Stations)
                s.node = subGrid.qt.AddFromStation(s.Position.P);
            foreach (var v in subGrid.Valves)
                v.node = subGrid.qt.AddFromValve(v.Position.P);
            foreach (var c in subGrid.Consumers)
                c.node = subGrid.qt.AddFromNodeConsumer(c.Position.P);
        }
        /// <summary>
        /// Three independent errors per pipe. The endpoint test uses &lt;= tol, so with tol 2 a
        /// pipe whose ends are exactly 2 apart is flagged. A missing material is reported only when
        /// the subgrid defines materials.
        /// </summary>
        private static void TestPipes(IList<GridError> errors, int tol, SubGrid subGrid)
        {
            foreach (var p in subGrid.Pipelines)
            {
                if (p.length.m <= 0)
                    errors.Add(new GridError(GridErrorLevel.Error, p.Position, string.Format(Messages.Grid06, p.Code, subGrid.Municipality)));
                if (p.Coordinates.First().Distance(p.Coordinates.Last()) <= tol)
                    errors.Add(new GridError(GridErrorLevel.Error, p.Position, string.Format(Messages.Grid07, p.Code, subGrid.Municipality)));
                if (subGrid.materials.Count > 0 && p.material == null)
                    errors.Add(new GridError(GridErrorLevel.Error, p.Position, string.Format(Messages.Grid08, p.Code, subGrid.Municipality)));
            }
        }
        /// <summary>
        /// Also fires for a subgrid with no stations at all, since Any is false on an empty list.
        /// </summary>
        private static void TestForPresenceOfOpenStations(IList<GridError> errors, SubGrid subGrid)
        {
            if (!subGrid.Stations.Any(s => s.State == Station.eStationState.open))
                errors.Add(new GridError(GridErrorLevel.Error, string.Format(Messages.Grid05, subGrid.Municipality)));
        }
        /// <summary>
        /// Only run when UseRegulators is set. A station without a regulator and with s.p above
        /// s.pin gets both the missing-regulator error and the first of the two pressure errors.
        /// </summary>
        private static void TestStationsForCorrectUseOfRegulators(IList<GridError> errors, SubGrid subGrid)
        {
            foreach (var s in subGrid.Stations)
            {
                if (s.regulator == null)
                    errors.Add(new GridError(GridErrorLevel.Error, s.Position, string.Format(Messages.Grid18, s.Code, s.X, s.Y, subGrid.Municipality)));
                if (s.Vp_ref == 0)
                    errors.Add(new GridError(GridErrorLevel.Error, s.Position, string.Format(Messages.Grid19, s.Code, s.X, s.Y, subGrid.Municipality)));
                if (s.p > s.pin)
                {
                    if (s.regulator == null)
                        errors.Add(new GridError(GridErrorLevel.Error, s.Position, string.Format(Messages.Grid20, s.Code, s.X, s.Y, subGrid.Municipality)));
                    else
                        errors.Add(new GridError(GridErrorLevel.Error, s.Position, string.Format(Messages.Grid21, s.Code, s.X, s.Y, subGrid.Municipality)));
                }
            }
        }
        /// <summary>
        /// The capacity error and the pressure-order warning both apply only when KG is zero or
        /// less. For example, KG 0 with inlet and outlet pressures both 0 yields an error and a
        /// warning.
        /// </summary>
        private static void TestRegulators(IList<GridError> errors, SubGrid subGrid)
        {
            foreach (var r in subGrid.regulators)
            {
                if (!r.CheckValvePositionFlowTable())
                    errors.Add(new GridError(GridErrorLevel.Error, string.Format(Messages.Grid16, r.name, subGrid.Municipality, subGrid.NomPresId)));
                if (r.KG <= 0)
                {
                    if (r.nominalCapacity.m3h <= 0 || r.nominalInletPressure.Pa <= 0)
                        errors.Add(new GridError(GridErrorLevel.Error, string.Format(Messages.Grid17, r.name, subGrid.Municipality, subGrid.NomPresId)));
                }
                if (r.KG <= 0 && r.nominalInletPressure.Pa <= r.nominalOutletPressure.Pa)
                {
                    errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid11, r.name, subGrid.Municipality, subGrid.NomPresId)));
                }
            }
        }
        /// <summary>
        /// Only a warning per material; pipes that use such a material are reported as errors by
        /// TestForPipesWithDiameterZeroOrLess.
        /// </summary>
        private static void TestForMaterialsWithDiameterOfZeroOrLess(IList<GridError> errors, SubGrid subGrid)
        {
            foreach (var m in subGrid.materials.Where(md => md.diameter.m <= 0))
                errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid04, m.name, subGrid.Municipality)));
        }
        private static void TestForPresenceOfMaterials(IList<GridError> errors, SubGrid subGrid)
        {
            if (subGrid.materials.Count == 0)
                errors.Add(new GridError(GridErrorLevel.Error, string.Format(Messages.Grid03, subGrid.Municipality)));
        }
        private static void TestForPresenceOfSubGrids(Grid grid, IList<GridError> errors)
        {
            if (grid.SubGrids.Count == 0)
                errors.Add(new GridError(GridErrorLevel.Error, Messages.Grid01));
        }

        /// <summary>
        /// Adds at most one error however many pipes fail. Pipes with a null material are skipped
        /// here; TestPipes reports those.
        /// </summary>
        public static void TestForPipesWithDiameterZeroOrLess(IList<GridError> errors, IList<Pipeline> pipeLines)
        {
            if (pipeLines.Any(p => p.material != null && p.material.diameter.m <= 0))
                errors.Add(new GridError(GridErrorLevel.Error, Messages.Grid09));
        }
        /// <summary>
        /// With UseDays, only the day definitions and the day list are checked for emptiness.
        /// Otherwise the values are sorted in place and checked with the same 30 to 90 minute gap
        /// rule as the year temperatures.
        /// </summary>
        private static void CheckDebietProfiles(IList<GridError> errors, IList<DebietProfile> profiles)
        {
            foreach (var pr in profiles)
            {
                if (pr.UseDays)
                {
                    if (pr.DayDefinitions.Count == 0)
                        errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid49, pr.name)));
                    if (pr.Days.Count == 0)
                        errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid50, pr.name)));
                }
                else
                {
                    if (pr.profileValues.Count == 0)
                        errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid25, pr.name)));
                    else
                    {
                        pr.profileValues.Sort((a, b) => DateTime.Compare(a.dateUTC, b.dateUTC));
                        errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid26, pr.name, pr.profileValues[0].dateUTC.ToString(dts), pr.profileValues.Last().dateUTC.ToString(dts))));
                        ProfileValue vp = null;
                        foreach (var v in pr.profileValues)
                        {
                            if (v == pr.profileValues[0])
                            { vp = v; continue; }
                            if ((v.dateUTC - vp.dateUTC).TotalMinutes < 30 || (v.dateUTC - vp.dateUTC).TotalMinutes > 90)
                                errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid27, pr.name, vp.dateUTC.ToString(dts))));
                            vp = v;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies the same rules and message keys as CheckDebietProfiles to the pressure profiles,
        /// including the in-place sort by dateUTC.
        /// </summary>
        private static void CheckPressureProfiles(IList<GridError> errors, IList<DrukProfile> profiles)
        {
            foreach (var pr in profiles)
            {
                if (pr.UseDays)
                {
                    if (pr.DayDefinitions.Count == 0)
                        errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid49, pr.name)));
                    if (pr.Days.Count == 0)
                        errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid50, pr.name)));
                }
                else
                {
                    if (pr.profileValues.Count == 0)
                        errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid25, pr.name)));
                    else
                    {
                        pr.profileValues.Sort((a, b) => DateTime.Compare(a.dateUTC, b.dateUTC));
                        errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid26, pr.name, pr.profileValues[0].dateUTC.ToString(dts), pr.profileValues.Last().dateUTC.ToString(dts))));
                        ProfileValue vp = null;
                        foreach (var v in pr.profileValues)
                        {
                            if (v == pr.profileValues[0])
                            { vp = v; continue; }
                            if ((v.dateUTC - vp.dateUTC).TotalMinutes < 30 || (v.dateUTC - vp.dateUTC).TotalMinutes > 90)
                                errors.Add(new GridError(GridErrorLevel.Warning, string.Format(Messages.Grid27, pr.name, vp.dateUTC.ToString(dts))));
                            vp = v;
                        }
                    }
                }
            }
        }
    }
}
