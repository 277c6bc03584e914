using System.Collections.Generic;
using System.Linq;
using DalvaNex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Finance: the costs of a grid's pipelines from a price template.
    /// </summary>
    public class ModelFinanceTests
    {
        [Fact]
        public void CostsAddUpTrenchPipeAndJoints()
        {
            SubGrid sg;
            var grid = ModelCalculationTests.SmallGrid(out sg);
            sg.NodesFromPipelines(grid.CapacityOptions);
            List<string> template = Finance.Sjablone.ToList();
            try
            {
                // Trench 10 a metre; PE 110 in lengths of 12 m at 20 + 5 a metre; a straight joint
                // 3 + 7, an end cap 2 + 4.
                Finance.Sjablone.Clear();
                Finance.Sjablone.AddRange(new[] { "T,T1,10", "M,PE,110,12,T1,20,5", "S,PE,110,PE,110,3,7", "C,PE,110,PE,110,2,4" });
                var finance = new Finance();
                finance.Initialize(grid);
                finance.CalcCosts(sg.Pipelines, 0);

                Assert.True(finance.Complete);
                // 2000 m of trench and pipe; 41 + 125 joints between the 12 m lengths and one
                // where L1 meets L2; an end cap at each end of the line.
                Assert.Equal(2000 * 10, finance.Trenches.Single().Cs, 6);
                Assert.Equal(2000 * 25, finance.MatDiamFins.Single().Cs, 6);
                Assert.Equal(167, finance.Joints.Single(j => j.Jt == Finance.JointType.Straight).N);
                Assert.Equal(2, finance.Joints.Single(j => j.Jt == Finance.JointType.Endcap).N);
                Assert.Equal(20000 + 50000 + 167 * 10 + 2 * 6, finance.TotalCost(), 6);
            }
            finally
            {
                Finance.Sjablone.Clear();
                Finance.Sjablone.AddRange(template);
            }
        }
    }
}
