/*
 * Code-behind for a small customer definitions list control that exposes a bindable command for
 * selection changes. When the list selection changes, the handler passes the list's complete
 * SelectedItems collection to that command. A bound view model therefore always sees the whole
 * selection, whether one item or several were added or removed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalroNo.Definitions.SmallCustomer;

public partial class UCSmallCustomerDefinitions : UserControl
{
    public UCSmallCustomerDefinitions()
    {
        InitializeComponent();
    }

    public static readonly DependencyProperty SmallCustomerDefinitionsSelectionChangedCommandProperty =
        DependencyProperty.Register("SmallCustomerDefinitionsSelectionChangedCommand",
                                    typeof(ICommand),
                                    typeof(UCSmallCustomerDefinitions),
                                    new PropertyMetadata(null));

    public ICommand SmallCustomerDefinitionsSelectionChangedCommand
    {
        get => (ICommand)GetValue(SmallCustomerDefinitionsSelectionChangedCommandProperty);
        set => SetValue(SmallCustomerDefinitionsSelectionChangedCommandProperty, value);
    }

    private void SmalCustomerDefinitions_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Skipped while no command is bound; the command's CanExecute result is ignored.
        if (SmallCustomerDefinitionsSelectionChangedCommand != null)
            SmallCustomerDefinitionsSelectionChangedCommand.Execute(SmallCustomerDefinitions.SelectedItems);
    }
}
