/*
 * Multiplies kilowatts by 24 × 365 hours, so 100 kW gives 876,000 kWh per year.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattToKiloWattHourPerYearConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy * 24 * 365;
        }
    }
}
