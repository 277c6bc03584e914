/*
 * Checks the energy and temperature converter factories: kW to m3/h through a calorific value, a
 * scale pair the factory does not match passed through unchanged, and Celsius to Fahrenheit.
 */
using ConversionLibrary.Energy;
using ConversionLibrary.Temperature;
using Xunit;

namespace Tests
{
    public class ConversionTests
    {
        [Fact]
        public void EnergyFactoryConvertsKiloWattToCubicMetersPerHourWithGcv()
        {
            // 35.17 MJ/m3: 10 kW = 36 MJ/h = 1.0236 m3/h
            var converter = EnergyConverterFactory.CreateConvertor(EnergyScale.KiloWatt, EnergyScale.CubicMetersPerHour, 35.17);
            Assert.Equal(36 / 35.17, converter.Convert(10), 10);
        }

        [Fact]
        public void EnergyFactoryPassesAnUnknownPairThrough()
        {
            var converter = EnergyConverterFactory.CreateConvertor((EnergyScale)99, EnergyScale.KiloWatt, 35.17);
            // The fallback converter returns its input unchanged: 12.5 in, 12.5 out.
            Assert.Equal(12.5, converter.Convert(12.5));
        }

        [Fact]
        public void TemperatureFactoryConvertsCelsiusToFahrenheit()
        {
            var converter = TemperatureConverterFactory.CreateConvertor(TemperatureScale.Celsius, TemperatureScale.Fahrenheit);
            // 100 °C × 9/5 + 32 = 212 °F.
            Assert.Equal(212, converter.Convert(100), 10);
        }
    }
}
