/*
 * Checks that the dimensioning calculation replaces an undersized pipe with a larger size from the
 * given list, keeps the old size in OriginalPipelineValues, and puts it back on Decline.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using IreneServices;
using SolreNix;
using Xunit;
using ZaldeRex;

namespace Tests.Calc
{
    public class DimensioningTests
    {
        [Fact]
        public void DimensioningEnlargesAnUndersizedPipe()
        {
            // 100 m3/h through 20 mm over 1 km cannot keep 80 mbar; 100 mm gives 87.9 mbar, 50 mm
            // less than nothing.
            var grid = CalcGrids.OnePipe(100, 0.02);
            var sg = grid.SubGrids[0];
            var pipeline = sg.Pipelines[0];
            var undersized = pipeline.Material;
            // The undersized 20 mm size stays first in the list. This makes the list 20, 50, 100
            // and 150 mm, so index 2 is the 100 mm size.
            var sizes = new List<IMaterialDiameter> { undersized };
            foreach (var d in new[] { 0.05, 0.1, 0.15 })
            {
                // Idx continues after the subgrid's existing materials, so each added size gets
                // its own index.
                var md = new MaterialDiameter { Idx = sg.Materials.Count + 1, Name = $"PE {d * 1000}", Family = undersized.Family, Diameter_m = d, Roughness_m = 1e-5 };
                sg.Materials.Add(md);
                sizes.Add(md);
            }
            TelviLia.TelviLia.CreateResultDictionary(grid);
            var design = new DimensioningCalculation(new IreneService(grid, null));
            // 8000 Pa is the 80 mbar the pipe must keep at C1.
            design.DesignOptions.DesignPressure_Pa = 8000;
            design.DesignOptions.DesignSelection = eDesignSelection.AllPipes;

            bool solved = design.Calculate(sg, grid.CapacityOptions, sizes, new List<GeoPointD>(), true, new ConcurrentQueue<IGridError>(), new Progress<string>(), CancellationToken.None, 5000, 2000, 10, 20);

            Assert.True(solved);
            // The 50 mm size cannot hold 80 mbar, so 100 mm (sizes[2]) is the smallest size that
            // does.
            Assert.Same(sizes[2], pipeline.Material);
            Assert.Same(undersized, design.OriginalPipelineValues[pipeline].Material);
            // Declining puts the original size back.
            design.Decline();
            Assert.Same(undersized, pipeline.Material);
        }
    }
}
