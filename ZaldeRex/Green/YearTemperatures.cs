/*
 * Holds a named series of timestamped temperatures that belongs to a subgrid. DeepClone copies the
 * scalar fields, attaches the copy to the given subgrid and gives it a new list with a copy of
 * every value, so edits to either series leave the other untouched.
 */
using ZaldeRex.Enums;
using ZaldeRex.Interface.IreneGreen;

namespace ZaldeRex.Green {
    public class YearTemperatures : NotifyPropertyChanges, IYearTemperatures {
        private IList<IYearTemperatureValue> _yearTemperatureValues = new List<IYearTemperatureValue>();
        private int _idx;
        private ISubGrid _parent;
        private bool _active;
        private string _name;

        public int Idx { get => _idx; set => SetProperty(ref _idx, value); }

        internal IYearTemperatures DeepClone(ISubGrid parentForClone) {
            YearTemperatures yearTemperaturesClone = (YearTemperatures)MemberwiseClone();
            yearTemperaturesClone._parent = parentForClone;
            DeepCloneYearTemperatures(yearTemperaturesClone);
            return yearTemperaturesClone;
        }

        private void DeepCloneYearTemperatures(YearTemperatures yearTemperaturesClone) {
            // The new list is sized to the source count, so it does not grow while filling.
            yearTemperaturesClone._yearTemperatureValues = new List<IYearTemperatureValue>(_yearTemperatureValues.Count);
            // Every element must be a YearTemperatureValue, or Cast throws InvalidCastException
            // during the copy; the copies keep the original order.
            foreach (YearTemperatureValue yt in _yearTemperatureValues.Cast<YearTemperatureValue>()) {
                yearTemperaturesClone._yearTemperatureValues.Add(yt.DeepClone());
            }
        }

        public ISubGrid Parent { get => _parent; set => SetProperty(ref _parent, value); }

        public bool Active { get => _active; set => SetProperty(ref _active, value); }

        public string Name { get => _name; set => SetProperty(ref _name, value); }

        public IList<IYearTemperatureValue> YearTemperatureValues { get => _yearTemperatureValues; set => SetProperty(ref _yearTemperatureValues, value); }
    }
}
