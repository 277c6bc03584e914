/*
 * Stores the temperature mean and sigma for one hour and notifies on change;
 * TemperatureChances.DeepClone uses DeepClone to copy each hour.
 */
using ZaldeRex.Interface.IreneGreen;

namespace ZaldeRex.Model.IreneGreen {
    public class HourTemperatureChance : NotifyPropertyChanges, IHourTemperatureChance {
        private int _hour;
        private double _mean_celsius;
        private double _sigma_celcius;

        public int Hour { get => _hour; set => SetProperty(ref _hour, value); }
        public double Mean_Celsius { get => _mean_celsius; set => SetProperty(ref _mean_celsius, value); }
        public double Sigma_Celsius { get => _sigma_celcius; set => SetProperty(ref _sigma_celcius, value); }

        /// <summary>
        /// All three fields are value types, so the memberwise copy is fully independent.
        /// </summary>
        internal IHourTemperatureChance DeepClone() {
            return (HourTemperatureChance)MemberwiseClone();
        }
    }
}
