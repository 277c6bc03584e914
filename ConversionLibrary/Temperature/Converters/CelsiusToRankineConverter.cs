/*
 * Converts to Kelvin first, then multiplies by 1.8; 0 °C gives 491.67 °R.
 */
namespace ConversionLibrary.Temperature.Converters
{
    public class CelsiusToRankineConverter : ITemperatureConverter
    {
        public double Convert(double temperature)
        {
            return (temperature + 273.15)*1.80;
        }
    }
}
