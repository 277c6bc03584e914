/*
 * Keeps the yearly period and only swaps volume for energy, multiplying by GCV and dividing by
 * 3.6; with GCV 36, 87,600 m³/yr gives 876,000 kWh per year.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class CubicMetersPerYearToKiloWattHourPerYearConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public CubicMetersPerYearToKiloWattHourPerYearConverter(double gcv)
        {
            GCV = gcv;
        }

        public double Convert(double energy)
        {
            return energy * GCV / 3.6;
        }
    }
}
