/*
 * A single method that maps a value in one energy scale to another.
 */
namespace ConversionLibrary.Energy.Converters
{
    public interface IEnergyConverter
    {
        double Convert(double energy);
    }
}
