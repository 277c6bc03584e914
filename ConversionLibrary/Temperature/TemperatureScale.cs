/*
 * Names the four temperature scales that the factory switches on.
 */
namespace ConversionLibrary.Temperature
{
    public enum TemperatureScale
    {
        Celsius,
        Fahrenheit,
        Kelvin,
        Rankine
    }
}
