using System.Windows;

namespace GalroNo.View;

/// <summary>
/// Shows the progress of a calculation; its view model is ProgressDialogViewModel.
/// </summary>
public partial class ProgressDialog : Window
{
    public ProgressDialog()
    {
        InitializeComponent();
    }
}
