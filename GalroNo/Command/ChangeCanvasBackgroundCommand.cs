using System.Windows.Input;
using GalroNo.Properties;
using GalroNo.Utilities;
using GalroNo.ViewModel;

namespace GalroNo.Command
{
  /// <summary>
  /// Ein Command wird aus der XAML über einen Button gerufen, um auf der Basis von ICommands Events in der MainWindowViewModel auszulösen
  /// </summary>
  public class ChangeCanvasBackgroundCommand : ICommand
  {
    public event EventHandler? CanExecuteChanged;

    /// <summary>
    /// Always executable, so CanExecuteChanged is never raised.
    /// </summary>
    public bool CanExecute(object? parameter)
    {
      return true;
    }

    public void Execute(object? parameter)
    {
      // The setting is read on every run, so a color saved after startup is picked up. The
      // parameter is ignored.
      MainWindowViewModel.CanvasColor = new System.Windows.Media.SolidColorBrush(DrawingUtils.DrawingToMediaColor(Settings.Default.CanvasBackgroundColor));
    }
  }
}
