/*
 * Two temperature-dependent demand definitions that a sub-grid holds: the large-customer one gives
 * a factor on peak demand, and the small-customer one gives a flow in m3/h. Both interpolate
 * linearly between a value at Tmin_Celsius and one at Tmax_Celsius. Both carry a Parent sub-grid
 * and an Idx, and their DeepClone copies every field memberwise and then points the copy at the
 * new sub-grid.
 */
using System.Linq;

namespace ZaldeRex
{
    /// <summary>
    /// Factor of a large customer's peak demand by temperature: Sfmax at or below Tmin, Sfbase at
    /// or above Tmax, linear in between.
    /// </summary>
    public class LargeCustomerDefinition : NotifyPropertyChanges, ILargeCustomerDefinition
    {
        private ISubGrid _parent;
        public ISubGrid Parent { get => _parent; set => SetProperty(ref _parent, value); }

        private int _idx;
        public int Idx { get => _idx; set => SetProperty(ref _idx, value); }

        private string _name = string.Empty;
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        private double _sfmax = 1.0;
        public double Sfmax { get => _sfmax; set => SetProperty(ref _sfmax, value); }

        private double _sfbase = 0.1;
        public double Sfbase { get => _sfbase; set => SetProperty(ref _sfbase, value); }

        private double _tmin_Celsius = -12;
        public double Tmin_Celsius { get => _tmin_Celsius; set => SetProperty(ref _tmin_Celsius, value); }

        private double _tmax_Celsius = 18;
        public double Tmax_Celsius { get => _tmax_Celsius; set => SetProperty(ref _tmax_Celsius, value); }

        public double Sf(double t_Celsius)
        {
            // Clamping t into [Tmin, Tmax] before interpolating is what makes Sf return Sfmax at
            // or below Tmin and Sfbase at or above Tmax.
            double t = Math.Max(Tmin_Celsius, Math.Min(Tmax_Celsius, t_Celsius));
            // With the defaults and t = 3 °C, the fraction is (3 + 12) / (18 + 12) = 0.5, so Sf =
            // 1.0 - (1.0 - 0.1) * 0.5 = 0.55.
            return Sfmax - (Sfmax - Sfbase) * (t - Tmin_Celsius) / (Tmax_Celsius - Tmin_Celsius);
        }

        public LargeCustomerDefinition DeepClone(ISubGrid parent)
        {
            // The memberwise copy keeps Name, Idx and all numbers; only the parent reference is
            // replaced.
            var clone = (LargeCustomerDefinition)MemberwiseClone();
            clone._parent = parent;
            return clone;
        }

        public override string ToString() => Name;
    }

    /// <summary>
    /// Demand of one small customer by temperature: Qmax_m3h below Tmin, Qbase_m3h above Tmax,
    /// linear in between.
    /// </summary>
    public class SmallCustomerDefinition : NotifyPropertyChanges, ISmallCustomerDefinition
    {
        private ISubGrid _parent;
        public ISubGrid Parent { get => _parent; set => SetProperty(ref _parent, value); }

        private int _idx;
        public int Idx { get => _idx; set => SetProperty(ref _idx, value); }

        private string _name = string.Empty;
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        private double _qmax_m3h = 1.0;
        public double Qmax_m3h { get => _qmax_m3h; set => SetProperty(ref _qmax_m3h, value); }

        private double _qbase_m3h = 0.1;
        public double Qbase_m3h { get => _qbase_m3h; set => SetProperty(ref _qbase_m3h, value); }

        private double _tmin_Celsius = -12;
        public double Tmin_Celsius { get => _tmin_Celsius; set => SetProperty(ref _tmin_Celsius, value); }

        private double _tmax_Celsius = 18;
        public double Tmax_Celsius { get => _tmax_Celsius; set => SetProperty(ref _tmax_Celsius, value); }

        private double _emax_kW = 1.0;
        public double Emax_kW { get => _emax_kW; set => SetProperty(ref _emax_kW, value); }

        private double _ebase_kW = 0.1;
        public double Ebase_kW { get => _ebase_kW; set => SetProperty(ref _ebase_kW, value); }

        private IProfile _flowProfile;
        public IProfile FlowProfile { get => _flowProfile; set => SetProperty(ref _flowProfile, value); }

        public double Q(double t_Celsius)
        {
            // At exactly Tmin or Tmax the linear formula gives Qmax_m3h or Qbase_m3h, so the
            // strict comparisons agree with the interpolation at the edges.
            if (t_Celsius < Tmin_Celsius) return Qmax_m3h;
            if (t_Celsius > Tmax_Celsius) return Qbase_m3h;
            // With the defaults and t = 3 °C, Q = 1.0 - 0.5 * (1.0 - 0.1) = 0.55 m3/h; Emax_kW and
            // Ebase_kW take no part here.
            return Qmax_m3h - (t_Celsius - Tmin_Celsius) / (Tmax_Celsius - Tmin_Celsius) * (Qmax_m3h - Qbase_m3h);
        }

        /// <summary>
        /// The clone's flow profile is the parent's profile of the same Idx.
        /// </summary>
        public SmallCustomerDefinition DeepClone(ISubGrid parent)
        {
            // After MemberwiseClone, the clone still points at the source grid's profile, so the
            // lines below re-point it to the profile of the new parent.
            var clone = (SmallCustomerDefinition)MemberwiseClone();
            clone._parent = parent;
            // When parent is null, or it has no profile with that Idx, the clone's FlowProfile
            // ends up null.
            if (_flowProfile != null)
                clone._flowProfile = parent?.FlowProfiles.FirstOrDefault(p => p.Idx == _flowProfile.Idx);
            return clone;
        }

        public override string ToString() => Name;
    }
}
