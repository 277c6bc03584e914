/*
 * Builds the window's XAML content, then makes the given view model its DataContext so the
 * markup's bindings read from it.
 */
using System.Windows;

namespace irenewpf.View
{
    using GalroNo.Dock;

    /// <summary>
    /// Interaction logic for CompressorDetailView.xaml
    /// </summary>

    public partial class CompressorDetailView : Window
    {
        public CompressorDetailView(SDCompressorViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
