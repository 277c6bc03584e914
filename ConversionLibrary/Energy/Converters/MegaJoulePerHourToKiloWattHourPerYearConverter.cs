/*
 * Divides by 3.6 to get kilowatts, then multiplies by 24 × 365 hours; 360 MJ/h gives 876,000 kWh
 * per year.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class MegaJoulePerHourToKiloWattHourPerYearConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy/3.6*24*365;
        }
    }
}
