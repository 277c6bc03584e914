/*
 * Multiplies a steady kilowatt rate by 24 hours, so 100 kW gives 2400 kWh per day.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattToKiloWattHourPerDayConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy * 24;
        }
    }
}
