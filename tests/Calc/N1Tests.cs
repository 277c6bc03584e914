/*
 * Checks that CalculateN1 on the one-pipe grid returns -1, gives no results and leaves station
 * S1's state as it was.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using N_1;
using Xunit;
using ZaldeRex;

namespace Tests.Calc
{
    public class N1Tests
    {
        [Fact]
        public void N1CalculationIsRefusedByTheLicenceAndLeavesTheGridAsItWas()
        {
            var grid = CalcGrids.OnePipe();
            var station = grid.SubGrids[0].Stations[0];
            // Saved before the run so it can be compared with the state afterwards.
            var state = station.State;
            var n1 = new N_1.N_1Calculation(grid);

            int result = n1.CalculateN1(grid.SubGrids[0], new List<GeoPointD>(), new ConcurrentQueue<IGridError>(), null, CancellationToken.None);

            Assert.Equal(-1, result);
            Assert.Empty(n1.Results);
            Assert.Equal(state, station.State);
        }
    }
}
