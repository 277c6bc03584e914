/*
 * Code-behind for a user control with a bindable command; whenever the temperature-chance grid's
 * selection changes, the command runs with the grid's SelectedItems list, which the view model
 * side turns into its selected definitions.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalroNo.UserControls;

namespace GalroNo.Definitions.IreneGreen.TemperatureChance;

/// <summary>
/// Interaktionslogik für UCTemperatureChances.xaml
/// </summary>
public partial class UCTemperatureChances : UserControl
{
  #region  Felder, Initialisierung
  /// <summary>
  /// Registered without metadata, so the command is null until a binding sets it.
  /// </summary>
  public static readonly DependencyProperty HourTemperatureChancesSelectionChangedCommandProperty =
    DependencyProperty.Register(nameof(HourTemperatureChancesSelectionChangedCommand), typeof(ICommand), typeof(UCTemperatureChances));

  #endregion

  #region Public Properties

  public ICommand HourTemperatureChancesSelectionChangedCommand
  {
    get => (ICommand)GetValue(HourTemperatureChancesSelectionChangedCommandProperty);
    set => SetValue(HourTemperatureChancesSelectionChangedCommandProperty, value);
  }

  #endregion

  public UCTemperatureChances() { InitializeComponent(); }

  private void HourTemperatureChance_SelectionChanged(object sender, SelectionChangedEventArgs e)
  {
    // When no command is bound the selection change is simply ignored.
    HourTemperatureChancesSelectionChangedCommand?.Execute(HourTemperatureChances.SelectedItems);
  }

}
