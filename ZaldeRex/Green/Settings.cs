/*
 * Holds the options for one calculation run as change-notifying properties and can copy them for
 * another grid. DeepClone starts from a field-by-field copy and then rebinds the two grid-bound
 * references: the supplier is found again among the target consumers or in the target grid, and
 * the year temperatures are picked by name from the target list or cleared. InitializeSupplier
 * turns the stored SupplierEAN into a supplier object, so SupplierEAN must be set before it is
 * called. Every public setter goes through SetProperty of the base class.
 */
using ZaldeRex.Enums;
using ZaldeRex.Interface.IreneGreen;
using ZaldeRex.Model.IreneGreen;

using Serilog;

namespace ZaldeRex.Green {
    public class Settings : NotifyPropertyChanges, ISettings {
        private int _timeStepSize = 1;
        private eGreenPlusCalculationType _greenPlusCalculationtype;
        private bool _applyErrorCondition;
        private IProfileConsumer _supplier;
        private double _qbefore_m3h;
        private double _qafter_m3h;
        /// <summary>
        /// Start and End default to midnight on 1 and 2 January of the current local year, so a new
        /// instance covers one day.
        /// </summary>
        private DateTime _start = new(DateTime.Now.Year, 1, 1);
        private DateTime _end = new(DateTime.Now.Year, 1, 2);
        /// <summary>
        /// Each new instance builds its own default temperatures and default hourly chances;
        /// CreateDefault hands out a fresh 24-hour table on each call.
        /// </summary>
        private IYearTemperatures _temperatures = YearTemperaturesBuilder.CreateDefault().Build();
        private ITemperatureChances _temperatureChances = TemperatureChancesBuilder.CreateDefault().Build();
        private bool _useDayTemperatures;
        private bool _useDefaultDayTemperatures;
        private bool _useErrorByComponent;
        private double _lowerTemperature_Celsius = -12;
        private double _upperTemperature_Celsius = 18;
        private int _temperatureIntervals = 30;
        private bool _calculateSupplierTemperatureBounds = true;
        private bool _calculateStationTemperatureBounds = true;
        private bool _calculateSubGridTemperatureBounds = false;
        /// <summary>
        /// -1 marks that no supplier is chosen; InitializeSupplier with this value looks for a
        /// consumer whose Code is the text -1.
        /// </summary>
        private long _supplierEAN = -1;
        private int _supplierSubGridIdx = -1;

        /// <summary>
        /// The memberwise copy shares every reference field with this instance, and only the
        /// supplier and the year temperatures are replaced afterwards, so clone and original keep
        /// the same TemperatureChances object. cloneGrid is read only when cloneProfileConsumerList
        /// is null.
        /// </summary>
        public virtual ISettings DeepClone(IGrid cloneGrid, IEnumerable<IProfileConsumer> cloneProfileConsumerList, IEnumerable<IYearTemperatures> cloneYearTemperatureList) {
            Settings clone = (Settings)MemberwiseClone();
            SetCloneSupplier(cloneGrid, cloneProfileConsumerList, clone);
            SetCloneTemperatures(cloneYearTemperatureList, clone);
            return clone;
        }

        /// <summary>
        /// With a consumer list, exactly one entry must match the original supplier's Code,
        /// otherwise Single throws. A null _supplier stays null in the clone. Without a list,
        /// the supplier is looked up again in the cloned grid by SupplierEAN.
        /// </summary>
        private void SetCloneSupplier(IGrid cloneGrid, IEnumerable<IProfileConsumer> profileConsumers, Settings clone) {
            if (profileConsumers != null) {
                clone._supplier = _supplier == null ? null : profileConsumers.Single(pc => pc.Code == _supplier.Code);
            }
            else {
                // cloneGrid must not be null here, because InitializeSupplier reads its SubGrids.
                clone.InitializeSupplier(cloneGrid);
            }
        }

        /// <summary>
        /// With a list, exactly one entry must share the original's temperature name or Single
        /// throws, and a null _temperatures fails once the list has entries. Without a list the
        /// clone gets null, not the original's temperatures.
        /// </summary>
        private void SetCloneTemperatures(IEnumerable<IYearTemperatures> yearTemperatures, Settings clone) {
            if (yearTemperatures != null) {
                clone._temperatures = yearTemperatures.Single(yt => yt.Name == _temperatures.Name);
            }
            else {
                clone._temperatures = null;
            }
        }

        public void InitializeSupplier(IGrid grid) {
            // Clearing first leaves the supplier null when no subgrid holds a match, instead of
            // keeping an earlier value.
            Supplier = null;
            // The numeric EAN is compared as text, so 871234 matches only a Code of exactly
            // 871234, with no leading zeros or spaces.
            string supplierEAN = SupplierEAN.ToString();
            // Subgrids are searched in order, and the first consumer flagged IsSupplier with a
            // matching Code wins. Each pass writes Supplier, even when the result is null, and
            // SupplierSubGridIdx is left unchanged.
            foreach (ISubGrid bwvSubGrid in grid.SubGrids) {
                Supplier = bwvSubGrid.ProfileConsumers.Where(s => s.IsSupplier && s.Code == supplierEAN).FirstOrDefault();
                if (Supplier != null) {
                    return;
                }
            }
        }

        public eGreenPlusCalculationType GreenPlusCalculationtype { get => _greenPlusCalculationtype; set => SetProperty(ref _greenPlusCalculationtype, value); }
        public bool ApplyErrorCondition { get => _applyErrorCondition; set => SetProperty(ref _applyErrorCondition, value); }
        public IProfileConsumer Supplier { get => _supplier; set => SetProperty(ref _supplier, value); }
        public double Qbefore_m3h { get => _qbefore_m3h; set => SetProperty(ref _qbefore_m3h, value); }
        public double Qafter_m3h { get => _qafter_m3h; set => SetProperty(ref _qafter_m3h, value); }
        public int TimeStepSize { get => _timeStepSize; set => SetProperty(ref _timeStepSize, value); }
        public DateTime Start { get => _start; set => SetProperty(ref _start, value); }
        public DateTime End { get => _end; set => SetProperty(ref _end, value); }
        public IYearTemperatures Temperatures { get => _temperatures; set => SetProperty(ref _temperatures, value); }
        public ITemperatureChances TemperatureChances { get => _temperatureChances; set => SetProperty(ref _temperatureChances, value); }
        public bool UseDayTemperatures { get => _useDayTemperatures; set => SetProperty(ref _useDayTemperatures, value); }
        public bool UseDefaultDayTemperatures { get => _useDefaultDayTemperatures; set => SetProperty(ref _useDefaultDayTemperatures, value); }
        public bool UseErrorByComponent { get => _useErrorByComponent; set => SetProperty(ref _useErrorByComponent, value); }
        public double LowerTemperature_Celsius { get => _lowerTemperature_Celsius; set => SetProperty(ref _lowerTemperature_Celsius, value); }
        public double UpperTemperature_Celsius { get => _upperTemperature_Celsius; set => SetProperty(ref _upperTemperature_Celsius, value); }
        public int TemperatureIntervals { get => _temperatureIntervals; set => SetProperty(ref _temperatureIntervals, value); }
        public long SupplierEAN { get => _supplierEAN; set => SetProperty(ref _supplierEAN, value); }
        public int SupplierSubGridIdx { get => _supplierSubGridIdx; set => SetProperty(ref _supplierSubGridIdx, value); }
        public bool CalculateSupplierTemperatureBounds { get => _calculateSupplierTemperatureBounds; set => SetProperty(ref _calculateSupplierTemperatureBounds, value); }
        public bool CalculateStationTemperatureBounds { get => _calculateStationTemperatureBounds; set => SetProperty(ref _calculateStationTemperatureBounds, value); }
        public bool CalculateSubGridTemperatureBounds { get => _calculateSubGridTemperatureBounds; set => SetProperty(ref _calculateSubGridTemperatureBounds, value); }
    }
}
