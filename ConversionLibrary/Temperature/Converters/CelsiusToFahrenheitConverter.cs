/*
 * Multiplies Celsius by 1.8 and adds 32, so 100 °C gives 212 °F.
 */
namespace ConversionLibrary.Temperature.Converters
{
    public class CelsiusToFahrenheitConverter : ITemperatureConverter
    {
        public double Convert(double temperature)
        {
            return temperature*1.80 + 32.00;
        }
    }
}
