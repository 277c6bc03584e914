/*
 * Builds the capacity sample that the station themes scale against. The sample is the absolute
 * Qmax of every station plus the absolute flow of each consumer and profile consumer that is a
 * supplier. It returns the sample average and passes the min and max out through StatisticsUtils.
 */
using System.Collections.Generic;
using System.Linq;
using ZaldeRex;
using LordeRel.Utilities;
using System;

namespace LordeRel.Themes;

public static class StationScale
{
    public static double GetStationCapacityLimits(ISubGrid subGrid, out double min, out double max)
    {
        min = 0;
        max = 0;
        if (subGrid != null)
        {
            var stations = subGrid.Stations.Select(x => Math.Abs(x.Qmax_m3h));
            var suppliers = subGrid.Consumers.Where(x => x.IsSupplier).Select(x => Math.Abs(x.Q_m3h));
            var profileSuppliers =
                subGrid.ProfileConsumers.Where(x => x.IsSupplier).Select(x => Math.Abs(x.Q_m3h));
            var collection = stations.ToList();
            collection.AddRange(suppliers);
            collection.AddRange(profileSuppliers);
            var average = StatisticsUtils.Average(collection, out _, out min, out max);
            // The lower limit is raised to at least 0 before it is returned.
            min = Math.Max(min, 0);
            return average;
        }

        // A null grid gives an average of 0 and leaves both limits at 0.
        return 0;
    }
}
