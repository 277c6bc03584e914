/*
 * Edits a height node in the side panel through an AltitudeNodeWrapper: OK commits the wrapper's
 * edits before the base OK handling, and Cancel rejects them before the base cancel handling.
 */
using ZaldeRex;
using GalroNo.ViewModel;
using GalroNo.Wrapper;
using IreneServices;
using IreneUndoRedo;

namespace GalroNo.Dock
{
    /// <summary>
    /// Side-panel editor for a height node.
    /// </summary>
    public class SDAltitudeNodeViewModel : SideDockPropertiesViewModelBase<IHeightNode>
    {
        public SDAltitudeNodeViewModel(IHeightNode altitudeNode, IIreneService service, UndoRedo undoRedo) : base(service, altitudeNode)
        {
            // The wrapper is handed the undo/redo stack and the service's UpdateVisuals as its
            // callback.
            AltitudeNode = new AltitudeNodeWrapper(altitudeNode, undoRedo, service.UpdateVisuals);
        }

        public AltitudeNodeWrapper AltitudeNode { get; }

        public override void AcceptChanges() => AltitudeNode.AcceptChanges();

        protected override void Ok_Executed()
        {
            AcceptChanges();
            base.Ok_Executed();
        }

        protected override void OnCancelExecute()
        {
            AltitudeNode.RejectChanges();
            base.OnCancelExecute();
        }
    }
}
