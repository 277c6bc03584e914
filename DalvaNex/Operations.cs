/*
 * Runs the workplan simulation of a pipeline grid. Build applies one workplan action to the
 * subgrids and pushes a record of it on grid.BuildUnbuildStack. Unbuild pops the top record and
 * reverses it, and SetGridState replays all approved actions up to a date, starting from an empty
 * stack. GridOpCapacityCalculation puts the grid in that state, scales station capacities for the
 * run and calls the grid's capacity calculation. CheckWorkplans checks the workplans against the
 * grid and collects GridError entries, and DoTemperatureRequest reads a daily forecast temperature
 * from the OpenWeatherMap service.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;

using ExtensionMethods;

using DalvaNex.GeoObjects;
using DalvaNex.IreneObjects;
using DalvaNex.Validators;

using DgvFilterPopup;

namespace DalvaNex
{
    /// <summary>
    /// Holds no state beyond a constant; everything these methods change lives in the Grid passed
    /// in, chiefly its subgrid asset lists and its BuildUnbuildStack.
    /// </summary>
    public static class Operations
    {
        /// <summary>
        /// Search radius passed to every Search and SearchItem call here, both when Build locates
        /// the pipeline an action refers to and when CheckWorkplans looks for assets near an
        /// action's coordinate.
        /// </summary>
        public const double DistanceMM = 1000.0;

        /// <summary>
        /// Returns -1 if nothing sets a code, otherwise the last code set: each failed check
        /// overwrites result, and when the material check passes, the calculation's return value
        /// replaces any earlier code. Only the material check decides whether the grid state is
        /// built and the calculation runs. A calccapacityfactor of zero or below leaves station
        /// capacities unchanged.
        /// </summary>
        public static int GridOpCapacityCalculation(Grid grid, WorkplanData wpd, StreamWriter log, DateTime calcdate, Temperature tday, double calccapacityfactor)
        {
            int result = -1;
            if (!grid.CheckRegulatorValvePositionFlowTables(log))
                result = (int)Grid.eChecks.PositionFlowTables;
            if (!grid.CheckStationInletPressures(log))
                result = (int)Grid.eChecks.InletPressures;
            if (!grid.CheckPipelineMaterialDiameters(log))
                result = (int)Grid.eChecks.Material;
            else
            {
                                                                                                  // Before valid workplans, negative parties, stations (p, rh etc.), pipe, valve and consumer overview, original positions and ranges. These are maintained and updated by GUI
                SetGridState(grid, wpd, calcdate);

                grid.CapacityOptions.DayTemperature.Kelvin = tday.Kelvin;
                // Scaling happens after SetGridState, so capacities set by replayed
                // StationCapacity actions are scaled as well, and the division in the finally
                // block brings them back to those replayed values.
                if (calccapacityfactor > 0)
                {
                    foreach (SubGrid sg in grid.SubGrids)
                        foreach (Station station in sg.GetStations())
                            station.qmax.m3h *= calccapacityfactor;
                }
                // Every subgrid's results flag is set to true before each run, so a false flag
                // left by an earlier run does not carry into this one.
                foreach (var subgrid in grid.SubGrids)
                    subgrid.ValidCalculationResults = true;
                try
                {
                    result = grid.BasicCapacityCalculation(log);
                }
                finally
                {
                    // Divides by the same factor to put qmax back. For example, 100 m3/h times 1.2
                    // gives 120 during the calculation and 100 afterwards, also when it throws.
                    if (calccapacityfactor > 0)
                    {
                        foreach (SubGrid sg in grid.SubGrids)
                            foreach (Station station in sg.GetStations())
                                station.qmax.m3h /= calccapacityfactor;
                    }
                }
            }
            return result;
        }

        // Puts grid in a well-defined state for the given workplan start date tt

        private static void SetGridState(Grid grid, WorkplanData wpd, DateTime tt)
        {
            // build list of overall actions
            var wpas = wpd.Workplans.
                            Where(wp => wp.Status == Workplan.eWorkplanState.wsApproved).
                            SelectMany(wp => wp.Actions).
                            Where(ac => ac.ActionDate <= tt).
                            ToList();
            // A plan whose end date is on or before tt gets a synthetic EndWorkplan action. Build
            // handles it by unbuilding that plan's non-persistent actions and keeping everything
            // else.
            foreach (var wp in wpd.Workplans.Where(wp => wp.Status == Workplan.eWorkplanState.wsApproved && wp.EndDate <= tt))
            {
                // ScheduledAt is EndDate minus StartDate, the offset of the end date from the
                // plan's start. Asset is the plan itself, so Build(grid, WorkplanAction) neither
                // calls GetAsset nor drops the action for a missing asset.
                wpas.Add(new WorkplanAction(wp, GeoPointD.Invalid) { Ad = WorkplanAction.eActionDescriptor.EndWorkplan, Asset = wp, ScheduledAt = wp.EndDate - wp.StartDate });
            }
            // List.Sort is not stable, so actions with equal ActionDate may be replayed in any
            // order among themselves.
            wpas.Sort((ac1, ac2) => ac1.ActionDate.CompareTo(ac2.ActionDate));

            // The stack has to be empty before the replay. Otherwise the actions would be applied
            // on top of a state that already contains changes from an earlier call.
            Build_UndoAll(grid);                                  // Remove all borkbypass pipelines etc. and unclose all stacked init branches

            // start state of grid is built

            foreach (var wpa in wpas)
                Build(grid, wpa);            // Executes all the WPAs in the grid#
        }

        #region Temperature
        /// <summary>
        /// Converts the point to WGS84 so it can be sent as latitude and longitude. It then asks
        /// for a three-day daily forecast in XML and returns the mean of the first day's max and
        /// min. The result is stored as Kelvin, the service's default unit when no units parameter
        /// is sent. Any failure, from the request to a missing node or attribute, is caught and
        /// gives false.
        /// </summary>
        public static bool DoTemperatureRequest(GeoPointD p, out Temperature temp)
        {
            p = p.ToCS(Conversion.eCoordinateSystem.WGS84);
            // Y of the converted point is sent as latitude and X as longitude. The key is read
            // from application settings.
            string location = $"http://api.openweathermap.org/data/2.5/forecast/daily?lat={p.P.Y}&lon={p.P.X}&APPID=" + Properties.Settings.Default.OpenWeatherAPIKey + "&cnt=3&mode=xml";
            try
            {
                XmlDocument weatherLive = new XmlDocument();
                // XmlDocument.Load with a URL performs the HTTP request synchronously, so the
                // calling thread waits for the reply.
                weatherLive.Load(location);

                XmlNodeList datanodes = weatherLive.SelectNodes("weatherdata/forecast/time");
                // Only the first forecast day is used, although three are requested.
                XmlNode node = datanodes[0].SelectSingleNode("temperature");
                // Example: a max of 283.0 and a min of 277.0 give 280.0. XmlConvert reads the
                // values with invariant formatting, so a number with a comma decimal separator
                // throws and ends in the catch.
                double t = 0.5 * (XmlConvert.ToDouble(node.Attributes["max"].Value) + XmlConvert.ToDouble(node.Attributes["min"].Value));

                temp = new Temperature { Kelvin = t };
                return true;
            }
            catch (Exception)
            {
                // The out parameter is set on failure as well, with a fixed fallback temperature,
                // so callers always get a value. The false return tells them it is not a forecast.
                temp = new Temperature { Celsius = -12.0 };
                Globals.APIInterval = DateTime.MinValue;
                return false;
            }            
        }
        #endregion Temperature

        /// <summary>
        /// Clears errors and fills it with findings from a series of checks. If the grid is null or
        /// has no workplans, it returns at once and leaves errors as they were. When getassets is
        /// true, every action's Asset is first reassigned from its plan's GetAssets result. Any
        /// finding from the structural checks stops the run. The later checks add only warnings and
        /// remarks, and all of them run.
        /// </summary>
        public static void CheckWorkplans(Grid grid, bool getassets, IList<GridError> errors)
        {
            if (grid == null || grid.Workplans == null || grid.Workplans.Count == 0) return;

            errors.Clear();

            // set all the Assets
            if (getassets)
                foreach (var wp in grid.Workplans)
                {
                    // The result is indexed by action, so each action takes the asset that
                    // GetAssets matched to it.
                    var uniqueassets = wp.GetAssets();
                    foreach (var wpa in wp.Actions)
                        wpa.Asset = uniqueassets[wpa];
                }

            // Check 1 - check grid references & structure
            foreach (var wp in grid.Workplans)
            {
                // This first check compares references only: the plan to this grid, the plan's
                // parent to this grid's subgrids, each action to its plan, and each asset to the
                // plan's subgrid.
                if (wp.MyGrid != grid)
                    errors.Add(new GridError(GridErrorLevel.Error, wp.Position, string.Format("Werkplan {0} verwijst naar onjuist netwerk {1}.", wp.Name, "??")));

                if (!grid.SubGrids.Contains(wp.Parent))
                    errors.Add(new GridError(GridErrorLevel.Error, wp.Position, string.Format("Werkplan {0} verwijst naar onjuist deelnet {1}.", wp.Name, wp.Parent?.Municipality)));

                foreach (var wpa in wp.Actions)
                {
                    if (wpa.Parent != wp)
                        errors.Add(new GridError(GridErrorLevel.Error, wpa.AssetCoordinate, string.Format("Werkplanactie {0} in {1} verwijst naar onjuist werkplan {2}.", wpa.Ad, wp.Name, wpa.Parent?.Name)));
                    // Actions without an asset are skipped here; the next check reports them.
                    if (wpa.Asset != null && wpa.Asset.Parent != wp.Parent)
                        errors.Add(new GridError(GridErrorLevel.Error, wpa.AssetCoordinate, string.Format("Werkplanactie {0} in {1} verwijst naar een bedrijfsmiddel in onjuist deelnet {2}.", wpa.Ad, wp.Name, wpa.Asset.Parent)));
                }
            }

            if (errors.Count > 0) return;   // No sense in continuing with an incongruent grid

            // Check 2 - check whether equipment exists and is the asset
            List<IreneObject> sios;
            foreach (var wp in grid.Workplans)
                foreach (var wpa in wp.Actions)
                {
                    // A null asset gives a warning, yet the neighbourhood search below still runs
                    // for that action.
                    if (wpa.Asset == null)
                        errors.Add(new GridError(GridErrorLevel.Warning, wpa.AssetCoordinate, string.Format("Werkplanactie {0} in {1} verwijst niet naar een bedrijfsmiddel.", wpa.Ad, wp.Name)));
                    else
                        if (!wpa.IsMatchingAsset(wpa.Asset))
                        errors.Add(new GridError(GridErrorLevel.Warning, wpa.AssetCoordinate, string.Format("Werkplanactie {0} in {1} verwijst naar onjuist bedrijfsmiddel.", wpa.Ad, wp.Name)));
                    // Each action gets a new list, so its search starts empty rather than holding
                    // hits from the previous action.
                    sios = new List<IreneObject>();
                    wp.Parent.Search(wpa.AssetCoordinate, DistanceMM, ref sios);
                    // More than one asset within DistanceMM that matches the action makes the
                    // reference ambiguous. One match or none passes this test.
                    if (sios.Where(io => wpa.IsMatchingAsset(io)).Count() > 1)
                        errors.Add(new GridError(GridErrorLevel.Warning, wpa.AssetCoordinate, string.Format("Werkplanactie {0} in {1} wijst naar meerdere passende bedrijfsmiddellen.", wpa.Ad, wp.Name)));
                    if (!wpa.IsMatchingActionData(wpa.ActionData))
                        errors.Add(new GridError(GridErrorLevel.Warning, wpa.AssetCoordinate, string.Format("Werkplanactie {0} in {1} heeft onjuiste actie-gegevens.", wpa.Ad, wp.Name)));
                    // For pipeline construction and bypass building, the material and diameter in
                    // the action data must be among the subgrid's materials. The type test guards
                    // the cast.
                    if (wpa.Ad == (WorkplanAction.eActionDescriptor.ConstructPipeline) && wpa.ActionData != null && wpa.ActionData is WorkplanAction.ConstructPipelineData)
                        if (!wp.Parent.materials.Contains((wpa.ActionData as WorkplanAction.ConstructPipelineData).MatDiam))
                            errors.Add(new GridError(GridErrorLevel.Warning, wpa.AssetCoordinate, string.Format("Werkplanactie {0} in {1} heeft onjuiste matdiam-gegevens.", wpa.Ad, wp.Name)));
                    if (wpa.Ad == (WorkplanAction.eActionDescriptor.BypassBuild) && wpa.ActionData != null && wpa.ActionData is WorkplanAction.BypassBuildData)
                        if (!wp.Parent.materials.Contains((wpa.ActionData as WorkplanAction.BypassBuildData).MatDiam))
                            errors.Add(new GridError(GridErrorLevel.Warning, wpa.AssetCoordinate, string.Format("Werkplanactie {0} in {1} heeft onjuiste matdiam-gegevens.", wpa.Ad, wp.Name)));
                }

            // Check 3 - check if workplans are ordered in time
            foreach (var wp in grid.Workplans)
                if (wp.Actions.Count >= 2)
                {
                    // Walks each plan's actions in list order. Example: ScheduledAt values of 1h,
                    // 3h, 2h fail because 2h follows 3h, while equal neighbours pass. Plans with
                    // fewer than two actions are skipped.
                    bool ordered = true;
                    TimeSpan ts = wp.Actions[0].ScheduledAt;
                    foreach (var wpa in wp.Actions.Skip(1))
                    {
                        if (wpa.ScheduledAt < ts) ordered = false;
                        ts = wpa.ScheduledAt;
                    }
                    if (!ordered)
                        errors.Add(new GridError(GridErrorLevel.Remark, wp.Position, string.Format("Werkplan {0} heeft acties niet in volgorde van tijd.", wp.Name)));
                }

            // Check 4 - rules
            foreach (var wpa in grid.Workplans.SelectMany(x => x.Actions))
            {
                // Only actions with a resolved asset take part in these rule checks.
                if (wpa.Asset != null)
                {
                    if (wpa.IsRemoval() || wpa.IsModification())
                        if (wpa.Parent.Actions.Where(x => x.Asset == wpa.Asset && x.ScheduledAt < wpa.ScheduledAt && wpa.IsRemoval()).OrderBy(x => x.ScheduledAt).LastOrDefault() != null)
                            errors.Add(new GridError(GridErrorLevel.Warning, wpa.AssetCoordinate, string.Format("Werkplanactie {0} in {1} verwijdert of verandert een al verwijderd bedrijfsmiddel.", wpa.Ad, wpa.Parent.Name)));
                    if (wpa.IsBuild())
                        if (wpa.Parent.Actions.Where(x => x.Asset == wpa.Asset && x.ScheduledAt < wpa.ScheduledAt && wpa.IsBuild()).OrderBy(x => x.ScheduledAt).LastOrDefault() != null)
                            errors.Add(new GridError(GridErrorLevel.Warning, wpa.AssetCoordinate, string.Format("Werkplanactie {0} in {1} plaatst een al geplaatst bedrijfsmiddel.", wpa.Ad, wpa.Parent.Name)));
                    // An action's absolute time is its plan's StartDate plus ScheduledAt, so
                    // actions from different plans compare on one time line. The comparison here
                    // is strict, which leaves the action itself out of the count. The warning
                    // therefore needs at least two later actions on the same asset.
                    if (wpa.Persistent)
                        if (grid.Workplans.SelectMany(x => x.Actions).Where(x => x.Asset == wpa.Asset && x.Parent.StartDate + x.ScheduledAt > wpa.Parent.StartDate + wpa.ScheduledAt).Count() > 1)
                            errors.Add(new GridError(GridErrorLevel.Warning, wpa.AssetCoordinate, string.Format("Bedrijfsmiddel met persistente werkplanactie {0} in {1} heeft nog latere acties.", wpa.Ad, wpa.Parent.Name)));
                    // This comparison includes equal times, so the action counts itself. A count
                    // above one means at least one other persistent action on the same asset at
                    // the same or a later time.
                    if (wpa.Persistent)
                        if (grid.Workplans.SelectMany(x => x.Actions).Where(x => x.Persistent && x.Asset == wpa.Asset && x.Parent.StartDate + x.ScheduledAt >= wpa.Parent.StartDate + wpa.ScheduledAt).Count() > 1)
                            errors.Add(new GridError(GridErrorLevel.Warning, wpa.AssetCoordinate, string.Format("Bedrijfsmiddele met persistent werkplanactie {0} in {1} heeft nog andere persistente acties.", wpa.Ad, wpa.Parent.Name)));
                }
            }

            // Check 5 - are the workplan actions in time bounds
            foreach (var wpa in grid.Workplans.SelectMany(x => x.Actions))
                if (wpa.ScheduledAt < TimeSpan.Zero || wpa.ScheduledAt > wpa.Parent.Duration)
                    errors.Add(new GridError(GridErrorLevel.Warning, wpa.AssetCoordinate, string.Format("Werkplanactie {0} in {1} buiten de looptijd van het werkplan.", wpa.Ad, wpa.Parent)));

            // Check 6 - does the pipeline to split exist
            foreach (var wpa in grid.Workplans.SelectMany(x => x.Actions))
            {
                // Only actions with action data are tested. For GasbagBuild and LeakBuild, that
                // includes the boxed false and 0.0 undo values, which are not null. A match needs
                // a pipeline from the subgrid's search whose DistanceToPoint is below DistanceMM.
                bool gtg = true;
                if (wpa.ActionData != null)
                    switch (wpa.Ad)
                    {
                        case (WorkplanAction.eActionDescriptor.GasbagBuild):
                        case (WorkplanAction.eActionDescriptor.LeakBuild):
                        case (WorkplanAction.eActionDescriptor.SplitPipeline):
                            // The coordinate is converted to the display coordinate system before
                            // searching, as Build does.
                            GeoPointD gp = wpa.AssetCoordinate.ToCS(Conversion.DisplayCoordinateSystem);
                            gtg = wpa.Parent.Parent.Pipelines.Search(gp, DistanceMM).Where(x => x.DistanceToPoint(gp) < DistanceMM).FirstOrDefault() != null;
                            break;
                        // A bypass needs a pipeline near each end: the action's coordinate and
                        // NodeB from its action data.
                        case (WorkplanAction.eActionDescriptor.BypassBuild):
                            GeoPointD gpA = wpa.AssetCoordinate.ToCS(Conversion.DisplayCoordinateSystem);
                            GeoPointD gpB = (wpa.ActionData as WorkplanAction.BypassBuildData).NodeB.ToCS(Conversion.DisplayCoordinateSystem);
                            gtg = wpa.Parent.Parent.Pipelines.Search(gpA, DistanceMM).Where(x => x.DistanceToPoint(gpA) < DistanceMM).FirstOrDefault() != null &&
                                   wpa.Parent.Parent.Pipelines.Search(gpB, DistanceMM).Where(x => x.DistanceToPoint(gpB) < DistanceMM).FirstOrDefault() != null;
                            break;
                    }
                if (wpa.ActionData != null && !gtg) errors.Add(new GridError(GridErrorLevel.Warning, wpa.AssetCoordinate, string.Format("Werkplanactie {0} in {1} splitst geen bestaande leiding.", wpa.Ad, wpa.Parent)));
            }

            // Check 8 - is the asset used while in another workplan
            Dictionary<Workplan, HashSet<IreneObject>> hsios = new Dictionary<Workplan, HashSet<IreneObject>>();
            // Collects each plan's distinct non-null assets once, for the overlap test and the
            // same-time test below.
            foreach (var wp in grid.Workplans)
                hsios.Add(wp, new HashSet<IreneObject>(wp.Actions.Select(x => x.Asset).Where(x => x != null).Distinct()));
            // Two plans overlap when the second starts within the first, inclusive at both ends.
            // Example: plan 1 runs from day 1 to day 10; plan 2 starting on day 10 overlaps,
            // starting on day 11 it does not. Each shared asset gives one warning per ordered
            // pair, so plans with the same start date pass the test in both orders and are
            // reported twice.
            foreach (var wp1 in grid.Workplans)
                foreach (var wp2 in grid.Workplans)
                    if (wp1 != wp2 && wp1.StartDate <= wp2.StartDate && wp1.EndDate >= wp2.StartDate)
                        foreach (IreneObject io in hsios[wp1].Intersect(hsios[wp2]))
                            errors.Add(new GridError(GridErrorLevel.Warning, io.Position, string.Format("Bedrijfmiddel {0} wordt tegelijk gebruikt in werkplan {1} en {2}.", io.Name, wp1.Name, wp2.Name)));


            // Within one plan, two or more actions on the same asset at the same ScheduledAt give
            // one warning for that asset. Example: times of 2h, 2h and 5h give a list of three but
            // a set of two.
            foreach (var wp in grid.Workplans)
            {
                foreach (var io in hsios[wp])
                {
                    var l = wp.Actions.Where(x => x.Asset == io).Select(x => x.ScheduledAt).ToList();
                    if (l.Count > new HashSet<TimeSpan>(l).Count)
                        errors.Add(new GridError(GridErrorLevel.Warning, io.Position, string.Format("Er zijn gelijktijdige acties op edrijfmiddel {0} in werkplan {1}.", io.Name, wp.Name)));
                }
            }

            // Check 9 - is an asset created at the same spot
            foreach (var wpa in grid.Workplans.SelectMany(x => x.Actions))
            {
                // Searches the subgrid around the coordinate of each construct action. The action
                // is flagged if an asset of the type being built is already there. All other
                // actions get an empty list and pass.
                List<IreneObject> ios;
                switch (wpa.Ad)
                {
                    case (WorkplanAction.eActionDescriptor.ConstructValve):
                    case (WorkplanAction.eActionDescriptor.ConstructConsumer):
                    case (WorkplanAction.eActionDescriptor.ConstructProfileConsumer):
                    case (WorkplanAction.eActionDescriptor.ConstructStation):
                    case (WorkplanAction.eActionDescriptor.ConstructPipeline):
                        GeoPointD gp = wpa.AssetCoordinate.ToCS(Conversion.DisplayCoordinateSystem);
                        // This search returns every asset type nearby; the second switch picks the
                        // type that matters for the action.
                        ios = wpa.Parent.Parent.Search(gp, DistanceMM);
                        break;
                    default:
                        ios = new List<IreneObject>();
                        break;
                }
                bool gtg = true;
                switch (wpa.Ad)
                {
                    case (WorkplanAction.eActionDescriptor.ConstructStation):
                        gtg = !ios.Exists(x => x is Station);
                        break;
                    case (WorkplanAction.eActionDescriptor.ConstructValve):
                        gtg = !ios.Exists(x => x is Valve);
                        break;
                    case (WorkplanAction.eActionDescriptor.ConstructConsumer):
                        gtg = !ios.Exists(x => x is Consumer);
                        break;
                    case (WorkplanAction.eActionDescriptor.ConstructProfileConsumer):
                        gtg = !ios.Exists(x => x is ProfileConsumer);
                        break;
                    case (WorkplanAction.eActionDescriptor.ConstructPipeline):
                        gtg = !ios.Exists(x => x is Pipeline);
                        break;
                }
                if (!gtg) errors.Add(new GridError(GridErrorLevel.Warning, wpa.AssetCoordinate, string.Format("Werkplanactie {0} in {1} creert een bedrijfsmiddel op lokatie van bestaand bedrijfsmiddel.", wpa.Ad, wpa.Parent)));
            }
        }

        /// <summary>
        /// Runs the list-based check with getassets true, so assets are reassigned before checking.
        /// It then logs the count with a timestamp and writes one line per error through the
        /// error's ToString.
        /// </summary>
        public static void CheckWorkplans(Grid grid, StreamWriter log)
        {
            var errors = new List<GridError>();
            CheckWorkplans(grid, true, errors);
            log.WriteLine(DateTime.Now.ToString() + " Checking workplans. " + errors.Count + " found.");
            foreach (var error in errors)
                log?.WriteLine(error);
        }

        #region Build & Unbuild of assets and actions
        // Building is executing the workplanactions present in the grid
        // Unbuilding is undoing of workplanactions -or- deleting of created grid assets

        internal static void AddWorkplanActions(Workplan wp, IreneObject io, TimeSpan tsFrom, TimeSpan tsUntil)
        {
            // one WorkplanAction per state change, so two per one Asset
            if (wp == null) return;
            // Without a plan or an asset, nothing is added. The pair takes the asset out of use at
            // tsFrom and puts it back at tsUntil.
            if (io == null) return;

            // Both actions use the asset's position as their coordinate, which Build later
            // converts when it needs to locate the asset.
            WorkplanAction wpa1 = new WorkplanAction(wp, io.Position) { ScheduledAt = tsFrom, Asset = io };
            WorkplanAction wpa2 = new WorkplanAction(wp, io.Position) { ScheduledAt = tsUntil, Asset = io };
            if (io is Station)
            {
                wpa1.ActionData = Station.eStationState.closed;
                wpa1.Ad = WorkplanAction.eActionDescriptor.StationState;
                wpa2.ActionData = Station.eStationState.open;
                wpa2.Ad = WorkplanAction.eActionDescriptor.StationState;
            }
            else if (io is Pipeline)
            {
                wpa1.ActionData = Pipeline.eState.OutOfService;     // wpa1.mainstate = off
                wpa1.Ad = WorkplanAction.eActionDescriptor.MainState;
                wpa2.ActionData = Pipeline.eState.InService;        // wpa1.mainstate = inservice
                wpa2.Ad = WorkplanAction.eActionDescriptor.MainState;
                // For pipelines the asset reference is dropped, so Build(grid, WorkplanAction)
                // resolves it through GetAsset when the action runs.
                wpa1.Asset = null;
                wpa2.Asset = null;
            }
            else if (io is Valve)
            {
                wpa1.ActionData = Valve.eState.Closed;
                wpa1.Ad = WorkplanAction.eActionDescriptor.ValveState;
                wpa2.ActionData = Valve.eState.Opened;
                wpa2.Ad = WorkplanAction.eActionDescriptor.ValveState;
            }
            else if (io is Consumer)
            {
                // Consumer state uses booleans. On false, Build saves the current flow and sets
                // the demand to zero. On true, it restores the flow saved by the latest off entry
                // on the stack.
                wpa1.ActionData = false;
                wpa1.Ad = WorkplanAction.eActionDescriptor.ConsumerState;
                wpa2.ActionData = true;
                wpa2.Ad = WorkplanAction.eActionDescriptor.ConsumerState;
            }
            else if (io is ProfileConsumer)
            {
                wpa1.ActionData = false;
                wpa1.Ad = WorkplanAction.eActionDescriptor.ProfileConsumerState;
                wpa2.ActionData = true;
                wpa2.Ad = WorkplanAction.eActionDescriptor.ProfileConsumerState;
            }

            // An asset of any other type still gets both actions, with Ad and ActionData left as
            // the constructor set them.
            wp.Actions.Add(wpa1);
            wp.Actions.Add(wpa2);
        }

        /// <summary>
        /// Adds a start and an end action of the same kind for obj. The end action carries the
        /// value Build treats as an undo for that kind: false for GasbagBuild, 0.0 for LeakBuild
        /// and null for every other kind. Example: LeakBuild with 3.0 from 1h to 4h builds the leak
        /// at 1h; at 4h the 0.0 fails Build's greater-than-zero test, so Build takes the undo
        /// branch.
        /// </summary>
        internal static void AddActions(IreneObject obj, Workplan wp, TimeSpan tsFrom, TimeSpan tsUntil, object actiondata, WorkplanAction.eActionDescriptor ad)
        {
            object artype = null;
            switch (ad)
            {
                case (WorkplanAction.eActionDescriptor.GasbagBuild):
                    artype = false;
                    break;
                case (WorkplanAction.eActionDescriptor.LeakBuild):
                    artype = 0.0;
                    break;
                default:
                    artype = null;
                    break;
            }
            // The plan check comes after the switch, so a null plan adds nothing. obj must not be
            // null, because its position is read for both actions.
            if (wp == null) return;
            wp.Actions.Add(new WorkplanAction(wp, obj.Position) { Asset = obj, Ad = ad, ActionData = actiondata, ScheduledAt = tsFrom });
            wp.Actions.Add(new WorkplanAction(wp, obj.Position) { Asset = obj, Ad = ad, ActionData = artype, ScheduledAt = tsUntil });
        }

        /// <summary>
        /// Unbuild pops one entry per call, so this ends with an empty stack after reversing all
        /// recorded changes, newest first.
        /// </summary>
        public static void Build_UndoAll(Grid grid)
        {
            // Removes all the bypass pipelines and destacks all initialized branches
            while (grid.BuildUnbuildStack.Count > 0)
                Unbuild(grid);
        }

        /// <summary>
        /// Applies one prepared action. State changes save the current value in OldActionData
        /// before overwriting it, so Unbuild can restore it. Structural actions swap pipelines,
        /// valves and stations in the subgrid lists, using pieces that Build(grid, WorkplanAction)
        /// computed. The undo form of a bypass, gasbag, leak or split is not pushed. It removes the
        /// latest stack entry for the same asset, along with everything above it, and rebuilds
        /// those above. All other entries end on top of the stack.
        /// </summary>
        public static void Build(Grid grid, BuildUnbuildObject buo)
        {
            SubGrid sg;
            Stack<WorkplanAction> s = new Stack<WorkplanAction>();
            BuildUnbuildObject buou = null;  // Undo BUO.
            switch (buo.Initiator.Ad)
            {
                case (WorkplanAction.eActionDescriptor.BypassBuild):
                    if (buo.Initiator.ActionData != null)
                    {
                        var byb = (buo.Initiator.Asset as IreneObjects.Bypass);
                        sg = byb.Parent;
                        sg.Pipelines.Remove(byb.Pipe0);
                        sg.Pipelines.Remove(byb.Pipe1);
                        // When both ends lie on one pipeline, Pipe01 and Pipe11 are the first
                        // pieces of it, ending at A and at B. Keeping the shorter one with the
                        // second piece split at the other end leaves out the stretch between A and
                        // B, which Pipe3 replaces. Example: a 100 m pipe with A at 30 and B at 70
                        // keeps 0–30 and 70–100.
                        if (byb.Pipe0 == byb.Pipe1)
                        {
                            if (byb.Pipe01.length.m < byb.Pipe11.length.m)
                            {
                                sg.Pipelines.Add(byb.Pipe01);
                                sg.Pipelines.Add(byb.Pipe12);
                            }
                            else
                            {
                                sg.Pipelines.Add(byb.Pipe11);
                                sg.Pipelines.Add(byb.Pipe02);
                            }
                        }
                        else
                        {
                            // Make the pipeline continue over the split
                            sg.Pipelines.Add(byb.Pipe01);
                            sg.Pipelines.Add(byb.Pipe02);
                            sg.Pipelines.Add(byb.Pipe11);
                            sg.Pipelines.Add(byb.Pipe12);
                        }
                        // The bypass pipe itself is added in both layouts.
                        sg.Pipelines.Add(byb.Pipe3);
                    }
                    else
                    {
                        // Undo bypass involves removing all assets unbuilt
                        buou = grid.BuildUnbuildStack.FirstOrDefault(o => o.Initiator.Asset == buo.Initiator.Asset);
                        // With no earlier entry for this asset there is nothing to undo, and the
                        // undo action is not pushed either.
                        if (buou == null) return;   // no bypass pipeline
                    }
                    break;
                case (WorkplanAction.eActionDescriptor.BypassState):
                    // Only the bypass pipe's state changes; its previous state is kept for
                    // Unbuild.
                    buo.OldActionData = (buo.Initiator.Asset as IreneObjects.Bypass).Pipe3.state;
                    (buo.Initiator.Asset as IreneObjects.Bypass).Pipe3.state = (Pipeline.eState)buo.Initiator.ActionData;
                    break;
                case (WorkplanAction.eActionDescriptor.ConsumerDemand):
                    // Flow is a reference type here, since Unbuild reads it with as, and the next
                    // line writes m3h into the same object. Without Clone, the saved value would
                    // change along with q.
                    buo.OldActionData = (buo.Initiator.Asset as Consumer).q.Clone();
                    (buo.Initiator.Asset as Consumer).q.m3h = ((Flow)buo.Initiator.ActionData).m3h;
                    break;
                case (WorkplanAction.eActionDescriptor.ConsumerState):
                    buo.OldActionData = (buo.Initiator.Asset as Consumer).q.Clone();
                    if (!(bool)buo.Initiator.ActionData)
                        (buo.Initiator.Asset as Consumer).q.m3h = 0.0;
                    else
                    {
                        // Switching on searches the stack from the top, so it finds the latest off
                        // action for this consumer and restores the flow saved before that
                        // switch-off. Example: a demand of 40 m3/h switched off saves 40 and sets
                        // 0, and switching on sets 40 again. With no off entry, the demand stays
                        // as it is. In both cases this entry is pushed with the current flow
                        // saved.
                        var prevcs = grid.BuildUnbuildStack.FirstOrDefault(o => o.Initiator.Asset == buo.Initiator.Asset && o.Initiator.Ad == WorkplanAction.eActionDescriptor.ConsumerState && !(bool)o.Initiator.ActionData);
                        if (prevcs != null)
                            (buo.Initiator.Asset as Consumer).q.m3h = (prevcs.OldActionData as Flow).m3h;
                    }
                    break;
                case (WorkplanAction.eActionDescriptor.EndWorkplan):
                    // Ending a plan rolls back every entry whose action date is on or after the
                    // plan's start. It then rebuilds the entries from other plans and this plan's
                    // persistent ones, oldest first, because the first entry popped goes into s
                    // first. The plan's other actions stay undone, and the EndWorkplan action
                    // itself is never pushed.
                    Workplan owp = buo.Initiator.Parent;
                    s = new Stack<WorkplanAction>();                                // Stack to redo unbuilt actions
                    while (grid.BuildUnbuildStack.Count > 0 && grid.BuildUnbuildStack.Peek().Initiator.ActionDate >= owp.StartDate)
                    {
                        if (grid.BuildUnbuildStack.Peek().Initiator.Parent != owp || grid.BuildUnbuildStack.Peek().Initiator.Persistent)
                            s.Push(grid.BuildUnbuildStack.Peek().Initiator);        // push actions in stack to redo later, DO NOT DO THIS FOR OWN ACTIONS!
                        Unbuild(grid);
                    }
                    while (s.Count > 0)
                    {
                        // Rebuilding goes through Build(grid, WorkplanAction), which searches for
                        // and splits pipelines again instead of reusing the earlier pieces.
                        Build(grid, s.Pop());
                    }
                    return;
                case (WorkplanAction.eActionDescriptor.GasbagBuild):
                    // True builds the gasbag: the original pipeline is replaced by its two pieces,
                    // and a closed valve is added at the split. False is the undo form.
                    if ((bool)buo.Initiator.ActionData)
                    {
                        var gb = (buo.Initiator.Asset as IreneObjects.Gasbag);
                        sg = gb.Parent;
                        sg.Pipelines.Remove(gb.Pipe0);      // Remove original branch
                        sg.Pipelines.Add(gb.Pipe1);         // Add first part of splitted branch
                        sg.Pipelines.Add(gb.Pipe2);         // Add second part of splitted branch
                        sg.Valves.Add(gb.Valve);
                    }
                    else
                    {
                        buou = grid.BuildUnbuildStack.FirstOrDefault(o => o.Initiator.Asset == buo.Initiator.Asset);
                        if (buou == null) return;   // no gasbag pipeline
                    }
                    break;
                case (WorkplanAction.eActionDescriptor.LeakBuild):
                    // A positive value builds the leak; zero or less is the undo form.
                    if ((double)buo.Initiator.ActionData > 0)
                    {
                        var ls = (buo.Initiator.Asset as IreneObjects.Leak);
                        sg = ls.Parent;
                        sg.Pipelines.Remove(ls.Pipe0);      // Remove original branch
                        sg.Pipelines.Add(ls.Pipe1);         // Add first part of splitted branch
                        sg.Pipelines.Add(ls.Pipe2);         // Add second part of splitted branch
                        // Pipe3 is the short branch from the split point out to the leak station.
                        sg.Pipelines.Add(ls.Pipe3);
                        sg.Stations.Add(ls.Station);
                    }
                    else
                    {
                        buou = grid.BuildUnbuildStack.FirstOrDefault(o => o.Initiator.Asset == buo.Initiator.Asset);
                        if (buou == null) return;   // no leak pipeline
                    }
                    break;
                case (WorkplanAction.eActionDescriptor.MainState):
                    buo.OldActionData = (buo.Initiator.Asset as Pipeline).state;
                    (buo.Initiator.Asset as Pipeline).state = (Pipeline.eState)buo.Initiator.ActionData;
                    break;
                case (WorkplanAction.eActionDescriptor.ProfileConsumerDemand):
                    buo.OldActionData = (buo.Initiator.Asset as ProfileConsumer).PeakConsumption.Clone();
                    (buo.Initiator.Asset as ProfileConsumer).PeakConsumption.m3h = ((Flow)buo.Initiator.ActionData).m3h;
                    break;
                case (WorkplanAction.eActionDescriptor.ProfileConsumerState):
                    buo.OldActionData = (buo.Initiator.Asset as ProfileConsumer).state;
                    (buo.Initiator.Asset as ProfileConsumer).state = (ProfileConsumer.eConnectionState)buo.Initiator.ActionData;
                    break;
                case (WorkplanAction.eActionDescriptor.StationCapacity):
                    buo.OldActionData = (buo.Initiator.Asset as Station).qmax.Clone();
                    (buo.Initiator.Asset as Station).qmax.m3h = ((Flow)buo.Initiator.ActionData).m3h;
                    break;
                case (WorkplanAction.eActionDescriptor.StationPressure):
                    buo.OldActionData = (buo.Initiator.Asset as Station).p.Clone();
                    (buo.Initiator.Asset as Station).p.Pa = ((Pressure)buo.Initiator.ActionData).Pa;
                    break;
                case (WorkplanAction.eActionDescriptor.StationState):
                    buo.OldActionData = (buo.Initiator.Asset as Station).State;
                    (buo.Initiator.Asset as Station).State = (Station.eStationState)buo.Initiator.ActionData;
                    break;
                case (WorkplanAction.eActionDescriptor.ValveState):
                    buo.OldActionData = (buo.Initiator.Asset as Valve).state;
                    (buo.Initiator.Asset as Valve).state = (Valve.eState)buo.Initiator.ActionData;
                    break;
                // Possibly the functionality of causing pipelines to split needs to be included in Pipeline.Split
                case (WorkplanAction.eActionDescriptor.SplitPipeline):
                    // Non-null data replaces the pipeline with the two pieces from Build(grid,
                    // WorkplanAction). Null data undoes the latest entry for this asset.
                    if (buo.Initiator.ActionData != null)
                    {
                        var ps = (buo.Initiator.Asset as IreneObjects.Pipesplit);
                        sg = ps.Parent;
                        sg.Pipelines.Remove(ps.Pipe0);      // Remove original branch
                        sg.Pipelines.Add(ps.Pipe1);         // Add first part of splitted branch
                        sg.Pipelines.Add(ps.Pipe2);         // Add second part of splitted branch        
                    }
                    else
                    {
                        buou = grid.BuildUnbuildStack.FirstOrDefault(o => o.Initiator.Asset == buo.Initiator.Asset);
                        if (buou == null) return;   // no bypass pipeline
                    }
                    break;
                case (WorkplanAction.eActionDescriptor.ConstructStation):
                    // Construct actions are pushed in both directions. Non-null data adds the
                    // asset to its subgrid list and null data removes it; Unbuild does the
                    // opposite.
                    if (buo.Initiator.ActionData != null)
                    {
                        Station st = buo.Initiator.Asset as Station;
                        st.Parent.Stations.Add(st);
                    }
                    else
                    {
                        Station st = buo.Initiator.Asset as Station;
                        st.Parent.Stations.Remove(st);
                    }
                    break;
                case (WorkplanAction.eActionDescriptor.ConstructPipeline):
                    if (buo.Initiator.ActionData != null)
                    {
                        Pipeline pl = buo.Initiator.Asset as Pipeline;
                        pl.Parent.Pipelines.Add(pl);
                    }
                    else
                    {
                        Pipeline pl = buo.Initiator.Asset as Pipeline;
                        pl.Parent.Pipelines.Remove(pl);
                    }
                    break;
                case (WorkplanAction.eActionDescriptor.ConstructValve):
                    Valve cv = buo.Initiator.Asset as Valve;
                    if (buo.Initiator.ActionData != null)
                        cv.Parent.Valves.Add(cv);
                    else
                        cv.Parent.Valves.Remove(cv);
                    break;
                case (WorkplanAction.eActionDescriptor.ConstructConsumer):
                    Consumer cc = buo.Initiator.Asset as Consumer;
                    if (buo.Initiator.ActionData != null)
                        cc.Parent.Consumers.Add(cc);
                    else
                        cc.Parent.Consumers.Remove(cc);
                    break;
                case (WorkplanAction.eActionDescriptor.ConstructProfileConsumer):
                    ProfileConsumer cpc = buo.Initiator.Asset as ProfileConsumer;
                    if (buo.Initiator.ActionData != null)
                        cpc.Parent.ProfileConsumers.Add(cpc);
                    else
                        cpc.Parent.ProfileConsumers.Remove(cpc);
                    break;
            }
            // For an undo, the entries above the matched one are popped and kept, the matched one
            // is unbuilt, and the kept ones are rebuilt in their original order. Example: with A,
            // B, C, D on the stack, D on top and B matched, s receives D then C, B is unbuilt, and
            // C then D are rebuilt.
            if (buou != null)
            {                                                       // Undo actual actions on BuildUnbuildStack up until undo action
                s = new Stack<WorkplanAction>();
                // The loop depends on buou still being on the stack, which holds because it was
                // found there earlier in this call.
                while (grid.BuildUnbuildStack.Peek() != buou)
                {
                    s.Push(grid.BuildUnbuildStack.Peek().Initiator);
                    Unbuild(grid);
                }
                Unbuild(grid);
                while (s.Count > 0)
                    Build(grid, s.Pop());
            }
            else
                grid.BuildUnbuildStack.Push(buo);
        }

        /// <summary>
        /// Prepares an action and hands it to Build(grid, BuildUnbuildObject). A missing asset is
        /// looked up through GetAsset, and the action is dropped if none is found. For bypass,
        /// gasbag, leak and split builds, it splits the nearest pipeline within DistanceMM at the
        /// converted coordinate and stores the pieces on the asset object. If no pipeline is found
        /// or a split fails, it returns without changing the grid or the stack. Undo forms skip
        /// this preparation.
        /// </summary>
        public static void Build(Grid grid, WorkplanAction wa)
        {
            // assumes: two coordinate system, logical and physical, which must be part of loading scheme!!
            if (wa.Asset == null) wa.Asset = wa.GetAsset();
            if (wa.Asset == null) return;
            BuildUnbuildObject buo = new BuildUnbuildObject() { Initiator = wa };
            GeoPointD pt = wa.AssetCoordinate.ToCS(Conversion.DisplayCoordinateSystem);
            switch (wa.Ad)
            {
                case (WorkplanAction.eActionDescriptor.BypassBuild):                // target0, target1 zijn tijdelijk omgedoopt naar Bypass, eigenlijk gelden hiervoor wel de tatsachen
                    if (wa.ActionData != null)
                    {
                        var byb = (wa.Asset as IreneObjects.Bypass);
                        GeoPointD ptA = wa.AssetCoordinate.ToCS(Conversion.DisplayCoordinateSystem);
                        GeoPointD ptB = (wa.ActionData as WorkplanAction.BypassBuildData).NodeB.ToCS(Conversion.DisplayCoordinateSystem);
                        // Among the search hits, the pipeline nearest to each end by
                        // DistanceToPoint is chosen.
                        Pipeline pA = grid.SearchItem(ptA, Operations.DistanceMM)
                                          .Where(x => x is Pipeline)
                                          .OrderBy(x => (x as Pipeline).DistanceToPoint(ptA))
                                          .FirstOrDefault() as Pipeline;
                        Pipeline pB = grid.SearchItem(ptB, Operations.DistanceMM)
                                          .Where(x => x is Pipeline)
                                          .OrderBy(x => (x as Pipeline).DistanceToPoint(ptB))
                                          .FirstOrDefault() as Pipeline;
                        // Both ends must lie on pipelines of the same subgrid, because all pieces
                        // and the new pipe go into pA's subgrid. pA and pB may be the same
                        // pipeline, which Build(grid, BuildUnbuildObject) handles separately.
                        if (pA == null || pB == null || pA.Parent != pB.Parent)
                            return;
                        SubGrid sg = pA.Parent;
                        byb.Pipe0 = pA;
                        byb.Pipe1 = pB;
                        if (!pA.Split(ptA, out byb.Pipe01, out byb.Pipe02))
                            return;
                        if (!pB.Split(ptB, out byb.Pipe11, out byb.Pipe12))
                            return;
                        // Pipe3 is a straight two-point pipe from A to B, but its length comes
                        // from the action data, not from the distance between the points.
                        byb.Pipe3 = new Pipeline { Parent = sg };
                        byb.Pipe3.length.m = (wa.ActionData as WorkplanAction.BypassBuildData).L.m;
                        byb.Pipe3.AddCoordinate(ptA);
                        byb.Pipe3.AddCoordinate(ptB);
                        byb.Pipe3.material = (wa.ActionData as WorkplanAction.BypassBuildData).MatDiam;       // Use the material previously used
                        // Without a material, the bypass is not built and nothing is pushed.
                        if (byb.Pipe3.material == null)
                            return;
                    }
                    break;
                case (WorkplanAction.eActionDescriptor.GasbagBuild):
                    if ((bool)wa.ActionData)
                    {
                        var gb = (wa.Asset as IreneObjects.Gasbag);
                        Pipeline p = grid.SearchItem(pt, Operations.DistanceMM)
                                     .Where(x => x is Pipeline)
                                     .OrderBy(x => (x as Pipeline).DistanceToPoint(pt))
                                     .FirstOrDefault() as Pipeline;
                        if (p == null) return;
                        gb.Pipe0 = p;
                        if (!p.Split(pt, out gb.Pipe1, out gb.Pipe2))
                            return;
                        // The valve is closed and placed at the first coordinate of the second
                        // piece, which is the split point.
                        gb.Valve = new Valve() { Parent = p.Parent, state = Valve.eState.Closed };
                        gb.Valve.OriginalPosition = gb.Pipe2.Coordinates[0];
                    }
                    break;
                // perhaps include pipesplit in the leaks, as no-one really cares
                case (WorkplanAction.eActionDescriptor.LeakBuild):
                    if ((double)wa.ActionData > 0)
                    {
                        var ls = (wa.Asset as IreneObjects.Leak);
                        Pipeline p = grid.SearchItem(pt, Operations.DistanceMM)
                                     .Where(x => x is Pipeline)
                                     .OrderBy(x => (x as Pipeline).DistanceToPoint(pt))
                                     .FirstOrDefault() as Pipeline;
                        if (p == null) return;
                        if (!p.Split(pt, out ls.Pipe1, out ls.Pipe2))
                            return;
                        ls.Pipe0 = p;
                        ls.Pipe3 = new Pipeline { Parent = p.Parent, material = p.material };
                        // Branch length is the pipeline diameter times the action value. Example:
                        // a 0.2 m diameter and a value of 5.0 give 1.0 m.
                        ls.Pipe3.length.m = p.diameter.m * (double)wa.ActionData;
                        GeoPointD ls0 = ls.Pipe2.Coordinates[0];
                        // p03 is the direction of Pipe2's first segment turned a quarter turn:
                        // with dx and dy taken from the first coordinate to the second, it is
                        // (-dy, dx).
                        SizeD p03 = new SizeD(ls.Pipe2.Coordinates[0].Y - ls.Pipe2.Coordinates[1].Y, ls.Pipe2.Coordinates[1].X - ls.Pipe2.Coordinates[0].X);
                        ls0.P += p03;
                        // l is the length of that perpendicular, measured from the shifted point
                        // back to the split point. The next line rescales the offset to 1000/l
                        // times p03, so the branch end lies 1000 from the split point. Example: a
                        // segment from (0,0) to (3,4) gives p03 (-4,3), l 5 and an end at
                        // (-800,600).
                        double l = ls0.Distance(ls.Pipe2.Coordinates[0]);
                        ls0.P = ls.Pipe2.Coordinates[0].P + (1000.0 / l) * p03;
                        ls.Pipe3.Coordinates.Add(ls.Pipe2.Coordinates[0]);
                        ls.Pipe3.Coordinates.Add(ls0);
                        ls.Station = new Station() { Parent = p.Parent };                              // assume correct typology, and dysfunctional compressor unit
                        ls.Station.OriginalPosition = ls0;
                        // The leak station gets zero pressure, zero maximum flow and a large
                        // negative minimum flow, all fixed here rather than taken from the action
                        // data.
                        ls.Station.p.mbar = 0.0;
                        ls.Station.qmax.m3h = 0.0;
                        ls.Station.qmin.m3h = -1e6;
                    }
                    break;
                case (WorkplanAction.eActionDescriptor.SplitPipeline):
                    if (wa.ActionData != null)
                    {
                        var ps = (wa.Asset as IreneObjects.Pipesplit);
                        Pipeline p = grid.SearchItem(pt, Operations.DistanceMM)
                                     .Where(x => x is Pipeline)
                                     .OrderBy(x => (x as Pipeline).DistanceToPoint(pt))
                                     .FirstOrDefault() as Pipeline;
                        if (p == null) return;
                        ps.Pipe0 = p;
                        if (!p.Split(pt, out ps.Pipe1, out ps.Pipe2))
                            return;
                    }
                    break;
            }
            Build(grid, buo);
        }
        #endregion Build & Unbuild of assets and actions


        /// <summary>
        /// Pops the top entry and reverses it. State changes get their OldActionData back, and
        /// structural changes get their original pipeline back in place of the pieces. The stack
        /// must not be empty. Undo forms of bypass, gasbag, leak and split throw
        /// NotImplementedException; Build does not push those forms.
        /// </summary>
        public static void Unbuild(Grid grid)
        {
            SubGrid sg;
            List<WorkplanAction> wpal = new List<WorkplanAction>();
            BuildUnbuildObject buo = grid.BuildUnbuildStack.Pop();
            switch (buo.Initiator.Ad)
            {
                default:
                    break;
                case (WorkplanAction.eActionDescriptor.BypassBuild):
                    if (buo.Initiator.ActionData != null)
                    {
                        var byb = (buo.Initiator.Asset as IreneObjects.Bypass);
                        sg = byb.Parent;
                        sg.Pipelines.Remove(byb.Pipe01);
                        sg.Pipelines.Remove(byb.Pipe02);
                        sg.Pipelines.Remove(byb.Pipe11);
                        sg.Pipelines.Remove(byb.Pipe12);
                        sg.Pipelines.Remove(byb.Pipe3);
                        sg.Pipelines.Add(byb.Pipe0);
                        // When both bypass ends were on one pipeline, Pipe0 and Pipe1 are the same
                        // object, so it is added back only once.
                        if (byb.Pipe1 != byb.Pipe0)
                        {
                            sg.Pipelines.Add(byb.Pipe1);
                        }
                    }
                    else
                    {
                        throw new NotImplementedException("Cannot unbuild a bypass");
                    }
                    break;
                case (WorkplanAction.eActionDescriptor.BypassState):
                    (buo.Initiator.Asset as IreneObjects.Bypass).Pipe3.state = (Pipeline.eState)buo.OldActionData;
                    break;
                case (WorkplanAction.eActionDescriptor.ConsumerDemand):
                    (buo.Initiator.Asset as Consumer).q.m3h = (buo.OldActionData as Flow).m3h;
                    break;
                case (WorkplanAction.eActionDescriptor.ConsumerState):
                    (buo.Initiator.Asset as Consumer).q.m3h = (buo.OldActionData as Flow).m3h;
                    break;
                case (WorkplanAction.eActionDescriptor.EndWorkplan):
                    Workplan owp = buo.Initiator.Parent;
                    wpal = new List<WorkplanAction>();                                // Stack to redo unbuilt actions
                    while (grid.BuildUnbuildStack.Count > 0 && grid.BuildUnbuildStack.Peek().Initiator.ActionDate >= owp.StartDate)
                    {
                        if (grid.BuildUnbuildStack.Peek().Initiator.Parent != owp)
                        {
                            wpal.Add(grid.BuildUnbuildStack.Peek().Initiator);        // push actions in stack to redo later
                        }
                        Unbuild(grid);
                    }
                    wpal.AddRange(owp.Actions);
                    wpal.Sort((wpa1, wpa2) => wpa1.ActionDate.CompareTo(wpa2.ActionDate));
                    foreach (var wpa in wpal)
                        Build(grid, wpa);
                    break;
                case (WorkplanAction.eActionDescriptor.GasbagBuild):
                    if ((bool)buo.Initiator.ActionData)
                    {
                        var gb = (buo.Initiator.Asset as IreneObjects.Gasbag);
                        sg = gb.Parent;
                        // Reverses Build in the opposite order: the added valve and pieces leave
                        // first, then the original pipeline returns.
                        sg.Valves.Remove(gb.Valve);
                        sg.Pipelines.Remove(gb.Pipe2);
                        sg.Pipelines.Remove(gb.Pipe1);
                        sg.Pipelines.Add(gb.Pipe0);
                    }
                    else
                    {
                        throw new NotImplementedException("Cannot unbuild a gasbag");
                    }
                    break;
                case (WorkplanAction.eActionDescriptor.LeakBuild):
                    if ((double)buo.Initiator.ActionData > 0)
                    {
                        var ls = (buo.Initiator.Asset as IreneObjects.Leak);
                        sg = ls.Parent;
                        sg.Stations.Remove(ls.Station);
                        sg.Pipelines.Remove(ls.Pipe3);
                        sg.Pipelines.Remove(ls.Pipe2);
                        sg.Pipelines.Remove(ls.Pipe1);
                        // The original pipeline kept on the leak object goes back into the
                        // subgrid, so any other reference to it sees the same object again.
                        sg.Pipelines.Add(ls.Pipe0);
                    }
                    else
                    {
                        throw new NotImplementedException("Cannot unbuild a leak");
                    }
                    break;
                case (WorkplanAction.eActionDescriptor.MainState):
                    (buo.Initiator.Asset as Pipeline).state = (Pipeline.eState)buo.OldActionData;
                    break;
                case (WorkplanAction.eActionDescriptor.ProfileConsumerDemand):
                    (buo.Initiator.Asset as ProfileConsumer).PeakConsumption.m3h = (buo.OldActionData as Flow).m3h;
                    break;
                case (WorkplanAction.eActionDescriptor.ProfileConsumerState):
                    (buo.Initiator.Asset as ProfileConsumer).state = (ProfileConsumer.eConnectionState)buo.OldActionData;
                    break;
                case (WorkplanAction.eActionDescriptor.StationCapacity):
                    (buo.Initiator.Asset as Station).qmax.m3h = (buo.OldActionData as Flow).m3h;
                    break;
                case (WorkplanAction.eActionDescriptor.StationPressure):
                    (buo.Initiator.Asset as Station).p.Pa = (buo.OldActionData as Pressure).Pa;
                    break;
                case (WorkplanAction.eActionDescriptor.StationState):
                    (buo.Initiator.Asset as Station).State = (Station.eStationState)buo.OldActionData;
                    break;
                case (WorkplanAction.eActionDescriptor.ValveState):
                    (buo.Initiator.Asset as Valve).state = (Valve.eState)buo.OldActionData;
                    break;
                case (WorkplanAction.eActionDescriptor.SplitPipeline):
                    if (buo.Initiator.ActionData != null)
                    {
                        var ps = (buo.Initiator.Asset as IreneObjects.Pipesplit);
                        sg = ps.Parent;
                        sg.Pipelines.Remove(ps.Pipe2);      // Remove split pipe
                        sg.Pipelines.Remove(ps.Pipe1);      // Remove split pipe
                        sg.Pipelines.Add(ps.Pipe0);         // Restore original branch
                    }
                    else
                    {
                        throw new NotImplementedException("Cannot unbuild a pipesplit undo");
                    }
                    break;
                case (WorkplanAction.eActionDescriptor.ConstructStation):
                    // Station construction is reversed here. Pipeline construction is reversed in
                    // the case below.
                    Station o = buo.Initiator.Asset as Station;
                    sg = o.Parent;
                    if (buo.Initiator.ActionData != null)
                        sg.Stations.Remove(o);
                    else
                        sg.Stations.Add(o);
                    break;
                case (WorkplanAction.eActionDescriptor.ConstructPipeline):
                    // As with stations, non-null data means the pipeline was added, so it is
                    // removed; null data means it was removed, so it is put back.
                    Pipeline cpl = buo.Initiator.Asset as Pipeline;
                    sg = cpl.Parent;
                    if (buo.Initiator.ActionData != null)
                        sg.Pipelines.Remove(cpl);
                    else
                        sg.Pipelines.Add(cpl);
                    break;
                case (WorkplanAction.eActionDescriptor.ConstructValve):
                    Valve cv = buo.Initiator.Asset as Valve;
                    if (buo.Initiator.ActionData != null)
                        cv.Parent.Valves.Remove(cv);
                    else
                        cv.Parent.Valves.Add(cv);
                    break;
                case (WorkplanAction.eActionDescriptor.ConstructConsumer):
                    Consumer cc = buo.Initiator.Asset as Consumer;
                    if (buo.Initiator.ActionData != null)
                        cc.Parent.Consumers.Remove(cc);
                    else
                        cc.Parent.Consumers.Add(cc);
                    break;
                case (WorkplanAction.eActionDescriptor.ConstructProfileConsumer):
                    // Profile consumers follow the same rule as the other construct kinds, with
                    // the direction taken from whether ActionData is null.
                    ProfileConsumer cpc = buo.Initiator.Asset as ProfileConsumer;
                    if (buo.Initiator.ActionData != null)
                        cpc.Parent.ProfileConsumers.Remove(cpc);
                    else
                        cpc.Parent.ProfileConsumers.Add(cpc);
                    break;
            }
        }

        public enum eGetLocation
        {
            none,
            leak,
            workplan,
            ireneobject,
            gasbag,
            bypassstart,
            bypassend
        }
    }
}
