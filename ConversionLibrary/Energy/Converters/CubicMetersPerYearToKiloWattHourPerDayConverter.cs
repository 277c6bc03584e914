/*
 * Yearly volume times GCV over 3.6 gives kWh per year, and the extra 365 in the divisor makes it
 * per day; with GCV 36, 87,600 m³/yr gives 2400 kWh per day.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class CubicMetersPerYearToKiloWattHourPerDayConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public CubicMetersPerYearToKiloWattHourPerDayConverter(double gcv)
        {
            GCV = gcv;
        }

        public double Convert(double energy)
        {
            return energy * GCV / (3.6 * 365);
        }
    }
}
