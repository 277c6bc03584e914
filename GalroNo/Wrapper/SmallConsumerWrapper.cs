using ZaldeRex;
using IreneMVVMExtensions.Wrapper;
using IreneUndoRedo;

namespace GalroNo.Wrapper
{
    /// <summary>
    /// Undoable edits of a group of small consumers on a pipeline.
    /// </summary>
    public class SmallConsumerWrapper : ModelWrapper<ISmallConsumer>
    {
        public SmallConsumerWrapper(ISmallConsumer model, UndoRedo undoRedo, Action<IIreneObject?> updateVisuals = null) : base(model, undoRedo, updateVisuals)
        {
        }
    }
}
