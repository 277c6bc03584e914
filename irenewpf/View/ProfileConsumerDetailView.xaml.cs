/*
 * Window that shows a caller-supplied profile consumer view model, with no logic in code-behind.
 */
using GalroNo.Dock;
using System.Windows;

namespace irenewpf.View;

/// <summary>
/// Interaktionslogik für ProfileConsumerDetailView.xaml
/// </summary>
public partial class ProfileConsumerDetailView : Window
{
    public ProfileConsumerDetailView(SDProfileConsumerViewModel viewModel)
    {
        InitializeComponent();

        // Bindings in the XAML without their own source resolve against this model, including
        // inherited ones.
        DataContext = viewModel;
    }
}
