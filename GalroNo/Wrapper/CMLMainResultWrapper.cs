/*
 * Presents a main result model through five nullable values, each read and written through the
 * ModelWrapper base with plain SetValue. There are no original-value or changed properties and no
 * UndoRedo.
 */
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;
using ZaldeRex.CML;
using IMainResult = ZaldeRex.CML.IMainResult;
using ZaldeRex;

namespace GalroNo.Wrapper {
    
    public class CMLMainResultWrapper : ModelWrapper<IMainResult> {

        /// <summary>
        /// This uses the model-only base constructor, so no UndoRedo is passed in, unlike the two
        /// data wrappers.
        /// </summary>
        public CMLMainResultWrapper(IMainResult model) : base(model) {
        }

        public IPipeline? Idx {

            get { return GetValue<IPipeline?>(); }
            set { SetValue<IPipeline?>(value); }
        }

        public double? ML {

            get { return GetValue<double?>(); }
            set { SetValue<double?>(value); }
        }

        public double? CML {

            get { return GetValue<double?>(); }
            set { SetValue<double?>(value); }
        }

        public double? Ncust1 {

            get { return GetValue<double?>(); }
            set { SetValue<double?>(value); }
        }

        public double? Ncust2 {

            get { return GetValue<double?>(); }
            set { SetValue<double?>(value); }
        }
    }
}
