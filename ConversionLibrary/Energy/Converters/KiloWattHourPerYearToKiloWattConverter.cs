/*
 * Divides a yearly kWh total by 24 and by 365, that is by 8760 hours, so 876,000 becomes 100 kW.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattHourPerYearToKiloWattConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy / 24 / 365;
        }
    }
}
