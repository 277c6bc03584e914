namespace ZaldeRex
{
    public static class Constants
    {
        /// <summary>
        /// Sentinel for a pressure that could not be computed; it is far below any real pressure,
        /// so it must be tested for, not used in sums.
        /// </summary>
        public const double InvalidPressure = -1e7;
        public const double InvalidPressureGradient = -1e7;
        /// <summary>
        /// Normal atmospheric pressure in Pa
        /// </summary>
        public const double P0_Pa = 1.01325E+05;// Pa
        /// <summary>
        /// Temperature at 0 deg C
        /// </summary>
        public const double T0_K = 273.15;// K
        /// <summary>
        /// Specific mass of air at pos 0 and temperature 0 deg C
        /// </summary>
        public const double SpecificMassAir_kg_m3n = 1.293;// [kg/m3n]
        /// <summary>
        /// Gravity constant (m/s2)
        /// </summary>
        public const double Gravity_m2_s = 9.81; // [m/s2]
        /// <summary>
        /// 8760 hours per year; leap days are ignored.
        /// </summary>
        public const double HrYr = 365.0 * 24.0;// in h/year
        public const double SecHr = 3600;// in s/hour
        /// <summary>
        /// Pressure tolerance in mm water column
        /// </summary>
        public const double OpTol_mm = 200; // 20 cm
        /// <summary>
        /// Default factor for the capacity calculation
        /// </summary>
        public const double DefaultCapacityFactor = 2.25; // [-]

    }
}
