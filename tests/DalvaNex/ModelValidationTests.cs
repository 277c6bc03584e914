using System.Linq;
using DalvaNex;
using DalvaNex.Validators;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The grid check finds the faults of a grid made faulty on purpose, where it finds none in the
    /// sound grid.
    /// </summary>
    public class ModelValidationTests
    {
        [Fact]
        public void GridValidatorReportsTheFaultsOfAFaultyGrid()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            Assert.Empty(GridValidator.CheckGrid(grid, true));

            // A consumer far from every pipe, and every station closed.
            var loose = ModelCalculationTests.Consumer(sg, "C3", ModelCalculationTests.At(5000, 5000), 10);
            sg.Stations.ForEach(s => s.State = Station.eStationState.closed);
            var errors = GridValidator.CheckGrid(grid, true);

            Assert.Equal(2, errors.Count);
            Assert.Contains(errors, e => e.Location == loose.Position && e.Severity == GridErrorLevel.Warning);
            Assert.Contains(errors, e => e.Location.IsInvalid && e.Severity == GridErrorLevel.Error);
        }
    }
}
