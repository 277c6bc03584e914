/*
 * Exposes a main data model's failure rate, down time and leak size to view models, each with its
 * current value, its original value and a changed flag. Edits go through SetValueAndAccept with
 * the supplied UndoRedo.
 */
using ZaldeRex.CML;
using IreneUndoRedo;
using IreneMVVMExtensions.Wrapper;

namespace GalroNo.Wrapper {

    public class CMLMainDataTypeWrapper : ModelWrapper<IMainDataType> {

        /// <summary>
        /// There are no collection properties, so unlike the station wrapper nothing is set up
        /// after the base constructor.
        /// </summary>
        public CMLMainDataTypeWrapper(IMainDataType model, UndoRedo undoRedo) : base(model, undoRedo, null!) {
        }

        public double FailRate {

            get { return GetValue<double>(); }
            set { SetValueAndAccept<double>(value); }
        }
        public double FailRateOriginalValue {

            get { return GetOriginalValue<double>(); }
        }
        public bool FailRateIsChanged {

            get { return GetIsChanged("FailRate"); }
        }

        public TimeSpan DownTime {

            get { return GetValue<TimeSpan>(); }
            set { SetValueAndAccept<TimeSpan>(value); }
        }
        /// <summary>
        /// The property name differs from the model member, so this passes "DownTime" explicitly
        /// to read the DownTime original. Keep this in mind before renaming.
        /// </summary>
        public TimeSpan DownTimeRateOriginalValue {

            get { return GetOriginalValue<TimeSpan>("DownTime"); }
        }
        /// <summary>
        /// This reads the DownTime member despite the Rate in its name, and LeakSizeRateIsChanged
        /// below does the same for LeakSize. The strings, not the property names, decide which
        /// member is checked.
        /// </summary>
        public bool DownTimeRateIsChanged {

            get { return GetIsChanged("DownTime"); }
        }

        public double LeakSize {

            get { return GetValue<double>(); }
            set { SetValueAndAccept<double>(value); }
        }
        public double LeakSizeOriginalValue {

            get { return GetOriginalValue<double>(); }
        }
        public bool LeakSizeRateIsChanged {

            get { return GetIsChanged("LeakSize"); }
        }
    }
}
