/*
 * Assembles a Settings object through chained setters. The constructor creates one Settings, and
 * each With method writes one property and returns the same builder. Build hands back that same
 * instance rather than a copy, so any setter called after Build still changes the object already
 * returned. The constructor sets no values itself, so UseDefaults should come first; called after
 * With methods, it overwrites the values they set.
 */
using static ZaldeRex.Green.Green;
using System;


namespace ZaldeRex.Green {
    public sealed class SettingsBuilder
    {
        /// <summary>
        /// Created once per builder and shared with every caller of Build.
        /// </summary>
        private readonly Settings _instance;

        public SettingsBuilder() {
            _instance = new Settings();
        }

        /// <summary>
        /// Assigns every property it lists, so any earlier With call for those properties is lost.
        /// </summary>
        public SettingsBuilder UseDefaults()
        {
            _instance.GreenPlusCalculationtype      = eGreenPlusCalculationType.basic;
            _instance.ApplyErrorCondition           = false;
            _instance.Supplier                      = null;
            _instance.Qbefore_m3h                   = 0d;
            _instance.Qafter_m3h                    = 0d;
            _instance.TimeStepSize                  = 1;
            // Start and End are the first two days of the current year on the local clock, giving
            // a one-day span.
            _instance.Start                         = new DateTime(DateTime.Now.Year, 1, 1);
            _instance.End                           = new DateTime(DateTime.Now.Year, 1, 2);
            // The default temperatures come from YearTemperaturesBuilder defaults: an empty value
            // list, inactive, with an empty name and no parent.
            _instance.Temperatures                  = new YearTemperaturesBuilder().UseDefaults().Build();
            _instance.UseDayTemperatures            = false;
            _instance.UseDefaultDayTemperatures     = false;
            _instance.UseErrorByComponent           = false;
            // The range from -12 to 18 spans 30 degrees, the same number as the default
            // TemperatureIntervals.
            _instance.LowerTemperature_Celsius      = -12d;
            _instance.UpperTemperature_Celsius      = 18d;
            _instance.TemperatureIntervals          = 30;
            // SupplierEAN and SupplierSubGridIdx default to -1, alongside the null Supplier.
            _instance.SupplierEAN                   = -1L;
            _instance.SupplierSubGridIdx            = -1;
            return this;
        }

        public SettingsBuilder WithGreenPlusCalculationtype(eGreenPlusCalculationType value)
        {
            this._instance.GreenPlusCalculationtype = value;
            return this;
        }

        public SettingsBuilder WithApplyErrorCondition(Boolean value)
        {
            this._instance.ApplyErrorCondition = value;
            return this;
        }

        /// <summary>
        /// Only Supplier is set; SupplierEAN and SupplierSubGridIdx keep their values until set
        /// through their own methods.
        /// </summary>
        public SettingsBuilder WithSupplier(IProfileConsumer value)
        {
            this._instance.Supplier = value;
            return this;
        }

        public SettingsBuilder WithQbefore_m3h(Double value)
        {
            this._instance.Qbefore_m3h = value;
            return this;
        }

        public SettingsBuilder WithQafter_m3h(Double value)
        {
            this._instance.Qafter_m3h = value;
            return this;
        }

        public SettingsBuilder WithTimeStepSize(Int32 value)
        {
            this._instance.TimeStepSize = value;
            return this;
        }

        public SettingsBuilder WithStart(DateTime value)
        {
            this._instance.Start = value;
            return this;
        }

        public SettingsBuilder WithEnd(DateTime value)
        {
            this._instance.End = value;
            return this;
        }

        public SettingsBuilder WithTemperatures(IYearTemperatures value)
        {
            this._instance.Temperatures = value;
            return this;
        }

        public SettingsBuilder WithUseDayTemperatures(Boolean value)
        {
            this._instance.UseDayTemperatures = value;
            return this;
        }

        public SettingsBuilder WithUseDefaultDayTemperatures(Boolean value)
        {
            this._instance.UseDefaultDayTemperatures = value;
            return this;
        }

        public SettingsBuilder WithUseErrorByComponent(Boolean value)
        {
            this._instance.UseErrorByComponent = value;
            return this;
        }

        public SettingsBuilder WithLowerTemperature_Celsius(Double value)
        {
            this._instance.LowerTemperature_Celsius = value;
            return this;
        }

        public SettingsBuilder WithUpperTemperature_Celsius(Double value)
        {
            this._instance.UpperTemperature_Celsius = value;
            return this;
        }

        public SettingsBuilder WithTemperatureIntervals(Int32 value)
        {
            this._instance.TemperatureIntervals = value;
            return this;
        }

        public SettingsBuilder WithSupplierEAN(Int64 value)
        {
            this._instance.SupplierEAN = value;
            return this;
        }

        public SettingsBuilder WithSupplierSubGridIdx(Int32 value)
        {
            this._instance.SupplierSubGridIdx = value;
            return this;
        }

        /// <summary>
        /// Nothing is checked here, so combinations such as End before Start, or zero intervals,
        /// pass through unchanged.
        /// </summary>
        public Settings Build() => this._instance;
    }
}
