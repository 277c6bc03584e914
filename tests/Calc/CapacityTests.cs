using System.Collections.Concurrent;
using System.Threading;
using TelviLia;
using Xunit;
using ZaldeRex;

namespace Tests.Calc
{
    public class CapacityTests
    {
        [Fact]
        public void CapacityCalculationGivesHandCheckedPressuresAndFlows()
        {
            var grid = CalcGrids.OnePipe();
            var sg = grid.SubGrids[0];
            var errors = new ConcurrentQueue<IGridError>();

            // The steps of TelviLia.Calculate after its licence check.
            TelviLia.TelviLia.CreateResultDictionary(grid);
            int result = CapacityCalc.CalcGrid(grid, grid.CapacityOptions, null, true, errors, null, CancellationToken.None);

            Assert.Equal(0, result);
            // All of C1's 100 m3/h comes from S1 through P1; a pipe's flow counts from its second
            // node to its first, so the flow from a to b is negative.
            Assert.Equal(-100, sg.Pipelines[0].Calc.Q_m3h, 3);
            Assert.Equal(100, sg.Stations[0].Calc.Q_m3h, 3);
            Assert.Equal(10000, sg.Stations[0].Calc.P_Pa, 3);
            // Re = 25834, lambda = 0.02457 (Colebrook-White), so W = 2.682e-6 bar2 h2/m6 and
            // p2 = sqrt(1.11325^2 - W * 100^2) bar(a) = 8788.8 Pa gauge.
            Assert.Equal(8788.8, sg.Consumers[0].Calc.P_Pa, 0);
        }
    }
}
