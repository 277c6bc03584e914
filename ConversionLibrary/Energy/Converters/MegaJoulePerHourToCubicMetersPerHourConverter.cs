/*
 * Divides megajoules per hour by GCV to get cubic metres per hour; with GCV 36, 360 MJ/h gives 10
 * m³/h, and a GCV of zero gives infinity or NaN.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class MegaJoulePerHourToCubicMetersPerHourConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public MegaJoulePerHourToCubicMetersPerHourConverter(double gcv)
        {
            GCV = gcv;
        }

        public double Convert(double energy)
        {
            return energy/GCV;
        }
    }
}
