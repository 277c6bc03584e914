using ZaldeRex;
using GalroNo.ViewModel;
using IreneServices;
using IreneUndoRedo;

namespace GalroNo.Dock
{
    /// <summary>
    /// Side-panel view of a note; its fields are bound to the object itself, so accepting
    /// redraws it on the map.
    /// </summary>
    public class SDNoteViewModel : SideDockPropertiesViewModelBase<IPostIt>
    {
        public SDNoteViewModel(IPostIt note, IIreneService service, UndoRedo undoRedo) : base(service, note)
        {
            Note = note;
        }

        public IPostIt Note { get; }

        public override void AcceptChanges() => _ireneService?.UpdateVisuals(Note);

        protected override void Ok_Executed()
        {
            AcceptChanges();
            base.Ok_Executed();
        }
    }
}
