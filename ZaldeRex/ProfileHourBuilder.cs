/*
 * Builds ProfileHour objects from an hour index, two factors named sfbase and sfmax, and a minimum
 * and maximum temperature. Selecting an hour also loads both factors from two 24-entry tables
 * indexed by that hour, and the explicit factor setters can override them afterwards.
 */
using ZaldeRex.Interface;

namespace ZaldeRex
{
    public sealed class ProfileHourBuilder
    {
        private int _hr;

        private double _sfbase;

        private double _sfmax;

        private double _tmax_Celsius;

        private double _tmin_Celsius;

        /// <summary>
        /// One entry per hour 0 to 23, read by WithHour into _sfmax.
        /// </summary>
        private readonly double[] sfmaxDefaults = new[] { 0.394, 0.336, 0.336, 0.356, 0.398, 0.458, 0.539, 0.695, 0.865, 0.907, 0.882, 0.8, 0.75, 0.719, 0.711, 0.72, 0.748, 0.803, 0.813, 0.8, 0.781, 0.717, 0.651, 0.538 };

        /// <summary>
        /// Read by WithHour into _sfbase for the same hour.
        /// </summary>
        private readonly double[] sfminDefaults = new[] { 0.021, 0.017, 0.022, 0.023, 0.024, 0.031, 0.048, 0.079, 0.073, 0.063, 0.045, 0.053, 0.056, 0.057, 0.049, 0.044, 0.052, 0.061, 0.068, 0.069, 0.062, 0.047, 0.034, 0.021 };
        private ProfileHourBuilder() { }

        public static ProfileHourBuilder CreateDefault()
        {
            ProfileHourBuilder builder = new ProfileHourBuilder();
            builder.UseDefaults();
            return builder;
        }

        public static ProfileHourBuilder CreateEmpty()
        {
            return new ProfileHourBuilder().Reset();
        }

        public IProfileHour Build()
        {
            return new ProfileHour(_hr)
            {
                Sfmax = _sfmax,
                Sfbase = _sfbase,
                Tmin_Celsius = _tmin_Celsius,
                Tmax_Celsius = _tmax_Celsius
            };
        }

        /// <summary>
        /// Gives zero factors, hour 0 and temperature limits of -12 and 18; UseDefaults sets
        /// exactly the same values.
        /// </summary>
        public ProfileHourBuilder Reset()
        {
            _sfmax = 0;
            _sfbase = 0;
            _tmin_Celsius = -12;
            _tmax_Celsius = 18;
            _hr = 0;
            return this;
        }

        public ProfileHourBuilder UseDefaults()
        {
            _sfmax = 0;
            _sfbase = 0;
            _tmin_Celsius = -12;
            _tmax_Celsius = 18;
            _hr = 0;
            return this;
        }

        public ProfileHourBuilder WithHour(int hour) {
            // Out-of-range hours are clamped rather than rejected: -5 becomes 0 and 30 becomes 23,
            // which also keeps both table lookups inside the arrays.
            if (hour < 0)
            {
                hour = 0;
            }
            if (hour >= 24)
            {
                hour = 23;
            }
            _hr = hour;
            // Overwrites any factors set earlier, so WithSfbase and WithSfmax only take effect
            // when called after WithHour.
            _sfmax = sfmaxDefaults[_hr];
            _sfbase = sfminDefaults[_hr];
            return this;
        }

        public ProfileHourBuilder WithSfbase(double sfbase)
        {
            _sfbase = sfbase;
            return this;
        }

        public ProfileHourBuilder WithSfmax(double sfmax)
        {
            _sfmax = sfmax;
            return this;
        }

        public ProfileHourBuilder WithTmaxCelsius(double tmax)
        {
            _tmax_Celsius = tmax;
            return this;
        }

        public ProfileHourBuilder WithTminCelsius(double tmin)
        {
            _tmin_Celsius = tmin;
            return this;
        }
    }

}
