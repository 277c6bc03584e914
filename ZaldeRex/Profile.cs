using System.Collections.Generic;
using System.Linq;

namespace ZaldeRex
{
    /// <summary>
    /// Base of the time profiles. With UseDays the factor comes from Days (one entry per day of the
    /// year, repeated), otherwise from the dated ProfileValues.
    /// </summary>
    public abstract class Profile : NotifyPropertyChanges, IProfile
    {
        private string _name = string.Empty;
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        private ISubGrid _parent;
        public ISubGrid Parent { get => _parent; set => SetProperty(ref _parent, value); }

        private bool _useDays = true;
        public bool UseDays { get => _useDays; set => SetProperty(ref _useDays, value); }

        private int _idx;
        public int Idx { get => _idx; set => SetProperty(ref _idx, value); }

        public IList<IProfileDay> Days { get; set; } = new List<IProfileDay>();

        public IList<IProfileDay> DayDefinitions { get; set; } = new List<IProfileDay>();

        public IList<IProfileValue> ProfileValues { get; set; } = new List<IProfileValue>();

        /// <summary>
        /// Hours of use a year: a yearly volume divided by it gives the peak hourly flow.
        /// </summary>
        public double InverseFactor { get; set; } = 1428.5714285714287d;

        public int HourCount => UseDays ? 24 * Days.Count : ProfileValues.Count;

        public abstract double Sf(DateTime dt, double t_Celsius);

        public abstract IProfile DeepClone(ISubGrid parent);

        /// <summary>
        /// Days refer to day definitions; the clone's days refer to the clone's definitions.
        /// </summary>
        protected void CopyDays(Profile clone)
        {
            CopyDayDefinitions(clone);
            clone.Days = Days.Select(d => DayDefinitions.IndexOf(d) is int i && i >= 0 ? clone.DayDefinitions[i] : ((ProfileDay)d).DeepClone()).ToList();
        }

        protected void CopyDayDefinitions(Profile clone)
        {
            // Done once, so CopyDays and CopyDayDefinitions may both be called.
            if (clone.DayDefinitions == DayDefinitions)
                clone.DayDefinitions = DayDefinitions.Select(d => (IProfileDay)((ProfileDay)d).DeepClone()).ToList();
        }

        protected void CopyProfileValues(Profile clone)
        {
            clone.ProfileValues = ProfileValues.Select(v => (IProfileValue)((ProfileValue)v).DeepClone()).ToList();
        }

        public override string ToString() => Name;
    }

    public class ProfileDay : NotifyPropertyChanges, IProfileDay
    {
        private string _id = string.Empty;
        public string Id { get => _id; set => SetProperty(ref _id, value); }

        public IList<IProfileHour> Hours { get; set; } = new List<IProfileHour>();

        private int _idx;
        public int Idx { get => _idx; set => SetProperty(ref _idx, value); }

        public ProfileDay DeepClone()
        {
            var clone = (ProfileDay)MemberwiseClone();
            clone.Hours = Hours.Select(h => (IProfileHour)((ProfileHour)h).DeepClone()).ToList();
            return clone;
        }

        public override string ToString() => Id;
    }

    public class ProfileHour : NotifyPropertyChanges, IProfileHour
    {
        public ProfileHour(int hr)
        {
            _hr = hr;
        }

        private int _hr;
        public int Hr { get => _hr; set => SetProperty(ref _hr, value); }

        private double _sfmax;
        public double Sfmax { get => _sfmax; set => SetProperty(ref _sfmax, value); }

        private double _sfbase;
        public double Sfbase { get => _sfbase; set => SetProperty(ref _sfbase, value); }

        private double _tmin_Celsius = -12;
        public double Tmin_Celsius { get => _tmin_Celsius; set => SetProperty(ref _tmin_Celsius, value); }

        private double _tmax_Celsius = 18;
        public double Tmax_Celsius { get => _tmax_Celsius; set => SetProperty(ref _tmax_Celsius, value); }

        /// <summary>
        /// Sfmax at or below Tmin, Sfbase at or above Tmax, linear in between.
        /// </summary>
        public double Sf(double t_Celsius)
            => Sfbase + (Sfmax - Sfbase) * Math.Max(0d, Math.Min(1d, (Tmax_Celsius - t_Celsius) / (Tmax_Celsius - Tmin_Celsius)));

        public ProfileHour DeepClone() => (ProfileHour)MemberwiseClone();
    }

    /// <summary>
    /// One dated value of a profile: top is the factor at or above the temperature tst, rer the
    /// rise per degree below it.
    /// </summary>
    public class ProfileValue : IProfileValue
    {
        public double rer { get; set; }
        public double tst { get; set; }
        public double top { get; set; }

        private DateTime _dateUTC;
        public DateTime dateUTC
        {
            get => _dateUTC;
            set { _dateUTC = value; dateLET = value.ToLocalTime(); }
        }

        /// <summary>
        /// Local time of dateUTC.
        /// </summary>
        public DateTime dateLET { get; private set; }

        public ProfileValue DeepClone() => (ProfileValue)MemberwiseClone();
    }
}
