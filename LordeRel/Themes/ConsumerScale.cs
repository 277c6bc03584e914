/*
 * Measures consumer demand across a subgrid by pooling the absolute flows of the node consumers
 * and profile consumers that are marked as consumers. GetDemandLimits reads each Q_m3h and
 * GetCalcDemandLimits reads Calc.Q_m3h; both pass the pooled list to StatisticsUtils.Average,
 * return its result and hand back min and max through out parameters.
 */
using ZaldeRex;
using LordeRel.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LordeRel.Themes
{
    public static class ConsumerScale
    {

        public static double GetDemandLimits(ISubGrid subGrid, out double min, out double max)
        {
            // A null subgrid leaves both limits at 0 and returns 0.
            min = 0;
            max = 0;

            if (subGrid != null)
            {

                // Taking absolute values makes the sign irrelevant, so flows of -5 and 3 enter the
                // list as 5 and 3.
                var data1 = subGrid.Consumers
                    .Where(x => x.IsConsumer)
                    .Select(x => Math.Abs(x.Q_m3h));

                var data2 = subGrid.ProfileConsumers
                    .Where(x => x.IsConsumer)
                    .Select(x => Math.Abs(x.Q_m3h));

                var list = data1.ToList();
                list.AddRange(data2);

                var average = StatisticsUtils.Average(list, out double stDeviation, out double minV, out double maxV);
                // The minimum is clamped so that it is never below zero.
                min = Math.Max(minV, 0);
                max = maxV;
             
                return average;
            }

            return 0;
        }

        public static double GetCalcDemandLimits(ISubGrid subGrid, out double min, out double max)
        {
            min = 0;
            max = 0;

            if (subGrid != null)
            {

                // Same pooling as GetDemandLimits, but over the calculated flows.
                var data1 = subGrid.Consumers
                    .Where(x => x.IsConsumer)
                    .Select(x => Math.Abs(x.Calc.Q_m3h));

                var data2 = subGrid.ProfileConsumers
                    .Where(x => x.IsConsumer)
                    .Select(x => Math.Abs(x.Calc.Q_m3h));

                var list = data1.ToList();
                list.AddRange(data2);

                var average = StatisticsUtils.Average(list, out double stDeviation, out double minV, out double maxV);
                min = Math.Max(minV, 0);
                max = maxV;

                return average;
            }

            return 0;
        }
    }
}
