/*
 * Follows the same steps as the kW result, then multiplies by 24 × 365 for a year: with GCV 36, 10
 * m³/h gives 100 kW and so 876,000 kWh per year.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class CubicMetersPerHourToKiloWattHourPerYearConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public CubicMetersPerHourToKiloWattHourPerYearConverter(double gcv)
        {
            GCV = gcv;
        }

        public double Convert(double energy)
        {
            return energy * GCV / 3.6 * 24 * 365;
        }
    }
}
