/*
 * Estimates customer minutes lost on a pressure grid. Static helpers and Settings turn a cosine
 * climate with normal scatter into probability weights per temperature interval, while CMLMultiple
 * runs a day-by-day Monte Carlo simulation on a SubGrid. Initialize(sg) must come first: it builds
 * a StationSetting per station and the FailEvents, and clears old results. Each simulated day,
 * DoSituation runs capacity calculations and finds or adds a shared Situation; NextTemperature and
 * NextConfiguration then produce the next day's temperature and failed stations. Runs are kept in
 * SimRunResults as references into Situations, which the analysis properties, Report, Save and
 * Load all read.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace DalvaNex
{
    /// <summary>
    /// Customer minutes lost (CML) calculation data, settings and simulation.
    /// </summary>
    public class CML
    {
        #region Class level declaration
        public const int DaysWeek = 7;                      // Days in a week, silly but for consistency in the source code
        public const int DaysYear = 52 * DaysWeek;          // 364 days in the year. needed for climate and digging calculation
        public const int WeeksYear = 52;                    // Weeks in a year, silly but for consistency in the source code
        /// <summary>
        /// 24 * 60 * 364 = 524160. This uses the 364-day year, while Report and StationSetting
        /// convert with 365 days.
        /// </summary>
        public const int MinYear = 24 * 60 * DaysYear;      // Minutes in a year (simple, to keep important constants together)
        public const double Lambda = 0.03;                  // rate of failure of normal mains in #/km/year (general failure + uitwendig + leken)
        /// <summary>
        /// tgacc is the FailRate that Settings gives to its default mains and stations.
        /// </summary>
        public const double tgacc = 0.01;
        /// <summary>
        /// Number of 1 K rows in InterpolationMatrix: (40 - -30) / 1 = 70. Row i is centred at
        /// Td_min + (i + 0.5) * Td_d, so row 0 is -29.5 °C and row 69 is 39.5 °C. Constants may be
        /// used before their textual declaration, so their order here does not matter.
        /// </summary>
        public const int DistributionLength = (int)((Td_max - Td_min) / Td_d);
        public const double Td_min = -30;
        public const double Td_max = 40;
        public const double Td_d = 1;
        #endregion

        /// <summary>
        /// Standard normal cumulative probability. b = |x| / √2, and the exponential of a
        /// polynomial in a = 1 / (1 + b/2) approximates erfc(b). At x = 0 the coefficients nearly
        /// cancel in the exponent, so the result is about 1 and the function returns 0.5.
        /// </summary>
        public static double cNormDist(double x)
        {
            double a, b;

            b = Math.Abs(x) / Math.Sqrt(2);
            a = 1 / (1 + 0.5 * b);

            double result = a * Math.Exp(-b * b - 1.26551223 +
            a * (1.00002368 + a * (0.37409196 + a * (0.09678418 +
            a * (-0.18628806 + a * (0.27886807 + a * (-1.13520398 + a * (1.48851587 + a * (-0.82215223 + a * 0.17087277)))))))));

            // For x ≤ 0 the value is erfc / 2. The other branch mirrors it, so cNormDist(-x) = 1 -
            // cNormDist(x).
            if (x <= 0)
            {
                return result / 2;
            }
            else
            {
                return (2 - result) / 2;
            }
        }

        /// <summary>
        /// Normal distribution
        /// </summary>
        /// <param name="x"></param>
        /// <param name="m">average</param>
        /// <param name="s">rms</param>
        /// <returns></returns>
        public static double NormDist(double x, double m, double s)
        {
            // dNormDist = f(x) = 1/(s.sqrt(2.pi))e^-.5((x-m)/s)2
            double argument = (x - m) / s;
            // This is a density, not a cumulative probability: at x = m with s = 1 it gives
            // 1/√(2π) ≈ 0.399. With s = 0 every input yields NaN.
            return Math.Exp(-argument * argument / 2) / Math.Sqrt(2 * Math.PI) / s;
        }

        /// <summary>
        /// Cell [i, j] is the probability that a value spread normally with standard deviation 0.5
        /// K around row centre Td_min + (i + 0.5) * Td_d falls inside temperature interval j. The
        /// interval edges follow the layout of Settings.Temperatures, so column j matches the j-th
        /// temperature it returns.
        /// </summary>
        public static double[,] InterpolationMatrix(Settings cmlSettings)
        {
            double[,] vs = new double[DistributionLength, cmlSettings.TemperatureIntervals];
            double LowT, HighT, TDChange;

            TDChange = cmlSettings.UpperTemperature.Celsius - cmlSettings.LowerTemperature.Celsius;
            // With tails, the first and last columns are open ends (-1000 and 1000 °C), and the
            // TemperatureIntervals - 2 inner columns share the range. With the defaults (-12 to 18
            // °C, 17 intervals) that is 30 / 15 = 2 K per column.
            if (cmlSettings.UseTemperatureTails)
            {
                TDChange = TDChange / (cmlSettings.TemperatureIntervals - 2);
                LowT = -1000;
                HighT = cmlSettings.LowerTemperature.Celsius;
            }
            else
            {
                // Without tails, all columns split the range evenly and nothing outside it is
                // counted, so rows near the ends sum to less than one.
                TDChange /= cmlSettings.TemperatureIntervals;
                LowT = cmlSettings.LowerTemperature.Celsius;
                HighT = LowT + TDChange;
            }
            for (int j = 0; j < cmlSettings.TemperatureIntervals; j++)
            {
                for (int i = 0; i < DistributionLength; i++)
                {
                    // Dividing by 0.5 standardises against the 0.5 K spread. For row 18 (centre
                    // -11.5 °C) and column [-12, -10]: cNormDist(3) - cNormDist(-1) ≈ 0.9987 -
                    // 0.1587 ≈ 0.84.
                    vs[i, j] = cNormDist((HighT - Td_min - (i + 0.5) * Td_d) / 0.5) - cNormDist((LowT - Td_min - (i + 0.5) * Td_d) / 0.5);
                }
                LowT = HighT;
                // The upper edge becomes the next lower edge. With tails, once j + 1 reaches
                // TemperatureIntervals - 1 the last upper edge jumps to 1000. The defaults trace
                // [-1000,-12], [-12,-10], …, [16,18], [18,1000], so with tails each row sums to
                // one.
                if (j + 1 < cmlSettings.TemperatureIntervals - 1 || !cmlSettings.UseTemperatureTails) HighT += TDChange; else HighT = 1000;
            }
            return vs;
        }
        #region CMLMultiple codebase

        /// <summary>
        /// A named run type: regulated pressure Reg, trip pressure Saf with spread SafDev, and the
        /// ageing coefficients read by StationSetting.FailProb. Settings can share one instance, so
        /// an edit to it reaches all of them.
        /// </summary>
        [Serializable]
        public class Runtype
        {
            public string Code { get; set; }
            public Pressure Reg { get; set; }
            public Pressure Saf { get; set; }
            public Pressure SafDev { get; set; }
            /// <summary>
            /// These read and write through the Pressure objects, so Reg, Saf and SafDev must be
            /// non-null first.
            /// </summary>
            public double Reg_mbar { get { return Reg.mbar; } set { Reg.mbar = value; } }
            public double Saf_mbar { get { return Saf.mbar; } set { Saf.mbar = value; } }
            public double SafDev_mbar { get { return SafDev.mbar; } set { SafDev.mbar = value; } }
            public double Fail0 { get; set; }
            public double Fail1 { get; set; }
            public double Fail2 { get; set; }
            public Runtype This { get { return this; } }

            public override string ToString()
            {
                return this.Code;
            }
        }

        /// <summary>
        /// One inspection offset within the SimInsp cycle, stored as a TimeSpan. Totalweeks uses
        /// 7-day weeks: 90 days reads as about 12.86 weeks, and setting 2 weeks stores 14 days.
        /// </summary>
        [Serializable]
        public class InspM
        {
            private TimeSpan _TS;

            public TimeSpan AsTS { get { return _TS; } set { _TS = value; } }

            public double Totalweeks { get { return _TS.TotalDays / DaysWeek; } set { _TS = TimeSpan.FromDays(value * DaysWeek); } }
            public double TotalDays { get { return _TS.TotalDays; } set { _TS = TimeSpan.FromDays(value); } }
        }

        /// <summary>
        /// A possible failure, either a Station or a knp node. FailEvent does not override Equals,
        /// so sets and SetEquals compare events by reference. Matching therefore only works on
        /// events drawn from the one FailEvents set built by Initialize or restored by Load.
        /// </summary>
        [Serializable]
        public class FailEvent
        {
            public int idx { get; set; }
            public Type FailObject;
            public GeoObjects.GeoPointD Location;
            public string Code = string.Empty;
            /// <summary>
            /// Weight is 1 for station events. For node events it is the node's nc, and it is
            /// summed by Situation.Effect.
            /// </summary>
            public double Weight = 1;

            /// <summary>
            /// Returns "?" when FailObject is null and "??" for any type other than Station or knp.
            /// </summary>
            public string gvFailObject
            {
                get
                {
                    if (FailObject == null) return "?";
                    if (FailObject == typeof(Station)) return "St";
                    if (FailObject == typeof(knp)) return "No";
                    return "??";
                }

            }
            /// <summary>
            /// gvLocation throws when Location is null.
            /// </summary>
            public PointD gvLocation { get { return Location.P; } }
            public string gvCode { get { return Code; } }
            public double gvWeight { get { return Weight; } }

        }

        /// <summary>
        /// Per-station inputs and the trip pressure currently drawn. Station is not serialized, but
        /// Location is, so Load can re-link the setting by distance.
        /// </summary>
        [Serializable]
        public class StationSetting
        {
            [NonSerialized]
            private Station _Station;
            public Station Station { get { return _Station; } set { this._Station = value; } }
            public GeoObjects.GeoPointD Location;
            public Runtype Run { get; set; }
            public List<InspM> Insp { get; set; }
            public bool Closed { get; set; }
            public TimeSpan Age { get; set; }
            public Pressure SafTrip { get; set; }
            /// <summary>
            /// Uses 365-day years: 2.5 years stores 912.5 days.
            /// </summary>
            public double Age_Yr { get { return Age.TotalDays / 365; } set { Age = TimeSpan.FromDays(value * 365); } }
            public double SafTrip_mbar { get { return SafTrip.mbar; } set { SafTrip.mbar = value; } }

            /// <summary>
            /// The age on day d, in 365-day years, feeds the yearly rate Fail0 + Fail1·q +
            /// Fail2·q², which is then divided by 365. With the default run type and age zero this
            /// gives 0.02 / 365 ≈ 5.48e-5 per day.
            /// </summary>
            public double FailProb(TimeSpan d)
            {
                d += Age;
                double q = d.TotalDays / 365;
                return (Run.Fail0 + q * (Run.Fail1 + q * Run.Fail2)) / 365;
            }
            /// <summary>
            /// Saf plus SafDev times one RandomGen.NextNormal() sample. With the defaults (40 mbar,
            /// 1.5 mbar), a sample of -1 gives 38.5 mbar.
            /// </summary>
            public void NewTrip()
            {
                SafTrip.Pa = Run.Saf.Pa + Run.SafDev.Pa * RandomGen.NextNormal();
            }
            /// <summary>
            /// Day d is reduced modulo the cycle r and must lie within half a day of an inspection
            /// offset. With r = 365 days and offsets 90 and 270, d = 455 gives 90 and matches,
            /// while d = 456 does not. With r of zero the remainder is NaN and nothing matches.
            /// </summary>
            public bool Inspected(TimeSpan d, TimeSpan r)
            {
                double dr = d.TotalDays % r.TotalDays;
                return Insp.Any(i => Math.Abs(i.TotalDays - dr) < .5);
            }
        }

        /// <summary>
        /// One distinct daily outcome: a binned day temperature plus the station and node events
        /// that failed. Runs store references to shared instances, so frequency counts compare by
        /// reference.
        /// </summary>
        [Serializable]
        public class Situation
        {
            public int idx { get; set; }
            public Temperature Tday;
            public HashSet<FailEvent> FailedObjects;

            /// <summary>
            /// Filled only when KeepResult is set. It is not serialized, so loaded situations have
            /// it null.
            /// </summary>
            [NonSerialized]
            public CapacityResult Result;

            public IEnumerable<FailEvent> FailedStations()
            { return FailedObjects.Where(e => e.FailObject == typeof(Station)); }

            /// <summary>
            /// Node events weighted 40 and 12 give an effect of 52, however many stations failed.
            /// </summary>
            public double Effect()
            { return FailedObjects.Where(e => e.FailObject != typeof(Station)).Sum(e => e.Weight); }

            public string Descriptor { get { return this.ToString(); } }

            /// <summary>
            /// Gives the signed temperature, the station count and the total event count: 5 °C with
            /// 2 stations among 7 events reads +05-002-00007, and 0 °C reads +00.
            /// </summary>
            public override string ToString()
            { return string.Format("{0:+00;-00}-{1:000}-{2:00000}", this.Tday.Celsius, FailedStations().Count(), FailedObjects.Count); }
        }

        /// <summary>
        /// Fields marked NonSerialized are rebuilt by Initialize. ssl carries the station settings
        /// through Save and Load in place of the dictionary.
        /// </summary>
        [Serializable]
        public class CMLMultiple
        {
            /// <summary>
            /// One list per run, with one Situation reference per simulated day at index j.
            /// </summary>
            public List<List<Situation>> SimRunResults;
            [NonSerialized]
            private SubGrid sg;
            [NonSerialized]
            private double cc;
            /// <summary>
            /// Mean day temperature in Celsius for each day of the cycle, indexed modulo its
            /// length. It must not be empty when a run starts.
            /// </summary>
            [NonSerialized]
            private double[] cTds;
            /// <summary>
            /// Keys are Station objects of the current subgrid; ToStation finds them by position.
            /// </summary>
            [NonSerialized]
            private Dictionary<Station, StationSetting> StationSettings;
            private List<StationSetting> ssl;
            private List<Situation> Situations;
            private HashSet<FailEvent> FailEvents;
            /// <summary>
            /// Shared by DoSituation and Simulate, so appends to Situations and SimRunResults
            /// happen one caller at a time.
            /// </summary>
            private static readonly object Deserializer = new object();

            public List<Runtype> Runtypes { get; set; }
            /// <summary>
            /// Builds a new list on every read, so changes to the returned list do not reach
            /// StationSettings.
            /// </summary>
            public List<StationSetting> StationsM { get { return StationSettings.Values.ToList(); } }
            public SubGrid Sg { get { return sg; } }
            public bool UseClimate { get; set; }
            public List<Temperature> CTds { get; set; }
            public TimeSpan CTdPeakDay { get; set; }
            public TimeSpan CTdPeriod { get; set; }
            public Temperature CTdMax { get; set; }
            public Temperature CTdMin { get; set; }
            public Temperature CTdRms { get; set; }
            public TimeSpan CTdCorr { get; set; }

            public int SimRuns { get; set; }
            public int SimSize { get; set; }
            /// <summary>
            /// Length of the inspection cycle used by StationSetting.Inspected.
            /// </summary>
            public TimeSpan SimInsp { get; set; }
            public bool RepairAll { get; set; }
            public bool KeepResult { get; set; }
            public Temperature SimTdMax { get; set; }
            public Temperature SimTdMin { get; set; }
            public Temperature SimTdInt { get; set; }
            public Temperature SimTdAdd { get; set; }
            public int TotSimRuns { get { return SimRunResults.Count; } }

            public string Status { get; private set; }

            public List<Situation> dbSituations { get { return Situations.ToList(); } }
            public List<FailEvent> dbFailEvents { get { return FailEvents.ToList(); } }
            /// <summary>
            /// Run 1, day 4, holding the situation with idx 7 becomes (1, 4, 7).
            /// </summary>
            public List<Tuple<int, int, int>> dbSimRunResults { get { return SimRunResults.SelectMany((sl, j) => sl.Select((s, i) => new Tuple<int, int, int>(j, i, s.idx))).ToList(); } }

            #region SituationsAnalysis
            /// <summary>
            /// Counts occurrences of each catalogued situation over all runs and days, by
            /// reference. Unused situations stay in the result with zero. The cost grows with the
            /// number of situations times the total days.
            /// </summary>
            public Dictionary<Situation, int> SituationFreq
            {
                get
                {
                    Dictionary<Situation, int> r = new Dictionary<Situation, int>();
                    foreach (Situation s in Situations)
                    {
                        r.Add(s, SimRunResults.Sum(sr => sr.Count(x => x == s)));
                    }
                    return r;
                }
            }

            /// <summary>
            /// Frequency per simulated day, so 30 occurrences over 3650 days gives 0.0082. Only
            /// entries with both frequency and Effect positive are kept; with no days, 0/0 is NaN
            /// and every entry is dropped.
            /// </summary>
            public List<Tuple<Situation, double, double>> SituationsRisk
            {
                get
                {
                    double td = SimRunResults.Sum(sr => sr.Count());
                    return SituationFreq.Select(sf => new Tuple<Situation, double, double>(sf.Key, sf.Value / td, sf.Key.Effect()))
                        .Where(t => t.Item3 > 0 && t.Item2 > 0).ToList();
                }
            }

            public List<Temperature> TdayAverage
            {
                get
                {
                    int n = SimRunResults.Count;
                    if (n == 0) return null;
                    // The array is sized from the first run, so no run may be longer than it. The
                    // average is taken in Kelvin.
                    double[] res = new double[SimRunResults[0].Count];
                    foreach (var l in SimRunResults)
                    {
                        int j = 0;
                        foreach (var m in l)
                            res[j++] += m.Tday.Kelvin;
                    }
                    return res.Select(t => new Temperature() { Kelvin = t / n }).ToList();
                }
            }



            /// <summary>
            /// Counts, per station location, the run-days on which that station was in the failed
            /// set. Stations that never failed are absent, and Report averages only over the
            /// stations present.
            /// </summary>
            public Dictionary<GeoObjects.GeoPointD, int> StationFreq
            {
                get
                {
                    var res = new Dictionary<GeoObjects.GeoPointD, int>();
                    foreach (var l in SimRunResults)
                    {
                        foreach (var m in l)
                        {
                            foreach (var n in m.FailedStations())
                            {
                                if (!res.ContainsKey(n.Location)) res.Add(n.Location, 1);
                                else res[n.Location]++;
                            }
                        }
                    }
                    return res;
                }
            }

            /// <summary>
            /// For each day index, counts how many runs were in each situation. Returns null when
            /// there are no runs.
            /// </summary>
            public List<Dictionary<Situation, int>> SituationByDay
            {
                get
                {
                    if (SimRunResults == null) return null;
                    if (SimRunResults.Count == 0) return null;
                    Dictionary<Situation, int>[] ssd = new Dictionary<Situation, int>[SimRunResults.First().Count];
                    for (int i = 0; i < ssd.Length; i++) { ssd[i] = new Dictionary<Situation, int>(); }
                    foreach (var l in SimRunResults)
                    {
                        int j = 0;
                        foreach (var m in l)
                        {
                            if (ssd[j].ContainsKey(m)) ssd[j][m] += 1; else ssd[j].Add(m, 1);
                            j++;
                        }
                    }
                    return ssd.ToList();
                }
            }

            /// <summary>
            /// Every station event gets a zeroed array first. Each failed station found in a
            /// situation must be one of those instances, or the indexer throws.
            /// </summary>
            public Dictionary<FailEvent, int[]> StationByDay
            {
                get
                {
                    Dictionary<FailEvent, int[]> r = new Dictionary<FailEvent, int[]>();
                    var ssd = SituationByDay;
                    if (ssd == null) return r;
                    int n = SimRunResults.First().Count;
                    foreach (FailEvent fe in FailEvents.Where(fe => fe.FailObject == typeof(Station)))
                        r.Add(fe, new int[n]);
                    for (int j = 0; j < n; j++)
                        foreach (var l in ssd[j])
                            foreach (var m in l.Key.FailedStations())
                                r[m][j] += l.Value;
                    return r;
                }
            }

            public List<KeyValuePair<FailEvent, int[]>> ListStationsByDay { get { return StationByDay.ToList(); } }

            /// <summary>
            /// Per day index, sums run count times the non-station weight. A day where 2 runs had
            /// effect 40 and 1 run had effect 0 gives 80.
            /// </summary>
            private double[] LostByDay()
            {
                var ssd = SituationByDay;
                if (ssd == null) return new double[] { };
                return ssd.Select(sd => sd.Sum(kv => kv.Value * kv.Key.FailedObjects.Where(fo => fo.FailObject != typeof(Station)).Sum(fo => fo.Weight))).ToArray();

            }


            /// <summary>
            /// Divides by the number of runs: 80 over 3 runs gives about 26.7 per day.
            /// </summary>
            public List<Tuple<double>> ListLostByDay
            {
                get
                {
                    if (SimRunResults == null) return new List<Tuple<double>>();
                    int Nruns = SimRunResults.Count;
                    if (Nruns == 0) return new List<Tuple<double>>();
                    return LostByDay().Select(f => new Tuple<double>(f / Nruns)).ToList();
                }
            }
            #endregion
            #region CML analysis

            #endregion
            public CMLMultiple()
            {
                InitializeDefault();
            }

            /// <summary>
            /// false keeps the situation catalogue for later runs to reuse; FailEvents stay either
            /// way.
            /// </summary>
            public void ClearSituations(bool all)
            {
                SimRunResults.Clear();
                if (all) { Situations.Clear(); this.Status = "Runs and Situations cleared."; }
                else this.Status = "Runs cleared";
            }

            /// <summary>
            /// Clears sg, so Simulate does nothing until Initialize binds a subgrid.
            /// </summary>
            public void InitializeDefault()
            {
                sg = null;
                SimRuns = 1;
                SimSize = 365;
                SimInsp = TimeSpan.FromDays(365);
                SimTdInt = new Temperature() { Kelvin = 2 };
                SimTdMax = new Temperature() { Celsius = 30 };
                SimTdMin = new Temperature() { Celsius = -15 };
                SimTdAdd = new Temperature() { Kelvin = 10 };
                CTdCorr = TimeSpan.FromDays(3);
                CTdMax = new Temperature() { Celsius = 17.9 };
                CTdMin = new Temperature() { Celsius = 3.1 };
                CTdRms = new Temperature() { Kelvin = 3.5 };
                CTdPeakDay = TimeSpan.FromDays(210);
                CTdPeriod = TimeSpan.FromDays(365);
                RepairAll = true;
                KeepResult = false;
                UseClimate = true;
                cTds = new double[0];
                FailEvents = new HashSet<FailEvent>();
                StationSettings = new Dictionary<Station, StationSetting>();
                Runtypes = new List<Runtype>() { new Runtype() { Code = "Default", Reg = new Pressure(), Saf = new Pressure(),
                    SafDev = new Pressure(), Fail0 = .02, Fail1 = 0, Fail2 = 0 } };
                Situations = new List<Situation>();
                SimRunResults = new List<List<Situation>>();
                this.Status = "Initialized with default settings";
                // The Pressure objects exist by now, so the mbar setters can write through; Saf
                // gets Td_max, which is 40.
                Runtypes[0].Reg.mbar = 30;
                Runtypes[0].Saf.mbar = Td_max;
                Runtypes[0].SafDev.mbar = 1.5;
            }

            /// <summary>
            /// Rebuilds in this order: the correlation factor, the climate table, a default
            /// StationSetting per station, station events, node events, and finally cleared
            /// situations and runs. Earlier per-station settings are discarded.
            /// </summary>
            public void Initialize(SubGrid _sg)
            {
                sg = _sg;
                // A CTdCorr of 3 days gives cc = exp(-1/3) ≈ 0.717. Below one whole day, Days is 0
                // and cc becomes 0.
                cc = Math.Exp(-1.0 / CTdCorr.Days);   // for daily steps in corr. A = cc * each day extra, sqrt(1-cc*cc)*each  random nomraldist extra
                if (UseClimate)
                {
                    cTds = new double[CTdPeriod.Days];     // for daily steps maybe to weekly half hourly, etc. 
                    double mean = (CTdMax.Celsius + CTdMin.Celsius) / 2, amp = (CTdMax.Celsius - CTdMin.Celsius) / 2;
                    int pd = CTdPeakDay.Days;
                    for (int i = 0; i < cTds.Length; i++)
                    {
                        // Defaults give a mean of 10.5 °C and an amplitude of 7.4 K over 365
                        // entries. Entry 210 is 17.9 °C, and entries half a period away are near
                        // 3.1 °C.
                        cTds[i] = mean + amp * Math.Cos(2 * Math.PI * (i - pd) / cTds.Length);
                    }
                }
                else
                {
                    // An empty CTds list leaves cTds empty, and the first run then throws on
                    // cTds[0].
                    cTds = this.CTds.Select(t => t.Celsius).ToArray();
                }
                this.StationSettings.Clear();
                foreach (Station s in sg.Stations)
                {
                    this.StationSettings[s] = new StationSetting()
                    {
                        Station = s,
                        Location = s.Position,
                        Age = TimeSpan.Zero,
                        Closed = false,
                        Insp = DefaultInsp(),
                        Run = Runtypes[0],
                        SafTrip = new Pressure()
                    };
                }
                this.StationsM.Clear();
                this.StationsM.AddRange(this.StationSettings.Values);
                FailEvents.Clear();
                foreach (StationSetting ssm in StationSettings.Values)
                {
                    // Settings were just created with Closed false, so every station gets one
                    // event. idx follows insertion order.
                    if (!ssm.Closed) FailEvents.Add(new FailEvent() { idx = FailEvents.Count, FailObject = typeof(Station), Code = ssm.Station.Code, Location = ssm.Station.Position, Weight = 1 });
                }
                // sg.qt is built from the pipelines when it is null or empty, before
                // CMLInitResults is called and its entries are read.
                if (sg.qt == null || sg.qt.Count == 0) { sg.NodesFromPipelines(sg.Parent.CapacityOptions); }
                sg.CMLInitResults(new Results(), sg.Parent.CapacityOptions);
                // Only entries with positive nc become node events, and only these are later
                // tested for loss of supply.
                foreach (knp n in sg.qt)
                {
                    if (n.nc > 0) FailEvents.Add(new FailEvent()
                    {
                        idx = FailEvents.Count,
                        FailObject = typeof(knp),
                        Location = new GeoObjects.GeoPointD(n.pt, Conversion.DisplayCoordinateSystem),
                        Weight = n.nc
                    });
                }
                // Old situations and runs reference the replaced events, so both are cleared.
                Situations.Clear();
                SimRunResults.Clear();
                this.Status = "Initialized, " + FailEvents.Count.ToString() + " fail events.";
            }

            /// <summary>
            /// The object parameter matches ParameterizedThreadStart; o must be a boxed int.
            /// </summary>
            public void Simulate(object o)
            {
                if (sg == null) return;
                Simulate((int)o);
            }

            /// <summary>
            /// An autoregressive step: the offset from the table mean is scaled by cc, and noise of
            /// spread sqrt(1 - cc²) · CTdRms is added, which keeps the offset's spread at CTdRms.
            /// With cc 0.717, an offset of 4 K and zero noise, the result is 2.87 K above cTds[d %
            /// length].
            /// </summary>
            private Temperature NextTemperature(Temperature tp, int d)
            {
                // The index is d - 1 wrapped, so for d = 0 the offset is measured against the last
                // entry.
                double Ad = tp.Celsius - cTds[(cTds.Length - 1 + d) % cTds.Length]; // offset from mean
                Ad = cc * Ad + Math.Sqrt(1 - cc * cc) * CTdRms.Kelvin * RandomGen.NextNormal(); // secular varaition
                return new Temperature { Celsius = cTds[d % cTds.Length] + Ad };
            }

            /// <summary>
            /// Day 0 gets the first table entry plus one noise sample, with no earlier day to
            /// correlate with.
            /// </summary>
            private Temperature FirstTemperature()
            {
                double Ad = cTds[0] + CTdRms.Kelvin * RandomGen.NextNormal(); // secular varaition
                return new Temperature { Celsius = Ad };

            }

            /// <summary>
            /// Sets each station's state, draws trip pressures for the open stations, and returns
            /// an empty set, meaning no failures on day 0.
            /// </summary>
            private HashSet<FailEvent> FirstConfiguration()
            {
                foreach (StationSetting ssm in StationSettings.Values)
                {
                    if (ssm.Closed)
                    {
                        ssm.Station.State = Station.eStationState.closed;
                    }
                    else
                    {
                        ssm.Station.State = Station.eStationState.open;
                        ssm.NewTrip();
                    }
                }
                return new HashSet<FailEvent>();
            }

            /// <summary>
            /// Takes day d's set and returns the stations still failed. newevents is cleared and
            /// refilled with fresh failures, which the next DoSituation adds.
            /// </summary>
            private HashSet<FailEvent> NextConfiguration(HashSet<FailEvent> fe, int d, HashSet<FailEvent> newevents)
            {
                HashSet<FailEvent> ctfs = new HashSet<FailEvent>(fe.Where(e => e.FailObject == typeof(Station)));
                // A day with any unsupplied node event, or an inspection repair under RepairAll,
                // resets every remaining failed station below.
                bool br = fe.Any(e => e.FailObject != typeof(Station));
                foreach (FailEvent f in ctfs.ToList())
                {
                    StationSetting ssm = StationSettings[ToStation(f)];
                    // Iterating a copy allows removal. An inspected open station gets a new trip
                    // pressure and leaves the failed set.
                    if (!ssm.Closed && ssm.Inspected(TimeSpan.FromDays(d), SimInsp))
                    {
                        if (this.RepairAll) br = true;
                        ssm.NewTrip();
                        ctfs.Remove(f);
                    }
                }
                if (br) { foreach (FailEvent f in ctfs) StationSettings[ToStation(f)].NewTrip(); ctfs.Clear(); }
                newevents.Clear();
                foreach (FailEvent f in FailEvents.Where(e => e.FailObject == typeof(Station)))
                {
                    StationSetting ssm = StationSettings[ToStation(f)];
                    if (!ssm.Closed)
                    {
                        double pr = ssm.FailProb(TimeSpan.FromDays(d));
                        // Below 0.001, two draws of 0.001 and pr / 0.001 still multiply to pr. For
                        // pr = 5.48e-5 the second draw passes with chance 0.0548. Stations already
                        // failed cannot fail again.
                        if (pr < 0.001)
                        {
                            if (!ctfs.Contains(f) && RandomGen.NextDouble() < 0.001 && RandomGen.NextDouble() < pr / 0.001) newevents.Add(f);
                        }
                        else
                        {
                            if (!ctfs.Contains(f) && RandomGen.NextDouble() < pr) newevents.Add(f);
                        }
                    }
                }
                return ctfs;
            }

            /// <summary>
            /// With new failures, a calculation at the raised temperature adds every open station
            /// whose Pcalc reaches its trip pressure. A stored situation with the same bin and the
            /// same station set is reused. Otherwise a second calculation finds underpressured
            /// nodes and a new Situation is added. fe is changed in place.
            /// </summary>
            private Situation DoSituation(HashSet<FailEvent> fe, Temperature t, HashSet<FailEvent> ne)
            {
                knp kg;
                // Binning first lets equal bins match stored situations exactly.
                Temperature ti = ToInterval(t);
                if (ne.Count > 0)
                {
                    // Runs at the bin plus SimTdAdd: a -5 °C bin with the default 10 K is
                    // calculated at 5 °C.
                    sg.Parent.CapacityOptions.DayTemperature.Kelvin = ti.Kelvin + SimTdAdd.Kelvin; // new
                    // Stations start at regulated pressure; earlier failures are then closed and
                    // fresh ones get their trip pressure as outlet pressure.
                    foreach (KeyValuePair<Station, StationSetting> kvp in StationSettings)
                    {
                        kvp.Key.State = kvp.Value.Closed ? Station.eStationState.closed : Station.eStationState.open;
                        kvp.Key.p.Pa = kvp.Value.Run.Reg.Pa;
                    }
                    foreach (Station st in fe.Select(e => ToStation(e)).Where(st => st != null)) // old 
                    {
                        st.State = Station.eStationState.closed;
                    }
                    foreach (Station st in ne.Select(e => ToStation(e)).Where(st => st != null))// new -alleen bij canceling of in CalculateClosing Std optie
                        st.p.Pa = StationSettings[st].SafTrip.Pa;
                    sg.Parent.CapacityCalculation(null, DateTime.MinValue, false);
                    fe.UnionWith(ne);
                    // Stations are mapped back to their events by location; First throws when a
                    // station has no matching event.
                    fe.UnionWith(StationSettings.Values.Where(ss => !ss.Closed && ss.Station.Pcalc.Pa >= ss.SafTrip.Pa).Select(ss => FailEvents.First(e => e.FailObject == typeof(Station) && e.Location.P == ss.Station.Position.P)));
                }
                // Needs an exactly equal Kelvin value and a set of the same event instances; node
                // events are not compared.
                var Match = Situations.Find(sx => sx.Tday.Kelvin == ti.Kelvin && fe.SetEquals(sx.FailedStations()));
                if (Match == null)
                {
                    sg.Parent.CapacityOptions.DayTemperature.Kelvin = ti.Kelvin; // new
                    foreach (KeyValuePair<Station, StationSetting> kvp in StationSettings)
                    {
                        kvp.Key.State = kvp.Value.Closed ? Station.eStationState.closed : Station.eStationState.open;
                        kvp.Key.p.Pa = kvp.Value.Run.Reg.Pa;
                    }
                    foreach (Station s in fe.Select(e => ToStation(e)).Where(st => st != null))
                    {
                        s.State = Station.eStationState.closed;
                    }
                    sg.Parent.CapacityCalculation(null, DateTime.MinValue, false);
                    foreach (FailEvent f in FailEvents.Where(ex => ex.FailObject != typeof(Station)))
                    {
                        kg = sg.qt.Find(f.Location.P);
                        // Restdruk of exactly -1e9, or below sg.minimalPressure, marks a node
                        // unsupplied. When a new situation is built, these events also enter fe,
                        // which NextConfiguration reads.
                        if (kg != null) if (kg.Restdruk.Pa == -1e9 | kg.Restdruk.Pa < sg.minimalPressure.Pa) fe.Add(f);
                    }
                    Match = new Situation()
                    {
                        FailedObjects = new HashSet<FailEvent>(fe),
                        Result = KeepResult ? sg.GetCapacityResult() : null,
                        Tday = ti
                    };
                    // idx equals the position in Situations because both are set under one lock.
                    lock (Deserializer)
                    {
                        Match.idx = Situations.Count();
                        Situations.Add(Match);
                    }
                }
                return Match;
            }

            /// <summary>
            /// Offsets at days 90 and 270 of the cycle, in a new list for each setting.
            /// </summary>
            private List<InspM> DefaultInsp()
            {
                return new List<InspM>() { new InspM() { TotalDays = 90 }, new InspM() { TotalDays = 270 } };
            }

            /// <summary>
            /// Returns the centre of a SimTdInt-wide bin. With the defaults (2 K, -15 to 30 °C),
            /// 3.7 °C gives floor(18.7 / 2) = 9 and a centre of -15 + 2 · 9.5 = 4 °C. Below -15 °C
            /// gives -16 °C, and 30 °C or above gives 31 °C.
            /// </summary>
            private Temperature ToInterval(Temperature t)
            {
                double d = this.SimTdInt.Kelvin;
                // A width above 273.15 K is converted to a difference: 275.15 K becomes 2 K.
                if (d > 273.15) d -= 273.15;
                if (t.Celsius < SimTdMin.Celsius) return new Temperature { Kelvin = SimTdMin.Kelvin - d / 2 };
                if (t.Celsius >= SimTdMax.Celsius) return new Temperature { Kelvin = SimTdMax.Kelvin + d / 2 };
                return new Temperature { Kelvin = SimTdMin.Kelvin + d * (0.5 + Math.Floor((t.Kelvin - SimTdMin.Kelvin) / d)) };
            }

            /// <summary>
            /// Matches the first station key whose Position.P equals the event's Location.P, or
            /// returns null.
            /// </summary>
            private Station ToStation(FailEvent fe)
            {
                if (fe.FailObject != typeof(Station)) return null;
                return StationSettings.Keys.FirstOrDefault(x => x.Position.P == fe.Location.P);
            }
            public StationSetting ToStationSetting(FailEvent fe)
            {
                Station s = ToStation(fe);
                if (s == null) return null;
                if (fe.FailObject != typeof(Station)) return null;
                return StationSettings[s];
            }

            /// <summary>
            /// Each day records the situation, then draws the next temperature and failures; ne
            /// carries the fresh failures forward. The list is appended only after all SimSize
            /// days.
            /// </summary>
            private void Simulate()
            {
                List<Situation> sr = new List<Situation>();
                Temperature td = FirstTemperature();
                HashSet<FailEvent> fe = FirstConfiguration();

                HashSet<FailEvent> ne = new HashSet<FailEvent>();
                for (int d = 0; d < SimSize; d++)
                {
                    this.Status = "Run " + SimRunResults.Count.ToString() + ", day " + d.ToString();
                    sr.Add(DoSituation(fe, td, ne));
                    td = NextTemperature(td, d);
                    fe = NextConfiguration(fe, d, ne);
                }
                lock (Deserializer)
                {
                    this.SimRunResults.Add(sr);
                }
                this.Status = "Run " + SimRunResults.Count.ToString();
            }

            private void Simulate(int simruns)
            {
                // Get rid of incomplete sequences
                SimRunResults.RemoveAll(sr => sr.Count != SimSize);
                // Together with the removal above, every stored run has SimSize days, which the
                // by-day properties rely on.
                for (int i = 0; i < SimRuns; i++)
                {
                    Simulate();
                }
            }
            #region Reporting

            /// <summary>
            /// Returns empty text without a subgrid.
            /// </summary>
            internal string Report()
            {
                if (sg == null) return string.Empty;
                double SumDays = SimRunResults.Sum(sr => sr.Count());
                // The customer count adds pipeline customers, profile consumers and consumers.
                double Ncust = sg.Pipelines.Sum(p => p.NumberOfCustomers()) + sg.ProfileConsumers.Count + sg.Consumers.Count;
                double CustomersDaysLost = SimRunResults.Sum(sr => sr.Sum(si => si.Effect()));
                StringBuilder sb = new StringBuilder();
                sb.Append("Subgrid " + sg.NomPresId + " (" + sg.Municipality + ")\n");
                sb.Append(FailEvents.Count + " potential fail events\n");
                sb.Append(Situations.Count + " situations\n");
                sb.Append(TotSimRuns + " simulation runs of " + SumDays + " total days\n");
                sb.Append(SimRunResults.Sum(sr => sr.Sum(si => si.FailedObjects.Count)) + " occurring fail events\n");
                // 1000 customer days over 3650 days with 5000 customers gives 1000 · 525600 / 3650
                // / 5000 = 28.8 minutes per year per customer.
                sb.AppendFormat("{0} customer days lost ({1:0.00} CML/yr/cust)\n", CustomersDaysLost, CustomersDaysLost * 24 * 60 * 365 / SumDays / Ncust);
                if (StationFreq.Count == 0) sb.Append("Avg station Failed Prob 0 /station\n");
                else sb.AppendFormat("Avg station Failed Prob {0:0.0000} /station\n", StationFreq.Values.Average() / SumDays);
                sb.Append("\nSituation Frequency Table\n");
                sb.AppendFormat("{0,-15}\t{1,8}\t{2}\t{3}\n", "Situation", "Freq", "Effect", "Risk");
                // Sorted by frequency times effect, then by frequency; frequencies are per
                // simulated day.
                foreach (var t in SituationFreq.Select(sit => new Tuple<Situation, int, double>(sit.Key, sit.Value, sit.Key.Effect()))
                    .OrderByDescending(x => x.Item2 * x.Item3).ThenBy(x => x.Item2))
                        sb.AppendFormat("{0,-15}\t{1,8:0.00e0}\t{2}\t{3:0.00000}\n", t.Item1.ToString(), t.Item2 / SumDays, t.Item3, t.Item3 * t.Item2 / SumDays);
                sb.Append("\nStation Fail Frequency Table\n");
                sb.AppendFormat("{0,-20}\t{1}\n", "Station", "Freq");
                // Single throws unless exactly one station sits at the location.
                foreach (var kv in StationFreq.OrderByDescending(x => x.Value))
                    sb.AppendFormat("{0,-20}\t{1,8:0.00000}\n", StationSettings.Keys.Single(st => st.Position.P == kv.Key.P).Code, kv.Value / SumDays);
                return sb.ToString();
            }

            /// <summary>
            /// The dictionary is not serialized, so its values go into ssl for writing and ssl is
            /// cleared afterwards.
            /// </summary>
            internal void Save(string fileName)
            {
                ssl = StationSettings.Values.ToList();
                BinaryFormatter bf = new BinaryFormatter();
                using (Stream blob = File.Open(fileName, FileMode.Create))
                {
                    bf.Serialize(blob, this);
                    blob.Close();
                }
                ssl = null;
            }
            /// <summary>
            /// Lets Load make only the types Save writes: the classes above, the model types of
            /// their fields and the collections that hold them. Any other type in the file is
            /// refused before an object of it is made.
            /// </summary>
            private sealed class DataBinder : SerializationBinder
            {
                private static readonly HashSet<Type> Saved = new HashSet<Type>
                {
                    typeof(CMLMultiple), typeof(Situation), typeof(FailEvent), typeof(StationSetting), typeof(Runtype), typeof(InspM),
                    typeof(Temperature), typeof(Pressure), typeof(GeoObjects.GeoPointD), typeof(PointD), typeof(Conversion.eCoordinateSystem),
                    typeof(List<List<Situation>>), typeof(List<Situation>), typeof(List<StationSetting>), typeof(List<Runtype>),
                    typeof(List<InspM>), typeof(List<Temperature>), typeof(HashSet<FailEvent>),
                    EqualityComparer<FailEvent>.Default.GetType(),                      // the comparer of the HashSet
                    typeof(Type).Assembly.GetType("System.UnitySerializationHolder")    // holds FailEvent.FailObject
                };

                public override Type BindToType(string assemblyName, string typeName)
                {
                    // Only an exact member of Saved passes, so a subclass of a listed type is
                    // refused too.
                    Type type = Type.GetType(typeName + ", " + assemblyName);
                    if (type == null || !Saved.Contains(type)) throw new SerializationException("Type " + typeName + " is not CML data.");
                    return type;
                }
            }
            internal void Load(string fileName)
            {
                BinaryFormatter bf = new BinaryFormatter { Binder = new DataBinder() };
                using (Stream blob = File.Open(fileName, FileMode.Open))
                {
                    // The file is read before any check. Each check returns with a Status message
                    // and leaves the current data untouched.
                    var cmlm_new = bf.Deserialize(blob) as CMLMultiple;
                    blob.Close();
                    if (sg == null) { Status = "Data not loadad. No subgrid selected"; return; }
                    // Every loaded event, station events included, must find an entry in sg.qt at
                    // its location.
                    if (cmlm_new.FailEvents.Any(fe => sg.qt.Find(fe.Location.P) == null)) { Status = "Data not loadad. Some fail events have no matching node"; return; }
                    foreach (StationSetting ss in cmlm_new.ssl)
                    {
                        // Links each saved setting to the first current station within distance
                        // 100 of its Location.
                        Station s = sg.Stations.Find(sx => sx.Position.Distance(ss.Location) < 100);
                        if (s == null) { Status = "Data not loadad. Some settings have no matching station"; return; }
                        ss.Station = s;
                    }
                    // A current station that no setting points to rejects the file.
                    if (sg.Stations.Any(s => cmlm_new.ssl.Find(ss => ss.Station == s) == null)) { Status = "Data not loadad. Some stations have no matching setting"; return; }

                    CTdCorr = cmlm_new.CTdCorr; CTdMax = cmlm_new.CTdMax; CTdMin = cmlm_new.CTdMin; CTdPeakDay = cmlm_new.CTdPeakDay; CTdPeriod = cmlm_new.CTdPeriod; CTdRms = cmlm_new.CTdRms; CTds = cmlm_new.CTds;
                    UseClimate = cmlm_new.UseClimate; SimInsp = cmlm_new.SimInsp; SimRuns = cmlm_new.SimRuns; SimSize = cmlm_new.SimSize; SimTdInt = cmlm_new.SimTdInt; SimTdMax = cmlm_new.SimTdMax; SimTdMin = cmlm_new.SimTdMin; RepairAll = cmlm_new.RepairAll; KeepResult = cmlm_new.KeepResult;
                    // Initialize rebuilds cc, cTds and the subgrid entries with the loaded
                    // settings. The loaded events, situations and settings then replace what it
                    // built, so the stored runs still point at the same objects.
                    Initialize(sg);
                    FailEvents = cmlm_new.FailEvents; Situations = cmlm_new.Situations; Runtypes = cmlm_new.Runtypes;
                    StationSettings = cmlm_new.ssl.ToDictionary(i => i.Station);

                    SimRunResults = cmlm_new.SimRunResults;
                    Status = "Data loadad. " + TotSimRuns + " runs in results.";
                }
            }
            #endregion     
        }
        #endregion
        #region class MainDataType
        /// <summary>
        /// MainDataType (between stations) is the classtype with Failrate, Downtime and LeakSize
        /// for a specific type of mains (pipes connection two OTBN's in wide meshed system).
        /// The class provides also a clone and comparison function.
        /// </summary>
        public class MainDataType
        {
            public double FailRate { get; set; }
            public TimeSpan DownTime { get; set; }
            public double LeakSize { get; set; }
            /// <summary>
            /// Clones the Maindata by new class maindatatype
            /// </summary>
            /// <returns></returns>
            public MainDataType Clone()
            {
                MainDataType clone = new MainDataType();
                this.CopyTo(ref clone);
                return clone;
            }

            /// <summary>
            /// ref lets a null destination be replaced by a new object visible to the caller.
            /// </summary>
            public void CopyTo(ref MainDataType destination)
            {
                if (destination == null) { destination = new MainDataType(); }
                destination.FailRate = this.FailRate;
                destination.DownTime = this.DownTime;
                destination.LeakSize = this.LeakSize;
            }

            /// <summary>
            /// Equals method based on DownTime, FailRate and LeakSize 
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override bool Equals(object obj)
            {
                // Requires the same runtime type, so a subclass instance never equals a base
                // instance.
                if (obj == null || GetType() != obj.GetType()) { return false; }
                MainDataType other = (MainDataType)obj;
                return (DownTime.Equals(other.DownTime) && FailRate.Equals(other.FailRate) && LeakSize.Equals(other.LeakSize));
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
        #endregion
        #region class ComponentDataType

        /// <summary>
        /// FailOpenDay and FailCloseDay convert a yearly rate over a 364-day year: 0.04 gives 1 -
        /// exp(-0.04 / 364) ≈ 1.10e-4 per day. An unused component gives 0.
        /// </summary>
        public class ComponentDataType
        {
            private string _id = string.Empty;
            /// <summary>
            /// Name of the component, connected to string table 
            /// </summary>
            public string Id { get { return _id; } set { _id = value; } }
            /// <summary>
            /// Component is used or not.
            /// </summary>
            public bool Used { get; set; }
            /// <summary>
            /// The probability of failings to open for one year.
            /// </summary>
            public double FailOpen { get; set; }
            /// <summary>
            /// The probability of failings to open for one day.
            /// </summary>
            public double FailOpenDay { get { return (Used) ? 1.0 - Math.Exp(-FailOpen / 364) : 0.0; } }
            /// <summary>
            /// The probability of failings to close for one year.
            /// </summary>
            public double FailClose { get; set; }
            /// <summary>
            /// The probability of failings to close for one day.
            /// </summary>
            public double FailCloseDay { get { return (Used) ? 1.0 - Math.Exp(-FailClose / 364) : 0.0; } }

            public ComponentDataType Copy()
            {
                return new ComponentDataType { Id = this.Id, Used = this.Used, FailOpen = this.FailOpen, FailClose = this.FailClose };
            }
        }
        public class Inspection
        {
            /// <summary>
            /// Inspection of component is functional
            /// </summary>
            public bool Functional { get; set; }
            /// <summary>
            /// Start of inspections in weeks of the year
            /// </summary>
            public int Start { get; set; }
            /// <summary>
            /// Interval of inspections in weeks
            /// </summary>
            public int Interval { get; set; }

            public Inspection Copy()
            {
                return new Inspection { Functional = this.Functional, Start = this.Start, Interval = this.Interval };
            }

        }
        #endregion
        #region class StationDataType
        /// <summary>
        /// The eight slots keep the fixed order Reg1 to Sa22. Each named property reads or replaces
        /// one slot, so Components and the properties show the same objects.
        /// </summary>
        public class StationDataType
        {
            /// <summary>
            /// The estimated number of half open downtimes per year.
            /// </summary>
            public double FailRate { get; set; }
            /// <summary>
            /// The duration of downtime of the station 
            /// </summary>
            public TimeSpan DownTime { get; set; }

            private ComponentDataType[] _components = { new ComponentDataType { Id = "Reg1" }, new ComponentDataType { Id = "Mon1" }, new ComponentDataType { Id = "Sa11" }, new ComponentDataType { Id = "Sa12" },
                    new ComponentDataType { Id = "Reg2" }, new ComponentDataType { Id = "Mon2" }, new ComponentDataType { Id = "Sa21" }, new ComponentDataType { Id = "Sa22" }};
            /// <summary>
            /// Read Only Getter
            /// </summary>
            public ComponentDataType[] Components { get { return _components; } }
            /// <summary>
            /// Component Reg 1
            /// </summary>
            public ComponentDataType Reg1 { get { return _components[0]; } set { _components[0] = value; } }
            /// <summary>
            /// Component Mon 1
            /// </summary>
            public ComponentDataType Mon1 { get { return _components[1]; } set { _components[1] = value; } }
            /// <summary>
            /// Component Sa 11
            /// </summary>
            public ComponentDataType Sa11 { get { return _components[2]; } set { _components[2] = value; } }
            /// <summary>
            /// Component Sa 12
            /// </summary>
            public ComponentDataType Sa12 { get { return _components[3]; } set { _components[3] = value; } }
            /// <summary>
            /// Component Reg 2
            /// </summary>
            public ComponentDataType Reg2 { get { return _components[4]; } set { _components[4] = value; } }
            /// <summary>
            /// Component Mon 2
            /// </summary>
            public ComponentDataType Mon2 { get { return _components[5]; } set { _components[5] = value; } }
            /// <summary>
            /// Component Sa 21
            /// </summary>
            public ComponentDataType Sa21 { get { return _components[6]; } set { _components[6] = value; } }
            /// <summary>
            /// Component Sa 22
            /// </summary>
            public ComponentDataType Sa22 { get { return _components[7]; } set { _components[7] = value; } }

            private List<Inspection> _inspections = new List<Inspection>();
            /// <summary>
            /// Read Only Getter
            /// </summary>
            public List<Inspection> Inspections { get { return _inspections; } }

            public StationDataType Clone()
            {
                StationDataType result = new StationDataType();
                this.CopyTo(result);
                return result;
            }
            /// <summary>
            /// destination must be non-null. Components are copied slot by slot, and inspection
            /// copies are appended to whatever the destination already holds.
            /// </summary>
            public void CopyTo(StationDataType destination)
            {
                destination.FailRate = this.FailRate;
                destination.DownTime = this.DownTime;
                for (int i = 0; i < 8; i++)
                {
                    destination._components[i] = this._components[i].Copy();
                }
                foreach (Inspection i in this._inspections) { destination._inspections.Add(i.Copy()); }
            }
        }
        #endregion
        #region Climate definition

        public class ClimateDataType
        {
            public string Id { get; set; }
            public TimeSpan Damp { get; set; }
            public TimeSpan Drms { get; set; }

            public ClimateDataType Clone()
            {
                ClimateDataType result = new ClimateDataType();
                this.CopyTo(result);
                return result;
            }
            public void CopyTo(ClimateDataType destination)
            {
                destination.Id = this.Id;
                destination.Tamp = this.Tamp.Clone();
                destination.Tavg = this.Tavg.Clone();
                destination.Trms = this.Trms.Clone();
                destination.Damp = this.Damp;
                destination.Drms = this.Drms;
                destination.Tdig = this.Tdig.Clone();
            }
            public Temperature Tday(TimeSpan td)
            {
                // A cosine with a 364-day period peaking at Damp, using Tamp.Kelvin as the
                // amplitude. The climate constants give 17.8 °C on day 210 and 2.6 °C on day 28.
                return (new Temperature() { Celsius = Tavg.Celsius + Tamp.Kelvin * Math.Cos((2 * Math.PI / DaysYear) * (td - Damp).TotalDays) });
            }

            public Temperature Tavg { get; set; } = new Temperature();
            public Temperature Tamp { get; set; } = new Temperature();
            public Temperature Trms { get; set; } = new Temperature();
            public Temperature Tdig { get; set; } = new Temperature();
        }

        #endregion
        #region class Settings
        /// <summary>
        /// Settings
        /// </summary>
        public class Settings
        {
            #region declaration
            private string _comments = string.Empty;
            public string Comments { get { return _comments; } set { _comments = value; } }
            /// <summary>
            /// To use stations for CML calculation up or down
            /// </summary>
            public bool UseStations { get; set; }
            /// <summary>
            /// To use mains for CML calculation up or down
            /// </summary>
            public bool UseMains { get; set; }
            /// <summary>
            /// To use climate for CML calculation up or down
            /// </summary>
            public bool UseClimate { get; set; }
            /// <summary>
            /// To use default stations for CML calculation up or down
            /// </summary>
            public bool UseDefaultStations { get; set; }
            /// <summary>
            /// To use default mains for CML calculation up or down
            /// </summary>
            public bool UseDefaultMains { get; set; }
            /// <summary>
            /// To use default climate for CML calculation up or down
            /// </summary>
            public bool UseDefaultClimate { get; set; }
            /// <summary>
            /// To use station model switched on or off
            /// </summary>
            public bool UseStationModel { get; set; }
            /// <summary>
            /// To use iterative cutoff switched on or off
            /// </summary>
            public bool UseIterativeCutoff { get; set; }
            /// <summary>
            /// To use mainsampling switched on or off.
            /// If on DefaultMains are used as main settings
            /// </summary>
            public bool UseMainSampling { get; set; }
            /// <summary>
            /// When true, the first and last intervals are open below LowerTemperature and above
            /// UpperTemperature.
            /// </summary>
            public bool UseTemperatureTails { get; set; }
            /// <summary>
            /// Minimum length of walk over a pipeline
            /// </summary>
            private Length _Lmin = new Length { m = 10 };
            /// <summary>
            /// Interval length of walk over a pipeline
            /// </summary>
            private Length _Linterval = new Length { m = 200 };
            /// <summary>
            /// Diameter of mains at the lowst connection in the subgrid.
            /// </summary>
            private Length _diameter = new Length();
            /// <summary>
            /// Diameter of mains at the lowst connection in the subgrid.
            /// </summary>
            public Length Diameter { get { return _diameter; } set { _diameter = value; } }
            /// <summary>
            /// Minimum length of walk over a pipeline
            /// </summary>
            public Length Lmin { get { return _Lmin; } set { _Lmin = value; } }
            /// <summary>
            /// Interval length of walk over a pipeline
            /// </summary>
            public Length Linterval { get { return _Linterval; } set { _Linterval = value; } }
            /// <summary>
            /// First week of calulation
            /// </summary>
            public int FirstWeek { get; set; }
            /// <summary>
            /// Last week of calculation (included) 
            /// </summary>
            public int LastWeek { get; set; }
            /// <summary>
            /// Lowest temperature of all go back intervals
            /// </summary>
            private Temperature _lowerTemperature;
            /// <summary>
            /// Lowest temperature of all go back intervals
            /// </summary>
            public Temperature LowerTemperature { get { return _lowerTemperature; } }
            /// <summary>
            /// Highest temperature of all go back intervals
            /// </summary>
            private Temperature _upperTemperature;
            /// <summary>
            /// Highest temperature of all go back intervals
            /// </summary>
            public Temperature UpperTemperature { get { return _upperTemperature; } }
            /// <summary>
            /// Number of temperature intervals for climate
            /// </summary>
            public int TemperatureIntervals { get; set; }
            /// <summary>
            /// Default mains 
            /// </summary>
            private MainDataType _defaultHighPressureMains;
            /// <summary>
            /// Default mains 
            /// </summary>
            public MainDataType DefaultHighPressureMains { get { return _defaultHighPressureMains; } }
            /// <summary>
            /// Default mains 
            /// </summary>
            private MainDataType _defaultLowPressureMains;
            /// <summary>
            /// Default mains 
            /// </summary>
            public MainDataType DefaultLowPressureMains { get { return _defaultLowPressureMains; } }
            /// <summary>
            /// Default Stations 
            /// </summary>
            private StationDataType _defaultstations;
            /// <summary>
            /// Default Stations 
            /// </summary>
            public StationDataType DefaultStations { get { return _defaultstations; } }
            /// <summary>
            /// Default Climate 
            /// </summary>
            private ClimateDataType _defaultClimate;
            /// <summary>
            /// Default Climate 
            /// </summary>
            public ClimateDataType DefaultClimate { get { return _defaultClimate; } }
            /// <summary>
            /// Capacity settings 
            /// </summary>
            private CapacityOptions _capacitySettings;
            /// <summary>
            /// Capacity settings 
            /// </summary>
            public CapacityOptions CapacitySettings { get { return _capacitySettings; } }

            #endregion
            /// <summary>
            /// Gives weeks 0 to 259, 17 intervals from -12 to 18 °C with tails, the default
            /// components, and a ClimateDataType cloned from Climate_DeBilt.
            /// </summary>
            public Settings()
            {
                this.UseStations = true;
                this.UseMains = true;
                this.UseClimate = true;
                this.UseDefaultStations = true;
                this.UseDefaultMains = true;
                this.UseDefaultClimate = true;
                this.UseStationModel = false;
                this.UseIterativeCutoff = false;
                this.UseMainSampling = false;
                this.UseTemperatureTails = true;
                this.FirstWeek = 0;
                this.LastWeek = CML.Nweeks - 1;
                this._lowerTemperature = new Temperature() { Celsius = -12 };
                this._upperTemperature = new Temperature() { Celsius = 18 };
                this.TemperatureIntervals = 17;

                this._defaultHighPressureMains = new MainDataType() { DownTime = TimeSpan.FromHours(4), FailRate = tgacc, LeakSize = 1 };
                this._defaultLowPressureMains = new MainDataType {  DownTime = TimeSpan.FromHours(2), FailRate = tgacc, LeakSize = 1 };
                this._defaultstations = new StationDataType()
                {
                    DownTime = TimeSpan.FromHours(10),
                    FailRate = tgacc,
                    Reg1 = new ComponentDataType { Id = "Reg1", Used = true, FailOpen = 0.04, FailClose = 0.04 },
                    Mon1 = new ComponentDataType { Id = "Mon1", Used = false },
                    Sa11 = new ComponentDataType { Id = "Sa11", Used = true, FailOpen = 0.02, FailClose = 0.02 },
                    Sa12 = new ComponentDataType { Id = "Sa12", Used = true, FailOpen = 0.02, FailClose = 0.02 },
                    Reg2 = new ComponentDataType { Id = "Reg2", Used = false },
                    Mon2 = new ComponentDataType { Id = "Mon2", Used = false },
                    Sa21 = new ComponentDataType { Id = "Sa21", Used = false },
                    Sa22 = new ComponentDataType { Id = "Sa22", Used = false }
                };
                // Inspections in week 39 (functional) and week 13 (not functional), each repeating
                // every 52 weeks.
                this._defaultstations.Inspections.Add(new Inspection { Functional = true, Start = 39, Interval = WeeksYear });
                this._defaultstations.Inspections.Add(new Inspection { Functional = false, Start = 13, Interval = WeeksYear });
                this._defaultClimate = CML.Climate_DeBilt.Clone();
                this._capacitySettings = CapacityOptions.DefaultCapacityOptions();
            }
            /// <summary>
            /// With the defaults and tails, dt = 30 / 15 = 2 K: i = 0 gives -13 °C, i = 1 gives -11
            /// °C, and i = 16 gives 19 °C.
            /// </summary>
            public IEnumerable<Temperature> Temperatures()
            {
                double dt = _upperTemperature.Celsius - _lowerTemperature.Celsius;
                if (UseTemperatureTails)
                {/// temperatures are middlepoints of intervals TLower - (i-.5)dt, i=1..n,  TH = TLower + n dt, n = TIntervals-2   middel of RHS == highest
                    dt /= TemperatureIntervals - 2;
                    for (int i = 0; i < TemperatureIntervals; i++)
                        yield return new Temperature() { Celsius = _lowerTemperature.Celsius + (i - .5) * dt };
                }
                else
                {/// middel of LHS interval is lower - dt/2, RHS interval end is higher, TLower + n dt, n = Tintervals-1
                    // dt = 30 / 17 ≈ 1.76 K, so the centres run from about -11.1 to 17.1 °C.
                    dt /= this.TemperatureIntervals;
                    for (int i = 0; i < TemperatureIntervals; i++)
                        yield return new Temperature() { Celsius = _lowerTemperature.Celsius + (i + .5) * dt };
                }
            }


            /// <summary>
            /// Treats the day temperature as normal around cl.Tday(d) with spread cl.Trms. Each
            /// entry is the difference of cumulative probabilities at consecutive interval edges.
            /// </summary>
            public double[] Ptempinterval(int d, ClimateDataType cl, bool digging)
            {
                double
                    Tavg = cl.Tday(TimeSpan.FromDays(d)).Celsius,
                    Trms = cl.Trms.Kelvin,
                    dt;
                double[] result = new double[TemperatureIntervals];
                // The share below Tdig is subtracted from every cumulative value, clamped at zero.
                // For a day at 2 °C with Trms 4 K and Tdig -1 °C, that share is Φ(-0.75) ≈ 0.227.
                double HolidayZero = digging ? cNormDist((cl.Tdig.Celsius - Tavg) / Trms) : 0;
                double cP;
                if (UseTemperatureTails)
                { /// temperatures are middlepoints of intervals TLower - (i-.5)dt, i=1..n,  TH = TLower + n dt, n = TIntervals-2   middel of RHS == highest
                    dt = (UpperTemperature.Celsius - LowerTemperature.Celsius) / ((double)TemperatureIntervals - 2);
                    cP = 0;
                    // For a day at 10 °C with Trms 4 K and no digging, the first entry is Φ(-5.5),
                    // about 2e-8.
                    for (int i = 0; i < TemperatureIntervals - 1; i++)
                    {
                        double cPprev = cP;
                        cP = Math.Max(0, cNormDist((LowerTemperature.Celsius + i * dt - Tavg) / Trms) - HolidayZero);
                        result[i] = cP - cPprev;
                    }
                    // The last entry takes the rest, so the entries sum to one.
                    result[TemperatureIntervals - 1] = 1 - cP;
                }
                else
                {/// middel of LHS interval is lower - dt/2, RHS interval end is higher, TLower + n dt, n = Tintervals-1
                    dt = (UpperTemperature.Celsius - LowerTemperature.Celsius) / (double)TemperatureIntervals;
                    // Only mass between LowerTemperature and UpperTemperature is counted, so the
                    // sum can be below one.
                    cP = Math.Max(0, cNormDist((LowerTemperature.Celsius - Tavg) / Trms) - HolidayZero);
                    for (int i = 0; i < TemperatureIntervals; i++)
                    {
                        double cPprev = cP;
                        cP = Math.Max(0, cNormDist((LowerTemperature.Celsius + (i + 1) * dt - Tavg) / Trms) - HolidayZero);
                        result[i] = cP - cPprev;
                    }
                }
                return result;
            }

            /// <summary>
            /// The defaults span days 0 to 1819, and the sum is divided by 7 · 260 = 1820. Days
            /// past 364 repeat the climate cycle through the cosine.
            /// </summary>
            public double[] Ptempintervals(ClimateDataType Climate, bool digging)
            {
                double[] result = new double[TemperatureIntervals];
                for (int day = FirstWeek * DaysWeek; day < (LastWeek + 1) * DaysWeek; day++)
                {
                    double[] pt = Ptempinterval(day, Climate, digging);
                    for (int h = 0; h < TemperatureIntervals; h++)
                        result[h] += pt[h];
                }
                for (int i = 0; i < TemperatureIntervals; i++)
                    result[i] *= 1.0 / DaysWeek / (LastWeek - FirstWeek + 1);
                return result;
            }
        }
        #endregion
        #region class inputModel
        /// <summary>
        /// Results at a certain location with certain customers
        /// </summary>
        public class NodeResult
        {
            public GeoObjects.GeoPointD Pos;    // Location
            public bool Second;                 // is part of next not graded pressure, and closes 
            public double Customers;            // Number of customers
            public double MLc, MLs, MLm;        // ML by customers, services and mains
            public double MLt => MLc + MLs + MLm; // total ML at location
        }
        /// <summary>
        /// Results of pipeline, only for the two controlling nodes
        /// </summary>
        public class MainResult
        {
            public Pipeline Idx;                // Pointer in the catalogus
            public double ML, CML;              // Missing load in ML, and Customer ML
            public double Ncust1, Ncust2;       // Consumers in the connections N1 = low, N2 = high pressure side
        }
        /// <summary>
        /// Results of pipeline, only for the two controlling nodes
        /// Vector of stations
        /// </summary>
        public class StationResult
        {
            public Station Idx;                // Pointer in the catalogus
            public double ML, CML;              // Missing load in ML, and Customer ML
        }
        /// <summary>
        /// Results of entire subgrid, nodes, mains and stations
        /// </summary>
        public class Results
        {
            public List<NodeResult> Nodes;
            public List<MainResult> Mains;
            public List<StationResult> Stations;

            /// <summary>
            /// Nodes must be non-null. A node with ML 0.5 and 200 customers adds 100 to the CML
            /// totals.
            /// </summary>
            public double TotalMLc => Nodes.Sum(nr => nr.MLc);
            public double TotalMLm => Nodes.Sum(nr => nr.MLm);
            public double TotalMLs => Nodes.Sum(nr => nr.MLs);
            public double TotalCMLc => Nodes.Sum(nr => nr.MLc * nr.Customers);
            public double TotalCMLm => Nodes.Sum(nr => nr.MLm * nr.Customers);
            public double TotalCMLs => Nodes.Sum(nr => nr.MLs * nr.Customers);
            public double TotalCML => Nodes.Sum(nr => (nr.MLs + nr.MLm + nr.MLc) * nr.Customers);

            public List<Tuple<double, double>> PipeFailEvents = new List<Tuple<double, double>>();
            public List<Tuple<double, double>> StationFailEvents = new List<Tuple<double, double>>();
        }

        #endregion
        #region Data Files 
        /// <summary>
        /// 260 weeks; the Settings constructor reads it for LastWeek.
        /// </summary>
        public static int Nweeks = 5 * WeeksYear;
        public static Pressure Plowhigh = new Pressure { mbar = 500 };
        public static Length Linterval = new Length { m = 200 };
        /// <summary>
        /// The default climate: mean 10.2 °C, amplitude 7.6 K peaking at day 210, spread 4 K and
        /// digging threshold -1 °C. Settings works on a clone of it.
        /// </summary>
        public static ClimateDataType Climate_DeBilt = new ClimateDataType { Id = "De Bilt", Tavg = new Temperature { Celsius = 10.2 }, Tamp = new Temperature { Kelvin = 7.6 }, Trms = new Temperature { Kelvin = 4 }, Damp = TimeSpan.FromDays(210), Drms = TimeSpan.FromDays(3), Tdig = new Temperature { Celsius = -1.0 } };
        public static Pressure LowPressure = new Pressure { mbar = 500 };
        #endregion
    }
}
