/*
 * Builds a CML.ClimateDataType fluently: the constructor creates one instance, each call sets
 * fields on it and returns the builder, and Build hands back that same instance. Apply a preset
 * such as UseDefaults or UseDeBilt first, because any later call overwrites the fields it sets.
 * Calling Build twice returns the same object, and calls made after Build keep changing it.
 */
namespace ZaldeRex.CML
{
    public sealed class ClimateDataTypeBuilder
    {
        private readonly CML.ClimateDataType _instance;

        public ClimateDataTypeBuilder()
        {
            this._instance = new CML.ClimateDataType();
        }

        public ClimateDataTypeBuilder
        UseDefaults()
        {
            // These values differ from UseDeBilt in every field except Drms, which both presets
            // set to 3 days; for example, Damp is zero here but 210 days there.
            this._instance.Id = string.Empty;
            this._instance.Tavg_Celsius = 10.0; 
            this._instance.Tdig_Celsius = 0.0; 
            this._instance.Tamp_Kelvin = 15.0; 
            this._instance.Trms_Kelvin = 2.0; 
            this._instance.Damp = System.TimeSpan.Zero; 
            this._instance.Drms = System.TimeSpan.FromDays(3.0);
            return this;
        }

        public ClimateDataTypeBuilder
        UseDeBilt()
        {
            // The same preset builds both CML.Climate_DeBilt and the default climate of each
            // Settings.
            this._instance.Id = "De Bilt";
            this._instance.Tavg_Celsius = 10.2;
            this._instance.Tdig_Celsius = -1.0;
            this._instance.Tamp_Kelvin = 7.6;
            this._instance.Trms_Kelvin = 4.0;
            this._instance.Damp = System.TimeSpan.FromDays(210.0);
            this._instance.Drms = System.TimeSpan.FromDays(3.0);
            return this;
        }

        public ClimateDataTypeBuilder WithId(string id)
        {
            this._instance.Id = id;
            return this;
        }
        public ClimateDataTypeBuilder WithTavg_Celsius(double tavgCelsius)
        {
            this._instance.Tavg_Celsius = tavgCelsius;
            return this;
        }

        public ClimateDataTypeBuilder WithTamp_Kelvin(double tampKelvin)
        {
            this._instance.Tamp_Kelvin = tampKelvin;
            return this;
        }

        public ClimateDataTypeBuilder WithDamp(System.TimeSpan damp)
        {
            this._instance.Damp = damp;
            return this;
        }

        public ClimateDataTypeBuilder WithTrms_Kelvin(double trmsKelvin)
        {
            this._instance.Trms_Kelvin = trmsKelvin;
            return this;
        }

        public ClimateDataTypeBuilder WithDrms(System.TimeSpan drms)
        {
            this._instance.Drms = drms;
            return this;
        }

        public ClimateDataTypeBuilder WithTdig_Celsius(double tdigCelsius)
        {
            this._instance.Tdig_Celsius = tdigCelsius;
            return this;
        }

        /// <summary>
        /// Returns the builder's own instance, not a copy, so each separate climate needs a new
        /// builder.
        /// </summary>
        public CML.ClimateDataType Build()
        {
            return this._instance;
        }
    }
}
