using ZaldeRex.Model.GeoObjects;
using ZaldeRex.Model.PhysicalObjects;
using System;

namespace ZaldeRex
{
    /// <summary>
    /// Options for the capacity calculation.
    /// </summary>
    public class CapacityOptions : NotifyPropertyChanges, ICapacityOptions
    {
        private bool _useHeight;
        private double _refHeight_m;
        private bool _useRegulators;
        private bool _useStationLimits;
        private bool _useProjected;
        private bool _useExternalDemand;
        private bool _useExternalPressure;
        /// <summary>
        /// These initial values are the defaults for an object made with new.
        /// CapacityOptionsBuilder.UseDefaults sets the same values and must be changed along with
        /// them.
        /// </summary>
        private bool _useAllSubgrids = true;
        private double _dayTemperature_Celsius = -12;
        private double _gasTemperature_Celsius = 10;
        /// <summary>
        /// Each instance builds its own default gas, so instances do not share one gas object.
        /// </summary>
        private IGas _defaultGas = new GasBuilder().UseDefaultGas().Build();
        private double _accuracy = 0.01;
        private double _profileTolerance_m = 40;
        private double _connectivityTolerance_m = 0.1;
        private eCoordinateSystem _cS = eCoordinateSystem.EPSG28992;
        /// <summary>
        /// DateTime.MinValue stands for no calculation hour set.
        /// </summary>
        private DateTime _dateTime = DateTime.MinValue;

        public CapacityOptions()
        {
        }

        /// <summary>
        /// Return a deep copy
        /// </summary>
        internal ICapacityOptions DeepClone()
        {
            // MemberwiseClone copies every value field. The only reference field is the gas, so
            // that is the only one cloned by hand. PropertyChanged subscribers are copied
            // shallowly along with the rest.
            var clone = (CapacityOptions)MemberwiseClone();
            // The cast assumes the gas is a Gas. A different IGas implementation makes this throw
            // InvalidCastException, and a null gas stays null.
            clone._defaultGas = ((Gas?)_defaultGas)?.DeepClone();
            return clone;
        }
        /// <summary>
        /// set to use all subgrids or only the active subgrid
        /// true: use all subgrids
        /// false: use only current subgrid
        /// </summary>
        public bool UseAllSubgrids
        {
            get { return _useAllSubgrids; }
            // SetProperty is used for every property so that bound views are told about changes.
            set { SetProperty(ref _useAllSubgrids, value); }
        }

        /// <summary>
        /// true: use height difference in pipelines
        /// </summary>
        public bool UseHeight
        {
            get { return _useHeight; }
            set { SetProperty(ref _useHeight, value); }
        }

        /// <summary>
        /// Reference height (bovenkant zand) in meters, where all profile consumers have zero height.
        /// Is used only if UseHeight==true
        /// </summary>
        public double RefHeight_m
        {
            get { return _refHeight_m; }
            // Has no effect on the calculation unless UseHeight is true.
            set { SetProperty(ref _refHeight_m, value); }
        }
      
        /// <summary>
        /// Regulators are used during calculation.
        /// </summary>
        public bool UseRegulators
        {
            get { return _useRegulators; }
            set { SetProperty(ref _useRegulators, value); }
        }

        /// <summary>
        /// Limits at the Stations are used during calculation
        /// </summary>
        public bool UseStationLimits
        {
            get { return _useStationLimits; }
            set { SetProperty(ref _useStationLimits, value); }
        }
      
        /// <summary>
        /// Must the capacity study take into account the profile projected over the grid geometry.
        /// When set to false, a projection to a plane is used.
        /// (!) This is not operational.
        /// </summary>
        public bool UseProjected
        {
            get { return _useProjected; }
            set { SetProperty(ref _useProjected, value); }
        }

        /// <summary>
        /// Use max demand (at full cold) in the profiles for ExternaldDemand
        /// </summary>
        public bool UseExternalDemand
        {
            get { return _useExternalDemand; }
            set { SetProperty(ref _useExternalDemand, value); }
        }


        /// <summary>
        /// Use min pressure (at full cold) in the profiles for ExternalPressure
        /// </summary>
        public bool UseExternalPressure
        {
            get { return _useExternalPressure; }
            set { SetProperty(ref _useExternalPressure, value); }
        }

        /// <summary>
        /// Temperature in Celsius °C during day
        /// </summary>
        public double DayTemperature_Celsius
        {
            get { return _dayTemperature_Celsius; }
            set { SetProperty(ref _dayTemperature_Celsius, value); }
        }

        /// <summary>
        /// Temperature of the gas in Celsius °C during whole day
        /// Used to calculate density of gas.
        /// </summary>
        public double GasTemperature_Celsius
        {
            get { return _gasTemperature_Celsius; }
            set { SetProperty(ref _gasTemperature_Celsius, value); }
        }

        /// <summary>
        /// Default natural gas
        /// </summary>
        public IGas DefaultGas
        {
            get { return _defaultGas; }
            // Replaces the gas reference. The gas object passed in is not copied here.
            set { SetProperty(ref _defaultGas, value); }
        }

        /// <summary>
        /// Required accuracy of the result
        /// </summary>
        public double Accuracy
        {
            get { return _accuracy; }
            set { SetProperty(ref _accuracy, value); }
        }

        /// <summary>
        /// Profile tolerance (offset from point where profile was measured)
        /// </summary>
        public double ProfileTolerance_m
        {
            get { return _profileTolerance_m; }
            set { SetProperty(ref _profileTolerance_m, value); }
        }

        /// <summary>
        /// Tolerance (offset) for determination whether two pipelines are connected
        /// </summary>
        public double ConnectivityTolerance_m
        {
            get { return _connectivityTolerance_m; }
            // Given in metres. Conversion tolerances are in millimetres, so callers must convert
            // between the two.
            set { SetProperty(ref _connectivityTolerance_m, value); }
        }

        /// <summary>
        /// Default Coordinate System (CS)
        /// </summary>
        public eCoordinateSystem CS
        {
            get { return _cS; }
            // Changing this does not convert objects that already exist. The bounds code converts
            // to the CS it is given.
            set { SetProperty(ref _cS, value); }
        }

        /// <summary>
        /// Hour of day for calculation
        /// </summary>
        public DateTime DateTime
        {
            get { return _dateTime; }
            set { SetProperty(ref _dateTime, value); }
        }
    }
}
