/*
 * Adds the 273.15 offset to Celsius, so 0 °C gives 273.15 K.
 */
namespace ConversionLibrary.Temperature.Converters
{
    public class CelsiusToKelvinConverter : ITemperatureConverter
    {
        public double Convert(double temperature)
        {
            return temperature + 273.15;
        }
    }
}
