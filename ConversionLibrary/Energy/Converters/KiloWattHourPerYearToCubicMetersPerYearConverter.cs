/*
 * Keeps the yearly period and swaps energy for volume, multiplying by 3.6 and dividing by GCV;
 * with GCV 36, 876,000 kWh per year gives 87,600 m³/yr, while a GCV of zero gives infinity or NaN.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattHourPerYearToCubicMetersPerYearConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public KiloWattHourPerYearToCubicMetersPerYearConverter(double gcv)
        {
            GCV = gcv;
        }

        public double Convert(double energy)
        {
            return energy * 3.6 / GCV;
        }
    }
}
