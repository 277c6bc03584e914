/*
 * Subtracts the 459.67 offset, so 491.67 °R gives 32 °F.
 */
namespace ConversionLibrary.Temperature.Converters
{
    public class RankineToFahrenheitConverter : ITemperatureConverter
    {
        public double Convert(double temperature)
        {
            return temperature - 459.67;
        }
    }
}
