/*
 * One kilowatt-hour is 3.6 megajoules, so 100 kW gives 360 MJ/h.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattToMegaJoulePerHourConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy * 3.6;
        }
    }
}
