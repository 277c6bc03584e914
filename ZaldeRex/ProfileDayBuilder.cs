/*
 * Builds ProfileDay objects holding an index, an id and a collection of hour entries.
 * CreateDefault fills 24 hours from the per-hour tables of ProfileHourBuilder, CreateWithProfile
 * fills 24 hours with the same given factors and temperature limits in every hour, and Build
 * copies the hour entries into a fresh collection for each day it returns.
 */
using System.Collections.ObjectModel;

namespace ZaldeRex
{
    /// <summary>
    /// A profileDay builder
    /// </summary>
    public sealed class ProfileDayBuilder
    {
        private int _idx;

        private ObservableCollection<IProfileHour> _hours;

        private string _id;

        private ProfileDayBuilder()
        {
            // Prevent instantiation of this builder
            _id = string.Empty;
            _hours = new ObservableCollection<IProfileHour>();
        }

        public static ProfileDayBuilder CreateDefault()
        {
            ProfileDayBuilder builder = new ProfileDayBuilder();
            builder.UseDefaults();
            return builder;
        }

        /// <summary>
        /// Each hour calls WithHour before the other setters, because WithHour loads the table
        /// factors and would otherwise overwrite sfbase and sfmax; the id stays empty and the index
        /// 0.
        /// </summary>
        public static ProfileDayBuilder CreateWithProfile(double sfbase, double sfmax, double tmin, double tmax) {
            ProfileDayBuilder builder = new ProfileDayBuilder();
            for (int i = 0; i < 24; i++)
            {
                var hour = ProfileHourBuilder.CreateDefault()
                                                .WithHour(i)
                                                .WithSfbase(sfbase)
                                                .WithSfmax(sfmax)
                                                .WithTminCelsius(tmin)
                                                .WithTmaxCelsius(tmax)
                                             .Build();
                builder._hours.Add(hour);
            }
            return builder;
        }

        public static ProfileDayBuilder CreateEmpty()
        {
            return new ProfileDayBuilder().Reset();
        }

        public ProfileDay Build()
        {
            ProfileDay profile = new ProfileDay();
            profile.Idx = _idx;
            profile.Id = _id;
            // A new collection per build keeps later WithHours or Reset calls from changing a
            // built day, though the hour objects themselves are shared between days built from one
            // builder.
            var hours = new ObservableCollection<IProfileHour>();
            foreach (var hr in _hours)
            {
                hours.Add(hr);
            }

            profile.Hours = hours;

            return profile;
        }

        public ProfileDayBuilder Reset()
        {
            _id = string.Empty;
            _hours = new ObservableCollection<IProfileHour>();
            _idx = 0;
            return this;
        }

        /// <summary>
        /// Private and reached only through CreateDefault; each hour keeps the table factors loaded
        /// by WithHour, and the index is left untouched.
        /// </summary>
        private ProfileDayBuilder UseDefaults()
        {
            _id = "DEFAULT";
            _hours.Clear();
            for (int i = 0; i < 24; i++)
            {
                IProfileHour hour = ProfileHourBuilder.CreateDefault()
                                                      .WithHour(i)
                                                      .Build();
                _hours.Add(hour);
            }

            return this;
        }

        /// <summary>
        /// Copies items into the builder's collection rather than keeping the argument; a null
        /// argument makes the foreach throw.
        /// </summary>
        public ProfileDayBuilder WithHours(ObservableCollection<IProfileHour> hours)
        {
            _hours.Clear();
            foreach (var item in hours) {
                _hours.Add(item);
            }
            return this;
        }

        public ProfileDayBuilder WithIdx(int idx)
        {
            _idx = idx;
            return this;
        }

        public ProfileDayBuilder WithId(string id) {
            _id = id;
            return this;
        }
    }
}
