/*
 * Code-behind for a sub-grid view that forwards each selection change of its SubGridsGrid element
 * to a bindable command, passing the grid's SelectedItems list as the parameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZaldeRex.Interface;

namespace GalroNo.UserControls;

/// <summary>
/// Interaktionslogik für UCSubGridsView.xaml
/// </summary>
public partial class UCSubGridsView : UserControl
{
  #region  Felder, Initialisierung
  /// <summary>
  /// Default value is null, so selection changes have no effect until the hosting view binds a
  /// command.
  /// </summary>
  public static readonly DependencyProperty SubGridsSelectionChangedCommandProperty =
    DependencyProperty.Register(nameof(SubGridsSelectionChangedCommand), typeof(ICommand), typeof(UCSubGridsView));

  #endregion

  #region Public Properties

  public ICommand SubGridsSelectionChangedCommand
  {
    get => (ICommand)GetValue(SubGridsSelectionChangedCommandProperty);
    set => SetValue(SubGridsSelectionChangedCommandProperty, value);
  }

  #endregion

  public UCSubGridsView() { InitializeComponent(); }

  private void SubGrids_SelectionChanged(object sender, SelectionChangedEventArgs e)
  {
    SubGridsSelectionChangedCommand?.Execute(SubGridsGrid.SelectedItems);
  }

}
