/*
 * Divides by 3.6 megajoules per kilowatt-hour, so 360 MJ/h gives 100 kW.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class MegaJoulePerHourToKiloWattConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy / 3.6;
        }
    }
}
