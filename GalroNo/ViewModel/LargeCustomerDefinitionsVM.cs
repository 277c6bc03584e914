using System.Windows.Input;
using ZaldeRex;
using GalroNo.Command;

namespace GalroNo.ViewModel;

/// <summary>
/// The large customer definitions of a sub-grid. The grid's selection reaches SelectedDefinitions through SelectedLargeCustomerDefinitionItemsChangedCommand.
/// </summary>
public class LargeCustomerDefinitionsVM : ViewModelBase
{
    private IEnumerable<ILargeCustomerDefinition> _selected = [];

    public LargeCustomerDefinitionsVM(IList<ILargeCustomerDefinition> items)
    {
        Definitions = items;
    }

    public IList<ILargeCustomerDefinition> Definitions { get; }

    public IEnumerable<ILargeCustomerDefinition> SelectedDefinitions
    {
        get => _selected;
        set => SetProperty(ref _selected, value);
    }

    public ICommand SelectionChangedCommand => new SelectedLargeCustomerDefinitionItemsChangedCommand(this);
}
