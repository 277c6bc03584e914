/*
 * Checks four calculations that end in a LicenseException. Each test first puts a SmallGrid from
 * ModelCalculationTests into a state that one of the calculation's input checks rejects, and
 * asserts the code that check returns. It then changes that state so the check passes, and expects
 * the call to throw. The steps in a test run in order on the same grid and subgrid, so each one
 * starts from what the one before it left.
 */
using System.Collections.Generic;
using System.Linq;
using DalvaNex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Design, CML, GreenPlus and the profile fit pass SubGrid.CapV4 and so end in the licence refusal; the checks
    /// they make before they calculate still decide.
    /// </summary>
    public class ModelRefusedCalculationsTests
    {
        [Fact]
        public void DesignChecksItsInputAndThenIsRefused()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            int steps = 0;
            var sinks = new List<Station>();
            // Before any material is marked ForDesign, the result is NoDesignDiameters.
            Assert.Equal(eDesignResult.NoDesignDiameters, sg.DesignCalculation(grid.CapacityOptions, grid.DesignOptions, sinks, null, ref steps));

            sg.materials.ForEach(m => m.ForDesign = true);
            grid.DesignOptions.AllInDesign = false;
            // Diameters are now available, but with AllInDesign off and no pipe in the Design
            // state there is nothing to design.
            Assert.Equal(eDesignResult.NoDesignPipes, sg.DesignCalculation(grid.CapacityOptions, grid.DesignOptions, sinks, null, ref steps));

            sg.Pipelines[1].state = Pipeline.eState.Design;
            // Once the second pipeline is set to Design, both checks pass and the call reaches the
            // licence refusal.
            Assert.Throws<LicenseException>(() => sg.DesignCalculation(grid.CapacityOptions, grid.DesignOptions, sinks, null, ref steps));
        }

        [Fact]
        public void CmlWithoutAPartToCalculateStopsAndOtherwiseIsRefused()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            grid.CMLSettings.UseClimate = grid.CMLSettings.UseStations = grid.CMLSettings.UseMains = false;
            // With climate, stations and mains all switched off there is no part to calculate, so
            // CMLcalc returns 1 without throwing.
            Assert.Equal(1, grid.CMLcalc(null, null, null));

            grid.CMLSettings.UseStations = true;
            Assert.Throws<LicenseException>(() => grid.CMLcalc(null, null, null));
        }

        [Fact]
        public void GreenPlusRejectsAStationWithoutRoomAndOtherwiseIsRefused()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            var s1 = sg.Stations[0];
            s1.qmin.m3h = s1.qmax.m3h;
            // With qmin equal to qmax the station has no room, and GreenPlusCalc returns 1000
            // instead of throwing.
            Assert.Equal(1000, GreenPlus2.GreenPlusCalc(grid, null));

            s1.qmin.m3h = 0;
            Assert.Throws<LicenseException>(() => GreenPlus2.GreenPlusCalc(grid, null));
        }

        [Fact]
        public void ProfileFitIsRefused()
        {
            SubGrid sg;
            ModelCalculationTests.SmallGrid(out sg);
            // Optimize takes its subgrid from the static MySubgrid, so it has to be set before the
            // call.
            Optimizer.MySubgrid = sg;
            Assert.Throws<LicenseException>(() => Optimizer.Optimize());
        }
    }
}
