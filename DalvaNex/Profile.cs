/*
 * Holds a consumption profile either as day definitions of hourly shape values or as a flat list
 * of dated values, and turns it into flows. UseDays picks the mode: Consumption and HourCount read
 * Days by day of year and hour, while list mode looks values up by timestamp within 29 minutes.
 * SfHr lists per-hour temperature and shape-factor pairs, taking temperatures from climate data, a
 * yearly series or the capacity options reached through Parent.Parent. GetByLET and FindByUTC
 * share one cached hit. CopyTo makes the deep copy the subclasses' Clone methods rely on, and the
 * static helpers keep names unique regardless of case.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalvaNex
{
    public abstract class Profile
    {
        public Int32 idx = 0;
        private SubGrid _parent;
        /// <summary>
        /// Last value found by GetByLET or FindByUTC; each checks it against its own timestamp
        /// field before scanning the list.
        /// </summary>
        private ProfileValue _mostrecent;
        private List<ProfileDay> _DayDefinitions = new List<ProfileDay>();
        /// <summary>
        /// Entries are references to items of _DayDefinitions, one per calendar day; CopyTo relies
        /// on every entry being found there.
        /// </summary>
        private List<ProfileDay> _Days = new List<ProfileDay>();
        protected String _name = Properties.Messages.Profile_01;

        private List<ProfileValue> _profileValues = new List<ProfileValue>();
        /// <summary>
        /// Divisor on a yearly volume in day mode and multiplier on a peak flow in list mode; see
        /// Consumption.
        /// </summary>
        private double _inverseFactor = 1428.5714285714287d;

        public Profile()
        {
            UseDays = true;
        }

        public SubGrid Parent {
            get { return _parent; }
            set { _parent = value; }
        }
        public bool UseDays
        {
            get;
            set;
        }
        public List<ProfileDay> DayDefinitions { get { return _DayDefinitions; } }
        public List<ProfileDay> Days { get { return _Days; } }
        public String name
        {
            get { return _name; }
            set { _name = value; }
        }
        public List<ProfileValue> profileValues
        {
            get { return _profileValues; }
            set { _profileValues = value; }
        }
        public double InverseFactor
        {
            get { return _inverseFactor; }
            set { _inverseFactor = value; }
        }

        public int HourCount
        {
            // In day mode each day counts 24 hours, so 365 days give 8760.
            get { return (UseDays ? 24 * _Days.Count : _profileValues.Count); }
        }

        public override String ToString()
        {
            return name;
        }


        public List<Tuple<double,double>> SfHr()
        {
            System.Collections.Generic.List<Tuple<double, double>> sfhr = new System.Collections.Generic.List<Tuple<double, double>>(Days.Count * 24);
            // Every hour uses the same fixed day temperature from the capacity options of the
            // parent's parent.
            var temperature = Parent.Parent.CapacityOptions.DayTemperature;
            int deb_dag = 0;
            Days.ForEach(day =>
            {
                deb_dag++;
                day.Hours.ForEach(hour =>
                {
                    sfhr.Add(new Tuple<double, double>(temperature.Celsius, hour.Sf(temperature)));
                });
            });
            return sfhr;
        }

        public List<Tuple<double, double>> SfHr(CML.ClimateDataType Climate, List<YearTemperatureValue> YearTV)
        {
            // With neither source given, this falls back to the fixed day temperature.
            if (Climate==null && YearTV == null)
            {
                return SfHr();
            }
            List<Tuple<double,double>> sfhr = new List<Tuple<double, double>>(Days.Count * 24);
            Temperature temperature;
            var defaultTemperature = Parent.Parent.CapacityOptions.DayTemperature;
            int deb_dag = 0;
            Days.ForEach(day =>
            {
                if (Climate!=null)
                {
                    // Samples climate data at the midpoint of this day, spread over 364 days; with
                    // 365 days, day 0 maps to 364*0.5/365, about 0.4986 days.
                    temperature = Climate.Tday(TimeSpan.FromDays(364 * (deb_dag + 0.5) / Days.Count));
                } else
                if (YearTV!=null && YearTV.Count==Days.Count)
                {
                    // A series with exactly one entry per day gives each day its own temperature.
                    temperature = YearTV[deb_dag].Temperature;
                }
                else
                {
                    // A YearTV whose count differs from the number of days is read cyclically. The
                    // index is day times 24 plus hour, so each day reads its own 24 entries.
                    if (YearTV != null)
                    {
                        int deb_hr_2 = 0;
                        day.Hours.ForEach(hour =>
                        {
                            temperature = YearTV[(deb_dag * 24 + deb_hr_2) % YearTV.Count].Temperature;
                            deb_hr_2++;
                            sfhr.Add(new Tuple<double, double>(temperature.Celsius, hour.Sf(temperature)));
                        });
                        deb_dag++;
                        return;
                    }
                    // With neither climate data nor a series, every hour of this day uses the
                    // default.
                    temperature = defaultTemperature;
                }
                // Incremented before the hours loop, which only reads the temperature chosen
                // above.
                deb_dag++;
                day.Hours.ForEach(hour =>
                {
                    sfhr.Add(new Tuple<double, double>(temperature.Celsius, hour.Sf(temperature)));
                });
            });
            return sfhr;
        }

        public static int CompareProfileByName(Profile p1, Profile p2)
        {
            // Two nulls compare equal; a null first argument sorts before a non-null one.
            if (p1 == null)
            {
                return p2 == null ? 0: -1;
            }
            if (p2 == null)
            {
                return -1;
            }
            // Names compare case-insensitively.
            return String.Compare(p1.name, p2.name, true);
        }


        public ProfileValue GetByLET(DateTime dt)
        {
            ProfileValue pv;
            // Checking the cached hit first skips the linear scan when consecutive calls ask for
            // nearby times.
            if (_mostrecent != null)
            {
                var span = dt - _mostrecent.dateLET;
                span = span.Duration();
                // A value matches any time less than 29 minutes before or after its timestamp.
                if (span.TotalMinutes < 29)
                {
                    return _mostrecent;
                }
            }
            // Find returns the first match in list order, or null; a miss leaves the cache
            // untouched.
            pv = _profileValues.Find(delegate(ProfileValue P)
            {
                var span = dt - P.dateLET;
                span = span.Duration();
                return span.TotalMinutes < 29;
            });
            if (pv != null) { _mostrecent = pv; }
            return pv;
        }

        public ProfileValue FindByUTC(DateTime dt)
        {
            ProfileValue pv;
            if (_mostrecent != null)
            {
                var span = dt - _mostrecent.dateUTC;
                span = span.Duration();
                if (span.TotalMinutes < 29)
                {
                    return _mostrecent;
                }
            }
            pv = _profileValues.Find(delegate(ProfileValue P)
            {
                var span = dt - P.dateUTC;
                span = span.Duration();
                return span.TotalMinutes < 29;
            });
            if (pv != null) { _mostrecent = pv; }
            return pv;
        }

        public double Sf(DateTime dt, Temperature t)
        {
            // A peak of 1 m3/h makes Consumption return the bare factor in day mode; in list mode
            // the result is also multiplied by InverseFactor.
            return this.Consumption(dt, t, new Flow(), new Flow { m3h = 1 }).m3h;
        }


        public Flow Consumption(DateTime dt, Temperature t, Flow syc, Flow peak)
        {
            double output = 0;
            ProfileValue pv = null;
            if (this.UseDays)
            {
                // Requires Days to hold at least DayOfYear entries, e.g. 366 for 31 December of a
                // leap year, and each day an hour entry for dt.Hour.
                ProfileDay day = Days[dt.DayOfYear - 1];
                ProfileHour hour = day.Hours[dt.Hour];
                // The passed temperature is replaced by the fixed day temperature when the grid
                // settings ask for default day temperatures.
                if (Parent.Parent.GreenPlusSettings.UseDefaultDayTemperatures)
                {
                    t = Parent.Parent.CapacityOptions.DayTemperature;
                }
                output = hour.Sf(t);
                // A zero peak scales by yearly volume: with the default factor, 10000 m3/y gives a
                // multiplier of about 7.
                if (peak.m3h == 0)
                {
                    output *= syc.m3y / _inverseFactor;
                }
                else
                {
                    output *= peak.m3h;
                }
            }
            else
            {
                // In list mode, no value within 29 minutes leaves the flow at zero.
                pv = this.FindByUTC(dt);
                if (pv != null)
                {
                    // A base part plus a part growing linearly below tst: top 0.2, tst 18, rer 0.1
                    // at 10 °C gives 0.2 + 8 × 0.1 = 1.0.
                    output = pv.top + Math.Max(0, pv.tst - t.Celsius) * pv.rer;
                    if (peak.m3h == 0)
                    {
                        output *= syc.m3y;
                    }
                    else
                    {
                        // Here the factor multiplies, mirroring the division applied in day mode.
                        output *= peak.m3h * _inverseFactor;
                    }
                }
            }
            return new Flow { m3h = output };
        }
        public void CopyTo(Profile destination)
        {
            //maak nieuwe lijstjes aan en duw die in.
            //maar alle items zijn references zodat dit overal aangepast zou moeten worden bij de gekopieerde versie

            List<ProfileValue> newPV = new List<ProfileValue>(this._profileValues.Count);
            // Each value and day definition is replaced by its Clone result in new lists.
            this._profileValues.ForEach(item => {
                newPV.Add(item.Clone());
            });

            List<ProfileDay> newDD = new List<ProfileDay>(this._DayDefinitions.Count);
            this._DayDefinitions.ForEach(item => {
                newDD.Add(item.Clone());
            });

            List<ProfileDay> newDA = new List<ProfileDay>(this._Days.Count);
            // Days are remapped by position in DayDefinitions so the copy's days point at the
            // cloned definitions and keep the same sharing; a day missing from DayDefinitions
            // gives index -1 and the indexer throws.
            this._Days.ForEach(d =>
            {
                int idx = this._DayDefinitions.IndexOf(d);
                newDA.Add(newDD[idx]);
            });

            
            destination._name = this._name;
            destination.idx = this.idx;
            // Parent is shared rather than cloned, and the lookup cache is not copied.
            destination.Parent = this.Parent;
            destination.UseDays = this.UseDays;
            destination._profileValues = newPV;
            destination._DayDefinitions = newDD;
            destination._Days = newDA;
            destination._inverseFactor = this._inverseFactor;

        }

        /// <summary>
        /// Returns true if a profile with this name already exists.
        /// </summary>
        public static bool NameExists<T>(String name,IEnumerable<T> profiles) where T : Profile
        {
            // Comparison uses the current culture and ignores case; an empty sequence yields
            // false.
            foreach (T profile in profiles)
            {
                if (profile.name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a unique name based upon the name passed in.
        /// </summary>
        public static String GenerateUniqueName<T>(String name, IEnumerable<T> profiles) where T : Profile
        {
            String result = name;
            int idx = 1;
            // Suffixes count up from 1 until one is unused: if "Base" and "Base (1)" exist, the
            // result is "Base (2)"; a free name is returned unchanged.
            while (NameExists<T>(result, profiles))
            {
                result = String.Format("{0} ({1})", name, idx++);
            }
            return result;
        }
    }
}
