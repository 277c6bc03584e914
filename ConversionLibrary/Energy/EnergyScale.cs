namespace ConversionLibrary.Energy
{
    /// <summary>
    /// The order of the members fixes their integer values. Reordering changes any stored or cast
    /// numbers, but not the factory, which switches by name.
    /// </summary>
    public enum EnergyScale
    {
        MegaJoulePerHour,
        CubicMetersPerHour,
        CubicMetersPerYear,
        KiloWatt,
        KiloWattHourPerDay,
        KiloWattHourPerYear,
        Watt,
        GigaJoulePerHour,

        // The names the callers of other versions use for the same scales. A flow of energy is
        // written as kWh (per hour) as often as kW.
        MJ = MegaJoulePerHour,
        m3h = CubicMetersPerHour,
        Cubic_meterPerHour = CubicMetersPerHour,
        M3 = CubicMetersPerHour,
        Unit = CubicMetersPerHour,
        SCALE_M3 = CubicMetersPerHour,
        kW = KiloWatt,
        kWh = KiloWatt,
        Kilo = KiloWatt,
        SCALE_KWH = KiloWatt,
        kWhy = KiloWattHourPerYear,
        W0 = Watt,
        Wh = Watt,
        GJ = GigaJoulePerHour
    }
}
