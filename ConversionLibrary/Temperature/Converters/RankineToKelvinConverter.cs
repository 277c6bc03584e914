/*
 * Multiplies by 5/9 with no offset, so 491.67 °R gives 273.15 K.
 */
namespace ConversionLibrary.Temperature.Converters
{
    public class RankineToKelvinConverter : ITemperatureConverter
    {
        public double Convert(double temperature)
        {
            return temperature * 5.00/9.00;
        }
    }
}
