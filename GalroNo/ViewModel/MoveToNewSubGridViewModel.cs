/*
 * Declares PickListItem, a plain row with four settable properties, and a dialog view model whose
 * only state is the KeepStationPressure flag, which is kept in a backing field and set through the
 * base class's SetProperty.
 */
using ZaldeRex;

namespace GalroNo.ViewModel;

public class PickListItem
{
    public string Type { get; set; }
    public IIreneObject IreneObject { get; set; }
    public string NomPresId { get; set; }
    public string Name { get; set; }
}
public class MoveToNewSubGridViewModel : DialogViewModelBase
{
    public MoveToNewSubGridViewModel()
    {
    }

    private bool _keepStationPressure;
    public bool KeepStationPressure {
        get { return _keepStationPressure; }
        set { SetProperty(ref _keepStationPressure, value); }
    }
}
