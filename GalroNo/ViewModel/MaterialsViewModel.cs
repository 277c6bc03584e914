using System.Windows.Input;
using ZaldeRex;
using GalroNo.Command;

namespace GalroNo.ViewModel;

/// <summary>
/// The pipe materials of a sub-grid. The grid's selection reaches SelectedMaterialDiameters through SelectedMaterialItemsChangedCommand.
/// </summary>
public class MaterialsViewModel : ViewModelBase
{
    private IEnumerable<IMaterialDiameter> _selected = [];

    public MaterialsViewModel(IList<IMaterialDiameter> items)
    {
        MaterialDiameters = items;
    }

    public IList<IMaterialDiameter> MaterialDiameters { get; }

    public IEnumerable<IMaterialDiameter> SelectedMaterialDiameters
    {
        get => _selected;
        set => SetProperty(ref _selected, value);
    }

    public ICommand SelectionChangedCommand => new SelectedMaterialItemsChangedCommand(this);
}
