/*
 * Turns a yearly volume into megajoules per year with GCV, then divides by 3.6 × 8760 in one step;
 * with GCV 36, 87,600 m³/yr gives 3,153,600 / 31,536 = 100 kW.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class CubicMetersPerYearToKiloWattConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public CubicMetersPerYearToKiloWattConverter(double gcv)
        {
            GCV = gcv;
        }

        public double Convert(double energy)
        {
            return energy * GCV / (3.6 * 24 * 365);
        }
    }
}
