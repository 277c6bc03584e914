/*
 * Yearly kWh times 3.6 over GCV gives yearly cubic metres, then dividing by 24 and by 365 makes it
 * hourly; with GCV 36, 876,000 becomes 10 m³/h.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattHourPerYearToCubicMetersPerHourConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public KiloWattHourPerYearToCubicMetersPerHourConverter(double gcv)
        {
            GCV = gcv;
        }

        public double Convert(double energy)
        {
            return energy * 3.6 / GCV / 24 / 365;
        }
    }
}
