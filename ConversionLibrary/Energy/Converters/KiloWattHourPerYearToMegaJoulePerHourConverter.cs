/*
 * Converts yearly kWh to megajoules with the factor 3.6, then divides by 24 and by 365 for an
 * hourly rate; 876,000 becomes 360 MJ/h.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattHourPerYearToMegaJoulePerHourConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy * 3.6 / 24 / 365;
        }
    }
}
