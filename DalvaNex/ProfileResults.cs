using System;
using System.Collections.Generic;

namespace DalvaNex
{
    /// <summary>
    /// The results of a profile calculation of one subgrid: the capacity results of each hour
    /// with the temperature of that hour.
    /// </summary>
    public class ProfileResults
    {
        public DateTime TimeStamp { get; set; }
        public string Comment { get; set; }
        public List<HourData> Hours { get; } = new List<HourData>();

        public class HourData
        {
            public HourData(SubGrid subGrid)
            {
                HourlyData = new CapacityResult { Parent = subGrid };
            }

            public Temperature Temp { get; } = new Temperature();
            public CapacityResult HourlyData { get; }
        }
    }
}
