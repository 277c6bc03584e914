/*
 * Exposes a node consumer's Name, flow Q_m3h and large-customer definition for editing. Every
 * setter is one undoable step, and each property reaches the model property of the same name by
 * reflection.
 */
using ZaldeRex;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;

namespace GalroNo.Wrapper
{
    /// <summary>
    /// Undoable edits of a node consumer.
    /// </summary>
    public class INodeConsumerWrapper : ModelWrapper<INodeConsumer>
    {
        /// <summary>
        /// With a null undoRedo a set is applied at once and cannot be undone.
        /// </summary>
        public INodeConsumerWrapper(INodeConsumer model, UndoRedo undoRedo, Action<IIreneObject?> updateVisuals = null) : base(model, undoRedo, updateVisuals)
        {
        }

        public string Name
        {
            get => GetValue<string>();
            set => SetValueAndAccept(value);
        }

        public double Q_m3h
        {
            get => GetValue<double>();
            set => SetValueAndAccept(value);
        }

        public ILargeCustomerDefinition LargeCustomerDefinition
        {
            get => GetValue<ILargeCustomerDefinition>();
            set => SetValueAndAccept(value);
        }
    }
}
