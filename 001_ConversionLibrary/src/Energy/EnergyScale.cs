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
        KiloWattHourPerYear
    }
}
