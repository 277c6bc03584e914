/*
 * Code-behind for a workplan actions list control whose selection changes are forwarded to a
 * bindable command. The argument passed is the list's entire SelectedItems collection. This keeps
 * selection handling in the view model instead of the view.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalroNo.Definitions.Workplan;

public partial class UCWorkplanActions : UserControl
{
    public UCWorkplanActions()
    {
        InitializeComponent();
    }

    public static readonly DependencyProperty WorkplanActionsSelectionChangedCommandProperty =
        DependencyProperty.Register("WorkplanActionsSelectionChangedCommand", typeof(ICommand), typeof(UCWorkplanActions), new PropertyMetadata(null));

    public ICommand WorkplanActionsSelectionChangedCommand
    {
        get => (ICommand)GetValue(WorkplanActionsSelectionChangedCommandProperty);
        set => SetValue(WorkplanActionsSelectionChangedCommandProperty, value);
    }

    private void WorkplanActions_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // The null-conditional call skips execution when nothing is bound; CanExecute is not
        // checked.
        WorkplanActionsSelectionChangedCommand?.Execute(WorkplanActions.SelectedItems);
    }
}
