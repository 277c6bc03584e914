/*
 * Scales an hourly volume to a yearly one by 24 × 365, so 1 m³/h becomes 8760 m³/yr.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class CubicMetersPerHourToCubicMetersPerYearConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy * 24 * 365;
        }
    }
}
