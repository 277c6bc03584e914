using ZaldeRex;
using GalroNo.ViewModel;
using IreneServices;
using IreneUndoRedo;

namespace GalroNo.Dock
{
    /// <summary>
    /// Side-panel view of a station; its fields are bound to the object itself, so accepting
    /// redraws it on the map.
    /// </summary>
    public class SDStationViewModel : SideDockPropertiesViewModelBase<IStation>
    {
        public SDStationViewModel(IStation station, IIreneService service, UndoRedo undoRedo) : base(service, station)
        {
            Station = station;
        }

        public IStation Station { get; }

        public override void AcceptChanges() => _ireneService?.UpdateVisuals(Station);

        protected override void Ok_Executed()
        {
            AcceptChanges();
            base.Ok_Executed();
        }
    }
}
