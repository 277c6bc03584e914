/*
 * Window that shows a caller-supplied pipeline view model entirely through XAML bindings.
 */
using GalroNo.Dock;
using System.Windows;

namespace irenewpf.View;

/// <summary>
/// Interaktionslogik für PipeLineDetailView.xaml
/// </summary>
public partial class PipeLineDetailView : Window
{
    public PipeLineDetailView(SDPipeLineViewModel viewModel)
    {
        InitializeComponent();

        // Bindings in the XAML without their own source resolve against this view model.
        DataContext = viewModel;
    }
}
