/*
 * Contract for calculation options: the calculation mode, the period and time step, the supplier
 * both as an object and as an EAN with a subgrid index, flow values before and after, temperature
 * sources and bounds, and flags for which temperature bounds and error handling to apply. Settings
 * implements it.
 */
namespace ZaldeRex.Interface.IreneGreen {
    public interface ISettings {
        Enums.eGreenPlusCalculationType GreenPlusCalculationtype { get; set; }
        bool ApplyErrorCondition { get; set; }
        IProfileConsumer Supplier { get; set; }
        double Qbefore_m3h { get; set; }
        double Qafter_m3h { get; set; }
        int TimeStepSize { get; set; }
        DateTime Start { get; set; }
        DateTime End { get; set; }
        IYearTemperatures Temperatures { get; set; }
        ITemperatureChances TemperatureChances { get; set; }
        bool UseDayTemperatures { get; set; }
        bool UseDefaultDayTemperatures { get; set; }
        bool UseErrorByComponent { get; set; }
        double LowerTemperature_Celsius { get; set; }
        double UpperTemperature_Celsius { get; set; }
        int TemperatureIntervals { get; set; }
        bool CalculateSupplierTemperatureBounds { get; set; }
        bool CalculateStationTemperatureBounds { get; set; }
        bool CalculateSubGridTemperatureBounds { get; set; }
        long SupplierEAN { get; set; }
        int SupplierSubGridIdx { get; set; }
    }
}
