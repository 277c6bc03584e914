using System.Windows.Input;
using ZaldeRex;
using GalroNo.Command;

namespace GalroNo.ViewModel;

/// <summary>
/// The gas definitions of the grid. The grid's selection reaches SelectedDefinitions through SelectedGasItemsChangedCommand.
/// </summary>
public class GasesVM : ViewModelBase
{
    private IEnumerable<IGas> _selected = [];

    public GasesVM(IList<IGas> items)
    {
        Gases = items;
    }

    public IList<IGas> Gases { get; }

    public IEnumerable<IGas> SelectedDefinitions
    {
        get => _selected;
        set => SetProperty(ref _selected, value);
    }

    public ICommand SelectionChangedCommand => new SelectedGasItemsChangedCommand(this);
}
