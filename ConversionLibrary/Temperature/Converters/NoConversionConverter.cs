/*
 * Returns the input as it is; the factory uses it when both scales match or a scale is unmatched.
 */
namespace ConversionLibrary.Temperature.Converters
{
    public class NoConversionConverter : ITemperatureConverter
    {
        public double Convert(double temperature)
        {
            return temperature;
        }
    }
}
