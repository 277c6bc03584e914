/*
 * Spreads a daily kWh total over 24 hours, so 2400 kWh per day becomes 100 kW.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattHourPerDayToKiloWattConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy / 24;
        }
    }
}
