/*
 * Kilowatts times 3.6 give megajoules per hour, and dividing by GCV gives cubic metres per hour;
 * with GCV 36, 100 kW gives 10 m³/h, while a GCV of zero gives infinity or NaN.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattToCubicMetersPerHourConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public KiloWattToCubicMetersPerHourConverter(double gcv)
        {
            GCV = gcv;
        }

        public double Convert(double energy)
        {
            return energy * 3.6 / GCV;
        }
    }
}
