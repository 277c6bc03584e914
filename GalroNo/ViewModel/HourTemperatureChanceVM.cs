/*
 * Dialog view model editing one temperature chance through a wrapper tied to the shared undo/redo
 * history; OK accepts the wrapper's changes and sets a true dialog result, while Cancel rejects
 * them before the base cancel handling runs.
 */
using ZaldeRex.Interface.IreneGreen;
using GalroNo.Wrapper;
using IreneUndoRedo;

namespace GalroNo.ViewModel;

public class HourTemperatureChanceVM : DialogViewModelBase
{
  private readonly IHourTemperatureChanceWrapper _hourTemperatureChance;

  public HourTemperatureChanceVM(IHourTemperatureChance hourTemperatureChance, UndoRedo undoRedo)
  {
    _hourTemperatureChance = new IHourTemperatureChanceWrapper(hourTemperatureChance, undoRedo);
  }

  public IHourTemperatureChanceWrapper HourTemperatureChance => _hourTemperatureChance;

  protected override void Ok_Executed() { HourTemperatureChance.AcceptChanges(); DialogResultValue = true;}

  protected override void OnCancelExecute() { HourTemperatureChance.RejectChanges(); base.OnCancelExecute(); }

}
