/*
 * Yearly volume times GCV gives megajoules per year, and dividing by 8760 spreads them over the
 * hours; with GCV 36, 87,600 m³/yr gives 360 MJ/h.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class CubicMetersPerYearToMegaJoulePerHourConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public CubicMetersPerYearToMegaJoulePerHourConverter(double gcv)
        {
            GCV = gcv;
        }

        public double Convert(double energy)
        {
            return energy * GCV / 8760;
        }
    }
}
