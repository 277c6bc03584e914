/*
 * Backs the temperature-chance grid: it lists the hourly chances of one ITemperatureChances sorted
 * by hour, writes name changes through to the model, tracks the grid selection, opens a detail
 * dialog for a double-clicked row and fills mean and sigma values from pasted clipboard text. The
 * selection arrives through SelectedHourTemperatureChancesChangedCommand, and editing is allowed
 * only while exactly one row is selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZaldeRex.Interface.IreneGreen;
using ZaldeRex.Model.IreneGreen;
using GalroNo.Command;
using GalroNo.Definitions.IreneGreen.TemperatureChance;
using IreneMVVMExtensions.Commands;
using GalroNo.Wrapper;
using IreneUndoRedo;

namespace GalroNo.ViewModel;

public class HourTemperatureChancesVM : ViewModelBase
{
  private string                            _name                   = "";
  private IHourTemperatureChance?    _selectedDefinition;
  private IEnumerable<IHourTemperatureChance>? _selectedDefinitions;
  private static readonly string[]           RowSeparator = { "\r\n" };

  private ObservableCollection<IHourTemperatureChance> _hourTemperatureChances;
  private readonly ITemperatureChances               _temperatureChances;
  private readonly UndoRedo                          _undoRedo;

  [Obsolete("Use for Design Time Purposes only")]
  public HourTemperatureChancesVM()
  {
    _selectedDefinition = null;
    _temperatureChances = TemperatureChancesBuilder.CreateDefault().Build();

    _hourTemperatureChances = new ObservableCollection<IHourTemperatureChance>(_temperatureChances.Chances.Values.OrderBy(l => l.Hour));
    _name                   = _temperatureChances.Name;
    _undoRedo               = new UndoRedo();
  }

  public HourTemperatureChancesVM(ITemperatureChances temperatureChances, UndoRedo undoRedo)
  {
    _undoRedo           = undoRedo;
    _temperatureChances       = temperatureChances;
    _hourTemperatureChances = new ObservableCollection<IHourTemperatureChance>(_temperatureChances.Chances.Values.OrderBy(l => l.Hour));
    _name                   = _temperatureChances.Name;
  }

  #region Public Properties

  public ITemperatureChances TemperatureChances => _temperatureChances;

  /// <summary>
  /// Each read creates a new command; it runs EditDefinition only when CanEdit returns true.
  /// </summary>
  public ICommand DoubleClickCommand => new RelayCommand(EditDefinition, CanEdit);

  public ICommand PasteCommand => new RelayCommand(PasteTemperatureChances);

  public ICommand SelectedHourTemperatureChancesChangedCommand => new SelectedHourTemperatureItemsChangedCommand(this);

  public string Name
  {
    get => _name;
    set
    {
      // The model's name is written only when the value actually changed.
      if(!SetProperty(ref _name, value))return;
      _temperatureChances.Name = value;
    }
  }
  
  public ObservableCollection<IHourTemperatureChance> HourTemperatureChances
  {
    get => _hourTemperatureChances;
    private set => SetProperty(ref _hourTemperatureChances, value);
  }

  public IHourTemperatureChance? SelectedDefinition
  {
    get => _selectedDefinition;
    set => SetProperty(ref _selectedDefinition, value);
  }

  public IEnumerable<IHourTemperatureChance>? SelectedDefinitions
  {
    get => _selectedDefinitions;
    set => SetProperty(ref _selectedDefinitions, value);
  }

  #endregion

  #region Helpers

  private void EditDefinition()
  {
    var def = SelectedDefinition!;
    var detailVm = new HourTemperatureChanceVM(def, _undoRedo);
    // The modal dialog shares this view model's undo history and is owned by the main window.
    var dlg = new HourTemperatureChanceDetailWindow
    {
      DataContext = detailVm,
      Owner = Application.Current.MainWindow
    };
    
    dlg.ShowDialog();
  }

  /// <summary>
  /// Count() enumerates the live selection, so selecting two rows disables editing.
  /// </summary>
  private bool CanEdit() { return SelectedDefinitions is not null && SelectedDefinitions.Count() == 1; }

  private void PasteTemperatureChances()
  {
    if (!Clipboard.ContainsText()) return;
    var text = Clipboard.GetText(TextDataFormat.Text);
    // Empty lines, such as the one left by a trailing CR LF, are dropped.
    var lines = text.Split(RowSeparator, System.StringSplitOptions.RemoveEmptyEntries);
    foreach (string line in lines)
    {
      // Each row must give hour, mean and sigma as its first three tab-separated columns, and
      // further columns are ignored; for example 7, 12.5 and 3 separated by tabs sets hour 7 to
      // mean 12.5 and sigma 3.
      string[] values = line.Split('\t');
      // A row is skipped without notice if it has fewer columns, a value fails to parse in the
      // current culture or its hour has no entry in the model, so no new hours are added.
      if (values.Length >= 3 &&
          int.TryParse(values[0], out int hour) &&
          double.TryParse(values[1], out double mean) &&
          double.TryParse(values[2], out double sigma) &&
          _temperatureChances.Chances.TryGetValue(hour, out IHourTemperatureChance? definition))
      {
        // Values go straight to the model entry; this loop does not use _undoRedo.
        definition.Mean_Celsius  = mean;
        definition.Sigma_Celsius = sigma;
      }
    }
  }

  #endregion

}
