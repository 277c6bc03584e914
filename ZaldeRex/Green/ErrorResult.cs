/*
 * Stores the outcome of one error condition: a temperature, an error number, the sub grid results
 * for that case and the condition itself. DeepClone copies the two scalars and replaces both
 * references with clones tied to another sub grid.
 */
using ZaldeRex.Interface.IreneGreen;
using ZaldeRex.Model;

namespace ZaldeRex.Green
{
    public class ErrorResult : NotifyPropertyChanges, IErrorResult
    {
        private double _temp_Celsius;
        private ISubGridResult _hourlyData;
        private IErrorCondition _errorConditionData;
        
        private uint _errorNo;

        internal IErrorResult DeepClone(ISubGrid parentForClone, SubGridDictionaries subGridCloneDict)
        {
            ErrorResult result = (ErrorResult)this.MemberwiseClone();

            DeepCloneHourlyData(parentForClone, result, subGridCloneDict);

            DeepCloneErrorConditionData(parentForClone, result);

            return result;
        }

        private void DeepCloneErrorConditionData(ISubGrid parentForClone, ErrorResult result)
        {
            // The cast requires the stored condition to be an ErrorCondition; any other
            // IErrorCondition implementation throws InvalidCastException, and a null field throws
            // as well.
            result._errorConditionData = ((ErrorCondition)this._errorConditionData).DeepClone(parentForClone);
        }

        private void DeepCloneHourlyData(ISubGrid parentForClone, ErrorResult result, SubGridDictionaries subGridCloneDict)
        {
            // The dictionaries are passed unchanged to SubGridResult.DeepClone; the same cast rule
            // applies, so the stored hourly data must be a SubGridResult.
            result._hourlyData = ((SubGridResult)this._hourlyData).DeepClone(parentForClone, subGridCloneDict);
        }

        public double Temp_Celsius
        {
            get => _temp_Celsius;
            set => SetProperty(ref _temp_Celsius, value);
        }

        public ISubGridResult HourlyData
        {
            get => _hourlyData;
            set => SetProperty(ref _hourlyData, value);
        }

        public IErrorCondition ErrorConditionData
        {
            get => _errorConditionData;
            set => SetProperty(ref _errorConditionData, value);
        }

        public uint ErrorNo
        {
            get => _errorNo;
            set => SetProperty(ref _errorNo, value);
        }
    }
}
