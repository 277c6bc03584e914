/*
 * Works out the value range of each map theme from the active subgrid, keeps at most one theme
 * active per group, and dispatches the active themes to the routines that colour pipes, nodes,
 * stations and consumers. Every theme category belongs to a group given by its integer value
 * divided by 20: 0 for pipes, 1 for stations, 2 for nodes and 3 for consumers, and each group has
 * its own None theme. ResetLimits fills a theme's ValueTypeMin, ValueTypeMax and sometimes Labels
 * and NumberOfColors before ResetActiveLimits hands the theme to its group's legend. SetThemeState
 * changes which themes are active, and UpdateTheme then applies one theme to the grid objects,
 * reapplying the ENodes node theme after any pipe theme when that node theme is active.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;

namespace DalvaNex
{
    public static partial class ViewInterface
    {
        /// <summary>
        /// Sets the theme's limits from ActiveSubgrid according to its category; with no subgrid or
        /// no matching objects, most categories fall back to zero limits (or 1, or one hour) so
        /// that later colour scaling still has values. Every handled category ends by marking the
        /// limits valid, and only an unknown category skips that.
        /// </summary>
        public static void ResetLimits(Theme th)
        {
            switch (th.ThemeCategory)
            {
                // Material is a categorical theme: instead of a numeric range it builds one label
                // per distinct material family name, sorted, and sizes the colour count to match.
                case Theme.eThemeCategory.LMaterial:
                    if (ActiveSubgrid != null && ActiveSubgrid.Pipelines.Count() > 0)
                    {
                        th.Labels.Clear();
                        // The query is deferred, so the foreach and both Count calls below each
                        // run it again over the current pipelines.
                        var mat = ActiveSubgrid.Pipelines
                                               .OrderBy(mat1 => mat1.material.FamilyName)
                                               .Select(mat2 => mat2.material.FamilyName)
                                               .Distinct();

                        foreach (var matName in mat)
                            th.Labels.Add(matName);
                        // Keeps at least one colour; for families {"PE", "PVC", "Steel"} the
                        // labels get three entries and NumberOfColors becomes 3.
                        th.NumberOfColors = mat.Count() > 0 ? mat.Count() : 1;
                    }
                    else
                    {
                        // With no pipelines only the range is zeroed; the labels and colour count
                        // from an earlier reset stay as they were.
                        th.ValueTypeMin = 0;
                        th.ValueTypeMax = 0;
                    }
                    break;

                case Theme.eThemeCategory.LDiameters:
                    if (ActiveSubgrid != null && ActiveSubgrid.Pipelines.Count() > 0)
                    {
                        // The range spans the smallest and largest pipe diameter in mm over all
                        // pipelines of the subgrid.
                        th.ValueTypeMin = ActiveSubgrid.Pipelines.Min(p => p.material.diameter.mm);
                        th.ValueTypeMax = ActiveSubgrid.Pipelines.Max(p => p.material.diameter.mm);
                    }
                    else
                    {
                        th.ValueTypeMin = (double)0;
                        th.ValueTypeMax = (double)0;
                    }
                    break;

                // Both speed themes use the same range, from zero up to the subgrid's maxSpeedAbs.
                case Theme.eThemeCategory.LSpeed:
                    th.ValueTypeMin = new Velocity { ms = 0 };
                    // A maxSpeedAbs whose ms is above 1000 is replaced by zero: with
                    // maxSpeedAbs.ms 12 the maximum is 12, with 1500 it is 0, and with no
                    // pipelines it is also 0.
                    th.ValueTypeMax = ActiveSubgrid != null && ActiveSubgrid.Pipelines.Count() != 0 && !(ActiveSubgrid.maxSpeedAbs.ms > 1000) ? ActiveSubgrid.maxSpeedAbs : new Velocity { ms = 0 };
                    break;

                case Theme.eThemeCategory.LSpeedFlow:
                    th.ValueTypeMin = new Velocity { ms = 0 };
                    th.ValueTypeMax = ActiveSubgrid != null && ActiveSubgrid.Pipelines.Count() != 0 && !(ActiveSubgrid.maxSpeedAbs.ms > 1000) ? ActiveSubgrid.maxSpeedAbs : new Velocity { ms = 0 };
                    break;

                // Flow-based pipe themes run from an empty Flow up to a clone of the subgrid's
                // maxFlowAbs.
                case Theme.eThemeCategory.LFlowSpeed:
                    th.ValueTypeMin = new Flow();
                    th.ValueTypeMax = ActiveSubgrid == null || ActiveSubgrid.Pipelines.Count() == 0 ? new Flow() : ActiveSubgrid.maxFlowAbs.Clone();
                    break;

                // The maximum comes from the TimeSpan each pipe holds in ThemeObject; a pipe whose
                // ThemeObject is null or not a TimeSpan counts as zero.
                case Theme.eThemeCategory.LLooptijd:
                    th.ValueTypeMin = TimeSpan.Zero;
                    // With no pipelines the range defaults to one hour; for ThemeObjects {null, 5
                    // min, 20 min} the maximum is 20 min.
                    th.ValueTypeMax = ActiveSubgrid == null || ActiveSubgrid.Pipelines.Count() == 0
                                                    ? TimeSpan.FromHours(1)
                                                    : ActiveSubgrid.Pipelines.Max(pp => pp.ThemeObject == null || !(pp.ThemeObject is TimeSpan) ? TimeSpan.Zero : (TimeSpan)pp.ThemeObject);
                    break;

                // Only a missing subgrid is checked here, not an empty pipeline list; the range
                // runs from minimalPressure to NominalPressure.
                case Theme.eThemeCategory.LPressure:
                    th.ValueTypeMin = ActiveSubgrid == null ? new Pressure() : ActiveSubgrid.minimalPressure.Clone();
                    th.ValueTypeMax = ActiveSubgrid == null ? new Pressure() : ActiveSubgrid.NominalPressure.Clone();
                    break;

                case Theme.eThemeCategory.LDrukGradient:
                    th.ValueTypeMin = (double)0;
                    // The maximum pressure loss per unit length is requested in the pressure and
                    // length units chosen in the view options, so the legend scale matches the
                    // units shown.
                    th.ValueTypeMax = ActiveSubgrid == null || ActiveSubgrid.Pipelines.Count() == 0 ? 1d : (double)ActiveSubgrid.maxPressureLossPerUnit(_viewOptions.PressureUnits, _viewOptions.LengthUnits);
                    break;

                case Theme.eThemeCategory.LFlow:
                    th.ValueTypeMin = new Flow();
                    th.ValueTypeMax = ActiveSubgrid == null || ActiveSubgrid.Pipelines.Count() == 0 ? new Flow() : ActiveSubgrid.maxFlowAbs.Clone();
                    break;

                // The CML and ML themes read per-main results from cmlResults and fall back to a
                // range of 0 to 1 when there are no results or no mains.
                case Theme.eThemeCategory.LCML:
                    th.ValueTypeMin = (double)0;
                    th.ValueTypeMax = ActiveSubgrid == null || ActiveSubgrid.cmlResults == null || ActiveSubgrid.cmlResults.Mains.Count() == 0 ? 1d : ActiveSubgrid.cmlResults.Mains.Max(mr => mr.CML);
                    break;

                case Theme.eThemeCategory.LML:
                    th.ValueTypeMin = (double)0;
                    th.ValueTypeMax = ActiveSubgrid == null || ActiveSubgrid.cmlResults == null || ActiveSubgrid.cmlResults.Mains.Count() == 0 ? 1d : ActiveSubgrid.cmlResults.Mains.Max(mr => mr.ML);
                    break;

                // The age theme uses the earliest and latest pipe year as its range, or 0 for both
                // when there are no pipelines.
                case Theme.eThemeCategory.LAge:
                    th.ValueTypeMin = (object)(ActiveSubgrid == null || ActiveSubgrid.Pipelines.Count() == 0 ? 0 : ActiveSubgrid.Pipelines.Min(pp => pp.year));
                    th.ValueTypeMax = (object)(ActiveSubgrid == null || ActiveSubgrid.Pipelines.Count() == 0 ? 0 : ActiveSubgrid.Pipelines.Max(pp => pp.year));
                    th.Labels.Clear();
                    // One label per colour counts up from the minimum year, so NumberOfColors must
                    // already be set; with minimum 1960 and five colours the labels are "1960" to
                    // "1964".
                    for (int i = 0; i < th.NumberOfColors; i++)
                        th.Labels.Add(((int)th.ValueTypeMin + i).ToString());
                    break;

                // Node themes leave the previous limits untouched when there are no CML results,
                // yet still mark them valid after the switch.
                case Theme.eThemeCategory.ECML:
                    if (ActiveSubgrid == null || ActiveSubgrid.cmlResults == null)
                        break;
                    th.ValueTypeMin = (object)((double)0);
                    // The maximum is the largest product of MLt and Customers over the nodes; a
                    // node with MLt 0.5 and 40 customers gives 20.
                    th.ValueTypeMax = (object)(ActiveSubgrid.cmlResults.Nodes.Count == 0 ? (double)0 : ActiveSubgrid.cmlResults.Nodes.Max(nr => nr.MLt * nr.Customers));
                    break;

                case Theme.eThemeCategory.EML:
                    if (ActiveSubgrid == null || ActiveSubgrid.cmlResults == null)
                        break;
                    th.ValueTypeMin = (object)((double)0);
                    th.ValueTypeMax = (object)(ActiveSubgrid.cmlResults.Nodes.Count == 0 ? (double)0 : ActiveSubgrid.cmlResults.Nodes.Max(nr => nr.MLt));
                    break;

                case Theme.eThemeCategory.ENumberOfConsumers:
                    if (ActiveSubgrid == null || !ActiveSubgrid.qt.Any())
                        break;
                    // Min and Max on qt require at least one entry; with no entries the limits
                    // are left as they were.
                    th.ValueTypeMin = (object)ActiveSubgrid.qt.Min(knp2 => knp2.nc);
                    th.ValueTypeMax = (object)ActiveSubgrid.qt.Max(knp1 => knp1.nc);
                    break;

                // Station themes use the subgrid's precomputed station minima and maxima, or empty
                // values when there are no stations.
                case Theme.eThemeCategory.SFlow:
                    th.ValueTypeMin = ActiveSubgrid == null || ActiveSubgrid.Stations.Count() == 0 ? new Flow() : ActiveSubgrid.minStationFlow;
                    th.ValueTypeMax = ActiveSubgrid == null || ActiveSubgrid.Stations.Count() == 0 ? new Flow() : ActiveSubgrid.maxStationFlow;
                    break;

                case Theme.eThemeCategory.SOutletPressure:
                    th.ValueTypeMin = ActiveSubgrid == null || ActiveSubgrid.Stations.Count() == 0 ? new Pressure() : ActiveSubgrid.minStationPressure.Clone();
                    th.ValueTypeMax = ActiveSubgrid == null || ActiveSubgrid.Stations.Count() == 0 ? new Pressure() : ActiveSubgrid.maxStationPressure.Clone();
                    break;

                case Theme.eThemeCategory.SInletPressure:
                    th.ValueTypeMin = ActiveSubgrid == null || ActiveSubgrid.Stations.Count() == 0 ? new Pressure() : ActiveSubgrid.minStationInletPressure.Clone();
                    th.ValueTypeMax = ActiveSubgrid == null || ActiveSubgrid.Stations.Count() == 0 ? new Pressure() : ActiveSubgrid.maxStationInletPressure.Clone();
                    break;

                // Station CML and ML themes always start at zero; the maximum comes from the
                // per-station results or is zero when none exist.
                case Theme.eThemeCategory.SCML:
                    th.ValueTypeMin = (object)((double)0);
                    if (ActiveSubgrid == null || ActiveSubgrid.cmlResults == null || ActiveSubgrid.cmlResults.Stations.Count == 0)
                    {
                        th.ValueTypeMax = (object)((double)0);
                        break;
                    }
                    th.ValueTypeMax = (object)ActiveSubgrid.cmlResults.Stations.Max(sre => sre.CML);
                    break;

                case Theme.eThemeCategory.SML:
                    th.ValueTypeMin = (object)((double)0);
                    if (ActiveSubgrid == null || ActiveSubgrid.cmlResults == null || ActiveSubgrid.cmlResults.Stations.Count() == 0)
                    {
                        th.ValueTypeMax = (object)((double)0);
                        break;
                    }
                    th.ValueTypeMax = (object)ActiveSubgrid.cmlResults.Stations.Max(sre => sre.ML);
                    break;

                // Consumer flow themes take the subgrid's precomputed consumer minima and maxima,
                // checking the matching consumer collection for emptiness first.
                case Theme.eThemeCategory.CGVConsumption:
                    th.ValueTypeMin = ActiveSubgrid == null || ActiveSubgrid.Consumers.Count() == 0 ? new Flow() : ActiveSubgrid.MinConsumerFlow;
                    th.ValueTypeMax = ActiveSubgrid == null || ActiveSubgrid.Consumers.Count() == 0 ? new Flow() : ActiveSubgrid.MaxConsumerFlow;
                    break;

                case Theme.eThemeCategory.CProfileConsumerConsumption:
                    th.ValueTypeMin = ActiveSubgrid == null || ActiveSubgrid.ProfileConsumers.Count() == 0 ? new Flow() : ActiveSubgrid.MinProfileConsumerFlow;
                    th.ValueTypeMax = ActiveSubgrid == null || ActiveSubgrid.ProfileConsumers.Count() == 0 ? new Flow() : ActiveSubgrid.MaxProfileConsumerFlow;
                    break;

                // Profile consumers are themed by profile name like materials: one sorted label
                // per distinct name and a colour count of at least one.
                case Theme.eThemeCategory.CProfileConsumer:
                    if (ActiveSubgrid != null && ActiveSubgrid.ProfileConsumers.Count() > 0)
                    {
                        th.Labels.Clear();
                        var profiles = ActiveSubgrid.ProfileConsumers.OrderBy(pc => pc.ProfileName)
                                                                     .Select(pc => pc.ProfileName)
                                                                     .Distinct();

                        foreach (var profileName in profiles)
                            th.Labels.Add(profileName);
                        th.NumberOfColors = profiles.Count() > 0 ? profiles.Count() : 1;
                    }
                    else
                    {
                        th.ValueTypeMin = 0;
                        th.ValueTypeMax = 0;
                    }
                    break;

                // This case tests the TotalConsumers count rather than a collection before reading
                // the total flow range.
                case Theme.eThemeCategory.CTotalConsumption:
                    th.ValueTypeMin = ActiveSubgrid == null || ActiveSubgrid.TotalConsumers == 0 ? new Flow() : ActiveSubgrid.MinTotalFlow;
                    th.ValueTypeMax = ActiveSubgrid == null || ActiveSubgrid.TotalConsumers == 0 ? new Flow() : ActiveSubgrid.MaxTotalFlow;
                    break;

                case Theme.eThemeCategory.CProfileConsumerSYC:
                    th.ValueTypeMin = ActiveSubgrid == null || ActiveSubgrid.ProfileConsumers.Count == 0 ? new Flow() : ActiveSubgrid.MinProfileConsumerSYC;
                    th.ValueTypeMax = ActiveSubgrid == null || ActiveSubgrid.ProfileConsumers.Count == 0 ? new Flow() : ActiveSubgrid.MaxProfileConsumerSYC;
                    break;

                case Theme.eThemeCategory.CProfileConsumerPeak:
                    th.ValueTypeMin = ActiveSubgrid == null || ActiveSubgrid.ProfileConsumers.Count == 0 ? new Flow() : ActiveSubgrid.MinProfileConsumerPeak;
                    th.ValueTypeMax = ActiveSubgrid == null || ActiveSubgrid.ProfileConsumers.Count == 0 ? new Flow() : ActiveSubgrid.MaxProfileConsumerPeak;
                    break;

                // These categories carry no numeric range, so they only have their limits marked
                // valid.
                case Theme.eThemeCategory.LNone:
                case Theme.eThemeCategory.LVoeding:
                case Theme.eThemeCategory.LState:
                case Theme.eThemeCategory.LDesignDifference:
                case Theme.eThemeCategory.SNone:
                case Theme.eThemeCategory.SLimited:
                case Theme.eThemeCategory.SState:
                case Theme.eThemeCategory.SInletPressureToLow:
                case Theme.eThemeCategory.ENone:
                case Theme.eThemeCategory.ENodes:
                case Theme.eThemeCategory.ETolerance:
                case Theme.eThemeCategory.CNone:
                    break;

                // An unhandled category shows a message and returns before ValidLimits is set, so
                // the theme keeps whatever validity it had.
                default:
                    System.Windows.Forms.MessageBox.Show(Properties.Messages.ViewInterface9);
                    return;
            }
            // Reached by every handled case, including those that broke out early without changing
            // any limit.
            th.ValidLimits = true;
        }

        /// <summary>
        /// Recomputes the limits of every active theme, then attaches each one to the legend of its
        /// group so the legend shows the fresh range.
        /// </summary>
        public static void ResetActiveLimits()
        {
            foreach (Theme theme in ActiveThemes())
            {
                ResetLimits(theme);
                // A category value of 45 gives 45 / 20 = 2 and goes to KnoopLegenda; 5 gives 0 and
                // goes to PipeLegenda.
                if ((int)theme.ThemeCategory / 20 == 0)
                    PipeLegenda.th = theme;
                if ((int)theme.ThemeCategory / 20 == 1)
                    StationLegenda.th = theme;
                if ((int)theme.ThemeCategory / 20 == 2)
                    KnoopLegenda.th = theme;
                if ((int)theme.ThemeCategory / 20 == 3)
                    ConsumeLegenda.th = theme;
            }
        }

        /// <summary>
        /// Searches Themes in order and returns the first theme with the given category, or null
        /// when none matches.
        /// </summary>
        public static Theme ThemeByIdx(Theme.eThemeCategory i)
        {
            foreach (Theme t in Themes)
            {
                if (t.ThemeCategory == i)
                    return t;
            }
            return null;
        }

        /// <summary>
        /// Changes a theme's state while keeping its group consistent: activating one theme turns
        /// off the others in its group, and deactivating one turns on the group's None theme.
        /// Returns false when the category has no theme, otherwise whether the theme ends up
        /// active.
        /// </summary>
        public static bool SetThemeState(Theme.eThemeCategory idx, Theme.eState st)
        {
            Theme t = ThemeByIdx(idx);
            if (t == null)
                return false;
            // Deactivating a group's None theme is ignored and reported as success, so a group
            // never loses its fallback this way.
            if (idx == Theme.eThemeCategory.LNone && st == Theme.eState.Inactive)
                return true;
            if (idx == Theme.eThemeCategory.ENone && st == Theme.eState.Inactive)
                return true;
            if (idx == Theme.eThemeCategory.SNone && st == Theme.eState.Inactive)
                return true;
            if (idx == Theme.eThemeCategory.CNone && st == Theme.eState.Inactive)
                return true;
            // Any other state value is stored as given; only Active and Inactive have extra
            // effects below.
            t.State = st;

            switch (st)
            {
                case Theme.eState.Active:
                    // Every theme of the same group is set inactive, including t itself, which is
                    // why t is made active again afterwards.
                    foreach (Theme other in Themes)
                    {
                        if ((int)(other.ThemeCategory) / 20 == (int)(idx) / 20)
                            other.State = Theme.eState.Inactive;
                    }
                    t.State = Theme.eState.Active;
                    break;

                // Deactivating, say, LSpeed (group 0) activates LNone, and the method then returns
                // false.
                case Theme.eState.Inactive:
                    if ((int)(t.ThemeCategory) / 20 == 0)
                        ThemeByIdx(Theme.eThemeCategory.LNone).State = Theme.eState.Active;
                    if ((int)(t.ThemeCategory) / 20 == 1)
                        ThemeByIdx(Theme.eThemeCategory.SNone).State = Theme.eState.Active;
                    if ((int)(t.ThemeCategory) / 20 == 2)
                        ThemeByIdx(Theme.eThemeCategory.ENone).State = Theme.eState.Active;
                    if ((int)(t.ThemeCategory) / 20 == 3)
                        ThemeByIdx(Theme.eThemeCategory.CNone).State = Theme.eState.Active;
                    break;
            }
            return t.State == Theme.eState.Active;
        }

        /// <summary>
        /// Returns the first active theme whose category is below 20, in array order.
        /// </summary>
        public static Theme ActivePipeTheme()
        {
            Theme actTh = Array.Find(Themes, t => (int)t.ThemeCategory < 20 && t.State == Theme.eState.Active);
            if (actTh == null)
                return Themes[(int)Theme.eThemeCategory.LNone];
            return actTh;
        }

        /// <summary>
        /// Returns the first active theme whose category is 40 or above, in array order, or the
        /// entry at index 40 when none is active.
        /// </summary>
        public static Theme ActiveEndpointTheme()
        {
            Theme actTh = Array.Find(Themes, t => (int)t.ThemeCategory >= 40 && t.State == Theme.eState.Active);
            if (actTh == null)
                return Themes[40];
            return actTh;
        }


        /// <summary>
        /// Applies every active theme to the grid objects through UpdateTheme.
        /// </summary>
        public static void UpdateActiveThemes()
        {
            foreach (Theme theme in ActiveThemes())
                UpdateTheme(theme);
        }

        /// <summary>
        /// The result is a lazy filter, so it reflects theme states at the moment it is enumerated.
        /// </summary>
        public static IEnumerable<Theme> ActiveThemes()
        {
            return Themes.Where(theme => theme.State == Theme.eState.Active);
        }

        /// <summary>
        /// Applies one theme to the objects of the active subgrid by calling the setter for its
        /// category; nothing happens when there is no active subgrid or the category has no case.
        /// </summary>
        public static void UpdateTheme(Theme th)
        {
            if (ActiveSubgrid == null)
                return;
            // Builds a standard fixed-point format string from the decimals setting; 2 decimals
            // gives "F2", so 3.14159 is shown as "3.14".
            string form = "F" + _viewOptions.Decimals;
            // The endpoint theme is looked up once so that each pipe case can check whether node
            // colouring must be reapplied.
            Theme endpoint = ActiveEndpointTheme();
            // A null theme is treated as the pipe None theme, taken from Themes by that category's
            // index.
            if (th == null)
                th = Themes[(int)Theme.eThemeCategory.LNone];
            switch (th.ThemeCategory)
            {
                // pijpen
                case Theme.eThemeCategory.LNone:
                    SetLNoneTheme();
                    // Each pipe case applies the ENodes theme again after the pipe theme whenever
                    // ENodes is the active endpoint theme; node, station and consumer cases do
                    // not.
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LMaterial:
                    SetLMaterialTheme(th);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LDiameters:
                    SetLDiametersTheme(th, form);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LSpeed:
                    SetLSpeedTheme(th);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LSpeedFlow:
                    SetLSpeedFlowTheme(th);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LFlowSpeed:
                    SetLFlowSpeedTheme(th);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LLooptijd:
                    SetLLooptijdTheme(th, form);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LVoeding:
                    SetLVoedingTheme(th, form);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LPressure:
                    SetLPressureTheme(th);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LDrukGradient:
                    SetLDrukGradientTheme(th, form);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LFlow:
                    SetLFlowTheme(th);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LState:
                    SetLStateTheme(th);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LAge:
                    SetLAgeTheme(th);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LCML:
                    SetLCMLTheme(th, form);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LML:
                    SetLMLTheme(th, form);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                case Theme.eThemeCategory.LDesignDifference:
                    SetLDesignDifferenceTheme(th);
                    if (endpoint.ThemeCategory == Theme.eThemeCategory.ENodes)
                        SetENodesTheme(endpoint, form);
                    break;

                // knopen
                case Theme.eThemeCategory.ENodes:
                    // Node themes are applied on their own, without the pipe-theme follow-up.
                    SetENodesTheme(th, form);
                    break;

                case Theme.eThemeCategory.ECML:
                    SetECMLTheme(th, form);
                    break;

                case Theme.eThemeCategory.EML:
                    SetEMLTheme(th, form);
                    break;

                case Theme.eThemeCategory.ENumberOfConsumers:
                    SetNumberOfCustomersTheme(th);
                    break;

                // stations
                case Theme.eThemeCategory.SNone:
                    // Station themes each map to one setter, with SNone taking no theme argument.
                    SetSNoneTheme();
                    break;

                case Theme.eThemeCategory.SFlow:
                    SetSFlowTheme(th);
                    break;

                case Theme.eThemeCategory.SLimited:
                    SetSLimitedTheme(th);
                    break;

                case Theme.eThemeCategory.SState:
                    SetSStateTheme(th);
                    break;

                case Theme.eThemeCategory.SOutletPressure:
                    SetSOutletPressureTheme(th);
                    break;

                case Theme.eThemeCategory.SInletPressure:
                    SetSInletPressureTheme(th);
                    break;

                case Theme.eThemeCategory.SInletPressureToLow:
                    SetSInletPressureToLowTheme(th);
                    break;

                case Theme.eThemeCategory.SCML:
                    SetSCMLTheme(th, form);
                    break;

                case Theme.eThemeCategory.SML:
                    SetSMLTheme(th, form);
                    break;

                // consumenten
                case Theme.eThemeCategory.CNone:
                    // Consumer themes each map to one setter; CProfileConsumer is coloured by
                    // SetCProfileConsumer below.
                    SetCNoneTheme(th);
                    break;

                case Theme.eThemeCategory.CGVConsumption:// GV verbruik
                    SetCGVConsumptionTheme(th);
                    break;

                case Theme.eThemeCategory.CProfileConsumerConsumption:
                    SetCProfileConsumerConsumptionTheme(th);
                    break;

                case Theme.eThemeCategory.CProfileConsumer:
                    SetCProfileConsumer(th);
                    break;

                case Theme.eThemeCategory.CTotalConsumption:
                    SetCTotalConsumption(th);
                    break;

                case Theme.eThemeCategory.CProfileConsumerSYC:
                    SetCProfileConsumerSYCTheme(th);
                    break;

                case Theme.eThemeCategory.CProfileConsumerPeak:
                    SetCProfileConsumerPeakTheme(th);
                    break;
            }
        }

        /// <summary>
        /// Colours profile consumers by profile name in the active subgrid only, and resets
        /// consumer colours in every subgrid of MyGrid.
        /// </summary>
        private static void SetCProfileConsumer(Theme th)
        {
            foreach (SubGrid sg in MyGrid.SubGrids)
            {
                // Compared by reference with MyGrid.ActiveSubGrid; every other subgrid gets its
                // default profile consumer colours instead.
                if (sg == MyGrid.ActiveSubGrid)
                {
                    foreach (ProfileConsumer c in sg.ProfileConsumers)
                    {
                        // The profile name serves as theme value, colour key and display text, so
                        // the colour found by th.GetColor depends on the labels ResetLimits built.
                        c.ThemeObject = c.ProfileName;
                        c.ThemeColor = th.GetColor(c.ProfileName);
                        c.ThemeString = c.ProfileName;
                    }
                }
                else
                {
                    SetDefaultProfileConsumerColor(sg);
                }
                // Runs for every subgrid, the active one included, after the profile consumer
                // colours are set.
                SetDefaultConsumerColor(sg);
            }
        }
    }
}
