using ZaldeRex;
using ZaldeRex.Operations;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;

namespace GalroNo.Wrapper
{
    /// <summary>
    /// Undoable edits of one action of a workplan.
    /// </summary>
    public class IWorkplanActionWrapper : ModelWrapper<IWorkplanAction>
    {
        public IWorkplanActionWrapper(IWorkplanAction model, UndoRedo undoRedo, Action<IIreneObject?> updateVisuals = null) : base(model, undoRedo, updateVisuals)
        {
        }
    }
}
