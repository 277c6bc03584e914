/*
 * Daily kWh times 3.6 gives megajoules, dividing by GCV gives cubic metres, and dividing by 24
 * makes it hourly; with GCV 36, 2400 becomes 10 m³/h.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattHourPerDayToCubicMetersPerHourConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public KiloWattHourPerDayToCubicMetersPerHourConverter(double gcv)
        {
            GCV = gcv;
        }

        public double Convert(double energy)
        {
            return energy * 3.6 / GCV / 24;
        }
    }
}
