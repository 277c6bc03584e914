/*
 * Subtracts 491.67, the Rankine value of 0 °C, then divides by 1.8; 491.67 °R gives 0 °C.
 */
namespace ConversionLibrary.Temperature.Converters
{
    public class RankineToCelsiusConverter : ITemperatureConverter
    {
        public double Convert(double temperature)
        {
            return (temperature - 491.67)/1.80;
        }
    }
}
