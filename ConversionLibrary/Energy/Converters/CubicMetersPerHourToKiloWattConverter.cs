/*
 * Multiplies an hourly volume by GCV to reach megajoules per hour, then divides by 3.6 MJ per kWh;
 * with GCV 36, 10 m³/h gives 360 MJ/h and so 100 kW.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class CubicMetersPerHourToKiloWattConverter : IEnergyConverter
    {
        public double GCV { get; set; }
        public CubicMetersPerHourToKiloWattConverter(double gcv)
        {
            GCV = gcv;
        }

        public double Convert(double energy)
        {
            return energy * GCV / 3.6;
        }
    }
}
