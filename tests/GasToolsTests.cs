using GasTools;
using Xunit;

namespace Tests
{
    public class GasToolsTests
    {
        [Fact]
        public void CompressibilityFactorFromTheMeanPressure()
        {
            // pmax 2, pmin 1 bar: mean 2/3 * 7/3 = 14/9, z = 1 - 0.0021 * 14/9
            Assert.Equal(1 - 0.0021 * 14.0 / 9.0, Calculations.CompressibilityFactor(2, 1), 12);
        }

        [Fact]
        public void RedlichKwongCompressibilityOfMethaneIsBelowOne()
        {
            // Methane (Tc 190.6 K, Pc 4.6 MPa) at 288 K and 0.8 MPa: the iteration settles slightly below 1.
            double z = Calculations.CompressibilityFactor(190.6, 4.6e6, 288.15, 0.8e6);
            Assert.InRange(z, 0.97, 0.995);
            // 1.0 and 0.6 MPa have the mean pressure 2/3 * 0.784 / 0.64 = 49/60 MPa.
            Assert.Equal(Calculations.CompressibilityFactor(190.6, 4.6e6, 288.15, 49e6 / 60),
                Calculations.CompressibilityFactor(190.6, 4.6e6, 288.15, 1.0e6, 0.6e6), 6);
        }
    }
}
