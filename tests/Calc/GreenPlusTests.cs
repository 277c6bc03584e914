using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using TelviLia;
using Xunit;
using ZaldeRex;

namespace Tests.Calc
{
    public class GreenPlusTests
    {
        [Fact]
        public void GreenPlusCalculatesEachHourOfThePeriod()
        {
            var grid = CalcGrids.OnePipe();
            var sg = grid.SubGrids[0];
            var start = new DateTime(2026, 1, 5, 6, 0, 0);
            grid.GreenSettings.Start = start;
            grid.GreenSettings.End = start.AddHours(3);
            var errors = new ConcurrentQueue<IGridError>();

            TelviLia.TelviLia.CreateResultDictionary(grid);
            int result = Green.GreenPlusCalc(grid, sg, null, errors, null, CancellationToken.None);

            Assert.Equal(0, result);
            // One result an hour, each with C1's 100 m3/h through P1 (from a to b, so negative).
            Assert.Equal(new[] { start, start.AddHours(1), start.AddHours(2) }, sg.GreenResults.Hours.Select(h => h.TimeStamp));
            Assert.All(sg.GreenResults.Hours, h => Assert.Equal(-100, h.HourlyData.MainResults.Values.Single().Q_m3h, 3));
        }

        [Fact]
        public void PipeGasVolumeUsesTheMeanPressureOfItsEnds()
        {
            // Both ends at 1 bar gauge, so the mean is 2.01325 bar(a); at 0 °C no temperature scaling.
            var p1 = CalcGrids.OnePipe().SubGrids[0].Pipelines[0];
            Assert.Equal(Math.PI / 4 * 0.1 * 0.1 * 1000 * 2.01325, Green.PipeGasVolume(p1, 100000, 100000, 0), 6);
        }
    }
}
