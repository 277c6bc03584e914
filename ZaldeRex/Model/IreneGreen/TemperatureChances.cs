using ZaldeRex.Interface.IreneGreen;

using System.Collections.Concurrent;

namespace ZaldeRex.Model.IreneGreen {
    /// <summary>
    /// Per-hour temperature statistics, keyed by hour. The dictionary passed to the constructor is
    /// stored as is, not copied.
    /// </summary>
    public class TemperatureChances : NotifyPropertyChanges, ITemperatureChances {
        private readonly ConcurrentDictionary<int, IHourTemperatureChance> _chances;
        private string _name;

        public TemperatureChances(string name, ConcurrentDictionary<int, IHourTemperatureChance> chances) {

            _chances = chances;
            _name = name;
        }

        public ConcurrentDictionary<int, IHourTemperatureChance> Chances => _chances;
        public int Count => Chances.Count;
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        /// <summary>
        /// The clone gets the name and its own dictionary with a copy of each hour's chance, so
        /// changes to the clone leave this object as it is.
        /// </summary>
        public ITemperatureChances DeepClone() {
            return new TemperatureChances(_name, new ConcurrentDictionary<int, IHourTemperatureChance>(_chances.ToDictionary(c => c.Key, c => ((HourTemperatureChance)c.Value).DeepClone())));
        }

        /// <summary>
        /// An hour missing from the dictionary yields 0 °C, not an error.
        /// </summary>
        public double GetMean_Celsius(int hour) {
            if (Chances.TryGetValue(hour, out IHourTemperatureChance ht)) {
                return ht.Mean_Celsius;
            }
            return 0;
        }

        /// <summary>
        /// An hour missing from the dictionary yields a sigma of 0.
        /// </summary>
        public double GetSigma_Celsius(int hour) {
            if (Chances.TryGetValue(hour, out IHourTemperatureChance ht)) {
                return ht.Sigma_Celsius;
            }
            return 0;
        }
    }
}
