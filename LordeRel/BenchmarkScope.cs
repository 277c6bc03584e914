/*
 * Times a block of code and aggregates the elapsed times per name. A BenchmarkScope reads the
 * static CollectingEnabled switch when it is constructed and takes a Stopwatch timestamp. On
 * Dispose it converts the elapsed ticks to microseconds and passes them to
 * BenchmarkCollector.Record, so it is meant to wrap code in a using statement. The collector keeps
 * a running count, total, minimum and maximum for each name, and GetSummarySortedByTotalDescending
 * turns them into millisecond summaries.
 */
namespace LordeRel;

public sealed class BenchmarkScope : System.IDisposable
{
    public BenchmarkScope([System.Runtime.CompilerServices.CallerMemberName] string name = "")
    {
        // The switch is sampled once here, so toggling CollectingEnabled during a scope does not
        // change whether that scope records; when it is off, the name and start stay at their
        // defaults and Dispose does nothing.
        this._collect = CollectingEnabled;
        if (!this._collect)
        {
            return;
        }

        this._name = name;
        this._startTicks = System.Diagnostics.Stopwatch.GetTimestamp();
    }

    /// <summary>
    /// Microseconds per Stopwatch tick; with a frequency of 10,000,000 ticks per second, one tick
    /// is 0.1 µs.
    /// </summary>
    private static readonly double _tickToMicroseconds =
        1_000_000.0 / System.Diagnostics.Stopwatch.Frequency;

    internal static volatile bool CollectingEnabled;

    private readonly string _name;

    private readonly long _startTicks;

    private readonly bool _collect;

    public void Dispose()
    {
        if (!this._collect)
        {
            return;
        }

        double microseconds = (System.Diagnostics.Stopwatch.GetTimestamp() -
                               this._startTicks) *
                              _tickToMicroseconds;
        BenchmarkCollector.Record(this._name, microseconds);
    }
}

internal static class BenchmarkCollector
{
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, Entry> _entries = [];

    public static void Reset()
    {
        _entries.Clear();
    }

    public static void Record(string name, double microseconds)
    {
        // GetOrAdd gives all threads the same Entry for a name, and locking that entry keeps its
        // four fields consistent while other names are updated in parallel.
        Entry entry = _entries.GetOrAdd(name, _ => new Entry());
        lock (entry)
        {
            ++entry.Count;
            entry.TotalMicroseconds += microseconds;
            if (microseconds < entry.MinMicroseconds)
            {
                entry.MinMicroseconds = microseconds;
            }

            if (microseconds > entry.MaxMicroseconds)
            {
                entry.MaxMicroseconds = microseconds;
            }
        }
    }

    public static System.Collections.Generic.List<Summary> GetSummarySortedByTotalDescending()
    {
        System.Collections.Generic.List<Summary> summaries = new(_entries.Count);
        foreach (System.Collections.Generic.KeyValuePair<string, Entry> kvp in _entries)
        {
            Entry entry = kvp.Value;
            double total = entry.TotalMicroseconds / 1000.0;
            // Times are converted from microseconds to milliseconds; samples of 100, 200 and 300
            // µs give Count 3, TotalMs 0.6, AverageMs 0.2, MinMs 0.1 and MaxMs 0.3.
            summaries.Add(new Summary(kvp.Key,
                entry.Count,
                total,
                total / entry.Count,
                entry.MinMicroseconds / 1000.0,
                entry.MaxMicroseconds / 1000.0));
        }

        summaries.Sort((a, b) => b.TotalMs.CompareTo(a.TotalMs));
        return summaries;
    }

    private sealed class Entry
    {
        public long Count;

        public double TotalMicroseconds;

        /// <summary>
        /// Starts at double.MaxValue so the first recorded sample always becomes the minimum, while
        /// the maximum starts at 0.
        /// </summary>
        public double MinMicroseconds = double.MaxValue;

        public double MaxMicroseconds;
    }

    public readonly record struct Summary(
        string Name,
        long Count,
        double TotalMs,
        double AverageMs,
        double MinMs,
        double MaxMs);
}
