/*
 * Options window whose constructor loads the markup and makes the given view model its
 * DataContext, so the markup's bindings read from it.
 */
using GalroNo.ViewModel;
using System.Windows;

namespace GalroNo.Calculation.Operations
{
    /// <summary>
    /// Interaction logic for OperationsCapacityOptions.xaml
    /// </summary>
    public partial class OperationsCapacityOptions : Window
    {
        public OperationsCapacityOptions(OperationsCapacityOptionsViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
