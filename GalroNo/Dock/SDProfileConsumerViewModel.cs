using ZaldeRex;
using GalroNo.ViewModel;
using IreneServices;
using IreneUndoRedo;

namespace GalroNo.Dock
{
    /// <summary>
    /// Side-panel view of a profile consumer; its fields are bound to the object itself, so accepting
    /// redraws it on the map.
    /// </summary>
    public class SDProfileConsumerViewModel : SideDockPropertiesViewModelBase<ProfileConsumer>
    {
        public SDProfileConsumerViewModel(ProfileConsumer profileConsumer, IIreneService service, UndoRedo undoRedo) : base(service, profileConsumer)
        {
            ProfileConsumer = profileConsumer;
        }

        public ProfileConsumer ProfileConsumer { get; }

        public override void AcceptChanges() => _ireneService?.UpdateVisuals(ProfileConsumer);

        protected override void Ok_Executed()
        {
            AcceptChanges();
            base.Ok_Executed();
        }
    }
}
