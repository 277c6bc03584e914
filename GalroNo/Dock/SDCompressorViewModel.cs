/*
 * Edits a compressor station in the side panel through a CompressorWrapper: OK commits the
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
    /// Side-panel editor for a compressor (a station that raises the pressure).
    /// </summary>
    public class SDCompressorViewModel : SideDockPropertiesViewModelBase<IStation>
    {
        public SDCompressorViewModel(IStation compressor, IIreneService service, UndoRedo undoRedo) : base(service, compressor)
        {
            // The wrapper is handed the undo/redo stack and also the service's UpdateVisuals as
            // its callback.
            Compressor = new CompressorWrapper(compressor, undoRedo, service.UpdateVisuals);
        }

        public CompressorWrapper Compressor { get; }

        public override void AcceptChanges() => Compressor.AcceptChanges();

        protected override void Ok_Executed()
        {
            AcceptChanges();
            base.Ok_Executed();
        }

        protected override void OnCancelExecute()
        {
            Compressor.RejectChanges();
            base.OnCancelExecute();
        }
    }
}
