/*
 * Both scales start at absolute zero, so only the 9/5 ratio applies; 273.15 K gives 491.67 °R.
 */
namespace ConversionLibrary.Temperature.Converters
{
    public class KelvinToRankineConverter : ITemperatureConverter
    {
        public double Convert(double temperature)
        {
            return temperature * 9.00 / 5.00;
        }
    }
}
