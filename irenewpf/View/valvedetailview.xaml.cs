/*
 * Builds the window's XAML content and hands the passed view model to its bindings as the
 * DataContext.
 */
using System.Windows;

namespace irenewpf.View
{
    using GalroNo.Dock;

    /// <summary>
    /// Interaction logic for ValveDetailView.xaml
    /// </summary>

    public partial class ValveDetailView : Window
    {
        public ValveDetailView(SDValveViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
