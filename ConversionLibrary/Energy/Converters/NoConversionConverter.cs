/*
 * Returns the input as it is; the factory hands it out for equal or unmatched scales.
 */
namespace ConversionLibrary.Energy.Converters
{
    public sealed class NoConversionConverter : IEnergyConverter
    {
        public double Convert(double energy)
        {
            return energy;
        }
    }
}
