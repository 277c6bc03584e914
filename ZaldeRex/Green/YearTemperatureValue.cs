/*
 * Holds one timestamped temperature; DeepClone gives an independent copy because both fields are
 * value types.
 */
using ZaldeRex.Interface.IreneGreen;

namespace ZaldeRex.Green {
    public class YearTemperatureValue : NotifyPropertyChanges, IYearTemperatureValue {
        private DateTime _uTC;
        private double _celsius;

        internal IYearTemperatureValue DeepClone() {
            return (YearTemperatureValue)MemberwiseClone();
        }

        public DateTime UTC { get => _uTC; set => SetProperty(ref _uTC, value); }

        public double T_Celsius { get => _celsius; set => SetProperty(ref _celsius, value); }
    }
}
