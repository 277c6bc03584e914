/*
 * Gives the mean and sigma temperature in Celsius for one hour.
 */
namespace ZaldeRex.Interface.IreneGreen {
    public interface IHourTemperatureChance {
        int Hour { get; set; }
        double Mean_Celsius { get; set; }
        double Sigma_Celsius { get; set; }
    }
}
