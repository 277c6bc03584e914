/*
 * Adds 459.67 to move into Rankine, then multiplies by 5/9; 32 °F gives 491.67 × 5/9 = 273.15 K.
 */
namespace ConversionLibrary.Temperature.Converters
{
    public class FahrenheitToKelvinConverter : ITemperatureConverter
    {
        public double Convert(double temperature)
        {
            return (temperature + 459.67) * 5.00 / 9.00;
        }
    }
}
