/*
 * Converts kWh to MJ with the factor 3.6 and spreads them over 24 hours; 2400 kWh per day gives
 * 360 MJ/h.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattHourPerDayToMegaJoulePerHourConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy * 3.6 / 24;
        }
    }
}
