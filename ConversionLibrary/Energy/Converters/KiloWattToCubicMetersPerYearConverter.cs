/*
 * Computes the hourly volume the same way, then multiplies by 8760 hours per year; with GCV 36,
 * 100 kW gives 10 m³/h and so 87,600 m³/yr.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattToCubicMetersPerYearConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public KiloWattToCubicMetersPerYearConverter(double gcv)
        {
            GCV = gcv;
        }
        public double Convert(double energy)
        {
            return energy * 3.6 / GCV * 8760;
        }
    }
}
