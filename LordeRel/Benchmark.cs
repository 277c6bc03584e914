/*
 * Times a block of code: the stopwatch runs from construction until Dispose, which stops it and
 * logs the name with the elapsed whole milliseconds at debug level, so it suits a using block.
 */
using Serilog;
using System;
using System.Diagnostics;

namespace LordeRel
{
    public class Benchmark : IDisposable
    {
        private readonly string _name;
        private readonly Stopwatch _timer = new Stopwatch();

        public Benchmark(string benchmarkName)
        {
            this._name = benchmarkName;
            this._timer.Start();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._timer.Stop();
                Log.Debug("{Name}: {ElapsedMilliseconds} ms", this._name, this._timer.ElapsedMilliseconds);
            }
        }
    }
}
