/*
 * Multiplies an hourly volume by GCV alone, so GCV acts as megajoules per cubic metre; with GCV
 * 36, 10 m³/h gives 360 MJ/h.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class CubicMetersPerHourToMegaJoulePerHourConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public CubicMetersPerHourToMegaJoulePerHourConverter(double gcv)
        {
            GCV = gcv;
        }

        public double Convert(double energy)
        {
            return energy * GCV;
        }
    }
}
