namespace GalroNo.Dock;

/// <summary>
/// Behind the empty side dock panel, shown while nothing is selected.
/// </summary>
public class SideDockEmptyViewModel : ViewModel.ViewModelBase
{
}
