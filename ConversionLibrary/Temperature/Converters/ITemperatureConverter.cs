/*
 * A single method that maps a temperature in one scale to another.
 */
namespace ConversionLibrary.Temperature.Converters
{
    public interface ITemperatureConverter
    {
        double Convert(double temperature);
    }
}
