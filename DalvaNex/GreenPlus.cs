/*
 * Holds the containers for hourly network results and error-condition sets, the calculation
 * settings, and a particle-tracking model of gas movement. Particle tracking reads each subgrid's
 * greenPlusResults.Hours, which must already hold hourly flows and pressures for every subgrid.
 * CalcParticles fills SettingsPT.Particles and creates the Grid.ConcPipes bin arrays, so it must
 * run before UpdateConc or FillChart. It seeds particles from the first hour's pipe gas volumes
 * and from hourly injections, labels some of them, then advances each one with MoveParticle and
 * ChoosePipe. UpdateConc and FillChart then count the stored positions per bin, adding
 * SettingsPT.LabelP + 1 for each labeled particle and 1 for each other particle.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DalvaNex.GeoObjects;
using DalvaNex;
using System.Threading.Tasks;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;

namespace DalvaNex
{
    public class GreenPlus
    {
        /// <summary>
        /// Station and consumer states that ErrorCondition writes into iState. ApplyAllErrors uses
        /// notSupplying and exceedMOP, and UnApplyAllErrors resets to supplying.
        /// </summary>
        public enum eState
        {
            supplying = 0,
            notSupplying,
            limitedMaxPressure,
            exceedMOP
        }
        public static readonly int Nduration = 365;

        public class HourlyResult
        {
            public Temperature Temp { get; set; }
            public double TempAsCelsius
            {
                get { return Temp.Celsius; }
            }
            public CapacityResult HourlyData { get; set; }
            public DateTime TimeStamp
            {
                // Delegates to HourlyData. With no HourlyData the getter yields DateTime.MinValue
                // and the setter does nothing.
                get { return HourlyData == null ? DateTime.MinValue : HourlyData.TimeStamp; }
                set { if (HourlyData != null) HourlyData.TimeStamp = value; }
            }
            public string TimeStampAsString
            {
                // Builds a label from day of year and a two-digit hour. For example, day 32 at
                // 07:00 gives the first message, " 32 - 07", then the second message.
                get { return HourlyData == null ? "-" : Properties.Messages.GreenPlusInfo10 + " " + HourlyData.TimeStamp.DayOfYear + " - " + (HourlyData.TimeStamp.Hour < 10 ? "0" : "") + HourlyData.TimeStamp.Hour + Properties.Messages.GreenPlusInfo11; }
            }
            public TimeSpan Tbuffer { get; set; }
            public Temperature TempMax { get; set; }
            public Temperature TempMin { get; set; }
            public bool Equilibrium { get; set; }
            public double Qbuffer { get; set; }
        }

        public class ErrorResult
        {
            public Temperature Temp { get; set; }
            public CapacityResult HourlyData { get; set; }
            public ErrorCondition ErrorConditionData { get; set; }
            public uint ErrorNo { get; set; }
            public string ErrorSetId
            {
                get { return ErrorConditionData.Id; }
            }
            public string ErrorId
            {
                // ErrorNo 0 stands for all errors of the set, so any other value is shifted down
                // by one to index into ErrorCondition.ErrorId.
                get { return ErrorNo == 0 ? "All" : ErrorConditionData.ErrorId((int)ErrorNo - 1); }
            }
        }

        public class Results
        {
            public DateTime TimeStamp { get; set; }
            public string Comment { get; set; }

            List<HourlyResult> _hours = new List<HourlyResult>();
            public List<HourlyResult> Hours { get { return _hours; } }

            List<ErrorResult> _errorConditionData = new List<ErrorResult>();
            public List<ErrorResult> ErrorConditionData { get { return _errorConditionData; } }

            public bool AreHoursAvailable()
            {
				return _hours.Count > 0;
            }

            public bool AreErrorConditionsAvailable()
            {
                return _errorConditionData.Count > 0;
            }

            /// <summary>
            /// Builds a table with one row per hourly result, ready for display. The row order
            /// follows Hours.
            /// </summary>
            public DataTable tblResults()
            {
                var tblResults = new DataTable();

                tblResults.Columns.Add("date", typeof(DateTime));
                tblResults.Columns.Add("date2", typeof(string));
                tblResults.Columns.Add("temperature", typeof(double));
                tblResults.Columns.Add("Qbuffer", typeof(double));
                tblResults.Columns.Add("Tbuffer", typeof(string));
                tblResults.Columns.Add("TempMin", typeof(double));
                tblResults.Columns.Add("TempMax", typeof(double));

                // Temperatures are converted to the unit currently chosen in ViewOptions, so the
                // table has to be rebuilt when that unit changes. Tbuffer is formatted as
                // days.hh:mm:ss, so 1 day 2 h 3 min 4 s gives "1.02:03:04".
                foreach (var hour in _hours)
                    tblResults.Rows.Add(hour.TimeStamp, hour.TimeStampAsString, hour.Temp.GetValueInUnit(ViewOptions.Instance.TemperatureUnits), hour.Qbuffer, hour.Tbuffer.ToString(@"d\.hh\:mm\:ss"), hour.TempMin.GetValueInUnit(ViewOptions.Instance.TemperatureUnits), hour.TempMax.GetValueInUnit(ViewOptions.Instance.TemperatureUnits));

                return tblResults;
            }
        }

        public class ErrorCondition
        {
            public int Idx;
            public string Id { set; get; }
            public bool Active { set; get; }

            List<Station> _stations = new List<Station>();
            public List<Station> Stations { get { return _stations; } }

            List<ProfileConsumer> _customers = new List<ProfileConsumer>();
            public List<ProfileConsumer> Customers { get { return _customers; } }

            List<Station> _stationMOPs = new List<Station>();
            public List<Station> StationMOPs { get { return _stationMOPs; } }

            List<ProfileConsumer> _customerMOPs = new List<ProfileConsumer>();
            public List<ProfileConsumer> CustomerMOPs { get { return _customerMOPs; } }


            /// <summary>
            /// Counts the entries across all four lists, which matches the index range that ErrorId
            /// accepts.
            /// </summary>
            public uint ErrorCount
            {
                get { return (uint)(_stations.Count + _customers.Count + _stationMOPs.Count + _customerMOPs.Count); }
            }

            /// <summary>
            /// Treats the four lists as one sequence in the order Stations, Customers, StationMOPs,
            /// CustomerMOPs. With 2 stations and 3 customers, i = 3 passes the station check, drops
            /// to 1 and returns Customers[1]. Negative or too large indexes give an empty string.
            /// </summary>
            public string ErrorId(int i)
            {
                if (i < 0)
                    return "";

                if (i < Stations.Count)
                    return Stations[i].Name;

                i -= Stations.Count;
                if (i < Customers.Count)
                    return Customers[i].Name;

                i -= Customers.Count;
                if (i < StationMOPs.Count)
                    return StationMOPs[i].Name;

                i -= StationMOPs.Count;
                if (i < CustomerMOPs.Count)
                    return CustomerMOPs[i].Name;

                return "";
            }

            /// <summary>
            /// Stations and Customers become notSupplying, while the MOP lists become exceedMOP.
            /// </summary>
            public void ApplyAllErrors()
            {
                foreach (var station in Stations)
                    station.iState = eState.notSupplying;

                foreach (var customer in Customers)
                    customer.iState = eState.notSupplying;

                foreach (var station in StationMOPs)
                    station.iState = eState.exceedMOP;

                foreach (var customer in CustomerMOPs)
                    customer.iState = eState.exceedMOP;
            }

            /// <summary>
            /// Sets every listed item back to supplying, whatever state it had before
            /// ApplyAllErrors.
            /// </summary>
            public void UnApplyAllErrors()
            {
                foreach (var station in Stations)
                    station.iState = eState.supplying;

                foreach (var customer in Customers)
                    customer.iState = eState.supplying;

                foreach (var station in StationMOPs)
                    station.iState = eState.supplying;

                foreach (var customer in CustomerMOPs)
                    customer.iState = eState.supplying;
            }
        }

        public class Settings
        {
            /// <summary>
            /// -1 means no supplier is chosen. InitializeSupplier compares its string form with
            /// supplier codes.
            /// </summary>
            public long SupplierEAN { set; get; } = -1;
            public int SupplierSubGridIdx { set; get; } = -1;
            
            public eGreenPlusCalculationType GreenPlusCalculationtype { set; get; }
            public bool CalcBasic { get { return GreenPlusCalculationtype == eGreenPlusCalculationType.basic;  } }
            public bool CalcJump  { get { return GreenPlusCalculationtype == eGreenPlusCalculationType.jump; } }
            public bool CalcBounds{ get { return GreenPlusCalculationtype == eGreenPlusCalculationType.bounds; } }

            public bool ApplyErrorCondition { set; get; }
            public ProfileConsumer Supplier { set; get; }
            public Flow Qbefore { set; get; }
            public Flow Qafter { set; get; }

            // PERIODIC PERFORMANCE

            /// <summary>
            /// Starting date
            /// </summary>
            public DateTime Start { set; get; }
            /// <summary>
            /// End date
            /// </summary>
            public DateTime End { set; get; }

            /// <summary>
            /// External - Internal Temperature
            /// </summary>
            public YearTemperature Temperatures { set; get; }

            /// <summary>
            /// check se uso temperatura giornaliera imposta dall'utente
            /// </summary>
            public bool UseDayTemperatures { set; get; }

            /// <summary>
            /// check se utilizzare sempre i valori di default
            /// </summary>
            public bool UseDefaultDayTemperatures { set; get; }

            // ERROR CONDITION ROW ID
            public bool UseErrorByComponent { set; get; }

            // BOUNDS CALCULATION
            /// <summary>
            /// Minimum external temperature
            /// </summary>
            public Temperature LowerTemperature { set; get; }
            /// <summary>
            /// Maximum external temperature
            /// </summary>
            public Temperature UpperTemperature { set; get; }
            /// <summary>
            /// Temperature intervals
            /// </summary>
            public int TemperatureIntervals { set; get; }

            // INITIALIZATIONS
            public Settings()
            {
                Supplier = null;
                Qbefore = new Flow();
                Qafter = new Flow();
                // Defaults to a one-day period starting on 1 January of the current year.
                Start = new DateTime(DateTime.Now.Year, 1, 1);
                End = Start.AddDays(1);
                UseDefaultDayTemperatures = true;
                Temperatures = null;

                LowerTemperature = new Temperature();
                LowerTemperature.Celsius = -12;
                UpperTemperature = new Temperature();
                UpperTemperature.Celsius = 18;
                TemperatureIntervals = 30;
            }

            /// <summary>
            /// Restores the constructor defaults and resets the calculation type to basic.
            /// SupplierEAN, SupplierSubGridIdx, ApplyErrorCondition, UseDayTemperatures and
            /// UseErrorByComponent keep their values.
            /// </summary>
            public void CleanUp()
            {
                GreenPlusCalculationtype = eGreenPlusCalculationType.basic;
                Supplier = null;
                Qbefore = new Flow();
                Qafter = new Flow();
                Start = new DateTime(DateTime.Now.Year, 1, 1);
                End = Start.AddDays(1);
                UseDefaultDayTemperatures = true;
                Temperatures = null;

                LowerTemperature = new Temperature();
                LowerTemperature.Celsius = -12;
                UpperTemperature = new Temperature();
                UpperTemperature.Celsius = 18;
                TemperatureIntervals = 30;
            }

            public int StartDay { get { return Start.DayOfYear; } }
            public int StartHour { get { return Start.Hour; } }
            /// <summary>
            /// An End exactly at midnight on a later day does not count that day. For example,
            /// Start 1 January and End 2 January 00:00 gives LastDay 1 instead of 2.
            /// </summary>
            public int LastDay { get { return (End.TimeOfDay == TimeSpan.Zero && End.DayOfYear != Start.DayOfYear) ? End.DayOfYear - 1 : End.DayOfYear; } }
                 
            /// <summary>
            /// Searches the subgrids in order and keeps the first supplier whose Code equals
            /// SupplierEAN as text. If no subgrid has a match, Supplier stays null.
            /// </summary>
            public void InitializeSupplier(Grid grid)
            {
                Supplier = null;

                string supplierEAN = SupplierEAN.ToString();
                foreach (SubGrid sg in grid.SubGrids)
                {
                    Supplier = sg.GetSuppliers().Where(s => s.Code == supplierEAN).FirstOrDefault();

                    if (Supplier != null)
                        break;
                }
            }
        }

        #region PT

        /// <summary>
        /// Recomputes per-bin particle counts for the single time step spt.Tsim, which must be
        /// below every particle's Locations length.
        /// </summary>
        public static void UpdateConc(Grid g, SettingsPT spt)
        {
            foreach (var c in g.ConcPipes.Values)
            {
                // Zeroes every bin first, because the counts below are added on top of the
                // existing values.
                Array.Clear(c, 0, c.Length);
            }                

            foreach (var pt in spt.Particles)
            {
                // A location without a pipeline means the particle is not yet injected or has left
                // the network, so it adds nothing.
                var pl = pt.Locations[spt.Tsim];
                if (pl.p != null)
                {
                    var n = g.ConcPipes[pl.p].Length;
                    // The 0.999 factor keeps a particle at the far end inside the last bin. With
                    // 10 bins and d equal to the pipe length, the index is 9 rather than 10.
                    // Labeled particles add LabelP + 1, so both the labeled count and the total
                    // can be recovered from one integer.
                    if (pt.Labeled)
                        g.ConcPipes[pl.p][(int)(pl.d / pl.p.length.m * 0.999 * n)] += SettingsPT.LabelP + 1;
                    else
                        g.ConcPipes[pl.p][(int)(pl.d / pl.p.length.m * 0.999 * n)]++;
                }
            }
        }
        
        /// <summary>
        /// A particle position: pipeline p and a distance d that the movement code keeps between 0
        /// and p.length.m. A null p means no position.
        /// </summary>
        public struct PTLocation
        {
            public Pipeline p;
            public double d;

            public override string ToString()
            {
                return p == null ? "Nowhere" : p.idx + "_" + d.ToString("000");
            }
        }

        /// <summary>
        /// Tinj and Ninj stay at MinValue and null for particles seeded inside pipes at the start.
        /// Locations holds one entry per simulation time step.
        /// </summary>
        public class Particle
        {
            public DateTime Tinj;
            public knp Ninj;
            public bool Labeled;
            public PTLocation[] Locations;            
        }

        /// <summary>
        /// Parameters and shared state of a particle-tracking run. Tsim selects the step that
        /// UpdateConc shows, and Particles is filled by CalcParticles.
        /// </summary>
        public class SettingsPT
        {
            public DateTime Start { set; get; }
            public DateTime End { set; get; }
            public TimeSpan Interval { set; get; }
            public double Concentration { set; get; }
            /// <summary>
            /// Weight added per labeled particle. Decoding with division and modulo only works
            /// while fewer than LabelP particles fall in one bin at one step.
            /// </summary>
            public static readonly int LabelP = 10000;
            public DateTime StartLabeling { set; get; }
            public DateTime EndLabeling { set; get; }
            public TimeSpan IntervalLabeling { set; get; }
            public GeoPointD Injection { set; get; }
            public Length AveragingLength { set; get; }
            public List<GeoPointD> ConcPoints = new List<GeoPointD>();
            public double ConcMin { set; get; }
            public double ConcMax { set; get; }
            public double FrameSpeed0 { set; get; }
            double _frameSpeed;

            public int Tsim;
            public ConcurrentBag<Particle> Particles;

            public SettingsPT()
            {
                // The defaults give a 3-hour run in 10-minute steps with a 10-minute labeling
                // window. The labeling interval equals the run length, so the window repeats only
                // once.
                Start = DateTime.Parse("1-1-1900");
                End = Start + TimeSpan.FromHours(3);
                Interval = TimeSpan.FromMinutes(10);
                Concentration = 1;
                StartLabeling = Start;
                EndLabeling = Start + TimeSpan.FromMinutes(10);
                IntervalLabeling = End - Start;
                AveragingLength = new Length() { m = 10 };
                ConcMin = 0;
                ConcMax = 1;
                FrameSpeed0 = 5;
                SetFrameSpeed();
            }

            /// <summary>
            /// Doubles the speed only while it is below 100.
            /// </summary>
            public void IncreaseFrameSpeed()
            {
                if (_frameSpeed < 100)
                    _frameSpeed *= 2;
            }
            /// <summary>
            /// Halves the speed only while it is above 1.
            /// </summary>
            public void DecreaseFrameSpeed()
            {
                if (_frameSpeed > 1)
                    _frameSpeed /= 2;
            }
            /// <summary>
            /// Clamps FrameSpeed0 into the range 1 to 100.
            /// </summary>
            public void SetFrameSpeed()
            {
                _frameSpeed = Math.Min(100, Math.Max(1, FrameSpeed0));
            }

            public double GetFrameSpeed
            {
                get { return _frameSpeed; }
            }
        }

        public enum eGreenPlusCalculationType
        {
            basic,  
            jump,
            bounds     
        };

        /// <summary>
        /// Rebuilds all particles and their full trajectories for the period from spt.Start to
        /// spt.End. Previous particles and ConcPipes bins are discarded.
        /// </summary>
        public static void CalcParticles(Grid g, SettingsPT spt)
        {
            var simDuration = spt.End - spt.Start;
            // The number of whole steps, rounded down. For example, 3 hours in 10-minute intervals
            // gives 18 steps, and a run shorter than one interval gives 0, which exits early.
            var nt = (int)(simDuration.TotalHours / spt.Interval.TotalHours);   // time steps

            if (nt == 0)
                return;

            knp inj = null;
            g.ConcPipes.Clear();
            spt.Particles = new ConcurrentBag<Particle>();
            GC.Collect();
            var dictSt = new Dictionary<SubGrid, List<Station>>();
            // Subgrids are visited by rising nominal pressure. Each one is mapped to the stations
            // of strictly lower-pressure subgrids seen so far, and only when UseExternalDemand is
            // on; otherwise every list is empty. ChoosePipe uses these lists to jump to a nearby
            // station when it finds no outgoing pipe.
            var sorted_sg = new List<SubGrid>(g.SubGrids); sorted_sg.Sort((a, b) => a.NominalPressure.CompareTo(b.NominalPressure));
            var allst = new List<Station>();
            foreach (var sg in sorted_sg)
            {
                dictSt.Add(sg, allst.FindAll(st => st.Parent.NominalPressure.Pa < sg.NominalPressure.Pa));
                if (g.CapacityOptions.UseExternalDemand)
                    allst.AddRange(sg.Stations);
            }

            foreach (var sg in g.SubGrids)
            {
                foreach (var p in sg.Pipelines)
                {
                    // One bin per AveragingLength plus one. For example, a 95 m pipe with 10 m
                    // averaging gets 10 bins.
                    g.ConcPipes.Add(p, new int[(int)(p.length.m / spt.AveragingLength.m) + 1]);
                }
            }

            foreach (var sg in g.SubGrids)
            {
                foreach (var p in sg.Pipelines)
                {
                    // Seeds particles from the first hour's pressures. Because the loop compares
                    // an int with a double, a volume of 2.3 after scaling yields 3 particles.
                    var hd = sg.greenPlusResults.Hours[0].HourlyData.MainResults[p];
                    var gasVolume = p.CalculateGasVolume(hd.P1, hd.P2, g.CapacityOptions.GasTemperature) * spt.Concentration;
                    for (int i = 0; i < gasVolume; i++)
                    {
                        var pt = new Particle()
                        {
                            Labeled = false,
                            Tinj = DateTime.MinValue,
                            Ninj = null,
                            Locations = new PTLocation[nt]
                        };
                        // Each seeded particle starts at step 0 at a random spot along its own
                        // pipe.
                        pt.Locations[0] = new PTLocation() { p = p, d = p.length.m * RandomGen.NextDouble() };
                        spt.Particles.Add(pt);
                    }
                }
            }

            foreach (var sg in g.SubGrids)
            {
                foreach (var st in sg.Stations)
                {
                    knp near_knp = null;
                    // A station injects particles only when no higher-pressure subgrid's qt.Find
                    // returns a node at its position.
                    foreach (var sg2 in g.SubGrids.Where(s0 => s0.NominalPressure > sg.NominalPressure))
                    {
                        near_knp = sg2.qt.Find(st.Position.P);
                        if (near_knp != null)
                            break;
                    }

                    if (near_knp == null)
                    {
                        foreach (var rhrs in sg.greenPlusResults.Hours)
                        {
                            // Clips the hour that starts at TimeStamp to the run period, so
                            // partial hours inject proportionally fewer particles.
                            var t0 = rhrs.TimeStamp > spt.Start ? rhrs.TimeStamp : spt.Start;
                            var t1 = rhrs.TimeStamp + TimeSpan.FromHours(1) < spt.End ? rhrs.TimeStamp + TimeSpan.FromHours(1) : spt.End;
                            var hours = (t1 - t0).TotalHours;
                            if (hours <= 0)
                                continue;
                            // The count is rounded down. For example, 4 m3/h at concentration 1
                            // over 0.5 h gives 2 particles, injected at t0 + 7.5 min and t0 + 22.5
                            // min, the midpoints of equal sub-intervals.
                            int n = (int)(rhrs.HourlyData.StationResults[st].Q.m3h * spt.Concentration * hours);
                            for (int i = 0; i < n; i++)
                            {
                                var pt = new Particle()
                                {
                                    Labeled = false,
                                    Tinj = t0 + TimeSpan.FromHours(hours * (i + 0.5) / n),
                                    Ninj = st.node,
                                    Locations = new PTLocation[nt]
                                };
                                // Places the particle at the first step at or after its injection
                                // time. Injections after the last step get no location.
                                FirstLocation(pt, spt.Start, spt.Interval, g.CapacityOptions.GasTemperature, dictSt[sg]);
                                spt.Particles.Add(pt);
                            }
                        }
                    }
                }

                foreach (var pc in sg.ProfileConsumers)
                {
                    // Profile consumers inject only when IsSupplier is true, using the same timing
                    // as stations.
                    if (pc.IsSupplier())
                    {
                        foreach (var rhrs in sg.greenPlusResults.Hours)
                        {
                            var t0 = rhrs.TimeStamp > spt.Start ? rhrs.TimeStamp : spt.Start;
                            var t1 = rhrs.TimeStamp + TimeSpan.FromHours(1) < spt.End ? rhrs.TimeStamp + TimeSpan.FromHours(1) : spt.End;
                            var hours = (t1 - t0).TotalHours;
                            if (hours <= 0)
                                continue;
                            int n = (int)(rhrs.HourlyData.ProfileConsumerResults[pc].Q.m3h * spt.Concentration * hours);
                            for (int i = 0; i < n; i++)
                            {
                                var pt = new Particle()
                                {
                                    Labeled = false,
                                    Tinj = t0 + TimeSpan.FromHours(hours * (i + 0.5) / n),
                                    Ninj = pc.Node,
                                    Locations = new PTLocation[nt]
                                };
                                FirstLocation(pt, spt.Start, spt.Interval, g.CapacityOptions.GasTemperature, dictSt[sg]);
                                spt.Particles.Add(pt);
                            }

                        }
                    }
                }
            }            
                        
            // Chooses the labeling source near spt.Injection, preferring an item in the active
            // subgrid. Only a station or a supplier sets inj. With no such item, particles from
            // every injection node are eligible for labeling.
            var cs = g.SearchItem(spt.Injection, ViewInterface.MouseTolerance(4.24));
            var sel = cs.Find(ii => ii.Parent == g.ActiveSubGrid && (ii is Station || ii is ProfileConsumer));
            if (sel == null)
                sel = cs.Find(ii => (ii is Station || ii is ProfileConsumer));
            if (sel != null)
            {
                if (sel is Station)
                    inj = (sel as Station).node;
                else
                    if ((sel as ProfileConsumer).IsSupplier())
                        inj = (sel as ProfileConsumer).Node;
            }

            foreach (var pt in spt.Particles)
            {
                // Only injected particles (Ninj not null) can be labeled. With zero
                // IntervalLabeling, the window is (StartLabeling, EndLabeling]. Otherwise the
                // window repeats. For example, a 10-minute window with a 1-hour interval labels
                // the first 10 minutes of every hour from StartLabeling on, because the fractional
                // hour count must be below 10/60.
                if (pt.Ninj != null && (inj == null || inj == pt.Ninj))
                    if (spt.IntervalLabeling == TimeSpan.Zero)
                        pt.Labeled = pt.Tinj > spt.StartLabeling && pt.Tinj <= spt.EndLabeling;
                    else
                        pt.Labeled = pt.Tinj >= spt.StartLabeling && (((pt.Tinj - spt.StartLabeling).TotalHours / spt.IntervalLabeling.TotalHours) % 1) < (spt.EndLabeling - spt.StartLabeling).TotalHours / spt.IntervalLabeling.TotalHours;
            }
            
            // Each particle's trajectory depends only on its own previous location and on
            // read-only hourly results, so particles run in parallel.
            Parallel.ForEach(spt.Particles, pp =>
             {
                 for (int it = 1; it < nt; it++)
                 {
                     // Steps stay at default (no pipe) until FirstLocation has set a location, and
                     // they stay empty again after the particle leaves the network.
                     if (pp.Locations[it - 1].p != null)
                         pp.Locations[it] = MoveParticle(pp.Locations[it - 1], spt.Start + TimeSpan.FromSeconds((it - 1) * spt.Interval.TotalSeconds), spt.Interval.TotalSeconds, g.CapacityOptions.GasTemperature, dictSt[pp.Locations[it - 1].p.Parent]);
                 }                 
             });                      
        }

        /// <summary>
        /// Moves a newly injected particle from its injection time to the first step boundary at or
        /// after it.
        /// </summary>
        static void FirstLocation(Particle p, DateTime Start, TimeSpan Interval, Temperature tg, List<Station> ss)
        {
            var dt = Interval.TotalSeconds;
            // For example, with a 600 s interval and injection 450 s after Start, it is 1 and the
            // remaining time is 150 s.
            var it = (int)Math.Ceiling((p.Tinj - Start).TotalSeconds / dt);
            if (it >= p.Locations.Length)
                return;
            dt = it * dt - (p.Tinj - Start).TotalSeconds;
            var pl = ChoosePipe(p.Ninj, p.Tinj, ss);

            p.Locations[it] = MoveParticle(pl, p.Tinj, dt, tg, ss);
        }

        /// <summary>
        /// Advances a position by dt seconds starting at time D. When the particle crosses a pipe
        /// end, the remaining time carries over into the pipe that ChoosePipe picks. The result has
        /// no pipe once ChoosePipe finds none.
        /// </summary>
        static PTLocation MoveParticle(PTLocation ptl, DateTime D, double dt, Temperature tg, List<Station> ss)
        {
            while (ptl.p != null)
            {
                // Uses the latest hourly result of the pipe's own subgrid that started at or
                // before D.
                var hrs = ptl.p.Parent.greenPlusResults.Hours.FindLast(hrs0 => hrs0.TimeStamp <= D);                
                var hd = hrs.HourlyData.MainResults[ptl.p];
                // Speed in metres per second: flow divided by the pipe's gas volume, times the
                // length. Positive flow lowers d, so it moves toward the knp1 end.
                var speed = hd.Q.m3s / ptl.p.CalculateGasVolume(hd.P1, hd.P2, tg) * ptl.p.length.m;
                ptl.d -= speed * dt;
                if (ptl.d >= 0 && ptl.d <= ptl.p.length.m)
                    return ptl;
                else if (ptl.d < 0)
                {
                    // For example, d = 5, speed 2 and dt 10 give d = -15. Reaching 0 took 2.5 s,
                    // so D moves on by 2.5 s and 7.5 s remain for the next pipe.
                    D += TimeSpan.FromSeconds(dt + ptl.d / speed);
                    dt = -ptl.d / speed;
                    ptl = ChoosePipe(ptl.p.knp1, D, ss);
                }
                else
                {
                    // Mirror of the case above for negative speed. With length 100, d = 95, speed
                    // -2 and dt 10, d becomes 115, 2.5 s are used and 7.5 s remain.
                    D += TimeSpan.FromSeconds(dt - (ptl.p.length.m - ptl.d) / speed);
                    dt = (ptl.p.length.m - ptl.d) / speed;
                    ptl = ChoosePipe(ptl.p.knp2, D, ss);

                }

            }
            return ptl;
        }

        /// <summary>
        /// Picks the pipe a particle enters at node k, weighted by outgoing flow at hour D. The
        /// entry end is d = length for positive flow and 0 for negative flow, matching
        /// MoveParticle's direction.
        /// </summary>
        static PTLocation ChoosePipe(knp k, DateTime D, List<Station> ss)
        {
            PTLocation res;
            // With no pipeline in k.lp, the particle has nowhere to go and gets no pipe.
            if (k.lp.Count == 0)
                return new PTLocation() { p = null };
            var hrs = k.lp[0].Parent.greenPlusResults.Hours.FindLast(hrs0 => hrs0.TimeStamp <= D);
            var Pl_Q = new List< Tuple<Pipeline, Flow> >();
            double dQ = 0;
            foreach (var p in k.lp)
            {
                var f = hrs.HourlyData.MainResults[p].Q.Clone();
                // dQ is the net flow arriving at k. When it is positive, that share leaves the
                // pipes at this node.
                dQ += (p.knp1 == k) ? f.m3h : -f.m3h;
                // Candidates are pipes whose flow leads away from k under the sign rule used in
                // MoveParticle.
                if ((f.m3h > 0 && p.knp2 == k) || (f.m3s < 0 && p.knp1 == k))
                    Pl_Q.Add(new Tuple<Pipeline, Flow>(p, f));
            }
            // For example, candidate flows 30 and 10 m3/h with dQ 20 give x in [-20, 40). x ≤ 0
            // (one third of draws) picks no pipe, x in (0, 30] picks the first and x above 30
            // picks the second.
            var x = RandomGen.NextDouble() * (Pl_Q.Sum(t=>Math.Abs(t.Item2.m3h)) + Math.Max(0, dQ));
            x -= Math.Max(0, dQ);
            res = new PTLocation() {p=null };
            foreach (var p in Pl_Q)
            {                
                if (x <= 0)
                    break;
                x -= Math.Abs(p.Item2.m3h);
                res.p = p.Item1;
                res.d = p.Item2.m3h > 0 ? p.Item1.length.m : 0;                
            }
            if (res.p == null)
            {
                // With no pipe chosen, the search moves to a listed station closer than the
                // connectivity tolerance and continues from its node. The recursion gets only
                // stations at or above that station's subgrid pressure.
                var st = ss.Find(sn => sn.node != k && sn.Position.Distance(k.gp) < sn.Parent.Parent.CapacityOptions.ConnectivityTolerance.mm);
                if (st != null)
                    return ChoosePipe(st.node, D, ss.FindAll(sn => sn.Parent.NominalPressure.Pa >= st.Parent.NominalPressure.Pa).ToList());
            }

            return res;
        }

        /// <summary>
        /// Fills each chart series with the labeled fraction over time at one concentration point.
        /// Points map to series in order, and each series gets one point per time step.
        /// </summary>
        public static void FillChart(SeriesCollection chSeries, SettingsPT spt)
        {
            if (spt.Particles.Count == 0)
                return;

            // The grid is reached through the first located position of the first particle. If
            // that particle never has a pipe, nothing is drawn.
            var ptl = Array.Find(spt.Particles.First().Locations, ptls => ptls.p != null);
            if (ptl.p == null)
                return;
            var g = ptl.p.Parent.Parent;

            var cp = new List<PTLocation>();
            foreach(var pp in spt.ConcPoints)
            {
                var items = g.SearchItem(pp, ViewInterface.MouseTolerance(4.24));
                var p= items.Find(io => io is Pipeline) as Pipeline;
                if (p != null)
                {                    
                    double t = 0;
                    var xy = p.NearestPoint(pp, out t).P;
                    // A point is skipped when its pipe and bin are already listed, and no more are
                    // taken once there is one per series.
                    if (!cp.Exists(ptls => ptls.p == p && (int)(ptls.d / ptls.p.length.m * g.ConcPipes[ptls.p].Length) ==  (int)(t * g.ConcPipes[ptls.p].Length)) && cp.Count != chSeries.Count)
                        cp.Add(new PTLocation() { p = p, d = t * p.length.m });
                }
            }                               

            int i = 0;
            foreach (Series s in chSeries)
            {                
                s.XValueType = ChartValueType.DateTime;
                s.Points.Clear();
                // Creates zero-valued points at every step time, with the time as an OLE
                // Automation date for the DateTime axis.
                for (int x = 0; x < (spt.End - spt.Start).TotalSeconds / spt.Interval.TotalSeconds; x++)
                    s.Points.AddXY((spt.Start + TimeSpan.FromSeconds(x * spt.Interval.TotalSeconds)).ToOADate(), 0);
                s.LegendText = (i < cp.Count) ? cp[i].p.Name + cp[i].d.ToString(" 0") + " m" : "-";
                i++;
            }

            if (cp.Count == 0)
                return;

            foreach (var pt in spt.Particles)
            {
                for (int j=0;j<pt.Locations.Length;j++)
                {
                    var loc = pt.Locations[j];
                    // Matches by same pipe and same bin index. An empty location never matches
                    // because every listed point has a pipe.
                    int n = cp.FindIndex(ptls => ptls.p == loc.p && (int)(ptls.d / ptls.p.length.m * g.ConcPipes[ptls.p].Length) == (int)(loc.d / loc.p.length.m * g.ConcPipes[loc.p].Length));
                    if (n >= 0)
                        chSeries[n].Points[j].YValues[0] += pt.Labeled ? SettingsPT.LabelP + 1 : 1;
                }
            }
            foreach (Series s in chSeries)
            {
                for (int j = 0; j < s.Points.Count; j++)
                {
                    int n = (int)s.Points[j].YValues[0];
                    // Decodes the combined count. For example, 3 labeled and 2 other particles
                    // give 30005, so 30005 / 10000 = 3 and 30005 % 10000 = 5, and the point
                    // becomes 0.6.
                    s.Points[j].YValues[0] = (n == 0) ? 0 : (double)(n / SettingsPT.LabelP) / (double)(n % SettingsPT.LabelP);
                }
            }
        }
        #endregion
    }
}
