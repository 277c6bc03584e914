/*
 * Exposes a supplier's code, its pressure and flow profiles and its large-customer definition for
 * editing. Each setter is one undoable step that also redraws the supplier when an updateVisuals
 * action was given.
 */
using ZaldeRex;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;

namespace GalroNo.Wrapper
{
    /// <summary>
    /// Undoable edits of a supplier (a profile consumer that feeds gas into the grid).
    /// </summary>
    public class SupplierWrapper : ModelWrapper<IProfileConsumer>
    {
        public SupplierWrapper(IProfileConsumer model, UndoRedo undoRedo, Action<IIreneObject?> updateVisuals = null) : base(model, undoRedo, updateVisuals)
        {
        }

        /// <summary>
        /// The code is written without any check here; uniqueness among the grid's profile
        /// consumers is what IreneService.IsUniqueEAN tests.
        /// </summary>
        public string Code
        {
            get => GetValue<string>();
            set => SetValueAndAccept(value);
        }

        public IProfile PressureProfile
        {
            get => GetValue<IProfile>();
            set => SetValueAndAccept(value);
        }

        public ILargeCustomerDefinition LargeCustomerDefinition
        {
            get => GetValue<ILargeCustomerDefinition>();
            set => SetValueAndAccept(value);
        }

        public IProfile FlowProfile
        {
            get => GetValue<IProfile>();
            set => SetValueAndAccept(value);
        }
    }
}
