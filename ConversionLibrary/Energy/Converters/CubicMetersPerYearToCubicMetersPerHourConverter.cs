/*
 * Divides a yearly volume by 8760 hours, the 24 × 365 used elsewhere, so 87,600 m³/yr becomes 10
 * m³/h.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class CubicMetersPerYearToCubicMetersPerHourConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy / 8760;
        }
    }
}
