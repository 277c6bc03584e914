/*
 * Holds one year's hourly temperature values for a detail window and keeps the rows the user
 * selected among them. The window runs the command from SelectionChangedCommand with the grid's
 * selected items, and that command sets SelectedTemperatures.
 */
using System.Windows.Input;
using ZaldeRex.Green;
using GalroNo.Command;

namespace GalroNo.ViewModel;

/// <summary>
/// The hourly temperatures of one year. The grid's selection reaches SelectedTemperatures
/// through SelectedTemperaturesChangedCommand.
/// </summary>
public class AnnualTemperatureVM : ViewModelBase
{
    private IEnumerable<IYearTemperatureValue> _selectedTemperatures = [];

    public AnnualTemperatureVM(IYearTemperatures yearTemperatures)
    {
        YearTemperatures = yearTemperatures;
    }

    public IYearTemperatures YearTemperatures { get; }

    /// <summary>
    /// Reads YearTemperatureValues on every access, so the grid binds to the year's own list.
    /// </summary>
    public IList<IYearTemperatureValue> Temperatures => YearTemperatures.YearTemperatureValues;

    public IEnumerable<IYearTemperatureValue> SelectedTemperatures
    {
        get => _selectedTemperatures;
        set => SetProperty(ref _selectedTemperatures, value);
    }

    /// <summary>
    /// A new command is built on each read.
    /// </summary>
    public ICommand SelectionChangedCommand => new SelectedTemperaturesChangedCommand(this);
}
