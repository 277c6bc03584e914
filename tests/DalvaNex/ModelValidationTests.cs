using System.Collections.Generic;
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

        /// <summary>
        /// A workplan action that closes a valve, with the valve state the program itself stores,
        /// passes the workplan check.
        /// </summary>
        [Fact]
        public void WorkplanCheckAcceptsAValveStateAction()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            sg.Add(new Valve { Code = "V1", OriginalPosition = ModelCalculationTests.At(1000, 0) }, false);
            var wp = new Workplan { MyGrid = grid, Parent = sg, Name = "WP1" };
            grid.Workplans.Add(wp);
            wp.Actions.Add(new WorkplanAction(wp, ModelCalculationTests.At(1000, 0)) { Ad = WorkplanAction.eActionDescriptor.ValveState, ActionData = Valve.eState.Closed });
            var errors = new List<GridError>();

            Operations.CheckWorkplans(grid, true, errors);

            Assert.Empty(errors);
        }
    }
}
