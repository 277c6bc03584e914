/*
 * Builds the window's XAML content, then sets the passed view model as DataContext for the
 * markup's bindings to read.
 */
using System.Windows;

namespace irenewpf.View
{
    using GalroNo.Dock;

    /// <summary>
    /// Interaction logic for StationDetailView.xaml
    /// </summary>

    public partial class StationDetailView : Window
    {
        public StationDetailView(SDStationViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
