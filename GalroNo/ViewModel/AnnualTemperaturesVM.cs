/*
 * Shows the year-temperature entries of one sub-grid for a list view, with commands to add, delete
 * and open a detail dialog. Choosing a sub-grid rebuilds YearTemperatures as a name-sorted copy of
 * that sub-grid's entries, so add and delete must change both the sub-grid's own collection and
 * this copy. After each add or delete, SelectedYearTemperature and SelectingItem are set so the
 * view can select the affected row.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using ZaldeRex;
using ZaldeRex.Green;
using GalroNo.View.Detail;
using IreneMVVMExtensions.Commands;
using Res = GalroNo.Properties.Resources;

namespace GalroNo.ViewModel;

public class AnnualTemperaturesVM : ViewModelBase
{
    #region Private Fields
    private ObservableCollection<IYearTemperatures> _yearTemperatures;
    private ISubGrid? _selectedSubGrid;
    private IYearTemperatures? _selectedYearTemperature;
    /// <summary>
    /// Set only after an add or delete, to the entry that should be selected next.
    /// </summary>
    private object? _selectingItem;
    #endregion


    #region Constructors
    public AnnualTemperaturesVM(IGrid grid)
    {
        if (grid == null) throw new ArgumentNullException(nameof(grid));

        SubGrids = grid.SubGrids;
        // Going through the property runs UpdateYearTemperatures, because the field starts null
        // and SetProperty reports a change for any non-null active sub-grid.
        SelectedSubGrid = GlobalActiveSubGrid.ActiveSubGrid;
    }
    #endregion


    #region ICommands
    /// <summary>
    /// Each read builds a new command; running it is allowed only while an entry is selected.
    /// </summary>
    public ICommand DoubleClickCommand => new RelayCommand(ShowDetails, () => SelectedYearTemperature != null);
    public ICommand AddCommand => new RelayCommand(AddYearTemperature);
    public ICommand DeleteCommand => new RelayCommand(DeleteYearTemperature, () => SelectedYearTemperature != null);
    #endregion


    #region Public Properties
    public ObservableCollection<IYearTemperatures> YearTemperatures
    {
        get => _yearTemperatures;
        private set => SetProperty(ref _yearTemperatures, value);
    }

    public IList<ISubGrid> SubGrids { get; }

    public ISubGrid? SelectedSubGrid
    {
        get => _selectedSubGrid;
        set
        {
            if (SetProperty(ref _selectedSubGrid, value))
            {
                UpdateYearTemperatures();
            }
        }
    }

    public IYearTemperatures? SelectedYearTemperature
    {
        get => _selectedYearTemperature;
        set => SetProperty(ref _selectedYearTemperature, value);
    }

    public object? SelectingItem
    {
        get => _selectingItem;
        private set => SetProperty(ref _selectingItem, value);
    }
    #endregion


    #region Private Methods
    private void ShowDetails()
    {
        AnnualTemperatureDetailWindow detailWindow = new(new AnnualTemperatureVM(SelectedYearTemperature!)) { Owner = Application.Current.MainWindow };
        detailWindow.ShowDialog();
    }

    private void AddYearTemperature()
    {
        // The index comes from the sub-grid before the new entry is added to it.
        int idx = ((SubGrid)SelectedSubGrid!).GetNextYearTemperatureIdx();

        ZaldeRex.Green.Green.YearTemperatures newYear = new()
        {
            Parent = SelectedSubGrid,
            Name = Res.VM_AnualTemperatures01,
            Active = true,
            Idx = idx
        };

        SelectedSubGrid!.YearTemperatures.Add(newYear);
        YearTemperatures.Add(newYear);

        // The new entry sits at the end of the copy, unsorted, until the sub-grid is selected
        // again.
        SelectedYearTemperature = YearTemperatures.Last();
        SelectingItem = SelectedYearTemperature;
    }

    private void DeleteYearTemperature()
    {
        // The position is read before removal so the neighbour can be picked.
        int selIdx = YearTemperatures.IndexOf(SelectedYearTemperature!);
        SelectedSubGrid!.YearTemperatures.Remove(SelectedYearTemperature);
        YearTemperatures.Remove(SelectedYearTemperature!);
        // Example: with three entries, deleting position 2 leaves two, so 2 is not below 2 and
        // position 1 is selected; deleting position 0 selects the former second entry.
        if (YearTemperatures.Count > 0)
        {
            if (selIdx < YearTemperatures.Count)
            {
                SelectedYearTemperature = YearTemperatures[selIdx];
            }
            else
            {
                SelectedYearTemperature = YearTemperatures[--selIdx];
            }
        }

        SelectingItem = SelectedYearTemperature;
    }


    private void UpdateYearTemperatures()
    {
        // Replacing the whole collection raises change notification through the setter.
        YearTemperatures = _selectedSubGrid!.YearTemperatures.OrderBy(t => t.Name).ToObservableCollection();
    }
    #endregion
}
