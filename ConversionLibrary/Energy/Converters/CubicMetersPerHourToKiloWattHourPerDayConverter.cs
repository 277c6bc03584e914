/*
 * Turns an hourly volume into daily kilowatt-hours: times GCV gives MJ/h, divided by 3.6 gives kW,
 * times 24 gives kWh per day; with GCV 36, 10 m³/h yields 2400.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class CubicMetersPerHourToKiloWattHourPerDayConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public CubicMetersPerHourToKiloWattHourPerDayConverter(double gcv)
        {
            GCV = gcv;
        }

        public double Convert(double energy)
        {
            return energy * GCV / 3.6 * 24;
        }
    }
}
