/*
 * Result for one timestamp: temperature with minimum, maximum and station-limit values, subgrid
 * data, buffer time and volume, and an equilibrium flag.
 */
namespace ZaldeRex.Interface.IreneGreen {
    public interface IHourlyResult {
        double Temp_Celsius { get; set; }
        ISubGridResult HourlyData { get; set; }
        DateTime TimeStamp { get; set; }
        TimeSpan Tbuffer { get; set; }
        double TempMax_Celsius { get; set; }
        double TempMin_Celsius { get; set; }
        double TempStationLimits_Celsius { get; set; }
        bool Equilibrium { get; set; }
        double Qbuffer_m3 { get; set; }
    }
}
