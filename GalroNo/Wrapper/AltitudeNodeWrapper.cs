/*
 * Exposes a height node's Name and H_m for editing, each set being one undoable step. The getters
 * and setters find the model property by their own member name, so these names must match the
 * model's.
 */
using ZaldeRex;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;

namespace GalroNo.Wrapper
{
    /// <summary>
    /// Undoable edits of a height node.
    /// </summary>
    public class AltitudeNodeWrapper : ModelWrapper<IHeightNode>
    {
        /// <summary>
        /// Without updateVisuals an edit still reaches the model and the history, but nothing is
        /// redrawn.
        /// </summary>
        public AltitudeNodeWrapper(IHeightNode model, UndoRedo undoRedo, Action<IIreneObject?> updateVisuals = null) : base(model, undoRedo, updateVisuals)
        {
        }

        public string Name
        {
            get => GetValue<string>();
            set => SetValueAndAccept(value);
        }

        public double H_m
        {
            get => GetValue<double>();
            set => SetValueAndAccept(value);
        }
    }
}
