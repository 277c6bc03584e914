/*
 * Holds the result of one simulated hour: temperatures, buffer time and volume, an equilibrium
 * flag and the sub grid results for that hour. Its time stamp has no field here and is read from
 * and written to that sub grid result. DeepClone copies the value fields and replaces only the sub
 * grid result with a clone for another grid.
 */
using ZaldeRex.Interface.IreneGreen;
using ZaldeRex.Model;

namespace ZaldeRex.Green
{

    public class HourlyResult : NotifyPropertyChanges, IHourlyResult
    {
        private double _temp_Celsius;
        private ISubGridResult _hourlyData;
        private TimeSpan _tbuffer;
        private double _tempMax_Celsius;
        private double _tempMin_Celsius;
        private double _tempStationLimits_Celsius;
        private bool _equilibrium;
        private double _qbuffer_m3;

        internal IHourlyResult DeepClone(ISubGrid parentForClone, SubGridDictionaries subGridCloneDict)
        {
            // Every field copied here is a value type except _hourlyData, which is then replaced
            // so the clone does not share it with this instance.
            HourlyResult result = (HourlyResult)this.MemberwiseClone();

            DeepCloneHourlyData(parentForClone, result, subGridCloneDict);

            return result;
        }

        private void DeepCloneHourlyData(ISubGrid parentForClone, HourlyResult result, SubGridDictionaries subGridCloneDict)
        {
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

        /// <summary>
        /// With no backing field, two results that share one HourlyData also share a single time
        /// stamp.
        /// </summary>
        public DateTime TimeStamp
        {
            get
            {
                // Without HourlyData the getter returns DateTime.MinValue instead of throwing;
                // Results uses this value as a dictionary key when cloning.
                if (HourlyData == null)
                {
                    return DateTime.MinValue;
                }
                return HourlyData.TimeStamp;
            }
            set
            {
                // With no HourlyData the assignment is silently discarded, and this setter does
                // not call SetProperty for this object.
                if (HourlyData != null)
                {
                    HourlyData.TimeStamp = value;
                }
            }
        }

        public TimeSpan Tbuffer
        {
            get => _tbuffer;
            set => SetProperty(ref _tbuffer, value);
        }

        public double TempMax_Celsius
        {
            get => _tempMax_Celsius;
            set => SetProperty(ref _tempMax_Celsius, value);
        }

        public double TempMin_Celsius
        {
            get => _tempMin_Celsius;
            set => SetProperty(ref _tempMin_Celsius, value);
        }

        public double TempStationLimits_Celsius
        {
            get => _tempStationLimits_Celsius;
            set => SetProperty(ref _tempStationLimits_Celsius, value);
        }

        public bool Equilibrium
        {
            get => _equilibrium;
            set => SetProperty(ref _equilibrium, value);
        }

        public double Qbuffer_m3
        {
            get => _qbuffer_m3;
            set => SetProperty(ref _qbuffer_m3, value);
        }
    }

}
