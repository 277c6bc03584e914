/*
 * Modal window around a color picker that starts with a given color, black by default. OK and
 * Cancel set DialogResult to true or false, which closes a window opened with ShowDialog.
 * SelectedColor reads or writes the picker's color.
 */
using System.Windows;
using System.Windows.Media;

namespace GalroNo.Dialogs;

public partial class ColorDialog : Window
{
    public ColorDialog()
        : this(Colors.Black)
    {
            
    }

    public ColorDialog(Color initialColor)
    {
        InitializeComponent();
        colorPicker.SelectedColor = initialColor;
    }

    public Color SelectedColor
    {
        get => colorPicker.SelectedColor.Value;
        set => colorPicker.SelectedColor = value;
    }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
    }
}
