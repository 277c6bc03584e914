/*
 * Divides by GCV to get cubic metres per hour, then multiplies by 8760 hours; with GCV 36, 360
 * MJ/h gives 87,600 m³/yr.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class MegaJoulePerHourToCubicMetersPerYearConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public MegaJoulePerHourToCubicMetersPerYearConverter(double gcv)
        {
            GCV = gcv;
        }

        public double Convert(double energy)
        {
            return energy / GCV * 8760;
        }
    }
}
