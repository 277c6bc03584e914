/*
 * WPF window code-behind that only loads its XAML-defined layout.
 */
using System.Windows;

namespace GalroNo.View
{
    public partial class ImportCADFile : Window
    {
        public ImportCADFile()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
