/*
 * Takes the same route as the hourly volume but multiplies the daily volume by 365 instead of
 * dividing by 24; with GCV 36, 2400 kWh per day becomes 87,600 m³/yr.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class KiloWattHourPerDayToCubicMetersPerYearConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public KiloWattHourPerDayToCubicMetersPerYearConverter(double gcv)
        {
            GCV = gcv;
        }
        public double Convert(double energy)
        {
            return energy * 3.6 / GCV * 365;
        }
    }
}
