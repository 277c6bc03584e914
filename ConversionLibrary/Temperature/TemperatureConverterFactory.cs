/*
 * Picks an ITemperatureConverter for an ordered pair among Celsius, Fahrenheit, Kelvin and
 * Rankine. Each ordered pair of different scales gets its own class, and a NoConversionConverter
 * is returned when both ends match. Unlike the energy factory, the inner switches have no default;
 * an unmatched value breaks out to one shared return at the end.
 */
using ConversionLibrary.Temperature.Converters;

namespace ConversionLibrary.Temperature
{
    public static class TemperatureConverterFactory
    {
        /// <summary>
        /// The @ prefix only lets the parameter be named from; callers that use named arguments
        /// write from:.
        /// </summary>
        public static ITemperatureConverter CreateConvertor(TemperatureScale @from, TemperatureScale to)
        {
            switch (@from)
            {

                case TemperatureScale.Celsius:
                {
                    switch (to)
                    {
                        case TemperatureScale.Celsius:
                            return new NoConversionConverter();
                        case TemperatureScale.Fahrenheit:
                            return new CelsiusToFahrenheitConverter();
                        case TemperatureScale.Kelvin:
                            return new CelsiusToKelvinConverter();
                        case TemperatureScale.Rankine:
                            return new CelsiusToRankineConverter();
                    }
                    // Reached only when to is none of the four listed scales, such as a value cast
                    // from an out-of-range integer; break leaves the outer switch so the final
                    // return handles it.
                    break;
                }
                case TemperatureScale.Fahrenheit:
                {
                    switch (to)
                    {
                        case TemperatureScale.Celsius:
                            return new FahrenheitToCelciusConverter();
                        case TemperatureScale.Fahrenheit:
                            return new NoConversionConverter();
                        case TemperatureScale.Kelvin:
                            return new FahrenheitToKelvinConverter();
                        case TemperatureScale.Rankine:
                            return new FahrenheitToRankineConverter();
                    }
                    break;
                }
                case TemperatureScale.Kelvin:
                {
                    switch (to)
                    {
                        case TemperatureScale.Celsius:
                            return new KelvinToCelsiusConverter();
                        case TemperatureScale.Fahrenheit:
                            return new KelvinToFahrenheitConverter();
                        case TemperatureScale.Kelvin:
                            return new NoConversionConverter();
                        case TemperatureScale.Rankine:
                            return new KelvinToRankineConverter();
                    }
                    break;
                }
                case TemperatureScale.Rankine:
                {
                    switch (to)
                    {
                        case TemperatureScale.Celsius:
                            return new RankineToCelsiusConverter();
                        case TemperatureScale.Fahrenheit:
                            return new RankineToFahrenheitConverter();
                        case TemperatureScale.Kelvin:
                            return new RankineToKelvinConverter();
                        case TemperatureScale.Rankine:
                            return new NoConversionConverter();
                    }
                    break;
                }
                
            }

            // This is the shared fallback for an unlisted from or to value: the input comes back
            // unchanged and no exception is thrown.
            return new NoConversionConverter();

        }
    }
}
