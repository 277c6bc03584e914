/*
 * A named table of per-hour temperature mean and sigma, with lookups by hour, a count and a deep
 * copy.
 */
using System.Collections.Concurrent;

namespace ZaldeRex.Interface.IreneGreen {
    public interface ITemperatureChances {
        ITemperatureChances DeepClone();
        string Name { get; set; }
        ConcurrentDictionary<int, IHourTemperatureChance> Chances { get; }
        double GetMean_Celsius(int hour);
        double GetSigma_Celsius(int hour);
        int Count { get; }
    }
}
