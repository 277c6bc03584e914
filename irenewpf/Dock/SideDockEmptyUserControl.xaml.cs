using System.Windows.Controls;

namespace irenewpf.Dock
{
    /// <summary>
    /// Interaction logic for SideDockEmptyUserControl.xaml
    /// </summary>
    public partial class SideDockEmptyUserControl : UserControl
    {
        /// <summary>
        /// Loads SideDockEmptyUserControl.xaml, an intentionally empty layout used as a placeholder
        /// panel.
        /// </summary>
        public SideDockEmptyUserControl()
        {
            InitializeComponent();
        }
    }
}
