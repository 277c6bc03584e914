/*
 * Passes a grid's selected items to HourTemperatureChancesVM.SelectedDefinitions as a typed
 * sequence.
 */
using System.Collections.Generic;
using System.Linq;
using ZaldeRex.Interface.IreneGreen;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Command;

public class SelectedHourTemperatureItemsChangedCommand : CommandBase
{
  private readonly ViewModel.HourTemperatureChancesVM _viewModel;

  public SelectedHourTemperatureItemsChangedCommand(ViewModel.HourTemperatureChancesVM viewModel) { _viewModel = viewModel; }

  public override void Execute(object? parameter)
  {
    var selectedItems = (System.Collections.IList)parameter!;
    // Cast is deferred, so the stored sequence reads the grid's live selection list each time it
    // is enumerated instead of holding a snapshot.
    var definitions = selectedItems.Cast<IHourTemperatureChance>();
    _viewModel.SelectedDefinitions = definitions;
  }
}
