/*
 * Subtracts the 273.15 offset, so 273.15 K gives 0 °C.
 */
namespace ConversionLibrary.Temperature.Converters
{
    public class KelvinToCelsiusConverter : ITemperatureConverter
    {
        public double Convert(double temperature)
        {
            return temperature - 273.15;
        }
    }
}
