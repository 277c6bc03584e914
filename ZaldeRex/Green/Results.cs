/*
 * Collects the results of one run: a time stamp, a comment, a thread-safe map from time stamp to
 * hourly result and an unordered bag of error results. DeepClone copies the two scalars and
 * rebuilds both collections from deep clones of their entries against another sub grid, sharing
 * the given dictionaries with every entry.
 */
using ZaldeRex.Interface.IreneGreen;
using ZaldeRex.Model;
using System.Collections.Concurrent;

namespace ZaldeRex.Green
{
    public class Results : NotifyPropertyChanges, IResults
    {
        private DateTime _timeStamp;

        private string _comment;

        private ConcurrentDictionary<DateTime, IHourlyResult> _hours = new ConcurrentDictionary<DateTime, IHourlyResult>();

        private ConcurrentBag<IErrorResult> _errorConditionData = new ConcurrentBag<IErrorResult>();

        internal IResults DeepClone(ISubGrid parentForClone, SubGridDictionaries subGridCloneDict)
        {
            Results clone = (Results)this.MemberwiseClone();

            DeepCloneHourlyResults(parentForClone, clone, subGridCloneDict);

            DeepCloneErrorConditions(parentForClone, clone, subGridCloneDict);

            return clone;
        }

        private void DeepCloneHourlyResults(ISubGrid parentForClone, Results clone, SubGridDictionaries subGridCloneDict)
        {
            clone._hours = new ConcurrentDictionary<DateTime, IHourlyResult>();
            // Cast throws InvalidCastException if any stored entry is not an HourlyResult.
            foreach (HourlyResult result in this._hours.Values.Cast<HourlyResult>())
            {
                // Entries are keyed by each result's own TimeStamp rather than by their original
                // key; two results with the same stamp collapse into one, and results without
                // HourlyData all land on DateTime.MinValue.
                clone._hours[result.TimeStamp] = result.DeepClone(parentForClone, subGridCloneDict);
            }
        }

        private void DeepCloneErrorConditions(ISubGrid parentForClone, Results clone, SubGridDictionaries subGridCloneDict)
        {
            clone._errorConditionData = new ConcurrentBag<IErrorResult>();
            // ConcurrentBag keeps no order, so the clone may enumerate its error results in a
            // different order than this instance.
            foreach (ErrorResult result in this._errorConditionData.Cast<ErrorResult>())
            {
                clone._errorConditionData.Add(result.DeepClone(parentForClone, subGridCloneDict));
            }
        }

        public DateTime TimeStamp
        {
            get => _timeStamp;
            set => SetProperty(ref _timeStamp, value);
        }

        public string Comment
        {
            get => _comment;
            set => SetProperty(ref _comment, value);
        }

        public ConcurrentDictionary<DateTime, IHourlyResult> Hours
        {
            get => _hours;
            set => SetProperty(ref _hours, value);
        }

        public ConcurrentBag<IErrorResult> ErrorConditionData
        {
            get => _errorConditionData;
            set => SetProperty(ref _errorConditionData, value);
        }
    }
}
