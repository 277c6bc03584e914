/*
 * Divides a yearly total by 365 days, so 876,000 kWh per year becomes 2400 per day.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattHourPerYearToKiloWattHourPerDayConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy / 365;
        }
    }
}
