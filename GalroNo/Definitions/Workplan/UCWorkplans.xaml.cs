/*
 * Code-behind for a workplans list control that exposes a command dependency property for
 * selection changes. Each change passes the list's full SelectedItems collection to the bound
 * command. This gives a view model the current multi-selection without subscribing to the event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalroNo.Definitions.Workplan
{
    public partial class UCWorkplans : UserControl
    {
        public UCWorkplans()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty WorkplansSelectionChangedCommandProperty =
            DependencyProperty.Register("WorkplansSelectionChangedCommand", typeof(ICommand), typeof(UCWorkplans), new PropertyMetadata(null));

        public ICommand WorkplansSelectionChangedCommand
        {
            get => (ICommand)GetValue(WorkplansSelectionChangedCommandProperty);
            set => SetValue(WorkplansSelectionChangedCommandProperty, value);
        }

        private void WorkplanDefinitions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler name differs from the list it reads; it acts only when a command has
            // been bound.
            if (WorkplansSelectionChangedCommand != null)
                WorkplansSelectionChangedCommand.Execute(Workplans.SelectedItems);
        }
    }
}
