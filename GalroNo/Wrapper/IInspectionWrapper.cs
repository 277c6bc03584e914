using ZaldeRex;
using ZaldeRex.CML;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;

namespace GalroNo.Wrapper
{
    /// <summary>
    /// Undoable edits of one inspection of a station's CML data.
    /// </summary>
    public class IInspectionWrapper : ModelWrapper<IInspection>
    {
        public IInspectionWrapper(IInspection model, UndoRedo undoRedo, Action<IIreneObject?> updateVisuals = null) : base(model, undoRedo, updateVisuals)
        {
        }
    }
}
