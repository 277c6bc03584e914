/*
 * Requires a side-dock calculations view model to offer a clean-up step before destruction.
 */
namespace GalroNo.ViewModel;

public interface ISideDockCalculationsViewModelBase
{
    public void CleanUpBeforeDestruction();
}
