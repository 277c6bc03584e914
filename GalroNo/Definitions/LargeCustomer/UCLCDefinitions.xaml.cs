/*
 * Code-behind for a user control that forwards list selection changes to a bindable command. A
 * dependency property holds an ICommand. The SelectionChanged handler hands the list's
 * SelectedItems collection to that command and does nothing when no command is bound.
 */
using System.Windows;
using System.Windows.Controls;

using System.Windows.Input;

namespace GalroNo.Definitions.LargeCustomer
{
    public partial class UCLCDefinitions : UserControl
    {
        /// <summary>
        /// The default of null means nothing runs until a host binds a command.
        /// </summary>
        public static readonly DependencyProperty LargeCustomerDefinitionsSelectionChangedCommandProperty =
                    DependencyProperty.Register(nameof(LargeCustomerDefinitionsSelectionChangedCommand), typeof(ICommand), typeof(UCLCDefinitions), new PropertyMetadata(null));

        public ICommand LargeCustomerDefinitionsSelectionChangedCommand { get => (ICommand)GetValue(LargeCustomerDefinitionsSelectionChangedCommandProperty); set => SetValue(LargeCustomerDefinitionsSelectionChangedCommandProperty, value); }

        public UCLCDefinitions()
        {
            InitializeComponent();
        }

        private void LargeCustomerDefinitions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LargeCustomerDefinitionsSelectionChangedCommand is not null)
                LargeCustomerDefinitionsSelectionChangedCommand.Execute(LargeCustomerDefinitions.SelectedItems);
        }
    }
}
