/*
 * Code-behind for a color picker window that opens on a given color, or black, and reports the
 * picked color and whether OK or Cancel was pressed.
 */
using System.Windows;
using System.Windows.Media;

namespace irenewpf.Dialogs
{
    /// <summary>
    /// Interaktionslogik für ColorDialog.xaml
    /// </summary>
    public partial class ColorDialog : Window
    {
        public ColorDialog() : this(Colors.Black)
        {
        }

        public ColorDialog(Color initialColor)
        {
            InitializeComponent();
            colorPicker.SelectedColor = initialColor;
        }

        public Color SelectedColor
        {
            // Reading this throws if the picker holds no color, since the nullable value is
            // unwrapped without a check.
            get => colorPicker.SelectedColor!.Value;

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
}
