/*
 * Code-behind for a valve positions list control that forwards each selection change to a bindable
 * command. The argument is the control's full SelectedItems collection, not only the items that
 * changed. This lets a view model track multi-selection without handling the event itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalroNo.Definitions.Regulator;

public partial class UCValvePositions : UserControl
{
    public UCValvePositions()
    {
        InitializeComponent();
    }

    public static readonly DependencyProperty ValvePositionsSelectionChangedCommandProperty =
        DependencyProperty.Register("ValvePositionsSelectionChangedCommand", typeof(ICommand), typeof(UCValvePositions), new PropertyMetadata(null));

    public ICommand ValvePositionsSelectionChangedCommand
    {
        get => (ICommand)GetValue(ValvePositionsSelectionChangedCommandProperty);
        set => SetValue(ValvePositionsSelectionChangedCommandProperty, value);
    }

    private void ValvePositions_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // An unbound command makes this a no-op; CanExecute is never checked.
        if (ValvePositionsSelectionChangedCommand != null)
            ValvePositionsSelectionChangedCommand.Execute(ValvePositions.SelectedItems);
    }
}
