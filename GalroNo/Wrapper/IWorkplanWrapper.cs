/*
 * Wraps a workplan for editing but adds no properties, so only ModelWrapper's change tracking and
 * undoable setters are available through it.
 */
using ZaldeRex;
using ZaldeRex.Operations;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;

namespace GalroNo.Wrapper
{
    /// <summary>
    /// Undoable edits of a workplan.
    /// </summary>
    public class IWorkplanWrapper : ModelWrapper<IWorkplan>
    {
        public IWorkplanWrapper(IWorkplan model, UndoRedo undoRedo, Action<IIreneObject?> updateVisuals = null) : base(model, undoRedo, updateVisuals)
        {
        }
    }
}
