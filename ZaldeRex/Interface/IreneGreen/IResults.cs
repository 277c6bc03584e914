/*
 * Collects a run's results: thread-safe per-hour results keyed by timestamp, plus error results.
 */
using System.Collections.Concurrent;

namespace ZaldeRex.Interface.IreneGreen {
    public interface IResults {
        DateTime TimeStamp { get; set; }
        string Comment { get; set; }
        ConcurrentDictionary<DateTime, IHourlyResult> Hours { get; }
        ConcurrentBag<IErrorResult> ErrorConditionData { get; }
    }
}
