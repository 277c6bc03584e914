/*
 * Moves network objects between sub-grids in two ways: it splits the objects inside the current
 * fence off into a new sub-grid, and it merges one whole sub-grid into another. The split path
 * shows a dialog and gathers the fenced items. It then builds a destination from a clone of the
 * original's settings and definitions and moves each item, pointing its material, regulator,
 * customer definitions and profiles at same-named destination entries and cloning any that are
 * missing. The merge path first resolves name clashes in the source definitions, either by
 * renaming with a numbered suffix or by rebasing onto destination definitions and dropping
 * duplicates, then copies definitions and objects across and deletes the source. The static
 * service field is shared state that must be assigned before the helpers that add, delete or
 * refresh through it run.
 */
using IreneServices;
using irenewpf.View;
using irenewpf.ViewModel;
using GalroNo;
using GalroNo.ViewModel;
using ZaldeRex;
using TelviLia;
using IreneUndoRedo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace irenewpf.Utilities;

public static class FenceUtils
{
    /// <summary>
    /// Assigned at the start of MoveToNewSubGrid and partway into JoinSubGrids, then read by the
    /// add, delete and layer calls; each call overwrites it, so it holds whichever service was
    /// passed most recently.
    /// </summary>
    private static IIreneService _ireneService;

    /// <summary>
    /// Shows the move dialog modally over the main window; only an explicit OK (ShowDialog
    /// returning true) proceeds, while cancelling or closing (false or null) changes nothing. The
    /// keep-station-pressure choice is read from the dialog's view model after it closes.
    /// </summary>
    internal static void MoveToNewSubGrid(IIreneService ireneService, ISubGrid activeSubGrid, UndoRedo undoRedo)
    {
        _ireneService = ireneService;
        var moveToNewSubGridView = new MoveToNewSubGridView() { Owner = Application.Current.MainWindow };
        moveToNewSubGridView.Owner = Application.Current.MainWindow;
        var dialogResult = moveToNewSubGridView.ShowDialog();
        if (dialogResult == true)
        {
            // The service is passed in as the fence service too, so it supplies both the fence
            // tests and, through the field, the add call.
            MoveSelectionToNewSubGrid(_ireneService, _ireneService.Grid, activeSubGrid, moveToNewSubGridView.ViewModel.KeepStationPressure, undoRedo);
        }
    }

    /// <summary>
    /// Comparer for the by-name lookups in the split path's Move helpers; JoinSubGrids declares a
    /// local of the same name, which shadows this field inside its local functions.
    /// </summary>
    private static readonly StringComparison sc = StringComparison.CurrentCultureIgnoreCase;

    /// <summary>
    /// Names are compared in the current culture, case-sensitively only when useCaseSensitive is
    /// true, so by default "Pipe" and "PIPE" count as the same definition. Collision handling must
    /// run before the definitions are copied, because the copy relies on names no longer clashing
    /// (renaming path) or on duplicates already being removed (Transporter path).
    /// </summary>
    internal static async Task JoinSubGrids(IIreneService ireneService, ISubGrid source, ISubGrid destination, JoinSubGridState joinState, bool useCaseSensitive, ProgressUpdateDelegate progressCallback)
    {
        StringComparison sc = useCaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
        // The Transporter state reuses destination definitions of equal name; every other state
        // keeps both by renaming the source ones.
        if (joinState == JoinSubGridState.Transporter)
        {
            ResolveTransporterCollisions(source, destination, sc); // Closed, so can be done synchronously
        }
        else
        {
            ResolveCollisions(source, destination, sc); // Closed, so can be done synchronously
        }

        // Assigned only after collision handling, since only the delete, layer reset and refresh
        // below use it.
        _ireneService = ireneService;
        // These steps add the source definition objects themselves rather than clones, so objects
        // that already point at them stay consistent once they move.
        AddRemovedMaterialFamilies();
        AddRemovedMaterials();
        AddRemovedRegulators();
        AddRemovedSmallConsumptionProfiles();
        AddRemovedLargeConsumptionProfiles();
        AddPreAndPressureProfiles();

        // Objects are moved only after all definitions are in place in the destination.
        await MigrateObjects(progressCallback);

        // Update the destination object 
        destination.Bounds = GeoRectangleD.Union(destination.Bounds, source.Bounds);
        // Made active before the source is deleted, so the active reference already points at the
        // merged sub-grid when the source is removed.
        GlobalActiveSubGrid.ActiveSubGrid = destination;

        // The source's own collections are never emptied; the moved objects leave it only through
        // this delete.
        _ireneService.Delete(source);
        await _ireneService.ResetSubGridLayer(destination);
        _ireneService.RefreshAllLayers(false, true);

        void AddRemovedMaterialFamilies()
        {
            // Max throws on an empty sequence, so the destination must already hold at least one
            // family. Added families are numbered after the highest index: with destination
            // indices 1, 2 and 4, the first two added source families get 5 and 6.
            var maxIdx = destination.Families.Max(f => f.Idx);
            // Only families whose name is not already in the destination are added. In the
            // renaming path, clashing names were already given suffixes, so all source families
            // pass. In the Transporter path, families kept a name that exists in the destination
            // stay behind, and the source materials that refer to them move to the destination
            // family of that name.
            foreach (var materialFamily in source.Families)
            {
                var destinationFamily = destination.Families.FirstOrDefault(x => x.Name.Equals(materialFamily.Name, sc));
                if (destinationFamily == null)
                {
                    // Renumbering keeps family indices unique in the destination, which the
                    // index-keyed dictionary and index lookups of a later split rely on.
                    materialFamily.Idx = ++maxIdx;
                    destination.Families.Add(materialFamily);
                    continue;
                }
                // Re-pointing these materials before AddRemovedMaterials copies them ties each one
                // to a family that exists in the destination.
                foreach (var material in source.Materials.Where(m => m.Family == materialFamily))
                {
                    material.Family = destinationFamily;
                }
            }
        }

        void AddRemovedMaterials()
        {
            // In the Transporter path this list no longer holds materials whose names exist in the
            // destination, so no same-named duplicate is added.
            foreach (var material in source.Materials)
            {
                destination.Materials.Add(material);
            }
        }

        void AddRemovedRegulators()
        {
            foreach (var regulator in source.Regulators)
            {
                destination.Regulators.Add(regulator);
            }
        }

        void AddRemovedSmallConsumptionProfiles()
        {
            foreach (var smallCustomerDefinition in source.SmallCustomerDefinitions)
            {
                destination.SmallCustomerDefinitions.Add(smallCustomerDefinition);
            }
        }

        void AddRemovedLargeConsumptionProfiles()
        {
            foreach (var largeCustomerDefinition in source.LargeCustomerDefinitions)
            {
                destination.LargeCustomerDefinitions.Add(largeCustomerDefinition);
            }
        }

        void AddPreAndPressureProfiles()
        {
            foreach (var flow in source.FlowProfiles)
            {
                destination.FlowProfiles.Add(flow);
            }

            foreach (var pres in source.PressureProfiles)
            {
                destination.PressureProfiles.Add(pres);
            }
        }

        // The six object kinds are moved in parallel on thread-pool threads; this works because
        // each task reads one source list and writes a different destination list. The progress
        // callback is therefore called from background threads and possibly at the same time, so a
        // callback that touches the UI has to marshal to the dispatcher itself.
        async Task MigrateObjects(ProgressUpdateDelegate progressCallback)
        {
            var taskPipelines = Task.Run(MovePipelines);
            var taskStations = Task.Run(MoveStations);
            var taskValves = Task.Run(MoveValves);
            var taskConsumers = Task.Run(MoveConsumers);
            var taskProfileConsumers = Task.Run(MoveProfileConsumers);
            var taskHeightNodes = Task.Run(MoveHeightNodes);

            // Awaiting all six ensures the bounds update, delete and layer reset only run after
            // every list has been copied; an exception from any task surfaces here.
            await Task.WhenAll(taskPipelines, taskStations, taskValves, taskConsumers, taskProfileConsumers, taskHeightNodes);

            void MovePipelines()
            {
                progressCallback?.Invoke("Verplaatsen van leidingen", 0.0d);
                for (var i = 0; i < source.Pipelines.Count; i++)
                {
                    var pipeline = source.Pipelines[i];
                    // As in the five functions below, the parent is set before the add, so the
                    // object already refers to its new sub-grid when it appears in the destination
                    // list.
                    pipeline.Calc.Parent = destination;
                    destination.Pipelines.Add(pipeline);
                }
                progressCallback?.Invoke("Alle leidingen verplaatst", 0.0d);
            }

            void MoveStations()
            {
                progressCallback?.Invoke("Verplaatsen van stations", 0.0d);
                for (var i = 0; i < source.Stations.Count; i++)
                {
                    var station = source.Stations[i];
                    station.Calc.Parent = destination;
                    destination.Stations.Add(station);
                }
                progressCallback?.Invoke("Alle stations verplaatst", 1.0d);
            }

            void MoveValves()
            {
                progressCallback?.Invoke("Verplaatsen van afsluiters", 0.0d);
                for (var i = 0; i < source.Valves.Count; i++)
                {
                    var valve = source.Valves[i];
                    valve.Calc.Parent = destination;
                    destination.Valves.Add(valve);
                }
                progressCallback?.Invoke("Alle afsluiters verplaatst", 1.0d);
            }

            void MoveConsumers()
            {
                progressCallback?.Invoke("Verplaatsen van verbruikers", 0.0d);
                for (var i = 0; i < source.Consumers.Count; i++)
                {
                    var consumer = source.Consumers[i];
                    consumer.Calc.Parent = destination;
                    destination.Consumers.Add(consumer);
                }
                progressCallback?.Invoke("Alle verbruikers verplaatst", 1.0d);
            }

            void MoveProfileConsumers()
            {
                progressCallback?.Invoke("Verplaatsen van profielverbruikers", 0.0d);
                for (var i = 0; i < source.ProfileConsumers.Count; i++)
                {
                    var profileConsumer = source.ProfileConsumers[i];
                    profileConsumer.Calc.Parent = destination;
                    destination.ProfileConsumers.Add(profileConsumer);
                }
                progressCallback?.Invoke("Alle profielverbruikers verplaatst", 1.0d);
            }

            void MoveHeightNodes()
            {
                progressCallback?.Invoke("Verplaatsen van hoogtes", 0.0d);
                for (var i = 0; i < source.HeightNodes.Count; i++)
                {
                    var heightNode = source.HeightNodes[i];
                    heightNode.Calc.Parent = destination;
                    destination.HeightNodes.Add(heightNode);
                }
                progressCallback?.Invoke("Alle hoogtes verplaatst", 1.0d);
            }
        }
    }

    /// <summary>
    /// Nothing happens when the fence is off or encloses no items, and the detail dialog then never
    /// opens. If that dialog is cancelled, the prepared destination is discarded and the original
    /// stays as it was, because items are moved only after OK.
    /// </summary>
    private static void MoveSelectionToNewSubGrid(IFenceService fenceService, IGrid grid, ISubGrid originalSubGrid, bool keepStationPressure, UndoRedo undoRedo)
    {
        if (grid == null)
        {
            throw new ArgumentNullException(nameof(grid));
        }
        if (originalSubGrid == null)
        {
            throw new ArgumentNullException(nameof(originalSubGrid));
        }

        var items = GetItemsToMove(originalSubGrid, fenceService);
        if (items.Count > 0)
        {
            var destinationSubGrid = CreateDestinationFromOriginal(originalSubGrid);

            // The user edits the new sub-grid through its view model before anything moves; the
            // gas list comes from the whole grid.
            var subGridDetailView = new SubGridDetailView(new SubGridVM(destinationSubGrid, grid.Gases, undoRedo)) { Owner = Application.Current.MainWindow };
            var dialogResult = subGridDetailView.ShowDialog();
            if (dialogResult == true)
            {
                MoveToSubGrid(destinationSubGrid, originalSubGrid, items, keepStationPressure);
                // Bounds come only from the moved pipelines, with grid.CapacityOptions.CS passed
                // through, so moved stations or other nodes do not widen them.
                destinationSubGrid.Bounds = CoreUtils.CalculateSubGridBoundsByPipelines(grid.CapacityOptions.CS, destinationSubGrid.Pipelines);
                grid.InitializeSubGridResult(destinationSubGrid);
                _ireneService.Add(destinationSubGrid);
                GlobalActiveSubGrid.ActiveSubGrid = destinationSubGrid;
            }
        }
    }

    /// <summary>
    /// The new sub-grid takes color, gas and nominal and minimal pressure directly, plus whatever
    /// the clone call copies; the cast requires the original to be the concrete SubGrid type and
    /// throws InvalidCastException otherwise.
    /// </summary>
    private static ISubGrid CreateDestinationFromOriginal(ISubGrid originalSubGrid)
    {
        var subGrid = new SubGrid()
        {
            Color = originalSubGrid.Color,
            Gas = originalSubGrid.Gas,
            NominalPressure_Pa = originalSubGrid.NominalPressure_Pa,
            MinimalPressure_Pa = originalSubGrid.MinimalPressure_Pa
        };
        ((SubGrid)originalSubGrid).DeepClonePropertiesAndDefinitions(subGrid);
        return subGrid;
    }

    /// <summary>
    /// Pipelines qualify only when both their first and last coordinates lie inside the fence;
    /// point objects qualify by their position alone. The list is grouped by kind, pipelines first,
    /// and that is the order in which items are moved.
    /// </summary>
    private static IList<IIreneObject> GetItemsToMove(ISubGrid originalSubGrid, IFenceService fenceService)
    {
        if (!fenceService.IsFenceEnabled)
        {
            // A disabled fence selects nothing, which makes the caller skip the whole move.
            return Enumerable.Empty<IIreneObject>().ToList();
        }

        var lstItems = new List<IIreneObject>();

        // First and Last throw on an empty coordinate list, so every pipeline needs at least one
        // coordinate; a single-point pipeline is tested twice on that point.
        lstItems.AddRange(originalSubGrid.Pipelines.Where(item => fenceService.IsInsideFence(item.Coordinates.First()) && fenceService.IsInsideFence(item.Coordinates.Last())));
        lstItems.AddRange(originalSubGrid.Stations.Where(item => fenceService.IsInsideFence(item.Position)));
        lstItems.AddRange(originalSubGrid.Valves.Where(item => fenceService.IsInsideFence(item.Position)));
        lstItems.AddRange(originalSubGrid.Consumers.Where(item => fenceService.IsInsideFence(item.Position)));
        lstItems.AddRange(originalSubGrid.ProfileConsumers.Where(item => fenceService.IsInsideFence(item.Position)));
        lstItems.AddRange(originalSubGrid.HeightNodes.Where(item => fenceService.IsInsideFence(item.Position)));

        return lstItems;
    }

    private static void MoveToSubGrid(ISubGrid destination, ISubGrid source, IList<IIreneObject> lst, bool keepStationPressure)
    {
        // ToDictionary throws on duplicate keys, so destination families must have distinct
        // indices. The dictionary is built once, before any pipeline adds families, and the same
        // instance goes to every material clone.
        var cloneFamilies = destination.Families.ToDictionary(f => f.Idx);
        foreach (var item in lst)
        {
            switch (item)
            {
                case IPipeline pipeline:
                    MovePipeline(destination, source, pipeline, cloneFamilies);
                    break;
                case IStation station:
                    MoveStation(destination, source, station, keepStationPressure);
                    break;
                case IValve valve:
                    MoveValve(destination, source, valve);
                    break;
                case IHeightNode heightNode:
                    MoveHeightNode(destination, source, heightNode);
                    break;
                // Profile consumers are tested before node consumers, so an object implementing
                // both interfaces goes to MoveProfileConsumer. Items matching no case stay in the
                // source untouched.
                case IProfileConsumer profileConsumer:
                    MoveProfileConsumer(destination, source, profileConsumer);
                    break;
                case INodeConsumer consumer:
                    MoveConsumer(destination, source, consumer);
                    break;
            }
        }
    }

    /// <summary>
    /// Like the other Move helpers, this detaches the pipeline from the source, reparents it and
    /// adds it to the destination. It then points the material, and the small customer definitions
    /// of its small consumers, at destination entries matched by name with the class comparer,
    /// cloning any that are missing.
    /// </summary>
    private static void MovePipeline(ISubGrid destinationSubGrid, ISubGrid sourceSubGrid, IPipeline pipeline, IDictionary<int, IMaterialFamily> cloneFamilies)
    {
        void RebaseMaterial()
        {
            // Rebase material
            var mdp = (MaterialDiameter)pipeline.Material;
            // Casting a null material gives null, so pipelines without a material skip the rebase;
            // a non-null material of another type throws InvalidCastException at the cast.
            if (mdp != null)
            {
                // The family is ensured before the material is cloned, so a family cloned here is
                // already in the destination when the material clone is made.
                AddMaterialFamilyIfNotPresent(destinationSubGrid, mdp);
                var materialDiameter = AddMaterialIfNotPresent(destinationSubGrid, mdp, cloneFamilies);
                pipeline.Material = materialDiameter;
            }
        }

        void RebaseSmallCustomerDefinitions()
        {
            // Rebase small customer definitions
            foreach (var ss in pipeline.SmallConsumers)
            {
                // When several small consumers use same-named definitions, only the first clone is
                // added; later ones reuse it through this lookup.
                var sd = destinationSubGrid.SmallCustomerDefinitions.FirstOrDefault(sde => sde.Name.Equals(ss.SmallCustomerDefinition.Name, sc));
                if (sd == null)
                {
                    sd = ((SmallCustomerDefinition)ss.SmallCustomerDefinition).DeepClone(destinationSubGrid);
                    destinationSubGrid.SmallCustomerDefinitions.Add(sd);
                }

                ss.SmallCustomerDefinition = sd;
            }
        }

        void AddMaterialFamilyIfNotPresent(ISubGrid d, MaterialDiameter mdp)
        {
            // Matching is by index first, then by name; SingleOrDefault throws if two destination
            // families share the index. Example: a source family with index 3 named "PE" counts as
            // present when the destination has index 3, also when it has a family named "pe", and
            // is cloned in otherwise.
            var materialFamily = d.Families.SingleOrDefault(fam => fam.Idx.Equals(mdp.Family.Idx));
            if (materialFamily == null)
            {
                materialFamily = d.Families.FirstOrDefault(fam => fam.Name.Equals(mdp.Family.Name, sc));
                if (materialFamily == null)
                {
                    materialFamily = ((MaterialFamily)mdp.Family).DeepClone();
                    d.Families.Add(materialFamily);
                }
            }
        }

        IMaterialDiameter AddMaterialIfNotPresent(ISubGrid e, MaterialDiameter mdp, IDictionary<int, IMaterialFamily> f)
        {
            // Materials are matched by name only, so a same-named destination material is reused
            // even when its family differs.
            var materialDiameter = e.Materials.FirstOrDefault(mde => mde.Name.Equals(mdp.Name, sc));
            if (materialDiameter == null)
            {
                // The clone receives the index-keyed family dictionary built before the move loop.
                materialDiameter = mdp.DeepClone(f);
                e.Materials.Add(materialDiameter);
            }

            return materialDiameter;
        }

        sourceSubGrid.Pipelines.Remove(pipeline);
        pipeline.Calc.Parent = destinationSubGrid;
        destinationSubGrid.Pipelines.Add(pipeline);
        RebaseMaterial();
        RebaseSmallCustomerDefinitions();
    }

    /// <summary>
    /// Reuses or clones the station's regulator by name, in the same way MovePipeline handles
    /// materials.
    /// </summary>
    private static void MoveStation(ISubGrid destinationSubGrid, ISubGrid sourceSubGrid, IStation station, bool keepStationPressure)
    {
        void RebaseRegulator()
        {
            // Rebase regulator
            if (station.Regulator != null)
            {
                var rr = destinationSubGrid.Regulators.FirstOrDefault(r => r.Name.Equals(station.Regulator.Name, sc));
                if (rr == null)
                {
                    rr = ((Regulator)station.Regulator).DeepClone();
                    destinationSubGrid.Regulators.Add(rr);
                }

                station.Regulator = rr;
            }
        }

        sourceSubGrid.Stations.Remove(station);
        station.Calc.Parent = destinationSubGrid;
        destinationSubGrid.Stations.Add(station);
        RebaseRegulator();

        // Unless the user chose to keep it, Pinnom_Pa is overwritten with the destination's
        // nominal pressure as it stood when the detail dialog closed; with a destination at 100000
        // Pa, every moved station gets 100000 whatever it held before.
        if (!keepStationPressure)
        {
            station.Pinnom_Pa = destinationSubGrid.NominalPressure_Pa;
        }
    }

    /// <summary>
    /// Valves and height nodes carry no definitions, so moving them is only detach, reparent and
    /// add.
    /// </summary>
    private static void MoveValve(ISubGrid destinationSubGrid, ISubGrid sourceSubGrid, IValve valve)
    {
        sourceSubGrid.Valves.Remove(valve);
        valve.Calc.Parent = destinationSubGrid;
        destinationSubGrid.Valves.Add(valve);
    }

    private static void MoveHeightNode(ISubGrid destinationSubGrid, ISubGrid sourceSubGrid, IHeightNode heightNode)
    {
        sourceSubGrid.HeightNodes.Remove(heightNode);
        heightNode.Calc.Parent = destinationSubGrid;
        destinationSubGrid.HeightNodes.Add(heightNode);
    }

    /// <summary>
    /// Flow and pressure profiles are looked up separately, each by name in its own destination
    /// list, and a clone made against the destination is added when none matches; a null profile
    /// stays null.
    /// </summary>
    private static void MoveProfileConsumer(ISubGrid destinationSubGrid, ISubGrid sourceSubGrid, IProfileConsumer profileConsumer)
    {
        void RebaseFlowProfile()
        {
            // Rebase flow profile
            if (profileConsumer.FlowProfile != null)
            {
                var fp = destinationSubGrid.FlowProfiles.FirstOrDefault(pre => pre.Name.Equals(profileConsumer.FlowProfile.Name, sc));
                if (fp == null)
                {
                    fp = ((Profile)profileConsumer.FlowProfile).DeepClone(destinationSubGrid);
                    destinationSubGrid.FlowProfiles.Add(fp);
                }

                profileConsumer.FlowProfile = fp;
            }
        }

        void RebasePressureProfile()
        {
            // Rebase pressure profile
            if (profileConsumer.PressureProfile != null)
            {
                var pp = destinationSubGrid.PressureProfiles.FirstOrDefault(pre => pre.Name.Equals(profileConsumer.PressureProfile.Name, sc));
                if (pp == null)
                {
                    pp = ((Profile)profileConsumer.PressureProfile).DeepClone(destinationSubGrid);
                    destinationSubGrid.PressureProfiles.Add(pp);
                }

                profileConsumer.PressureProfile = pp;
            }
        }

        sourceSubGrid.ProfileConsumers.Remove(profileConsumer);
        profileConsumer.Calc.Parent = destinationSubGrid;
        destinationSubGrid.ProfileConsumers.Add(profileConsumer);
        RebaseFlowProfile();
        RebasePressureProfile();
    }

    /// <summary>
    /// Only the large customer definition needs rebasing; a consumer without one is moved as it is.
    /// </summary>
    private static void MoveConsumer(ISubGrid destinationSubGrid, ISubGrid sourceSubGrid, INodeConsumer consumer)
    {
        void RebaseLargeCustomerDefinition()
        {
            // Rebase large customer definitions
            if (consumer.LargeCustomerDefinition != null)
            {
                var ld = destinationSubGrid.LargeCustomerDefinitions.FirstOrDefault(lde => lde.Name.Equals(consumer.LargeCustomerDefinition.Name, sc));
                if (ld == null)
                {
                    ld = ((LargeCustomerDefinition)consumer.LargeCustomerDefinition).DeepClone(destinationSubGrid);
                    destinationSubGrid.LargeCustomerDefinitions.Add(ld);
                }

                consumer.LargeCustomerDefinition = ld;
            }
        }

        sourceSubGrid.Consumers.Remove(consumer);
        consumer.Calc.Parent = destinationSubGrid;
        destinationSubGrid.Consumers.Add(consumer);
        RebaseLargeCustomerDefinition();
    }

    /// <summary>
    /// Called in a loop for as long as the name still clashes. s holds the suffix the previous call
    /// added and i its number; both are ref so the caller keeps them between calls. Trace with i =
    /// 0 and s = "(0)": "Steel" becomes "Steel(1)"; if that clashes too, "(1)" is stripped and
    /// "Steel(2)" is returned. A name already ending in the starting "(0)" loses it, so "A(0)"
    /// becomes "A(1)".
    /// </summary>
    internal static string ReplaceNumberSuffix(StringComparison sc, string name, ref int i, ref string s)
    {
        // We found another duplicate, so remove the already added suffix
        if (name.EndsWith(s, sc))
        {
            name = name.Remove(name.Length - s.Length);
        }
        
        // Add the new suffix
        s = "(" + (++i) + ")";
        return name + s;
    }

    /// <summary>
    /// Source objects whose definition shares a name with a destination definition are switched to
    /// the destination one, and the same-named source definitions are then removed, so no source
    /// object is left pointing at a removed definition. Definitions without a counterpart stay and
    /// are copied over later.
    /// </summary>
    private static void ResolveTransporterCollisions(ISubGrid source, ISubGrid destination, StringComparison sc)
    {
        RebaseOnDestinationDefinitions();
        RemoveDuplicateDefinitions();

        void RebaseOnDestinationDefinitions()
        {
            RebasePipelines();
            RebaseStations();
            RebaseConsumers();
            RebaseProfileConsumers();
        }

        void RebasePipelines()
        {
            foreach (var pp in source.Pipelines)
            {
                // pp.Material.Name is read without a null check, so every source pipeline needs a
                // material on this path.
                var material = destination.Materials.FirstOrDefault(m => m.Name.Equals(pp.Material.Name, sc));
                if (material != null)
                {
                    pp.Material = material;
                }

                foreach (var ss in pp.SmallConsumers)
                {
                    var sd = destination.SmallCustomerDefinitions.FirstOrDefault(sde => sde.Name.Equals(ss.SmallCustomerDefinition.Name, sc));
                    if (sd != null)
                    {
                        ss.SmallCustomerDefinition = sd;
                    }
                }
            }
        }

        void RebaseStations()
        {
            foreach (var st in source.Stations)
            {
                if (st.Regulator != null)
                {
                    var rr = destination.Regulators.FirstOrDefault(rge => rge.Name.Equals(st.Regulator.Name, sc));
                    if (rr != null)
                    {
                        st.Regulator = rr;
                    }
                }
            }
        }

        void RebaseConsumers()
        {
            foreach (var co in source.Consumers)
            {
                if (co.LargeCustomerDefinition != null)
                {
                    var ld = destination.LargeCustomerDefinitions.FirstOrDefault(lde => lde.Name.Equals(co.LargeCustomerDefinition.Name, sc));
                    if (ld != null)
                    {
                        co.LargeCustomerDefinition = ld;
                    }
                }
            }
        }

        void RebaseProfileConsumers()
        {
            foreach (var pc in source.ProfileConsumers)
            {
                if (pc.FlowProfile != null)
                {
                    var fp = destination.FlowProfiles.FirstOrDefault(pre => pre.Name.Equals(pc.FlowProfile.Name, sc));
                    if (fp != null)
                    {
                        pc.FlowProfile = fp;
                    }
                }

                if (pc.PressureProfile != null)
                {
                    var pp = destination.PressureProfiles.FirstOrDefault(pre => pre.Name.Equals(pc.PressureProfile.Name, sc));
                    if (pp != null)
                    {
                        pc.PressureProfile = pp;
                    }
                }
            }
        }

        void RemoveDuplicateDefinitions()
        {
            RemoveDuplicateMaterials();
            RemoveDuplicateRegulators();
            RemoveDuplicateSmallCustomerDefinitions();
            RemoveDuplicateLargeCustomerDefinitions();
            RemoveDuplicateFlowProfiles();
            RemoveDuplicatePressureProfiles();
            // Runs after the materials are removed, so families used only by removed materials are
            // dropped as well.
            RemoveUnusedMaterialFamilies(source);
        }

        void RemoveDuplicateMaterials()
        {
            foreach (var m in destination.Materials)
            {
                // ToList takes a snapshot of the matches, so removing from source.Materials does
                // not disturb the query being enumerated; the removal loops below do the same.
                foreach (var md in source.Materials.Where(x => x.Name.Equals(m.Name, sc)).ToList())
                {
                    source.Materials.Remove(md);
                }
            }
        }

        void RemoveDuplicateRegulators()
        {
            foreach (var r in destination.Regulators)
            {
                foreach (var rg in source.Regulators.Where(x => x.Name.Equals(r.Name, sc)).ToList())
                {
                    source.Regulators.Remove(rg);
                }
            }
        }

        void RemoveDuplicateSmallCustomerDefinitions()
        {
            foreach (var s in destination.SmallCustomerDefinitions)
            {
                foreach (var sd in source.SmallCustomerDefinitions.Where(x => x.Name.Equals(s.Name, sc)).ToList())
                {
                    source.SmallCustomerDefinitions.Remove(sd);
                }
            }
        }

        void RemoveDuplicateLargeCustomerDefinitions()
        {
            foreach (var l in destination.LargeCustomerDefinitions)
            {
                foreach (var ld in source.LargeCustomerDefinitions.Where(x => x.Name.Equals(l.Name, sc)).ToList())
                {
                    source.LargeCustomerDefinitions.Remove(ld);
                }
            }
        }

        void RemoveDuplicateFlowProfiles()
        {
            foreach (var item in destination.FlowProfiles)
            {
                foreach (var pr in source.FlowProfiles.Where(x => x.Name.Equals(item.Name, sc)).ToList())
                {
                    source.FlowProfiles.Remove(pr);
                }
            }
        }

        void RemoveDuplicatePressureProfiles()
        {
            foreach (var item in destination.PressureProfiles)
            {
                foreach (var pr in source.PressureProfiles.Where(x => x.Name.Equals(item.Name, sc)).ToList())
                {
                    source.PressureProfiles.Remove(pr);
                }
            }
        }
    }

    /// <summary>
    /// A family is kept only if some remaining source material references that exact object; the
    /// ToList snapshot allows removal during the loop. With no source materials left, every source
    /// family is removed.
    /// </summary>
    private static void RemoveUnusedMaterialFamilies(ISubGrid source)
    {
        foreach (var mf in source.Families.Where(x => source.Materials.All(a => a.Family != x)).ToList())
        {
            source.Families.Remove(mf);
        }
    }

    /// <summary>
    /// Every source definition whose name clashes with a destination definition of the same kind
    /// gets a numbered suffix until its name is unique. After the merge both therefore exist side
    /// by side, and source objects keep their own definitions.
    /// </summary>
    private static void ResolveCollisions(ISubGrid source, ISubGrid destination, StringComparison sc)
    {
        // Material Family
        foreach (var mf in source.Families)
        {
            // i and s restart for each definition, so numbering always begins at (1).
            var i = 0; string s = "(" + i + ")";
            // With destination families "PE" and "PE(1)", a source family "PE" becomes "PE(1)",
            // still clashes, and ends up as "PE(2)".
            while (destination.Families.Any(mfe => mfe.Name.Equals(mf.Name, sc)))
            {
                mf.Name = ReplaceNumberSuffix(sc, mf.Name, ref i, ref s);
            }
        }

        // Material Diameter
        foreach (var md in source.Materials)
        {
            var i = 0; string s = "(" + i + ")";
            while (destination.Materials.Any(mde => mde.Name.Equals(md.Name, sc)))
            {
                md.Name = ReplaceNumberSuffix(sc, md.Name, ref i, ref s);
            }
        }
        
        // Regulator
        foreach (var rg in source.Regulators)
        {
            var i = 0; string s = "(" + i + ")";
            while (destination.Regulators.Any(rge => rge.Name.Equals(rg.Name, sc)))
            {
                rg.Name = ReplaceNumberSuffix(sc, rg.Name, ref i, ref s);
            }
        }

        // Customer Definitions
        foreach (var sd in source.SmallCustomerDefinitions)
        {
            var i = 0; string s = "(" + i + ")";
            while (destination.SmallCustomerDefinitions.Any(sde => sde.Name.Equals(sd.Name, sc)))
            {
                sd.Name = ReplaceNumberSuffix(sc, sd.Name, ref i, ref s);
            }
        }
        
        foreach (var ld in source.LargeCustomerDefinitions)
        {
            var i = 0; string s = "(" + i + ")";
            while (destination.LargeCustomerDefinitions.Any(lde => lde.Name.Equals(ld.Name, sc)))
            {
                ld.Name = ReplaceNumberSuffix(sc, ld.Name, ref i, ref s);
            }
        }
        
        // Profiles
        foreach (var pr in source.FlowProfiles)
        {
            var i = 0; string s = "(" + i + ")";
            while (destination.FlowProfiles.Any(pre => pre.Name.Equals(pr.Name, sc)))
            {
                pr.Name = ReplaceNumberSuffix(sc, pr.Name, ref i, ref s);
            }
        }

        foreach (var pr in source.PressureProfiles)
        {
            var i = 0; string s = "(" + i + ")";
            while (destination.PressureProfiles.Any(pre => pre.Name.Equals(pr.Name, sc)))
            {
                pr.Name = ReplaceNumberSuffix(sc, pr.Name, ref i, ref s);
            }
        }

    }

    /// <summary>
    /// Receives a status text and a progress value; the merge reports only 0 or 1 and may call it
    /// from several threads at once.
    /// </summary>
    public delegate void ProgressUpdateDelegate(string message, double progress);
}
