using System;
using System.Linq;
using DalvaNex;
using DalvaNex.IreneObjects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Operations: a workplan action built into the grid changes its pipelines, and unbuilding it
    /// puts them back.
    /// </summary>
    public class ModelOperationsTests
    {
        [Fact]
        public void GasbagBuildSplitsThePipeWithAClosedValveAndUnbuildRestoresIt()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            var wp = new Workplan { MyGrid = grid };
            grid.Workplans.Add(wp);
            Pipeline l2 = sg.Pipelines.Single(p => p.Code == "L2");
            var action = new WorkplanAction(wp, ModelCalculationTests.At(1200, 0))
            {
                Ad = WorkplanAction.eActionDescriptor.GasbagBuild,
                ActionData = true
            };

            Operations.Build(grid, action);

            var gasbag = Assert.IsType<Gasbag>(action.Asset);
            Assert.Same(gasbag, grid.Gasbags.Single());
            Assert.DoesNotContain(l2, sg.Pipelines);
            Assert.Equal(3, sg.Pipelines.Count);
            Assert.Equal(700, gasbag.Pipe1.length.m, 0);
            Assert.Equal(800, gasbag.Pipe2.length.m, 0);
            Assert.Equal(Valve.eState.Closed, sg.Valves.Single().state);
            Assert.Equal(1200, sg.Valves.Single().OriginalPosition.X, 6);

            Operations.Unbuild(grid);

            Assert.Empty(grid.BuildUnbuildStack);
            Assert.Empty(grid.Gasbags);
            Assert.Contains(l2, sg.Pipelines);
            Assert.Equal(2, sg.Pipelines.Count);
            Assert.Empty(sg.Valves);
        }
    }
}
