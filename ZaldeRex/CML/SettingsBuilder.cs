/*
 * Builds a CML.Settings through chained calls on one instance created in the constructor. The
 * Settings constructor already sets defaults, so a builder used without UseDefaults starts from
 * those values. UseDefaults then rewrites every property, replacing the default mains, stations,
 * climate and capacity objects with new ones. The With methods validate nothing, and a later call
 * overwrites an earlier one, including values set by UseDefaults.
 */
namespace ZaldeRex.CML
{
    public sealed class SettingsBuilder
    {
        private readonly CML.Settings _instance;

        public SettingsBuilder()
        {
            this._instance = new CML.Settings();
        }

        public SettingsBuilder
        UseDefaults()
        {
            // Compared with the Settings constructor, this preset sets Comments to "Default
            // settings", turns UseTemperatureTails off and sets Diameter_m to 0.1 instead of 0.0;
            // every other value matches.
            this._instance.Comments = "Default settings";
            this._instance.UseStations = true;
            this._instance.UseMains = true;
            this._instance.UseClimate = true;
            this._instance.UseDefaultStations = true;
            this._instance.UseDefaultMains = true;
            this._instance.UseDefaultClimate = true;
            this._instance.UseStationModel = false;
            this._instance.UseIterativeCutoff = false;
            this._instance.UseMainSampling = false;
            this._instance.UseTemperatureTails = false;
            this._instance.Diameter_m = 0.1;
            this._instance.Lmin_m = 10.0;
            this._instance.Linterval_m = 200.0;
            this._instance.FirstWeek = 0;
            // Nweeks is read when UseDefaults runs, which gives 259 with the default of 260 weeks.
            this._instance.LastWeek = CML.Nweeks - 1;
            this._instance.LowerTemperature_Celsius = -12.0;
            this._instance.UpperTemperature_Celsius = 18.0;
            this._instance.TemperatureIntervals = 17;
            this._instance.DefaultHighPressureMains = new MainDataTypeBuilder().UseDefaults().Build();
            this._instance.DefaultLowPressureMains = new MainDataTypeBuilder().
                UseDefaults().
                WithDownTime(System.TimeSpan.FromHours(2.0)).
                Build();
            this._instance.DefaultStations = new StationDataTypeBuilder().UseDefaults().Build();
            this._instance.DefaultClimate = new ClimateDataTypeBuilder().UseDeBilt().Build(); 
            this._instance.CapacitySettings = new CapacityOptionsBuilder().UseDefaults().Build();
            return this;
        }

        public SettingsBuilder
        WithComments(string comments)
        {
            this._instance.Comments = comments;
            return this;
        }

        public SettingsBuilder
        WithUseStations(bool value)
        {
            this._instance.UseStations = value;
            return this;
        }

        public SettingsBuilder
        WithUseMains(bool value)
        {
            this._instance.UseMains = value;
            return this;
        }

        public SettingsBuilder
        WithUseClimate(bool value)
        {
            this._instance.UseClimate = value;
            return this;
        }

        public SettingsBuilder
        WithUseDefaultStations(bool value)
        {
            this._instance.UseDefaultStations = value;
            return this;
        }

        public SettingsBuilder
        WithUseDefaultMains(bool value)
        {
            this._instance.UseDefaultMains = value;
            return this;
        }

        public SettingsBuilder
        WithUseDefaultClimate(bool value)
        {
            this._instance.UseDefaultClimate = value;
            return this;
        }

        public SettingsBuilder
        WithUseStationModel(bool value)
        {
            this._instance.UseStationModel = value;
            return this;
        }

        public SettingsBuilder
        WithUseIterativeCutoff(bool value)
        {
            this._instance.UseIterativeCutoff = value;
            return this;
        }

        public SettingsBuilder
        WithUseMainSampling(bool value)
        {
            this._instance.UseMainSampling = value;
            return this;
        }

        public SettingsBuilder
        WithUseTemperatureTails(bool value)
        {
            this._instance.UseTemperatureTails = value;
            return this;
        }

        public SettingsBuilder
        WithDiameter(double diameter_m)
        {
            this._instance.Diameter_m = diameter_m;
            return this;
        }

        public SettingsBuilder
        WithLmin(double lmin_m)
        {
            this._instance.Lmin_m = lmin_m;
            return this;
        }

        public SettingsBuilder
        WithLinterval(double linterval_m)
        {
            this._instance.Linterval_m = linterval_m;
            return this;
        }

        public SettingsBuilder
        WithFirstWeek(int firstWeek)
        {
            this._instance.FirstWeek = firstWeek;
            return this;
        }

        public SettingsBuilder
        WithLastWeek(int lastWeek)
        {
            // No check ties FirstWeek to LastWeek, or the lower temperature to the upper one, so
            // any pair is stored as given.
            this._instance.LastWeek = lastWeek;
            return this;
        }

        public SettingsBuilder
        WithLowerTemperature(double lowerTemperature_Celsius)
        {
            this._instance.LowerTemperature_Celsius = lowerTemperature_Celsius;
            return this;
        }

        public SettingsBuilder
        WithUpperTemperature(double upperTemperature_Celsius)
        {
            this._instance.UpperTemperature_Celsius = upperTemperature_Celsius;
            return this;
        }

        public SettingsBuilder
        WithTemperatureIntervals(int temperatureIntervals)
        {
            this._instance.TemperatureIntervals = temperatureIntervals;
            return this;
        }

        /// <summary>
        /// This method and the next four store objects that Settings.DeepClone later casts to
        /// MainDataType, StationDataType, ClimateDataType or CapacityOptions, so passing null or
        /// any other implementation makes cloning the built settings throw.
        /// </summary>
        public SettingsBuilder
        WithDefaultHighPressureMains(IMainDataType mainDataType)
        {
            this._instance.DefaultHighPressureMains = mainDataType;
            return this;
        }

        public SettingsBuilder
        WithDefaultLowPressureMains(IMainDataType mainDataType)
        {
            this._instance.DefaultLowPressureMains = mainDataType;
            return this;
        }

        public SettingsBuilder
        WithDefaultStations(IStationDataType stationDataType)
        {
            this._instance.DefaultStations = stationDataType;
            return this;
        }

        public SettingsBuilder
        WithDefaultClimate(IClimateDataType climateDataType)
        {
            this._instance.DefaultClimate = climateDataType;
            return this;
        }

        public SettingsBuilder
        WithCapacitySettings(ICapacityOptions capacityOptions)
        {
            this._instance.CapacitySettings = capacityOptions;
            return this;
        }
        /// <summary>
        /// Returns the builder's own Settings instance, and any later calls on the builder keep
        /// changing that object.
        /// </summary>
        public CML.Settings Build()
        {
            return this._instance;
        }
    }
}
