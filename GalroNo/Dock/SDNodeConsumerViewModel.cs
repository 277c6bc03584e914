/*
 * Edits a node consumer in the side panel through an INodeConsumerWrapper: OK commits the
 * wrapper's edits before the base OK handling, and Cancel rejects them before the base cancel
 * handling.
 */
using ZaldeRex;
using GalroNo.ViewModel;
using GalroNo.Wrapper;
using IreneServices;
using IreneUndoRedo;

namespace GalroNo.Dock
{
    /// <summary>
    /// Side-panel editor for a node consumer.
    /// </summary>
    public class SDNodeConsumerViewModel : SideDockPropertiesViewModelBase<INodeConsumer>
    {
        public SDNodeConsumerViewModel(INodeConsumer consumer, IIreneService service, UndoRedo undoRedo) : base(service, consumer)
        {
            // The wrapper is handed the undo/redo stack and the service's UpdateVisuals as its
            // callback.
            Consumer = new INodeConsumerWrapper(consumer, undoRedo, service.UpdateVisuals);
        }

        public INodeConsumerWrapper Consumer { get; }

        public override void AcceptChanges() => Consumer.AcceptChanges();

        protected override void Ok_Executed()
        {
            AcceptChanges();
            base.Ok_Executed();
        }

        protected override void OnCancelExecute()
        {
            Consumer.RejectChanges();
            base.OnCancelExecute();
        }
    }
}
