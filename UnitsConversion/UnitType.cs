namespace UnitsConversion
{
    /// <summary>
    /// Kinds of quantity that have a system unit and a user unit.
    /// </summary>
    public enum UnitType
    {
        Temperature,
        Length,
        Diameter,
        Pressure,
        PressureGradient,
        Flow,
        Velocity,
        Energy,
        Mass,
        MassFlow,
        Volume,

        // Callers' names for the gas flow at normal conditions, which is Flow.
        FlowNorm = Flow,
        FlowVolumeStandard = Flow,
        GasNormalFlow = Flow
    }
}
