/*
 * Rankine has the same degree size as Fahrenheit, so only the 459.67 offset applies; 32 °F gives
 * 491.67 °R.
 */
namespace ConversionLibrary.Temperature.Converters
{
    public class FahrenheitToRankineConverter : ITemperatureConverter
    {
        public double Convert(double temperature)
        {
            return temperature + 459.67;
        }
    }
}
