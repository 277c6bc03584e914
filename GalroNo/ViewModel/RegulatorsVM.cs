using System.Windows.Input;
using ZaldeRex;
using GalroNo.Command;

namespace GalroNo.ViewModel;

/// <summary>
/// The regulators of a sub-grid. The grid's selection reaches SelectedRegulators through SelectedRegulatorItemsChangedCommand.
/// </summary>
public class RegulatorsVM : ViewModelBase
{
    private IEnumerable<IRegulator> _selected = [];

    public RegulatorsVM(IList<IRegulator> items)
    {
        Regulators = items;
    }

    public IList<IRegulator> Regulators { get; }

    public IEnumerable<IRegulator> SelectedRegulators
    {
        get => _selected;
        set => SetProperty(ref _selected, value);
    }

    public ICommand SelectionChangedCommand => new SelectedRegulatorItemsChangedCommand(this);
}
