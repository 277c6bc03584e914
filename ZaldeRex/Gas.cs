namespace ZaldeRex
{
    /// <summary>
    /// Gas properties: density (kg/m3 at reference conditions), viscosity, compressibility Z, heat
    /// capacity Cp, isentropic exponent K and calorific value Hi (MJ/m3).
    /// </summary>
    public class Gas : NotifyPropertyChanges, IGas
    {
        private int _idx;
        public int Idx { get => _idx; set => SetProperty(ref _idx, value); }

        private string _name = string.Empty;
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        private double _dens;
        public double Dens { get => _dens; set => SetProperty(ref _dens, value); }

        private double _visc;
        public double Visc { get => _visc; set => SetProperty(ref _visc, value); }

        private double _z;
        public double Z { get => _z; set => SetProperty(ref _z, value); }

        private double _cp;
        public double Cp { get => _cp; set => SetProperty(ref _cp, value); }

        private double _k;
        public double K { get => _k; set => SetProperty(ref _k, value); }

        private double _hi;
        public double Hi { get => _hi; set => SetProperty(ref _hi, value); }

        private double _pref_Pa;
        public double Pref_Pa { get => _pref_Pa; set => SetProperty(ref _pref_Pa, value); }

        private double _tref_K;
        public double Tref_K { get => _tref_K; set => SetProperty(ref _tref_K, value); }

        /// <summary>
        /// True when every physical property is equal; Idx and Name are not compared.
        /// </summary>
        public bool EqualGasProperties(IGas gas)
            => gas != null && Dens == gas.Dens && Visc == gas.Visc && Z == gas.Z && Cp == gas.Cp && K == gas.K
               && Hi == gas.Hi && Pref_Pa == gas.Pref_Pa && Tref_K == gas.Tref_K;

        /// <summary>
        /// Gases are equal by their properties, so a grid finds a similar gas among its own.
        /// </summary>
        public override bool Equals(object obj) => obj is IGas gas && EqualGasProperties(gas);

        public override int GetHashCode() => HashCode.Combine(Dens, Visc, Z, Cp, K, Hi, Pref_Pa, Tref_K);

        public Gas DeepClone() => (Gas)MemberwiseClone();

        public override string ToString() => Name;
    }
}
