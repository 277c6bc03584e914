using System.Windows.Input;
using ZaldeRex;
using ZaldeRex.Operations;
using GalroNo.Command;

namespace GalroNo.ViewModel;

/// <summary>
/// The workplans of the grid. The grid's selection reaches SelectedDefinitions through SelectedWorkplanItemsChangedCommand.
/// </summary>
public class WorkplansVM : ViewModelBase
{
    private IEnumerable<IWorkplan> _selected = [];

    public WorkplansVM(IList<IWorkplan> items)
    {
        Workplans = items;
    }

    public IList<IWorkplan> Workplans { get; }

    public IEnumerable<IWorkplan> SelectedDefinitions
    {
        get => _selected;
        set => SetProperty(ref _selected, value);
    }

    public ICommand SelectionChangedCommand => new SelectedWorkplanItemsChangedCommand(this);
}
