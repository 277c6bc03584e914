/*
 * Fits hourly profile factors to measured demand rows, using ALGLIB's bound-constrained BLEIC
 * solver to minimise the summed absolute gap between each row's Q and the modelled value. Callers
 * fill Data and may set Peak, the min/max bound templates, special days and the two flags.
 * Calculate(DebietProfile) then tags each row with a ProfileDay (from the weekday map, overridden
 * by the special-day table) and its hour. It then runs one optimisation per day definition and
 * hour, writing Sfbase, Tmax, Sfmax and Tmin back into that ProfileHour. All state is static, so
 * every instance shares it, and constructing an instance resets the peak and the hours of the
 * three day objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalvaNex
{
    /// <summary>
    /// Generate a profile
    /// 
    /// Profile: minimum and maximum value
    /// 
    /// </summary>
    public class GenerateProfile
    {
        #region types

        /// <summary>
        /// One input row. Calculate(DebietProfile) fills PD and Hr from D, and Residue compares Q
        /// with Peak times the factor for T taken as Celsius.
        /// </summary>
        public class DemandValue
        {
            public DateTime D { get; set; }
            public double Q { get; set; }
            public double T { get; set; }

            public ProfileDay PD { get; set; }
            public int Hr { get; set; }
        }
        /// <summary>
        /// Transfer shape for the SpecialDays property: D becomes the table key and T the
        /// ProfileDay used for rows on that date.
        /// </summary>
        public class DayValue
        {
            public DateTime D { get; set; }
            public ProfileDay T { get; set; }
        }

        public class DayOfWeekProfileDay
        {
            public DayOfWeek W { get; set; }
            public ProfileDay T { get; set; }
        }

        #endregion

        #region fields

        /// <summary>
        /// The three shared day objects. The weekday map, the special-day table, tagged rows and,
        /// through the constructor, DebietProfile all refer to these same instances, so hours
        /// fitted into them show up everywhere.
        /// </summary>
        static ProfileDay PD_Holiday = new ProfileDay() { Idx = 0, Id = "Holiday" };
        static ProfileDay PD_Weekday = new ProfileDay() { Idx = 1, Id = "Weekday" };
        static ProfileDay PD_Saturday = new ProfileDay() { Idx = 2, Id = "Saturday" };

        /// <summary>
        /// Sunday uses the holiday profile. Calculate indexes this map for every row, so each
        /// DayOfWeek must stay present; the ProfileDayOfWeek getter exposes this dictionary itself,
        /// so callers can remap days.
        /// </summary>
        static Dictionary<DayOfWeek, ProfileDay> _ProfileDayOfWeek =
            new Dictionary<DayOfWeek, ProfileDay>()
            {
                { DayOfWeek.Sunday,     PD_Holiday },
                { DayOfWeek.Monday,     PD_Weekday },
                { DayOfWeek.Tuesday,    PD_Weekday },
                { DayOfWeek.Wednesday,  PD_Weekday },
                { DayOfWeek.Thursday,   PD_Weekday },
                { DayOfWeek.Friday,     PD_Weekday },
                { DayOfWeek.Saturday,   PD_Saturday }
            };
        /// <summary>
        /// Rows whose date is a key here use the listed ProfileDay instead of the weekday one. Keys
        /// must be midnight values, because Calculate looks them up by the row's Date.
        /// </summary>
        static Dictionary<DateTime, ProfileDay> _SpecialDays =
            new Dictionary<DateTime, ProfileDay>() {
{ new DateTime(2008,1,1), PD_Holiday },
{ new DateTime(2008,3,23), PD_Holiday},
{ new DateTime(2008,3,24), PD_Holiday},
{ new DateTime(2008,4,30), PD_Holiday},
{ new DateTime(2008,5,1), PD_Holiday},
{ new DateTime(2008,5,11), PD_Holiday},
{ new DateTime(2008,5,12), PD_Holiday},
{ new DateTime(2008,12,25), PD_Holiday},
{ new DateTime(2008,12,26), PD_Holiday},
{ new DateTime(2009,1,1), PD_Holiday},
{ new DateTime(2009,4,12), PD_Holiday},
{ new DateTime(2009,4,13), PD_Holiday},
{ new DateTime(2009,4,30), PD_Holiday},
{ new DateTime(2009,5,21), PD_Holiday},
{ new DateTime(2009,5,31), PD_Holiday},
{ new DateTime(2009,6,1), PD_Holiday},
{ new DateTime(2009,12,25), PD_Holiday},
{ new DateTime(2009,12,26), PD_Holiday},
{ new DateTime(2010,1,1), PD_Holiday},
{ new DateTime(2010,4,4), PD_Holiday},
{ new DateTime(2010,4,5), PD_Holiday},
{ new DateTime(2010,4,30), PD_Holiday},
{ new DateTime(2010,5,5), PD_Holiday},
{ new DateTime(2010,5,13), PD_Holiday},
{ new DateTime(2010,5,23), PD_Holiday},
{ new DateTime(2010,5,24), PD_Holiday},
{ new DateTime(2010,12,25), PD_Holiday},
{ new DateTime(2010,12,26), PD_Holiday},
{ new DateTime(2011,1,1), PD_Holiday},
{ new DateTime(2011,4,24), PD_Holiday},
{ new DateTime(2011,4,25), PD_Holiday},
{ new DateTime(2011,4,30), PD_Holiday},
{ new DateTime(2011,6,2), PD_Holiday},
{ new DateTime(2011,6,12), PD_Holiday},
{ new DateTime(2011,6,13), PD_Holiday},
{ new DateTime(2011,12,25), PD_Holiday},
{ new DateTime(2011,12,26), PD_Holiday},
{ new DateTime(2012,1,1), PD_Holiday},
{ new DateTime(2012,4,8), PD_Holiday},
{ new DateTime(2012,4,9), PD_Holiday},
{ new DateTime(2012,4,30), PD_Holiday},
{ new DateTime(2012,5,17), PD_Holiday},
{ new DateTime(2012,5,27), PD_Holiday},
{ new DateTime(2012,5,28), PD_Holiday},
{ new DateTime(2012,12,25), PD_Holiday},
{ new DateTime(2012,12,26), PD_Holiday},
{ new DateTime(2013,1,1), PD_Holiday},
{ new DateTime(2013,3,29), PD_Holiday},
{ new DateTime(2013,3,31), PD_Holiday},
{ new DateTime(2013,4,30), PD_Holiday},
{ new DateTime(2013,5,9), PD_Holiday},
{ new DateTime(2013,5,19), PD_Holiday},
{ new DateTime(2013,5,20), PD_Holiday},
{ new DateTime(2013,12,25), PD_Holiday},
{ new DateTime(2013,12,26), PD_Holiday},
{ new DateTime(2014,1,1), PD_Holiday},
{ new DateTime(2014,4,18), PD_Holiday},
{ new DateTime(2014,4,20), PD_Holiday},
{ new DateTime(2014,4,21), PD_Holiday},
{ new DateTime(2014,4,26), PD_Holiday},
{ new DateTime(2014,5,29), PD_Holiday},
{ new DateTime(2014,6,8), PD_Holiday},
{ new DateTime(2014,6,9), PD_Holiday},
{ new DateTime(2014,12,25), PD_Holiday},
{ new DateTime(2014,12,26), PD_Holiday},
{ new DateTime(2015,1,1), PD_Holiday},
{ new DateTime(2015,4,5), PD_Holiday},
{ new DateTime(2015,4,6), PD_Holiday},
{ new DateTime(2015,4,27), PD_Holiday},
{ new DateTime(2015,5,5), PD_Holiday},
{ new DateTime(2015,5,14), PD_Holiday},
{ new DateTime(2015,5,24), PD_Holiday},
{ new DateTime(2015,5,25), PD_Holiday},
{ new DateTime(2015,12,25), PD_Holiday},
{ new DateTime(2015,12,26), PD_Holiday},
{ new DateTime(2016,1,1), PD_Holiday},
{ new DateTime(2016,3,27), PD_Holiday},
{ new DateTime(2016,3,28), PD_Holiday},
{ new DateTime(2016,4,27), PD_Holiday},
{ new DateTime(2016,5,5), PD_Holiday},
{ new DateTime(2016,5,15), PD_Holiday},
{ new DateTime(2016,5,16), PD_Holiday},
{ new DateTime(2016,12,25), PD_Holiday},
{ new DateTime(2016,12,26), PD_Holiday}
};

        /// <summary>
        /// Lower-bound template for the four fitted values; together with the max template it
        /// defines the box handed to the solver. Factors default to 0 here and 1 in the max
        /// template, so fitted factors stay in [0,1] unless the bounds are changed.
        /// </summary>
        static ProfileHour _MinProfileHour = new ProfileHour(0)
        {
            Tmin = new Temperature() { Celsius = -12 },
            Sfbase = 0.00,
            Tmax = new Temperature() { Celsius = 18.0 },
            Sfmax = 0.00
        };

        static ProfileHour _MaxProfileHour = new ProfileHour(0)
        {
            Tmin = new Temperature() { Celsius = -12 },
            Sfbase = 1.00,
            Tmax = new Temperature() { Celsius = 18.0 },
            Sfmax = 1.00
        };

        /// <summary>
        /// Starting point for every hour. The constructor and ResetHours fill the day objects from
        /// it, and each fit starts its search from those values.
        /// </summary>
        static ProfileHour _StandardprofileHour = new ProfileHour(0)
        {
            Tmin = new Temperature() { Celsius = -12 },
            Sfbase = 0.1,
            Tmax = new Temperature() { Celsius = 18.0 },
            Sfmax = 1.00
        };

        static DebietProfile _DebietProfile = new DebietProfile();

        /// <summary>
        /// Rows shared by all instances. Callers fill the list through Data, and Calculate tags the
        /// rows in place.
        /// </summary>
        static List<DemandValue> _Data = new List<DemandValue>();

        /// <summary>
        /// Scale applied to every factor before it is compared with Q, both in Residue and in the
        /// sum-constraint coefficients. The constructor sets it to 1000.
        /// </summary>
        static double _Peak;
        #endregion

        #region interface

        /// <summary>
        /// When true, each hour's fit adds one equality constraint tying the modelled total to the
        /// sum of Q. The value is stored statically, so it affects every instance.
        /// </summary>
        public bool UseSumConstraint
        {
            get
            {
                return _UseSumConstraint;
            }
            set
            {
                _UseSumConstraint = value;
            }
        }
        /// <summary>
        /// When true, rows with Q exactly 0 are left out of both the objective and the sum
        /// constraint, for every hour.
        /// </summary>
        public bool SkipZeros
        {
            get
            {
                return _SkipZeros;
            }
            set
            {
                _SkipZeros = value;
            }
        }

        /// <summary>
        /// Setting replaces the whole table. With duplicate D values the last entry wins, because
        /// the indexer overwrites.
        /// </summary>
        public List<DayValue> SpecialDays
        {
            set
            {
                _SpecialDays.Clear();
                foreach (var v in value)
                {
                    _SpecialDays[v.D] = v.T;
                }
            }
            // Returns new DayValue objects, so reassigning their D or T leaves the table
            // unchanged.
            get
            {
                return _SpecialDays
                    .ToList()
                    .ConvertAll(kv => new DayValue() { D = kv.Key, T = kv.Value });
            }
        }

        public double Peak
        {
            get
            {
                return _Peak;
            }
            set
            {
                _Peak = value;
            }
        }

        /// <summary>
        /// These eight properties edit the static bound templates in place, so a change affects
        /// every instance and the next Calculate. Calculate does nothing if any Min value ends up
        /// above its Max.
        /// </summary>
        public double MaxTmin
        {
            get
            {
                return _MaxProfileHour.Tmin.Celsius;
            }
            set
            {
                _MaxProfileHour.Tmin.Celsius = value;
            }
        }
        public double MaxSfbase
        {
            get
            {
                return _MaxProfileHour.Sfbase;
            }
            set
            {
                _MaxProfileHour.Sfbase = value;
            }
        }
        public double MaxTmax
        {
            get
            {
                return _MaxProfileHour.Tmax.Celsius;
            }
            set
            {
                _MaxProfileHour.Tmax.Celsius = value;
            }
        }
        public double MaxSfmax
        {
            get
            {
                return _MaxProfileHour.Sfmax;
            }
            set
            {
                _MaxProfileHour.Sfmax = value;
            }
        }

        public double MinTmin
        {
            get
            {
                return _MinProfileHour.Tmin.Celsius;
            }
            set
            {
                _MinProfileHour.Tmin.Celsius = value;
            }
        }
        public double MinSfbase
        {
            get
            {
                return _MinProfileHour.Sfbase;
            }
            set
            {
                _MinProfileHour.Sfbase = value;
            }
        }
        public double MinTmax
        {
            get
            {
                return _MinProfileHour.Tmax.Celsius;
            }
            set
            {
                _MinProfileHour.Tmax.Celsius = value;
            }
        }
        public double MinSfmax
        {
            get
            {
                return _MinProfileHour.Sfmax;
            }
            set
            {
                _MinProfileHour.Sfmax = value;
            }
        }

        /// <summary>
        /// Replacing the profile changes which day definitions Calculate iterates. The constructor
        /// then resets whichever profile is current.
        /// </summary>
        public DebietProfile DebietProfile
        {
            get
            {
                return _DebietProfile;
            }
            set
            {
                _DebietProfile = value;
            }
        }

        public Dictionary<DayOfWeek, ProfileDay> ProfileDayOfWeek
        {
            get
            {
                return _ProfileDayOfWeek;
            }
        }
        /// <summary>
        /// Returns the live list, so callers add rows directly. Rows need only D, Q and T before
        /// Calculate.
        /// </summary>
        public List<DemandValue> Data
        {
            get
            {
                return _Data;
            }
        }

        /// <summary>
        /// Resets shared state: Peak becomes 1000, the current DebietProfile gets the three day
        /// definitions, and each day gets 24 standard hours. Earlier fitted hours are lost, while
        /// Data and the special-day table are kept.
        /// </summary>
        public GenerateProfile()
        {
            Peak = 1000;

            _DebietProfile.name = "no name";
            _DebietProfile.UseDays = true;

            _DebietProfile.DayDefinitions.Clear();
            _DebietProfile.DayDefinitions
                .AddRange(new List<ProfileDay>() { PD_Holiday, PD_Weekday, PD_Saturday });
            _DebietProfile.Days.Clear();
            // Seven entries in DayOfWeek numbering, Sunday (0) to Saturday (6), matching
            // _ProfileDayOfWeek.
            _DebietProfile.Days
                .AddRange(new List<ProfileDay>() { PD_Holiday, PD_Weekday, PD_Weekday, PD_Weekday, PD_Weekday, PD_Weekday, PD_Saturday });

            PD_Holiday.Hours.Clear();
            PD_Weekday.Hours.Clear();
            PD_Saturday.Hours.Clear();

            // Exactly 24 entries are needed, because the per-hour fit indexes Hours[hr] for hr 0
            // to 23.
            PD_Holiday.Hours.AddRange(Enumerable.Range(0, 24).Select(i => _StandardprofileHour.Clone(i)));
            PD_Weekday.Hours.AddRange(Enumerable.Range(0, 24).Select(i => _StandardprofileHour.Clone(i)));
            PD_Saturday.Hours.AddRange(Enumerable.Range(0, 24).Select(i => _StandardprofileHour.Clone(i)));
        }

        /// <summary>
        /// Rebuilds 24 standard hours for each day definition of prof. When prof holds the shared
        /// day objects, this also clears the fits seen through the weekday map and the special
        /// days.
        /// </summary>
        public static void ResetHours(DebietProfile prof)
        {
            foreach (var v in prof.DayDefinitions)
            {
                v.Hours.Clear();
                v.Hours.AddRange(Enumerable.Range(0, 24).Select(i => _StandardprofileHour.Clone(i)));
            }
        }

        /// <summary>
        /// Returns without changes when prof is null, no rows exist, or any Min bound exceeds its
        /// Max. Otherwise it tags the rows, then fits all 24 hours of each day definition in the
        /// shared DebietProfile.
        /// </summary>
        public static void Calculate(DebietProfile prof)
        {
            if (prof == null)
            {
                return;
            }
            if (_Data.Count == 0)
            {
                return;
            }
            if (_MinProfileHour.Sfbase > _MaxProfileHour.Sfbase)
            {
                return;
            }
            if (_MinProfileHour.Sfmax > _MaxProfileHour.Sfmax)
            {
                return;
            }
            if (_MinProfileHour.Tmax > _MaxProfileHour.Tmax)
            {
                return;
            }
            if (_MinProfileHour.Tmin > _MaxProfileHour.Tmin)
            {
                return;
            }

            foreach (var v in _Data)
            {
                // Hr and PD are recomputed on every call, so rows added or edited since the last
                // call are tagged afresh. The per-hour fit selects rows only by these two fields.
                v.Hr = v.D.Hour;

                // The weekday mapping is the default, and a listed date replaces it; for example,
                // a Monday in the table is fitted with the holiday hours.
                v.PD = _ProfileDayOfWeek[v.D.DayOfWeek];

                ProfileDay pdx;
                if (_SpecialDays.TryGetValue(v.D.Date, out pdx))
                {
                    v.PD = pdx;
                }
            }

            foreach (var v in _DebietProfile.DayDefinitions)
            {
                for (int h = 0; h < 24; h++)
                {
                    Calculate(v, h);
                }
            }
        }

        #endregion

        #region implementation

        /// <summary>
        /// Fits one hour: it starts from the stored values, bounds them by the templates,
        /// optionally adds the sum constraint, minimises Residue and writes the result back into
        /// that ProfileHour.
        /// </summary>
        static void Calculate(ProfileDay profileday, int hr)
        {
            ProfileHour ph = profileday.Hours[hr];

            // The variable order is fixed as 0 Sfbase, 1 Tmax, 2 Sfmax, 3 Tmin. The bounds, the
            // constraint columns, Residue and the write-back all rely on it.
            double[] x = new double[] { ph.Sfbase, ph.TmaxAsCelsius, ph.Sfmax, ph.TminAsCelsius };

            alglib.minbleicstate state;
            // The f variant makes the solver differentiate Residue numerically with step 0.001,
            // which is why Residue supplies only a function value.
            alglib.minbleiccreatef(x, 0.001, out state);

            double[] bndl = new double[x.Length];
            double[] bndu = new double[x.Length];

            bndl[0] = _MinProfileHour.Sfbase; bndu[0] = _MaxProfileHour.Sfbase;
            bndl[1] = _MinProfileHour.TmaxAsCelsius; bndu[1] = _MaxProfileHour.TmaxAsCelsius;
            bndl[2] = _MinProfileHour.Sfmax; bndu[2] = _MaxProfileHour.Sfmax;
            bndl[3] = _MinProfileHour.TminAsCelsius; bndu[3] = _MaxProfileHour.TminAsCelsius;

            // prevent inadvertent single value input
            if (_MinProfileHour.Sfbase == _MaxProfileHour.Sfbase)
            {
                // Only one side is widened, so the other bound still holds. With the default
                // templates Tmin is -12 in both, so bndu[3] becomes -12 + 10000 = 9988 while
                // bndl[3] stays -12. Likewise Tmax 18 gives bndl[1] = 18 - 10000 = -9982.
                bndu[0] += 10000;
            }
            if (_MinProfileHour.TmaxAsCelsius == _MaxProfileHour.TmaxAsCelsius)
            {
                bndl[1] -= 10000;
            }
            if (_MinProfileHour.Sfmax == _MaxProfileHour.Sfmax)
            {
                bndl[2] -= 10000;
            }
            if (_MinProfileHour.TminAsCelsius == _MaxProfileHour.TminAsCelsius)
            {
                bndu[3] += 10000;
            }

            alglib.minbleicsetbc(state, bndl, bndu);

            if (_UseSumConstraint)
            {
                // One constraint row with five columns: coefficients for the four variables, then
                // the right-hand side. Columns 1 and 3 stay zero, so the temperatures in the
                // weights are the hour's starting values, not the trial ones.
                double[,] c = new double[1, x.Length + 1];
                int[] ct = new int[1];

                if (_SkipZeros)
                {
                    foreach (var dr in _Data.Where(dv => (dv.PD == profileday) && (dv.Hr == hr) && (dv.Q != 0)))
                    {
                        // Each row splits Peak between Sfmax and Sfbase according to where T lies
                        // between Tmin and Tmax, clamped to [0,1]. With Tmin -12, Tmax 18, T 3 and
                        // Peak 1000, both weights are 15/30, so 500 is added to each coefficient;
                        // at T -12 all 1000 goes to Sfmax.
                        c[0, 2] += _Peak * Math.Max(0, Math.Min(1, (ph.TmaxAsCelsius - dr.T) / (ph.Tmax.Kelvin - ph.Tmin.Kelvin)));
                        c[0, 0] += _Peak * Math.Max(0, Math.Min(1, (dr.T - ph.TminAsCelsius) / (ph.Tmax.Kelvin - ph.Tmin.Kelvin)));
                        c[0, x.Length] += dr.Q;
                    }
                }
                else
                {
                    foreach (var dr in _Data.Where(dv => (dv.PD == profileday) && (dv.Hr == hr)))
                    {
                        c[0, 2] += _Peak * Math.Max(0, Math.Min(1, (ph.TmaxAsCelsius - dr.T) / (ph.Tmax.Kelvin - ph.Tmin.Kelvin)));
                        c[0, 0] += _Peak * Math.Max(0, Math.Min(1, (dr.T - ph.TminAsCelsius) / (ph.Tmax.Kelvin - ph.Tmin.Kelvin)));
                        c[0, x.Length] += dr.Q;
                    }
                }

                // equal to target
                ct[0] = 00;
                // In ALGLIB a constraint type of 0 makes the row an equality, so the weighted
                // total must match the summed Q. With no matching rows the row reduces to 0 = 0.
                alglib.minbleicsetlc(state, c, ct);
            }

            // Inner and outer stopping thresholds, plus a cap of 100 iterations.
            alglib.minbleicsetinnercond(state, 0.00001, 0.00001, 0.00001);
            alglib.minbleicsetoutercond(state, 0.00001, 0.00001);
            alglib.minbleicsetmaxits(state, 100);

            // The day and hour travel as the solver's user object, so the static Residue can
            // select the same rows.
            alglib.minbleicoptimize(state, Residue, null, new Tuple<ProfileDay, int>(profileday, hr));

            alglib.minbleicreport report;
            // The solution replaces x and is written back whatever the report says.
            alglib.minbleicresults(state, out x, out report);

            // result in doubles...
            ph.Sfbase = x[0];
            ph.Tmax.Celsius = x[1];
            ph.Sfmax = x[2];
            ph.Tmin.Celsius = x[3];
        }


        /// <summary>
        /// Objective for one hour: the sum over matching rows of the absolute value of Q minus Peak
        /// times ph.Sf at the row's T. Here ph is a scratch ProfileHour built from the trial
        /// values, so the stored hour stays untouched during the search. With no matching rows the
        /// objective is 0 everywhere.
        /// </summary>
        static void Residue(double[] arg, ref double func, object profiledayhr)
        {
            var PD = (profiledayhr as Tuple<ProfileDay, int>).Item1;
            var hr = (profiledayhr as Tuple<ProfileDay, int>).Item2;

            ProfileHour ph = new ProfileHour(hr);

            ph.Sfbase = arg[0];
            ph.Tmax.Celsius = arg[1];
            ph.Sfmax = arg[2];
            ph.Tmin.Celsius = arg[3];
            if (_SkipZeros)
            {
                func = _Data.Where(dvs => (dvs.PD == PD) && (dvs.Hr == hr) && (dvs.Q != 0)).Sum(dv =>
                          Math.Abs(dv.Q - ph.Sf(new Temperature() { Celsius = dv.T }) * _Peak));
            }
            else
            {
                func = _Data.Where(dvs => (dvs.PD == PD) && (dvs.Hr == hr)).Sum(dv =>
                          Math.Abs(dv.Q - ph.Sf(new Temperature() { Celsius = dv.T }) * _Peak));
            }
        }
        /// <summary>
        /// Backing fields for the two flags. Like all other state here they are static, and both
        /// default to false.
        /// </summary>
        static bool _UseSumConstraint = false;
        static bool _SkipZeros = false;
        #endregion
    }
}
