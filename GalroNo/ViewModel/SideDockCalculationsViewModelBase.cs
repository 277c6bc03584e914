/*
 * Makes the inherited clean-up abstract so each concrete subclass must implement it.
 */
namespace GalroNo.ViewModel;

public abstract class SideDockCalculationsViewModelBase : DialogViewModelBase, ISideDockCalculationsViewModelBase
{
    public abstract override void CleanUpBeforeDestruction();
}
