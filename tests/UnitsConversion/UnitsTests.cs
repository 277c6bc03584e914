using UnitsConversion;
using Xunit;

namespace Tests.UnitsConversionLibrary
{
    public class UnitsTests
    {
        [Fact]
        public void ChangingThePressureUserUnitConvertsFromAndToPascal()
        {
            var units = Units.Instance;
            var before = units.PressureUserUnit;
            int changed = 0;
            System.Action count = () => changed++;
            Units.PressureUserUnitChanged += count;
            try
            {
                // mbar at the start; bar after the change.
                units.SetUserUnitByName("bar", UnitType.Pressure);
                Assert.Equal(1, changed);
                Assert.Equal(1.5, units.ConvertFromSystem(UnitType.Pressure, 150000), 9);
                Assert.Equal(150000, units.ConvertToSystem(UnitType.Pressure, 1.5), 9);
                // The gradient follows the pressure unit: bar per metre.
                Assert.Equal("bar_m", units.PressureGradientUserUnit.Name);
                // Absolute pressure: 0 Pa over the atmosphere is 1013.25 mbar(a); the name comes
                // from the Messages resources.
                var mbara = units.GetUnitByName("mbara", UnitType.Pressure);
                Assert.Equal(1013.25, Units.Convert(units.PressureSystemUnit, mbara, 0), 9);
                Assert.Equal("Millibar (absolute)", mbara.LocalizedName);
            }
            finally
            {
                Units.PressureUserUnitChanged -= count;
                units.PressureUserUnit = before;
            }
        }
    }
}
