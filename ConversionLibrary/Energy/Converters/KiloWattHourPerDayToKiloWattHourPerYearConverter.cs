/*
 * Multiplies a daily total by 365 days, so 2400 kWh per day becomes 876,000 per year.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattHourPerDayToKiloWattHourPerYearConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy * 365;
        }
    }
}
