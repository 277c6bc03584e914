/*
 * Holds one pressure regulator's settings as properties that raise change notices through
 * SetProperty, with defaults for the accuracies and a two-point valve table. DeepClone gives a
 * copy that shares no table rows with the source.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZaldeRex
{
    /// <summary>
    /// Pressure regulator of a station: accuracies as fractions, nominal capacity and pressures, and
    /// the table of valve position against relative flow.
    /// </summary>
    public class Regulator : NotifyPropertyChanges, IRegulator
    {
        private string _name = string.Empty;
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        /// <summary>
        /// A fraction, so the default 0.05 means five percent.
        /// </summary>
        private double _accuracy = 0.05;
        public double Accuracy { get => _accuracy; set => SetProperty(ref _accuracy, value); }

        private double _valvePositionAccuracy = 0.5;
        public double ValvePositionAccuracy { get => _valvePositionAccuracy; set => SetProperty(ref _valvePositionAccuracy, value); }

        private double _kG;
        public double KG { get => _kG; set => SetProperty(ref _kG, value); }

        private double _nominalCapacity_m3h;
        public double NominalCapacity_m3h { get => _nominalCapacity_m3h; set => SetProperty(ref _nominalCapacity_m3h, value); }

        private double _nominalOutletPressure_Pa;
        public double NominalOutletPressure_Pa { get => _nominalOutletPressure_Pa; set => SetProperty(ref _nominalOutletPressure_Pa, value); }

        private double _nominalInletPressure_Pa;
        public double NominalInletPressure_Pa { get => _nominalInletPressure_Pa; set => SetProperty(ref _nominalInletPressure_Pa, value); }

        /// <summary>
        /// The default rows are pairs running straight from {0, 0} to {1, 1}. The setter is
        /// private, so outside code can edit rows or the list but not swap in another list.
        /// </summary>
        public IList<double[]> ValvePositionFlowTable { get; private set; } = new List<double[]> { new double[] { 0, 0 }, new double[] { 1, 1 } };

        private int _idx;
        public int Idx { get => _idx; set => SetProperty(ref _idx, value); }

        public Regulator DeepClone()
        {
            // MemberwiseClone copies fields only, so the clone would share the table list and its
            // arrays. The next line gives it its own list of copied rows, so editing one table
            // leaves the other alone.
            var clone = (Regulator)MemberwiseClone();
            clone.ValvePositionFlowTable = ValvePositionFlowTable.Select(r => (double[])r.Clone()).ToList();
            return clone;
        }

        public override string ToString() => Name;
    }
}
