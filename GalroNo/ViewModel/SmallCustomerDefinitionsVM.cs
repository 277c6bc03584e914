using System.Windows.Input;
using ZaldeRex;
using GalroNo.Command;

namespace GalroNo.ViewModel;

/// <summary>
/// The small customer definitions of a sub-grid. The grid's selection reaches SelectedDefinitions through SelectedSmallCustomerDefinitionItemsChangedCommand.
/// </summary>
public class SmallCustomerDefinitionsVM : ViewModelBase
{
    private IEnumerable<ISmallCustomerDefinition> _selected = [];

    public SmallCustomerDefinitionsVM(IList<ISmallCustomerDefinition> items)
    {
        Definitions = items;
    }

    public IList<ISmallCustomerDefinition> Definitions { get; }

    public IEnumerable<ISmallCustomerDefinition> SelectedDefinitions
    {
        get => _selected;
        set => SetProperty(ref _selected, value);
    }

    public ICommand SelectionChangedCommand => new SelectedSmallCustomerDefinitionItemsChangedCommand(this);
}
