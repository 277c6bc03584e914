/*
 * Divides by 3.6 to get kilowatts, then multiplies by 24 hours; 360 MJ/h gives 2400 kWh per day.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class MegaJoulePerHourToKiloWattHourPerDayConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy/3.6*24;
        }
    }
}
