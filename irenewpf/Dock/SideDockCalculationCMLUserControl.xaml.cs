/*
 * Code-behind for the CML calculation panel; it only loads its XAML.
 */
using System.Windows.Controls;

namespace irenewpf.Dock;

public partial class SideDockCalculationCMLUserControl : UserControl
{
	public SideDockCalculationCMLUserControl()
	{
		InitializeComponent();
	}
}
