/*
 * One temperature in Celsius at a UTC time.
 */
namespace ZaldeRex.Interface.IreneGreen {
    public interface IYearTemperatureValue {
        DateTime UTC { get; set; }
        double T_Celsius { get; set; }

    }
}
