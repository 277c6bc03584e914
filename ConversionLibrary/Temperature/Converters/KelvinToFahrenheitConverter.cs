/*
 * Multiplies by 9/5 to get Rankine, then subtracts 459.67; 273.15 K gives 491.67 − 459.67 = 32 °F.
 */
namespace ConversionLibrary.Temperature.Converters
{
    public class KelvinToFahrenheitConverter : ITemperatureConverter
    {
        public double Convert(double temperature)
        {
            return temperature * 9.00/5.00 - 459.67;
        }
    }
}
