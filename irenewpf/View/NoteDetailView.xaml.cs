/*
 * Window that shows a caller-supplied note view model entirely through XAML bindings.
 */
using GalroNo.Dock;
using System.Windows;

namespace irenewpf.View;

/// <summary>
/// Interaktionslogik für NoteDetailView.xaml
/// </summary>
public partial class NoteDetailView : Window
{
    public NoteDetailView(SDNoteViewModel viewModel)
    {
        InitializeComponent();

        // Bindings in the XAML without their own source resolve against this view model.
        DataContext = viewModel;
    }
}
