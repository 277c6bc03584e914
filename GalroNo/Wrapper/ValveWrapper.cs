/*
 * Wraps a valve for editing with no properties of its own, only the base change tracking and
 * undoable setters.
 */
using ZaldeRex;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;

namespace GalroNo.Wrapper
{
    /// <summary>
    /// Undoable edits of a valve.
    /// </summary>
    public class ValveWrapper : ModelWrapper<IValve>
    {
        public ValveWrapper(IValve model, UndoRedo undoRedo, Action<IIreneObject?> updateVisuals = null) : base(model, undoRedo, updateVisuals)
        {
        }
    }
}
