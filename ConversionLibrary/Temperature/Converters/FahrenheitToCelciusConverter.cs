/*
 * Reverses the Celsius-to-Fahrenheit step by subtracting 32 and then dividing by 1.8, so 212 °F
 * gives 100 °C.
 */
namespace ConversionLibrary.Temperature.Converters
{
    public class FahrenheitToCelciusConverter : ITemperatureConverter
    {
        public double Convert(double temperature)
        {
            return (temperature - 32.00) / 1.80;
        }
    }
}
