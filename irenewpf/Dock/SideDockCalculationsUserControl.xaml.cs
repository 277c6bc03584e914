/*
 * A WPF user control whose constructor only builds its markup-defined content.
 */
using System.Windows.Controls;

namespace irenewpf.Dock
{
    /// <summary>
    /// Interaction logic for SideDockCalculationsUserControl.xaml
    /// </summary>
    public partial class SideDockCalculationsUserControl : UserControl
    {
        public SideDockCalculationsUserControl()
        {
            // Named elements from the markup stay null until this call returns.
            InitializeComponent();
        }
    }
}
