/*
 * Runs the GreenPlus workflow for a grid: it checks each subgrid's inputs, runs an hour-by-hour
 * simulation in one of three modes, runs a buffering pass and builds a text report. GreenPlusCalc
 * first calls GreenPlusCheck on the active subgrid or on all subgrids, and stops with 1000 when
 * any check fails. Otherwise it clears the per-subgrid Results, steps from Start towards End one
 * hour at a time, and stores one HourlyResult per selected subgrid and hour through SaveResults.
 * Each hour calls CapV4 on the selected subgrids in list order, passing a shared Sinks list that
 * carries open stations of earlier subgrids to later ones. The basic mode then runs CalcBuffering,
 * which groups connected pipelines into buffers and adjusts the stored pressures and flows;
 * GreenPlusReport reads the stored Results and buffers back as lines of text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;

using DalvaNex.Properties;
using static DalvaNex.GreenPlus;

namespace DalvaNex
{
    /// <summary>
    /// GreenPlus calculations
    /// </summary>
    public static class GreenPlus2
    {
        /// <summary>
        /// 201: Cannot check: Not all the profiles are day profiles
        /// 202: Cannot check: The profiles do not all have the same number of days
        /// 203: Cannot check: There are no days in the profiles
        /// 204: Cannot check: One or more stations/customers have an error condition!
        /// 205: Cannot check: Day temperatures have to be specified!
        /// 206: Cannot check: The number of days in the profiles is too small!
        /// 207: Cannot check: Not all station lower limits are smaller than upper limits!
        /// </summary>
        /// <param name="sg"></param>
        /// <param name="sw"></param>
        /// <returns></returns>
        public static int GreenPlusCheck(SubGrid sg, StreamWriter sw)
        {
            // Each failing check overwrites r, in the order 201, 202, 203, 205, 206, 204, 207. The
            // code returned is therefore that of the last failing check, not the highest one. For
            // example, a subgrid that fails both 202 and 207 returns 207. A null sw only
            // suppresses the log lines; the result code is unchanged.
            var r = 0;

            List<Profile> UsedProfiles = GetUsedProfiles(sg);

            // With no used profiles, every check that needs the profile day count l is skipped,
            // including the zero-days check. Only the error-condition and station-limit checks
            // then run.
            if (UsedProfiles.Count > 0)
            {
                r = CheckBasedOnDays(sw, r, UsedProfiles);

                // CheckEqualLength sets r through ref rather than through its return value. It
                // returns the day count of the first profile, and the later checks use that count
                // as l even when the profiles differ in length.
                var l = CheckEqualLength(sw, ref r, UsedProfiles);

                r = CheckZeroDays(sw, r, l);

                r = CheckSelectedYearTemperatures(sg, sw, r, l);

                r = CheckProfilePeriod(sg, sw, r, l);
            }

            r = CheckPresenceErrorConditions(sg, sw, r);

            r = CheckStationLimits(sg, sw, r);

            // Written once, after all checks, and only when at least one check failed.
            if (r != 0 && sw != null)
            {
                sw.WriteLine(Messages.GreenPlus_Check1, sg.NomPresId, sg.Municipality);
            }

            return r;
        }

        /// <summary>
        /// Only open stations are tested, and a station fails when its qmin is not below its qmax,
        /// equality included. Every offending station is logged by name. The incoming r passes
        /// through unchanged when none fail.
        /// </summary>
        private static int CheckStationLimits(SubGrid sg, StreamWriter sw, int r)
        {
            foreach (Station s in sg.Stations)
            {
                if (s.State == Station.eStationState.open && s.qmin.m3h >= s.qmax.m3h)
                {
                    r = 207;

                    if (sw != null)
                    {
                        sw.WriteLine(Messages.GreenPlus_Check2, s.Name);
                    }
                }
            }

            return r;
        }

        private static int CheckPresenceErrorConditions(SubGrid sg, StreamWriter sw, int r)
        {
            // Inactive error conditions are filtered out here, so they never change the result.
            IEnumerable<ErrorCondition> ecs = from ec in sg.ErrorConditions
                                              where ec.Active
                                              select ec;

            foreach (ErrorCondition ec in ecs)
            {
                // hulp becomes 204 if any of the four member lists holds an element outside its
                // normal state: stations and station MOPs not open, customers and customer MOPs
                // not supplying. Several hits in one condition still give a single log line for
                // that condition.
                int hulp = 0;

                // station errors
                if (ec.Stations.Any(s => s.State != Station.eStationState.open))
                {
                    hulp = 204;
                }
                // station mop errors
                if (ec.StationMOPs.Any(s => s.State != Station.eStationState.open))
                {
                    hulp = 204;
                }
                // customer errors
                if (ec.Customers.Any(c => c.iState != GreenPlus.eState.supplying))
                {
                    hulp = 204;
                }
                // customer mop errors
                if (ec.CustomerMOPs.Any(c => c.iState != GreenPlus.eState.supplying))
                {
                    hulp = 204;
                }

                if (hulp != 0)
                {
                    if (sw != null)
                    {
                        sw.WriteLine(Messages.GreenPlus_Check3, ec.Id);
                    }

                    r = hulp;
                }
            }

            return r;
        }

        private static int CheckProfilePeriod(SubGrid sg, StreamWriter sw, int r, int l)
        {
            // Fails when the configured LastDay is beyond the profile length. For example, LastDay
            // 365 with 364-day profiles gives 206, while LastDay equal to l passes.
            if (sg.Parent.GreenPlusSettings.LastDay > l)
            {
                r = 206;

                if (sw != null)
                {
                    sw.WriteLine(Messages.GreenPlus_Check4);
                }
            }

            return r;
        }

        private static int CheckSelectedYearTemperatures(SubGrid sg, StreamWriter sw, int r, int l)
        {
            // When default day temperatures are used, no year temperature table is needed, so
            // nothing is checked.
            if (!sg.Parent.GreenPlusSettings.UseDefaultDayTemperatures)
            {
                // A missing table and an empty table are treated alike and both set 205.
                if ((sg.ActiveYearTemperature == null) || (sg.ActiveYearTemperature.YearTemperatureValues.Count == 0))
                {
                    // no year temperatures specified
                    r = 205;

                    if (sw != null)
                    {
                        sw.WriteLine(Messages.GreenPlus_Check5, sg.NomPresId, sg.Municipality);
                    }
                }
                else if (sg.Parent.GreenPlusSettings.UseDayTemperatures)
                {
                    // year temperatures per day
                    if (sg.ActiveYearTemperature.YearTemperatureValues.Count != l && sw != null)
                    {
                        // In day mode one value per profile day is expected, e.g. 365 values for l
                        // = 365. A mismatch is only logged and does not change r.
                        sw.WriteLine(Messages.GreenPlus_Check6);
                    }
                }
                else
                {
                    // year temperatures per hour
                    if (sg.ActiveYearTemperature.YearTemperatureValues.Count != (l * 24) && sw != null)
                    {
                        // In hour mode one value per hour is expected, e.g. 365 * 24 = 8760
                        // values. Again a mismatch is only logged and r is left as it was.
                        sw.WriteLine(Messages.GreenPlus_Check7);
                    }
                }
            }

            return r;
        }

        private static int CheckZeroDays(StreamWriter sw, int r, int l)
        {
            // l is the day count of the first used profile, so 203 means that this profile has no
            // days.
            if (l == 0)
            {
                r = 203;

                if (sw != null)
                {
                    sw.WriteLine(Messages.GreenPlus_Check9);
                }
            }

            return r;
        }

        private static int CheckEqualLength(StreamWriter sw, ref int r, List<Profile> UsedProfiles)
        {
            // First() needs a non-empty list; GreenPlusCheck only calls this after confirming that
            // UsedProfiles.Count > 0.
            int l = UsedProfiles.First().Days.Count;
            if (!UsedProfiles.All(pr => pr.Days.Count == l))
            {
                // the profiles do not have the same number of days
                r = 202;

                if (sw != null)
                {
                    sw.WriteLine(Messages.GreenPlus_Check10);
                }
            }

            return l;
        }

        private static int CheckBasedOnDays(StreamWriter sw, int r, List<Profile> UsedProfiles)
        {
            // A single profile with UseDays false is enough to set 201.
            if (!UsedProfiles.All(pr => pr.UseDays))
            {
                // not all the profiles are day profiles
                r = 201;

                if (sw != null)
                {
                    sw.WriteLine(Messages.GreenPlus_Check11);
                }
            }

            return r;
        }

        private static List<Profile> GetUsedProfiles(SubGrid sg)
        {
            // Collects, in first-seen order, each profile consumer's Profile and PressureProfile
            // and each station's PressureProfile. The Contains test keeps duplicates out, so at
            // most one null can enter the list.
            List<Profile> UsedProfiles = new List<Profile>();

            foreach (ProfileConsumer pc in sg.ProfileConsumers)
            {
                if (!UsedProfiles.Contains(pc.Profile))
                {
                    UsedProfiles.Add(pc.Profile);
                }

                if (!UsedProfiles.Contains(pc.PressureProfile))
                {
                    UsedProfiles.Add(pc.PressureProfile);
                }
            }

            foreach (Station s in sg.Stations)
            {
                if (!UsedProfiles.Contains(s.PressureProfile))
                {
                    UsedProfiles.Add(s.PressureProfile);
                }
            }

            // Because duplicates were never added, this single Remove drops the only possible null
            // entry.
            UsedProfiles.Remove(null);

            return UsedProfiles;
        }

        /// <summary>
        /// Resultaten per besturingsvorm
        /// </summary>
        /// <param name="sg">The SubGrid that holds the data</param>
        /// <returns>The results in a list of strings</returns>
        public static List<string> GreenPlusReport(SubGrid sg)
        {
            // Builds the report as one string per line. If there are no results, or the results
            // hold neither hours nor error-condition data, the report is a single message line.
            List<string> r = new List<string>();

            if (sg.greenPlusResults == null || (sg.greenPlusResults.Hours.Count == 0 && sg.greenPlusResults.ErrorConditionData.Count == 0))
            {
                r.Add(Messages.GreenPlus_Report1);
            }
            else
            {
                r.Add(string.Format("{0} ({1})", sg.NomPresId, sg.Municipality));
                // The timestamp is the one SetTimeStampOnResults wrote at the end of the last
                // calculation.
                r.Add(string.Format(Messages.GreenPlus_Report2, sg.greenPlusResults.TimeStamp));

                if (sg.greenPlusResults.AreHoursAvailable())
                {
                    // results per hour
                    r.Add(Messages.GreenPlus_Report3);
                    r.Add(Messages.GreenPlus_Report4);
                    r.Add(Messages.GreenPlus_Report5);

                    foreach (HourlyResult ss in sg.greenPlusResults.Hours)
                    {
                        // Each hour line holds the timestamp, the temperature, the sum of the
                        // flows of all station results of that hour and the hour's Qbuffer, the
                        // last of which is accumulated by CalcBuffering.
                        r.Add(string.Format("{0} {1,4:0.0} {2,7:0.0} {3,7:0.0}", ss.TimeStampAsString, ss.Temp.Celsius, ss.HourlyData.StationResults.Sum(s => s.Value.Q.m3h), ss.Qbuffer));
                    }
                }

                if (sg.greenPlusResults.AreErrorConditionsAvailable())
                {
                    // results per error condition (only for one subgrid)

                    r.Add(Messages.GreenPlus_Report6);
                    r.Add(Messages.GreenPlus_Report7);

                    foreach (ErrorResult er in sg.greenPlusResults.ErrorConditionData)
                    {
                        // One line per error result, with the sum of the station flows of that
                        // result.
                        r.Add(string.Format("{0,10} {1,10} {2,7:0.0}", er.ErrorSetId, er.ErrorId, er.HourlyData.StationResults.Sum(s => s.Value.Q.m3h)));
                    }
                }

                if (sg.greenPlusResults.AreHoursAvailable() && sg.qt.Count > 0)
                {
                    // Minimum and maximum Restdruk in Pa over all nodes of the subgrid. They are
                    // passed to the format as pmax first, then pmin.
                    double pmin = sg.qt.Min(n => n.Restdruk.Pa);
                    double pmax = sg.qt.Max(n => n.Restdruk.Pa);

                    r.Add(string.Format(Messages.GreenPlus_Report10, pmax, pmin));
                }

                // The same profile list that GreenPlusCheck inspects, here listed with each
                // profile's HourCount.
                List<Profile> UsedProfiles = GetUsedProfiles(sg);

                if (UsedProfiles.Count > 0)
                {
                    r.Add(Messages.GreenPlus_Report11);

                    foreach (Profile pr in UsedProfiles)
                    {
                        r.Add(string.Format("{0} {1}", pr.name, pr.HourCount));
                    }
                }

                if (sg.greenPlusResults.AreHoursAvailable())
                {
                    // The gas and inlet temperature are taken once and used for every compressor
                    // and hour.
                    Gas G = sg.selectedGas;
                    Temperature Tin = sg.Parent.CapacityOptions.GasTemperature;

                    // nodal compressor results
                    foreach (Station s in sg.GetCompressors())
                    {
                        r.Add(string.Format(Messages.GreenPlus_Report12, s.Name));

                        foreach (HourlyResult ss in sg.greenPlusResults.Hours)
                        {
                            // Indexing the dictionary assumes every hourly result holds an entry
                            // for this compressor.
                            StationResult sr = ss.HourlyData.StationResults[s];

                            // The station result's P is passed as CompressionPower's Pin and its
                            // Pin as Pout. The result is negated before printing.
                            double Pcomp = -CompressionPower(sr.Q, sr.P, Tin, sr.Pin, G);

                            r.Add(string.Format("{0:dd-MM HH:mm} {1,7:0.0}", ss.TimeStamp, Pcomp));
                        }
                    }
                }

                if (sg.greenPlusResults.AreHoursAvailable())
                {
                    // supplying consumer results

                    IEnumerable<ProfileConsumer> pcs = sg.ProfileConsumers.Where(pc => pc.IsSupplier());

                    // Only suppliers are listed; profile consumers come first, then node
                    // consumers, with one block of hourly flows each.
                    foreach (ProfileConsumer pc in pcs)
                    {
                        r.Add(string.Format(Messages.GreenPlus_Report13, pc.Name));

                        foreach (HourlyResult ss in sg.greenPlusResults.Hours)
                        {
                            ProfileConsumerResult sr = ss.HourlyData.ProfileConsumerResults[pc];

                            r.Add(string.Format("{0:dd-MM HH:mm} {1,7:0.0}", ss.TimeStamp, sr.Q.m3h));
                        }
                    }

                    IEnumerable<Consumer> cs = sg.Consumers.Where(c => c.IsSupplier());

                    foreach (Consumer c in cs)
                    {
                        r.Add(string.Format(Messages.GreenPlus_Report13, c.Name));

                        foreach (HourlyResult ss in sg.greenPlusResults.Hours)
                        {
                            NodeConsumerResult sr = ss.HourlyData.NodeConsumerResults[c];

                            r.Add(string.Format("{0:dd-MM HH:mm} {1,7:0.0}", ss.TimeStamp, sr.Q.m3h));
                        }
                    }
                }

                if (sg.greenPlusResults.AreHoursAvailable())
                {
                    // Non-compressor stations get the same per-hour flow block, headed by a
                    // different message.
                    IEnumerable<Station> scs = sg.Stations.Where(x => !x.IsCompressor());
                    foreach (Station s in scs)
                    {
                        r.Add(string.Format(Messages.GreenPlus_Report14, s.Name));

                        foreach (HourlyResult ss in sg.greenPlusResults.Hours)
                        {
                            StationResult sr = ss.HourlyData.StationResults[s];

                            r.Add(string.Format("{0:dd-MM HH:mm} {1,7:0.0}", ss.TimeStamp, sr.Q.m3h));
                        }
                    }
                }

                // Having no buffers here means CalcBuffering has not run for this subgrid. The
                // buffers are then built on the spot, which changes the subgrid's node and buffer
                // state as a side effect of reporting.
                if (sg.Buffers.Count == 0)
                {
                    // buffers not yet available
                    sg.NodesFromValves();
                    InitBuffers(sg);
                }

                r.Add("");

                r.Add(Messages.GreenPlus_Report8);
                r.Add(Messages.GreenPlus_Report9);

                foreach (double[] v in sg.Buffers)
                {
                    // Each buffer line shows the buffer's list index, its volume v[0] and v[1].
                    r.Add(string.Format("{0,3:0} {1,7:0.0} {2,7:0.0}", sg.Buffers.IndexOf(v), v[0], v[1]));
                }
            }

            // This block sits outside the results branch, so it is added whenever the active pipe
            // theme has this category, even when there are no results.
            if (ViewInterface.ActivePipeTheme().ThemeCategory == Theme.eThemeCategory.LVoeding)
            {
                IEnumerable<ProfileConsumer> pcs = sg.ProfileConsumers.Where(p => p.Node != null);

                foreach (ProfileConsumer pc in pcs)
                {
                    // For each consumer node, a flow-weighted average of the pipelines'
                    // ThemeObject values is taken. Only pipelines where the node is knp2 with
                    // negative flow, or knp1 with positive flow, are counted, each with the
                    // magnitude of its flow.
                    double Qtot = 0;
                    double Gastot = 0;

                    foreach (Pipeline pl in pc.Node.lp)
                    {
                        if (pl.knp2 == pc.Node && pl.flow.m3h < 0)
                        {
                            Qtot -= pl.flow.m3h;
                            // Subtracting a negative flow adds its magnitude. For example,
                            // pipelines of 30 m3/h at 0.8 and 10 m3/h at 1.0 give (24 + 10) / 40 =
                            // 0.85.
                            Gastot -= pl.flow.m3h * (double)pl.ThemeObject;
                        }

                        if (pl.knp1 == pc.Node && pl.flow.m3h > 0)
                        {
                            Qtot += pl.flow.m3h;
                            Gastot += pl.flow.m3h * (double)pl.ThemeObject;
                        }
                    }

                    // With no counted flow, 0 is printed instead of dividing by zero.
                    r.Add(string.Format("{0,16} {1,4:0.000}", pc.Name, (Qtot > 0 ? Gastot / Qtot : 0)));
                }

                IEnumerable<Consumer> cs = sg.Consumers.Where(c => c.node != null);

                foreach (Consumer c in cs)
                {
                    // Same weighting as for profile consumers, but over node consumers, which use
                    // the node field.
                    double Qtot = 0;
                    double Gastot = 0;

                    foreach (Pipeline pl in c.node.lp)
                    {
                        if (pl.knp2 == c.node && pl.flow.m3h < 0)
                        {
                            Qtot -= pl.flow.m3h;
                            Gastot -= pl.flow.m3h * (double)pl.ThemeObject;
                        }

                        if (pl.knp1 == c.node && pl.flow.m3h > 0)
                        {
                            Qtot += pl.flow.m3h;
                            Gastot += pl.flow.m3h * (double)pl.ThemeObject;
                        }
                    }

                    r.Add(string.Format("{0,16} {1,4:0.000}", c.Name, (Qtot > 0 ? Gastot / Qtot : 0)));
                }
            }

            return r;
        }

        /// <summary>
        /// 0: no problem
        /// 100: error in capacity calculation
        /// 
        /// 200: General Offset for error codes
        /// 201: Not all the profiles are day profiles
        /// 202: The profiles do not all have the same number of days
        /// 203: There are no days in the profiles
        /// 204: One or more stations/customers have an error condition!
        /// 205: Day temperatures have to be specified!
        /// 206: The number of days in the profiles is too small!
        /// 207: Not all station lower limits are smaller than upper limits!
        /// 208: Not all station lower limits are greater than zero!
        /// 
        /// 300: General Offset for error codes from the jump calculation
        /// 
        /// 1000: There is no supplier selected for jump calculation!
        /// </summary>
        /// <param name="grd"></param>
        /// <param name="LogFile"></param>
        /// <returns></returns>
        public static int GreenPlusCalc(Grid grd, StreamWriter LogFile)
        {
            // Returns 0 on success, 1000 when a check fails or no supplier is set for the jump
            // mode, and otherwise the basic mode's result.
            if (LogFile != null)
            {
                LogFile.WriteLine(Messages.GreenPlus_Calc3);
            }

            // Cleared first so that later steps can append their status text to it.
            grd.GreenPlusInfo = "";

            int r = 0;

            if (grd.CapacityOptions.UseAllSubgrids)
            {
                foreach (SubGrid sg in grd.SubGrids)
                {
                    var rr = GreenPlusCheck(sg, LogFile);
                    // Math.Max over subgrids only matters for whether r is zero: any non-zero
                    // check result leads to 1000 below.
                    r = Math.Max(r, rr);
                }
            }
            else
            {
                var rr = GreenPlusCheck(grd.ActiveSubGrid, LogFile);
                r = Math.Max(r, rr);
            }

            if (r != 0)
            {
                grd.GreenPlusInfo = Messages.GreenPlusInfo1;

                // Returning here leaves the previous Results untouched, because
                // InitializeGreenPlusResults has not run yet.
                return 1000;
            }

            // Must come before the calculations, since SaveResults appends to Hours and expects
            // greenPlusResults to exist for every selected subgrid.
            InitializeGreenPlusResults(grd);

            switch (grd.GreenPlusSettings.GreenPlusCalculationtype)
            {
                case (GreenPlus.eGreenPlusCalculationType.bounds):
                    // The bounds mode returns no code, so r stays 0 and the success status is
                    // appended.
                    CalculateBounds(grd);
                    break;

                case (GreenPlus.eGreenPlusCalculationType.jump):
                    var rrr = CalculateJump(grd, LogFile);
                    // A non-zero jump result returns at once, skipping the timestamp and the
                    // status text.
                    if (rrr != 0)
                        return rrr;
                    
                    break;

                case (GreenPlus.eGreenPlusCalculationType.basic):
                default:
                    r = CalculateBasic(grd, LogFile);
                    break;
            }

            // All selected subgrids get the same timestamp, taken once.
            SetTimeStampOnResults(grd);

            if (r == 0)
            {
                grd.GreenPlusInfo += Messages.GreenPlusInfo_Status2;
            }
            else
            {
                grd.GreenPlusInfo += Messages.GreenPlusInfo_Status3;
            }
            
            return r;
        }

        private static int CalculateBasic(Grid grd, StreamWriter LogFile)
        {
            // The loop runs while dt is more than one second before End, one hour per step. For
            // example, Start 00:00 and End 03:00 give the hours 00, 01 and 02. After the loop,
            // CalcBuffering post-processes the hours just stored.
            var dt = new System.DateTime(System.DateTime.Now.Year, grd.GreenPlusSettings.Start.Month, grd.GreenPlusSettings.Start.Day);
            dt = grd.GreenPlusSettings.Start;

            while (dt < grd.GreenPlusSettings.End - TimeSpan.FromSeconds(1))
            {
                BasicCalculation(grd, dt);
                SaveResults(grd, dt);

                dt += System.TimeSpan.FromHours(1);
            }

            // buffering berekenen

            CalcBuffering(grd, LogFile);
            return 0;
        }

        private static int CalculateJump(Grid grd, StreamWriter LogFile)
        {
            // Without a supplier the jump mode cannot run. It logs, sets the info text and returns
            // 1000 before any hour is calculated; Results were already cleared by then.
            if (grd.GreenPlusSettings.Supplier == null)
            {
                if (LogFile != null)
                {
                    LogFile.WriteLine(Messages.GreenPlus_Calc7);
                }

                grd.GreenPlusInfo = Messages.GreenPlusInfo1;

                return 1000;
            }

            var dt = new System.DateTime(System.DateTime.Now.Year, grd.GreenPlusSettings.Start.Month, grd.GreenPlusSettings.Start.Day);
            dt = grd.GreenPlusSettings.Start;

            while (dt < grd.GreenPlusSettings.End - TimeSpan.FromSeconds(1))
            {
                grd.GreenPlusInfo = string.Format(Messages.GreenPlusInfo4, dt);

                // InitQ is true only for the first hour, so only the Start hour asks CapV4 to
                // initialise its flows.
                TimeSpan Tbuffer = JumpCalculation(grd, dt == grd.GreenPlusSettings.Start, dt, LogFile);

                grd.GreenPlusInfo = string.Format(Messages.GreenPlusInfo5, dt, Tbuffer.TotalHours);

                // Stores the computed buffer time with default temperatures.
                SaveResults(grd, dt, Tbuffer);

                dt += System.TimeSpan.FromHours(1);
            }
            return 0;
        }

        private static void CalculateBounds(Grid grd)
        {
            var dt = new System.DateTime(System.DateTime.Now.Year, grd.GreenPlusSettings.Start.Month, grd.GreenPlusSettings.Start.Day);
            dt = grd.GreenPlusSettings.Start;

            // Each hour runs the bounds search and stores the returned upper and lower
            // temperatures alongside the capacity result.
            while (dt < grd.GreenPlusSettings.End - TimeSpan.FromSeconds(1))
            {
                var T = BoundsCalculation(grd, dt == grd.GreenPlusSettings.Start, dt);

                // Progress text with the day of year, the hour and both bound temperatures.
                grd.GreenPlusInfo = string.Format(Messages.GreenPlusInfo3, dt.DayOfYear.ToString("0"), dt.ToString("HH:mm"), T.Item1.Celsius, T.Item2.Celsius);
                                
                SaveResults(grd, dt, T.Item1, T.Item2);

                dt += System.TimeSpan.FromHours(1);
            }
        }

        private static void SetTimeStampOnResults(Grid grd)
        {
            // Now is read once so that every subgrid shares one identical timestamp.
            System.DateTime Time = System.DateTime.Now;

            foreach (SubGrid sg in grd.SubGrids)
            {
                if (grd.CapacityOptions.UseAllSubgrids || sg == grd.ActiveSubGrid)
                {
                    sg.greenPlusResults.TimeStamp = Time;
                }
            }
        }

        private static void InitializeGreenPlusResults(Grid grd)
        {
            // Initialize greenPlusResults
            foreach (SubGrid sg in grd.SubGrids)
            {
                // Subgrids that are not selected keep their previous Results. BasicCalculation
                // reuses those hourly station flows.
                if (grd.CapacityOptions.UseAllSubgrids || sg == grd.ActiveSubGrid)
                {
                    if (sg.greenPlusResults == null)
                    {
                        sg.greenPlusResults = new Results();
                    }

                    sg.greenPlusResults.ErrorConditionData.Clear();
                    sg.greenPlusResults.Hours.Clear();

                    foreach (Station s in sg.Stations)
                    {
                        // Each station's calculation state is reset from its configured state
                        // before the run: open stations supply, all others do not.
                        s.iState = (s.State == Station.eStationState.open) ? eState.supplying : eState.notSupplying;
                    }
                }
            }
        }

        private static Temperature GetTemperature(Grid grd, System.DateTime dt, SubGrid sg)
        {
            // Falls back to the grid's single DayTemperature when default temperatures are used or
            // no year table exists.
            Temperature T = grd.CapacityOptions.DayTemperature;

            if (!grd.GreenPlusSettings.UseDefaultDayTemperatures && sg.ActiveYearTemperature != null)
            {
                // The index is zero-based. For 1 February at 05:00, DayOfYear is 32 and i = 31 in
                // day mode; in hour mode i = 24 * 31 + 5 = 749.
                var i = dt.DayOfYear - 1;
                if (!grd.GreenPlusSettings.UseDayTemperatures)
                {
                    i = 24 * i + dt.Hour;
                }

                T = sg.ActiveYearTemperature.YearTemperatureValues[i].Temperature;
            }

            return T;
        }

        private static void ApplyActiveErrorCondition(SubGrid subgrid)
        {
            // Null-safe wrappers, so callers may apply and unapply without checking for an active
            // error condition themselves.
            if (subgrid.ActiveErrorCondition != null)
            {
                subgrid.ActiveErrorCondition.ApplyAllErrors();
            }
        }

        private static void UnApplyActiveErrorCondition(SubGrid subgrid)
        {
            if (subgrid.ActiveErrorCondition != null)
            {
                subgrid.ActiveErrorCondition.UnApplyAllErrors();
            }
        }

        /// <summary>
        /// Calculate all variables. Results are saved in the subgrids of the Grid.
        /// </summary>
        /// <param name="grd">The Grid that holds all subgrids with their data.</param>
        /// <param name="dt">Timestamp of the calculation</param>
        private static void BasicCalculation(Grid grd, System.DateTime dt)
        {
            // Calculates one hour for every subgrid in list order. Sinks gathers open stations
            // from earlier subgrids and is handed to CapV4 of later ones.
            grd.InitializeCalculatedPin();

            List<Station> Sinks = new List<Station>();

            foreach (SubGrid sg in grd.SubGrids)
            {
                // Computed for every subgrid, but used only for the subgrids that are calculated.
                Temperature temp = sg.DayTemperature(grd.GreenPlusSettings, dt);

                if (grd.CapacityOptions.UseAllSubgrids || sg == grd.ActiveSubGrid)
                {
                    // The error condition is applied only around this subgrid's CapV4 call and
                    // removed right after, so it does not leak into other subgrids or hours.
                    if (grd.GreenPlusSettings.ApplyErrorCondition && sg.ActiveErrorCondition != null)
                    {
                        ApplyActiveErrorCondition(sg);

                        grd.GreenPlusInfo = string.Format(Messages.GreenPlusInfo2, sg.NomPresId, dt, sg.ActiveErrorCondition.Id);
                    }

                    // This overwrites the error-condition text set just above, so the info shows
                    // this message once the subgrid starts.
                    grd.GreenPlusInfo = string.Format(Messages.GreenPlusInfo6, sg.NomPresId, dt);

                    // The fifth argument is true only for the Start hour.
                    sg.CapV4(grd.CapacityOptions, null, Sinks, true, dt == grd.GreenPlusSettings.Start, dt, temp);

                    if (grd.GreenPlusSettings.ApplyErrorCondition && sg.ActiveErrorCondition != null)
                    {
                        UnApplyActiveErrorCondition(sg);
                    }
                }
                else if (sg.greenPlusResults != null)
                {
                    // reuse hourly data from last subgrid, but only the station results (hourly flows)
                    var HourlyData = sg.greenPlusResults.Hours.Find(hh => hh.TimeStamp == dt);

                    // For subgrids that are not selected, the stored station flows of the same
                    // timestamp are copied into calculatedCapacity, but only if an hour with
                    // exactly this timestamp exists.
                    if (HourlyData != null)
                    {
                        foreach (KeyValuePair<Station, StationResult> sr in HourlyData.HourlyData.StationResults)
                        {
                            sr.Key.calculatedCapacity.m3h = sr.Value.Q.m3h;
                        }
                    }
                }

                if (grd.CapacityOptions.UseExternalDemand)
                {
                    // Sinks located on a node of this subgrid whose own subgrid has a lower
                    // nominal pressure are dropped. Then this subgrid's open stations are appended
                    // for the subgrids that follow.
                    Sinks.RemoveAll(st => (sg.qt.Find(st.Position.P) != null) && (st.Parent.NominalPressure.Pa < sg.NominalPressure.Pa));
                    Sinks.AddRange(sg.Stations.Where(st => st.State == Station.eStationState.open));
                }
            }
        }

        private static TimeSpan JumpCalculation(Grid grd, bool InitQ, System.DateTime dt, StreamWriter log)
        {
            // Runs two passes for one hour, first with the supplier at Qafter and then at Qbefore.
            // It returns the buffer time (b1 - b2) / (q2 - q1) in hours, or one of the fixed cases
            // set further down.
            TimeSpan Tbuffer = TimeSpan.Zero;

            ProfileConsumer Supplier = grd.GreenPlusSettings.Supplier;

            // These supplier values are changed during the passes and written back at the end.
            var sycsave = Supplier.syc.Clone();
            var peaksave = Supplier.PeakConsumption.Clone();
            var pmaxsave = Supplier.Pmax.Clone();

            double Qafter = grd.GreenPlusSettings.Qafter.m3h;
            double Qbefore = grd.GreenPlusSettings.Qbefore.m3h;

            // For a supplier, both flows are capped at -0.01 m3/h. A setting of 50 becomes -0.01,
            // while -30 stays -30.
            if (Supplier.IsSupplier())
            {
                // support negative Qafter and Qbefore

                Qafter = Math.Min(-0.01, Qafter);
                Qbefore = Math.Min(-0.01, Qbefore);
            }

            // Equal flows would make the buffer time a division by zero, so zero is returned
            // before any supplier value is changed.
            if (Qbefore == Qafter)
            {
                return Tbuffer;
            }

            Pressure W = new Pressure();
            Pressure Z = new Pressure();

            eState s1 = eState.notSupplying, s2 = eState.notSupplying;

            Flow q1 = null, q2 = null;
            double b1 = 0, b2 = 0;

            // Pass 0 (Qafter) yields q1, b1 and s1; pass 1 (Qbefore) yields q2, b2 and s2. syc is
            // zeroed in both passes.
            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    grd.GreenPlusInfo = string.Format(Messages.GreenPlusInfo7, dt);

                    Supplier.PeakConsumption.m3h = Qafter;
                    Supplier.syc.m3h = 0;
                }
                else
                {
                    grd.GreenPlusInfo = string.Format(Messages.GreenPlusInfo8, dt);

                    Supplier.PeakConsumption.m3h = Qbefore;
                    Supplier.syc.m3h = 0;
                }

                while (true)
                {
                    // Each repeat of the inner loop recalculates all selected subgrids from fresh
                    // calculated pressures and an empty Sinks list.
                    grd.InitializeCalculatedPin();

                    List<Station> Sinks = new List<Station>();

                    foreach (SubGrid sg in grd.SubGrids)
                    {
                        if (grd.CapacityOptions.UseAllSubgrids || sg == grd.ActiveSubGrid)
                        {
                            // Applied and unapplied around each subgrid's CapV4; the helpers
                            // ignore subgrids without an active error condition.
                            if (grd.GreenPlusSettings.ApplyErrorCondition)
                            {
                                ApplyActiveErrorCondition(sg);

                                if (sg.ActiveErrorCondition != null)
                                {
                                    grd.GreenPlusInfo = string.Format(Messages.GreenPlusInfo2, sg.NomPresId, dt, sg.ActiveErrorCondition.Id);
                                }
                            }

                            Temperature temp = sg.DayTemperature(grd.GreenPlusSettings, dt);

                            sg.CapV4(grd.CapacityOptions, null, Sinks, true, InitQ, dt, temp);

                            if (grd.GreenPlusSettings.ApplyErrorCondition)
                            {
                                UnApplyActiveErrorCondition(sg);
                            }
                        }

                        if (grd.CapacityOptions.UseExternalDemand)
                        {
                            Sinks.RemoveAll(st => (sg.qt.Find(st.Position.P) != null) && (st.Parent.NominalPressure.Pa < sg.NominalPressure.Pa));
                            Sinks.AddRange(sg.Stations.Where(st => st.State == Station.eStationState.open));
                        }
                    }

                    // Only the very first CapV4 run of the hour may initialise flows.
                    InitQ = false;

                    if (i == 0 && q1 == null)
                    {
                        // q1 is captured once, after the first run of pass 0. If the setting
                        // Qbefore is below Qafter, it is the calculated supplier flow; otherwise
                        // it is the supplier's profile consumption at dt and the day temperature.
                        q1 = (grd.GreenPlusSettings.Qbefore < grd.GreenPlusSettings.Qafter) ? Supplier.Qcalc.Clone() : Supplier.Consumption(dt, Supplier.Parent.DayTemperature(grd.GreenPlusSettings, dt)).Clone();
                    }

                    // Only pass 0 with the setting Qbefore below Qafter iterates on Pmax; every
                    // other case breaks after one calculation.
                    if (i == 0 && grd.GreenPlusSettings.Qbefore < grd.GreenPlusSettings.Qafter)
                    {
                        // in this situation iterate while looking for s1
                        {
                            var Pmin = Supplier.Parent.minNodePressure.Pa2;

                            // If the lowest node pressure is below the subgrid minimum while the
                            // peak is still Qafter, the peak switches to Qbefore. Pmax is then
                            // bisected between its current value W and the minimal pressure Z.
                            if (Supplier.PeakConsumption.m3h == Qafter && Pmin < Supplier.Parent.minimalPressure.Pa2)
                            {
                                // in this situation the sought after supplier cannot supply so far (after the bounds calculation) (lower results)
                                // the customer with the selected timestamp will be switched off every hour until the next bounds are met.

                                Supplier.PeakConsumption.m3h = Qbefore;

                                // change Pmax of this supplier to see if the problem is with this consumer
                                // if the pressure near this customer becomes too low with modified Pmax then it is separate problem, else it
                                // is caused by mutual customer influence

                                W.Pa = Supplier.Pmax.Pa;
                                Z.Pa = Supplier.Parent.minimalPressure.Pa;

                                // Bisection step. For example, W = 8 bar and Z = 2 bar give Pmax =
                                // 5 bar.
                                Supplier.Pmax.Pa = (W.Pa + Z.Pa) * 0.5;

                                continue;
                            }
                            else if (Supplier.PeakConsumption.m3h == Qafter)
                            {
                                // s1 found
                                break;
                            }
                            else if (Math.Abs(Pmin - Supplier.Parent.minimalPressure.Pa2) <= 10 * grd.CapacityOptions.Accuracy / 100 * (Supplier.Parent.NominalPressure.Pa2 - Supplier.Parent.minimalPressure.Pa2))
                            {
                                // min pressures ok, done
                                break;
                            }
                            else
                            {
                                // min pressures not ok, change Pmax to improve results
                                if (Pmin < Supplier.Parent.minimalPressure.Pa2)
                                {
                                    // Too low a pressure moves the lower bound up. For example,
                                    // with W = 8 and Z = 5, the next Pmax is 6.5.
                                    Z.Pa = Supplier.Pmax.Pa;
                                }
                                else
                                {
                                    W.Pa = Supplier.Pmax.Pa;
                                }

                                Supplier.Pmax.Pa = (W.Pa + Z.Pa) * 0.5;

                                continue;
                            }
                        }
                    }
                    else
                    {
                        // in this situation a single calculation is sufficient
                        break;
                    }
                }

                // Pmax is restored after each pass, so pass 1 starts from the saved value even if
                // pass 0 bisected it.
                Supplier.Pmax.Pa = pmaxsave.Pa;

                if (i == 0)
                {
                    // b1 is the gas volume summed over all pipelines of the supplier's subgrid at
                    // the pressures of pass 0, at the grid's gas temperature.
                    b1 = Supplier.Parent.Pipelines.Sum(p => p.CalculateGasVolume(p.remainingPressure1, p.remainingPressure2, grd.CapacityOptions.GasTemperature));

                    // Pass 0 logs when the supplier did not end in the limitedMaxPressure state;
                    // pass 1 logs when it did.
                    s1 = Supplier.cState;

                    if (s1 != eState.limitedMaxPressure && log != null)
                    {
                        log.WriteLine(Messages.GreenPlus_Calc5, Supplier.Name, Supplier.Parent.Municipality, dt);
                    }
                }
                else
                {
                    // q2 is taken after pass 1's calculation, so both flows come from actual
                    // calculations, except q1 when the profile consumption was used.
                    q2 = Supplier.Qcalc.Clone();

                    b2 = Supplier.Parent.Pipelines.Sum(p => p.CalculateGasVolume(p.remainingPressure1, p.remainingPressure2, grd.CapacityOptions.GasTemperature));

                    s2 = Supplier.cState;

                    if (s2 == eState.limitedMaxPressure && log != null)
                    {
                        log.WriteLine(Messages.GreenPlus_Calc6, Supplier.Name, Supplier.Parent.Municipality, dt);
                    }
                }
            }

            if (grd.GreenPlusSettings.Qbefore > grd.GreenPlusSettings.Qafter)
            {
                // For example, b1 = 500, b2 = 300, q1 = -140 and q2 = -40 give 200 / 100 = 2
                // hours.
                Tbuffer = TimeSpan.FromHours((b1 - b2) / (q2.m3h - q1.m3h));

                // This branch uses the original setting values, not the capped flows. s1 not
                // limited gives 1200 hours, but s2 limited overrides that with zero, because it is
                // checked last.
                if (s1 != eState.limitedMaxPressure)
                {
                    Tbuffer = TimeSpan.FromHours(1200);
                }

                if (s2 == eState.limitedMaxPressure)
                {
                    Tbuffer = TimeSpan.Zero;
                }
            }
            else
            {
                Tbuffer = TimeSpan.FromHours((b1 - b2) / (q2.m3h - q1.m3h));

                // Z equals the minimal pressure only if the first bisection set it there and no
                // later step moved it. The buffer time is then fixed at 1200 hours.
                if (Z.Pa == Supplier.Parent.minimalPressure.Pa)
                {
                    // iteration ended with s1, which is always true here because it is initialized with zero peak consumption, but condition s2 is not met
                    // the result is the capacity with pmin

                    Tbuffer = TimeSpan.FromHours(1200);
                }
            }

            // The flag is read before the supplier's values are restored and written back
            // afterwards, so it keeps the value the last calculation left.
            var b = Supplier.Parent.ValidCalculationResults;

            Supplier.syc.m3h = sycsave.m3h;
            Supplier.PeakConsumption.m3h = peaksave.m3h;
            Supplier.Pmax.Pa = pmaxsave.Pa;

            Supplier.Parent.ValidCalculationResults = b;

            // unclear how to calculate temperatures in this mode -> set default values in SaveResults(Grid grd, string fileName, DateTime dt, TimeSpan t)
            return Tbuffer;
        }

        public static Tuple<Temperature, Temperature> BoundsCalculation(Grid grd, bool InitQ, System.DateTime dt)
        {
            // in this situation there is no need to find the possible supply extremes
            bool Bsave = grd.GreenPlusSettings.UseDefaultDayTemperatures;
            // The day-temperature option is forced off during the search, so that the explicit
            // temperatures below are used, and restored before returning.
            grd.GreenPlusSettings.UseDefaultDayTemperatures = false;

            // TemperatureIntervals + 1 evenly spaced temperatures from Lower to Upper. For
            // example, -10 and 10 with 4 intervals give -10, -5, 0, 5 and 10 °C.
            Temperature[] Temps = new Temperature[grd.GreenPlusSettings.TemperatureIntervals + 1];

            for (int i = 0; i < Temps.Length; i++)
            {
                Temps[i] = new Temperature() { Celsius = grd.GreenPlusSettings.LowerTemperature.Celsius + (grd.GreenPlusSettings.UpperTemperature.Celsius - grd.GreenPlusSettings.LowerTemperature.Celsius) * i / (Temps.Length - 1) };
            }

            // Tmin and Tmax are indexes into Temps. The first phase raises t from the bottom until
            // all minimum pressures hold; the second phase lowers t from the top until no supplier
            // is restricted.
            int Tmin = 0;
            int Tmax = Temps.Length - 1;

            int t = Tmin;

            bool secondLoop = false;
            bool MinPressuresReached = false;

            while (!secondLoop || !MinPressuresReached)
            {
                grd.GreenPlusInfo = string.Format(Messages.GreenPlusInfo9, dt.DayOfYear.ToString("0"), dt.ToString("HH:mm"), (Temps[t].Celsius));

                grd.InitializeCalculatedPin();

                List<Station> Sinks = new List<Station>();

                foreach (SubGrid sg in grd.SubGrids)
                {
                    if (grd.CapacityOptions.UseAllSubgrids || sg == grd.ActiveSubGrid)
                    {
                        // The error condition is applied only to the active subgrid, while the
                        // unapply below runs for every calculated subgrid.
                        if (grd.GreenPlusSettings.ApplyErrorCondition && sg == grd.ActiveSubGrid)
                        {
                            ApplyActiveErrorCondition(sg);

                            if (sg.ActiveErrorCondition != null)
                            {
                                grd.GreenPlusInfo = string.Format(Messages.GreenPlusInfo2, sg.NomPresId, dt, sg.ActiveErrorCondition.Id);
                            }
                        }

                        sg.CapV4(grd.CapacityOptions, null, Sinks, true, InitQ, dt, Temps[t]);

                        if (grd.GreenPlusSettings.ApplyErrorCondition)
                        {
                            UnApplyActiveErrorCondition(sg);
                        }
                    }

                    if (grd.CapacityOptions.UseExternalDemand)
                    {
                        Sinks.RemoveAll(st => (sg.qt.Find(st.Position.P) != null) && (st.Parent.NominalPressure.Pa < sg.NominalPressure.Pa));
                        Sinks.AddRange(sg.Stations.Where(st => st.State == Station.eStationState.open));
                    }
                }

                if (secondLoop)
                {
                    // The second phase stops at the first temperature with no restricted supplier,
                    // or at the lower bound found in phase one. That index becomes Tmax.
                    if (t == Tmin || NoRestrictedSuppliers(grd, grd.CapacityOptions.UseAllSubgrids, dt, Temps[t]))
                    {
                        MinPressuresReached = true;
                        Tmax = t;
                    }
                    else
                    {
                        t--;
                    }
                }
                else if (MinPressuresOk(grd, grd.CapacityOptions.UseAllSubgrids))
                {
                    // Phase one found its lowest passing temperature. That index is kept as Tmin
                    // and phase two starts at the top index.
                    secondLoop = true;
                    Tmin = t;
                    t = Tmax;
                }
                else
                {
                    // If even the highest temperature fails the pressure check, the search ends
                    // with Tmin at 0 and Tmax at the top index.
                    if (t == Tmax)
                    {
                        secondLoop = true;
                        MinPressuresReached = true;
                        break;
                    }
                    else
                    {
                        t++;
                    }
                }

                // Only the first CapV4 run of the search receives the caller's InitQ.
                InitQ = false;
            }

            grd.GreenPlusSettings.UseDefaultDayTemperatures = Bsave;

            // Temps[Tmax] is returned first and Temps[Tmin] second. For example, phase one passing
            // at 0 °C and phase two stopping at 5 °C return (5 °C, 0 °C).
            return new Tuple<Temperature, Temperature>(Temps[Tmax], Temps[Tmin]);
        }

        private static void SaveResults(Grid grd, System.DateTime dt)
        {
            // The overloads fill the unused values with a zero buffer time and new Temperature
            // objects.
            SaveResults(grd, dt, TimeSpan.Zero, new Temperature(), new Temperature());
        }

        private static void SaveResults(Grid grd, System.DateTime dt, TimeSpan Tbuffer)
        {
            SaveResults(grd, dt, Tbuffer, new Temperature(), new Temperature());
        }

        private static void SaveResults(Grid grd, System.DateTime dt, Temperature TempMax, Temperature TempMin)
        {
            SaveResults(grd, dt, TimeSpan.Zero, TempMax, TempMin);
        }

        private static void SaveResults(Grid grd, System.DateTime dt, TimeSpan Tbuffer, Temperature TempMax, Temperature TempMin)
        {
            foreach (SubGrid sg in grd.SubGrids)
            {
                if (grd.CapacityOptions.UseAllSubgrids || sg == grd.ActiveSubGrid)
                {
                    // One snapshot of the capacity result per selected subgrid. Equilibrium starts
                    // false and is set later only by CalcBuffering; Temp comes from
                    // DayTemperature, not from the bounds temperatures.
                    sg.greenPlusResults.Hours.Add(new HourlyResult()
                    {
                        Equilibrium = false,
                        HourlyData = sg.GetCapacityResult(),
                        Tbuffer = Tbuffer,
                        Temp = sg.DayTemperature(grd.GreenPlusSettings, dt),
                        TempMax = TempMax,
                        TempMin = TempMin,
                        TimeStamp = dt
                    });
                }
            }
        }

        /// <summary>
        /// Return the compression power in W
        /// </summary>
        /// <param name="Q">Volume flow</param>
        /// <param name="Pin">Pressure before</param>
        /// <param name="Tin">Temperature before</param>
        /// <param name="Pout">Pressure after</param>
        /// <param name="G">Gas</param>
        /// <returns>The compression power in W</returns>
        public static double CompressionPower(Flow Q, Pressure Pin, Temperature Tin, Pressure Pout, Gas G)
        {
            // In formula form this is Q[m3/s] * Pin[bara] * normal density * Tin[K] * Cp *
            // ((Pout/Pin)^(1 - 1/K) - 1). For example, a pressure ratio of 2 with K = 1.3 gives an
            // exponent of 0.2308 and a bracket of about 0.1735.
            return (Q.m3s * Pin.bara * G.DichtheidNormaalCondities * Tin.Kelvin * G.Cp * (Math.Pow(Pout.bara / Pin.bara, 1 - 1 / G.K) - 1));
        }

        /// <summary>
        /// Returns true if at all n != 0 of Grid grd the Restdruk is the minimal pressure of the subgrid or higher
        /// </summary>
        /// <param name="grd">The Grid</param>
        /// <param name="UseAllSubgrids">Include all subgrids</param>
        /// <returns>True if at all n != 0 of Grid grd the Restdruk is the minimal pressure of the subgrid or higher</returns>
        public static bool MinPressuresOk(Grid grd, bool UseAllSubgrids)
        {
            bool r = true;

            foreach (SubGrid sg in grd.SubGrids)
            {
                if (UseAllSubgrids || sg == grd.ActiveSubGrid)
                {
                    // Nodes with np == 0 always pass. Every other node needs a Restdruk other than
                    // -1e9 that is at least the subgrid's minimal pressure; && binds tighter than
                    // ||.
                    r = sg.qt.All(n => (n.np == 0) || (n.Restdruk.Pa != -1e9) && (n.Restdruk.Pa >= sg.minimalPressure.Pa));

                    if (!r)
                    {
                        // The first failing subgrid ends the scan. With no selected subgrid the
                        // result stays true.
                        break;
                    }
                }
            }

            return r;
        }

        /// <summary>
        /// Returns true if there are no restricted suppliers
        /// </summary>
        /// <param name="grd">The Grid</param>
        /// <param name="UseAllSubgrids">Include all subgrids</param>
        /// <returns>True if there are no restricted suppliers</returns>
        public static bool NoRestrictedSuppliers(Grid grd, bool UseAllSubgrids, System.DateTime dt, Temperature temp)
        {
            bool r = true;

            foreach (SubGrid sg in grd.SubGrids)
            {
                if (UseAllSubgrids || sg == grd.ActiveSubGrid)
                {
                    // Only suppliers that are in some supplying state are checked; those marked
                    // notSupplying are ignored.
                    var suppliers = sg.ProfileConsumers.Where(s => s.IsSupplier() && s.iState != eState.notSupplying);
                    // A supplier counts as restricted when its calculated flow does not compare
                    // equal, with ==, to its profile consumption at this temperature.
                    r = suppliers.All(c => c.Consumption(dt, temp) == c.Qcalc);
                    if (!r)
                    {
                        break;
                    }
                }
            }

            return r;
        }

        public static void InitBuffers(SubGrid sg)
        {
            // When the subgrid has no pipelines it returns with an empty list, and the nodes'
            // buffer references are left as they were.
            sg.Buffers.Clear();

            if (sg.Pipelines.Count == 0)
            {
                return;
            }

            //puur clearen
            foreach (knp n in sg.qt)
            {
                // Every node's reference is cleared so that a null buffer marks a node not yet
                // reached by the flood fill.
                n.buffer = null;
            }

            // eerste pijp zoeken
            Pipeline p = sg.Pipelines.Where(pp => pp.knp1 != null).First();

            // bufferknopen definiëren
            while (p != null)
            {
                // nieuwe bufferknoop maken
                double[] buffer = new double[3];
                // Each buffer is a three-element array shared by reference among all nodes of one
                // connected group: [0] holds the volume.
                sg.Buffers.Add(buffer);

                // pijpenlijst clearen en eerste pijp toevoegen
                HashSet<Pipeline> lp = new HashSet<Pipeline>() { p };

                // doorlussen bufferknopenlijst
                while (lp.Count > 0)
                {
                    // Breadth-free flood fill: pipelines are taken from the set, both of their end
                    // nodes join the current buffer, and neighbouring pipelines that still have an
                    // end without a buffer are added. The HashSet keeps a pipeline from being
                    // queued twice.
                    p = lp.First();

                    p.knp1.buffer = buffer;
                    p.knp2.buffer = buffer;

                    lp.Remove(p);

                    // The loop ends once every pipeline reachable through shared nodes has both
                    // ends assigned. The outer loop then starts a new buffer from any pipeline
                    // whose knp1 is still unassigned.
                    lp.UnionWith(p.knp1.lp.FindAll(q => (q.knp1.buffer == null) || (q.knp2.buffer == null)));
                    lp.UnionWith(p.knp2.lp.FindAll(q => (q.knp1.buffer == null) || (q.knp2.buffer == null)));
                }

                // eerste pijp zonder bufferknoop zoeken
                p = sg.Pipelines.Find(q => (q.knp1 != null) && (q.knp1.buffer == null));
            }

            // buffervolumes berekenen
            foreach (Pipeline pl in sg.Pipelines)
            {
                if (pl.knp1 != null)
                {
                    // Each pipeline adds length * d² to the buffer of its knp1. The π/4 factor is
                    // applied once per buffer afterwards.
                    pl.knp1.buffer[0] += pl.length.m * Math.Pow(pl.material.diameter.m, 2);
                }
            }

            foreach (double[] b in sg.Buffers)
            {
                // For example, a single 100 m pipeline of 0.1 m diameter gives 100 * 0.01 * π/4 ≈
                // 0.785 m³.
                b[0] *= Math.PI / 4;
            }
        }

        public static void CalcBuffering(Grid grd, StreamWriter sw)
        {
            // Only the selected subgrids are buffered, the same selection the calculation used.
            foreach (SubGrid sg in grd.SubGrids)
            {
                if (grd.CapacityOptions.UseAllSubgrids || sg == grd.ActiveSubGrid)
                {
                    CalcBuffering(sg, sw);
                }
            }
        }

        public static void CalcBuffering(SubGrid sg, StreamWriter sw)
        {
            // Rebuilds the buffers first, so the volumes match the current pipelines.
            sg.Parent.GreenPlusInfo = string.Format(Messages.GreenPlusInfo12, sg.NomPresId);

            // initialiseren buffer-knopen en buffervolumes
            InitBuffers(sg);

            // resulterende volumes (flows) opzoeken op pijpen (buffering buffer[0]) en druk opzoeken op knoop (buffering buffer[2] en buffer[3])
            // een buffer die op een negatief nodaal drukverschil in de voorgaande ronde kwam is van overtollig volume voorzien.
            // de volgende ronde een negatief nodaal drukverschil is dan geen probleem bij de equilibriumberekening. Door van
            // de capaciteit af te halen zijn deze extra volumes niet ter beschikking van de netwerkafnemers, maar aangezien dat
            // een los phenominum is, oke

            Dictionary<double[], bool> bufferresult = new Dictionary<double[], bool>();

            // Every buffer starts as usable; any hour in which a pipeline of the buffer reports P1
            // of -1e9 excludes it, and it is logged with its volume.
            foreach (double[] b0 in sg.Buffers)
            {
                bufferresult[b0] = true;
            }

            // for bounds capacity the result might be positive, so these bounds are no optimal search bounds

            foreach (HourlyResult ss in sg.greenPlusResults.Hours)
            {
                foreach (KeyValuePair<Pipeline, MainResult> mr in ss.HourlyData.MainResults)
                {
                    if (mr.Key.knp1 != null && mr.Value.P1.Pa == -1e9)
                    {
                        bufferresult[mr.Key.knp1.buffer] = false;
                    }
                }
            }

            foreach (KeyValuePair<double[], bool> kv in bufferresult)
            {
                if (!kv.Value && sw != null)
                {
                    sw.WriteLine(Messages.GreenPlus_Calc1, sg.NomPresId, sg.Municipality, kv.Key[0]);
                }
            }

            // Hours in which any buffer could not balance. It is shared by the parallel tasks and
            // locked together with the HourlyResult fields they all write.
            HashSet<HourlyResult> unbalancedHours = new HashSet<HourlyResult>();

            // Buffers are processed in parallel. Each task writes its own arrays and only the
            // result entries whose node or pipeline belongs to its buffer; shared hour fields are
            // written under the lock.
            Parallel.ForEach(from kv in bufferresult
                             where kv.Value
                             select kv.Key, bb =>
                             {

                double[] Qbuffer = new double[sg.greenPlusResults.Hours.Count];

                double[] Qsource = new double[sg.greenPlusResults.Hours.Count];
                double[] Qsink = new double[sg.greenPlusResults.Hours.Count];

                // per pijp met buffer bb: som(pi * d ^ 2 / 4 * L * (P1 + P2) / 2)

                for (int i = 0; i < sg.greenPlusResults.Hours.Count; i++)
                {
                    // Qsource is π d²/4 * L * (P1 + P2)/2 summed over the buffer's pipelines, i.e.
                    // the stored gas in bar·m³. For example, 100 m at 0.1 m with 4 and 3 bara
                    // gives 7 * 0.01 * 100 * π/8 ≈ 2.75.
                    Qsource[i] = sg.greenPlusResults.Hours[i].HourlyData.MainResults.Where(kv => kv.Key.knp1 != null && kv.Key.knp1.buffer == bb).Sum(kb => (kb.Value.P1.bara + kb.Value.P2.bara) * kb.Key.diameter.m * kb.Key.diameter.m * kb.Key.length.m);
                    Qsource[i] *= Math.PI / 8;
                }

                // negatieve gaten: som stations resultaat qmin < qmax en knoopnummer is buffer bb - som afnemers resultaat

                for (int i = 0; i < sg.greenPlusResults.Hours.Count * 2; i++)
                {
                    // Qbuffer[i] gehaald uit Qbuffer[i-1] + verschillen tussen Qbuffer[i-1] en Qbuffer[i]

                    var i0 = i % sg.greenPlusResults.Hours.Count;
                    // The loop runs twice around the hours, cyclically. With 3 hours, i1 runs 1,
                    // 2, 0, 1, 2, 0, so hour 0 is reached from the last hour and the second lap
                    // starts from values of the first.
                    var i1 = (i + 1) % sg.greenPlusResults.Hours.Count;

                    var ss = sg.greenPlusResults.Hours[i1];

                    // Stations that are not limited and whose node lies in this buffer.
                    var Ssr = ss.HourlyData.StationResults.Where(sr => sr.Value.Ss == Station.eStationLimited.open && sr.Key.node != null && sr.Key.node.buffer == bb).ToDictionary(kv => kv.Key, kv => kv.Value);

                    // Connected suppliers in this buffer that were held at their maximum pressure.
                    var Pcr = ss.HourlyData.ProfileConsumerResults.Where(su => su.Key.Connected && su.Key.Node.buffer == bb && su.Key.IsSupplier() && (su.Value.Cs == GreenPlus.eState.limitedMaxPressure)).ToDictionary(kv => kv.Key, kv => kv.Value);

                    // The net take from the buffer in this hour: station flows minus the flows of
                    // the held suppliers.
                    Qsink[i1] = Ssr.Sum(st => st.Value.Q.m3h) - Pcr.Sum(su => su.Value.Q.m3h);

                    // minder Q's if P < Pmin: Q = Qmin if Ps < Pmin (eq)

                    Qbuffer[i1] = Qbuffer[i0] + Qsource[i0] - Qsource[i1];

                    if (Qbuffer[i1] < 0)
                    {
                        // For a deficit, the headroom that is still free is taken from Qsink:
                        // stations up to qmax and held suppliers up to their consumption. The
                        // remaining deficit is clipped at zero from above. For example, a balance
                        // of -2, Qsink 5 and qmax sum 8 give Qsink -3 and a balance of min(0, 1) =
                        // 0.
                        Qsink[i1] -= Ssr.Sum(st => st.Key.qmax.m3h) - Pcr.Sum(su => su.Key.Consumption(ss.TimeStamp, ss.Temp).m3h);

                        Qbuffer[i1] = Math.Min(0, Qbuffer[i1] - Qsink[i1]);
                    }
                    else
                    {
                        // For a surplus, the stations' qmin is used instead and the balance is
                        // clipped at zero from below.
                        Qsink[i1] -= Ssr.Sum(st => st.Key.qmin.m3h);

                        Qbuffer[i1] = Math.Max(0, Qbuffer[i1] - Qsink[i1]);
                    }
                }

                // correctie door hoeveelheid Qbuffer te vinden waarbij bij laagste pressure van de bufferknoop exact pmin is, te herkennen aan de verkeerde zijde van knopen die tpm state hebben
                // bijstellen Qreq met pm3*(diam(bb[1][K1_K])^2 - diam(bb[1][K2_K])^2)*length(bb);

                var j = 0;

                foreach (HourlyResult ss in sg.greenPlusResults.Hours)
                {
                    // A non-zero balance means the buffer could not absorb the hour. The hour is
                    // marked unbalanced and the buffer's pressures are shifted by Pz.
                    if (Qbuffer[j] != 0)
                    {
                        // Qbuffer is non zero, an equalizing buffering solution is not possible, so an other type of equalizing has to be used. Lower
                        // the flows and supply, but only when in eq all suppliers are fully supplying. Since the time when this lack of supply occurs
                        // is not an hour in which the final lowest pressure occurs the supply can be raised in other buffer locations

                        // principle: raise P untill eq; all consumers and stations get P lower, pressure in bb gets higher, the other way round will happen
                        // if Qbuffer to small

                        // in case I have to lower supply I do not lower original supply to pmin, but lower pressures per value Pz in all nodes in this bb.
                        // only do it when eq = TRUE, if not do it within looping cycle

                        lock (unbalancedHours)
                        {
                            unbalancedHours.Add(ss);
                            ss.Equilibrium = false;
                        }

                        // Balance divided by volume gives Pz in bar, because Qsource is in bar·m³
                        // and bb[0] in m³.
                        var Pz = Qbuffer[j] / bb[0];

                        foreach (KeyValuePair<Pipeline, MainResult> p in ss.HourlyData.MainResults.Where(kv => kv.Key.knp1 != null && kv.Key.knp1.buffer == bb))
                        {
                            p.Value.P1.bar += Pz;
                            p.Value.P2.bar += Pz;
                        }

                        foreach (KeyValuePair<Station, StationResult> s in ss.HourlyData.StationResults.Where(s => s.Key.node != null && s.Key.node.buffer == bb))
                        {
                            s.Value.P.bar += Pz;
                        }

                        foreach (KeyValuePair<Consumer, NodeConsumerResult> c in ss.HourlyData.NodeConsumerResults.Where(c => c.Key.node != null && c.Key.node.buffer == bb))
                        {
                            c.Value.P.bar += Pz;
                        }

                        foreach (KeyValuePair<ProfileConsumer, ProfileConsumerResult> c in ss.HourlyData.ProfileConsumerResults.Where(c => c.Key.Node != null && c.Key.Node.buffer == bb))
                        {
                            // Suppliers whose pressure is within 0.0001 Pa of their setpoint keep
                            // their pressure; every other consumer in the buffer is shifted.
                            if (!c.Key.IsSupplier() || Math.Abs(c.Value.P.Pa - c.Key.Pset(ss.TimeStamp, ss.Temp).Pa) >= 0.0001)
                            {
                                c.Value.P.bar += Pz;
                            }
                        }
                    }
                    else
                    {
                        lock (unbalancedHours)
                        {
                            if (!unbalancedHours.Contains(ss))
                            {
                                // An hour stays in equilibrium only if no buffer has marked it
                                // unbalanced, whichever task runs first.
                                ss.Equilibrium = true;
                            }
                        }
                    }

                    // The buffer's share is its volume times the margin of its lowest pipeline-end
                    // pressure, after the shift, above the subgrid minimum. For example, 0.785 m³
                    // at 3 bar with a 1 bar minimum gives 1.57; shares from all buffers add up in
                    // the hour's Qbuffer.
                    var bufferShare = bb[0] * (ss.HourlyData.MainResults.Where(kv => kv.Key.knp1 != null && kv.Key.knp1.buffer == bb).Min(kb => Math.Min(kb.Value.P1.bar, kb.Value.P2.bar)) - sg.minimalPressure.bar);

                    lock (unbalancedHours)
                    {
                        ss.Qbuffer += bufferShare;
                    }

                    // correction of only one Qbuffer difference
                    {
                        var i0 = j % sg.greenPlusResults.Hours.Count;
                        var i1 = (j + 1) % sg.greenPlusResults.Hours.Count;

                        // Corrects the flows of hour j + 1 (cyclic), using the Qsink left after
                        // the second lap.
                        if (Qsink[i1] != 0)
                        {
                            var hr = sg.greenPlusResults.Hours[i1];

                            var Ssr = hr.HourlyData.StationResults.Where(sr => sr.Value.Ss == Station.eStationLimited.open && sr.Key.node != null && sr.Key.node.buffer == bb).ToDictionary(kv => kv.Key, kv => kv.Value);

                            var Pcr = hr.HourlyData.ProfileConsumerResults.Where(su => su.Key.IsSupplier() && su.Key.Connected && (su.Value.Cs == GreenPlus.eState.limitedMaxPressure) && su.Key.Node.buffer == bb).ToDictionary(kv => kv.Key, kv => kv.Value);

                            // Qd is the fraction of the remaining headroom needed to close the
                            // balance difference between the two hours. Values below 0.0001 are
                            // ignored.
                            var Qd = -(Qbuffer[i1] + Qsource[i1] - Qbuffer[i0] - Qsource[i0]) / Qsink[i1];
                            if (Math.Abs(Qd) >= 0.0001)
                            {
                                if (Qsink[i1] < 0)
                                {
                                    foreach (KeyValuePair<Station, StationResult> sk in Ssr)
                                    {
                                        // Moves each flow towards qmax by the fraction Qd. For
                                        // example, Q 10, qmax 20 and Qd 0.5 give 15; Qd above
                                        // 0.9999 marks the station as limited at its maximum.
                                        sk.Value.Q.m3h = sk.Value.Q.m3h - Qd * (sk.Value.Q.m3h - sk.Key.qmax.m3h);
                                        if (Qd > 0.9999)
                                        {
                                            sk.Value.Ss = Station.eStationLimited.limitedMax;
                                        }
                                    }

                                    foreach (KeyValuePair<ProfileConsumer, ProfileConsumerResult> sk in Pcr)
                                    {
                                        // Held suppliers move towards their profile consumption
                                        // and count as plainly supplying when fully moved.
                                        sk.Value.Q.m3h = sk.Value.Q.m3h - Qd * (sk.Value.Q.m3h - sk.Key.Consumption(hr.TimeStamp, hr.Temp).m3h);
                                        if (Qd > 0.9999)
                                        {
                                            sk.Value.Cs = GreenPlus.eState.supplying;
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (KeyValuePair<Station, StationResult> sk in Ssr)
                                    {
                                        // For a surplus, stations move towards qmin and are marked
                                        // limited at their minimum when fully moved.
                                        sk.Value.Q.m3h = sk.Value.Q.m3h - Qd * (sk.Value.Q.m3h - sk.Key.qmin.m3h);
                                        if (Qd > 0.9999)
                                        {
                                            sk.Value.Ss = Station.eStationLimited.limitedMin;
                                        }
                                    }

                                    foreach (KeyValuePair<ProfileConsumer, ProfileConsumerResult> sk in Pcr)
                                    {
                                        // Held suppliers are scaled down towards zero and marked
                                        // not supplying when fully moved.
                                        sk.Value.Q.m3h = sk.Value.Q.m3h - Qd * sk.Value.Q.m3h;
                                        if (Qd > 0.9999)
                                        {
                                            sk.Value.Cs = GreenPlus.eState.notSupplying;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    j++;
                }
            });

            if (sw != null)
            {
                // The log line is written after Parallel.ForEach has returned, so it follows the
                // work of every buffer.
                sw.WriteLine(System.DateTime.Now + Messages.GreenPlus_Calc2 + sg.NomPresId);
            }
        }

        /// <summary>
        /// Returns all sinks that are downstream with respect to the sorting order (given by the station list in grd), even when there is a pressure difference
        /// </summary>
        /// <param name="subGrids">The subgrids</param>
        /// <param name="sg">The SubGrid</param>
        /// <returns>List of sinks</returns>
        public static List<Station> GetSinks(List<SubGrid> subGrids, SubGrid sg)
        {
            // The result holds the open stations of the subgrids that come before sg in the given
            // list, filtered by the same nominal-pressure rule the calculation loops use. If sg is
            // not in the list, every subgrid contributes.
            List<Station> q = new List<Station>();

            List<SubGrid> sgq = new List<SubGrid>(subGrids);
            sgq.Sort((SubGrid sg1, SubGrid sg2) => sg1.NominalPressure.CompareTo(sg2.NominalPressure));

            foreach (SubGrid sg1 in subGrids)
            {
                if (sg1 == sg)
                {
                    break;
                }

                // A station is dropped when it sits on a node of sg1 and its own subgrid's nominal
                // pressure is below that of sg.
                q.RemoveAll(st => (sg1.qt.Find(st.Position.P) != null) && (st.Parent.NominalPressure.Pa < sg.NominalPressure.Pa));
                q.AddRange(sg1.Stations.Where(st => st.State == Station.eStationState.open));
            }

            return q;
        }
    }
}
