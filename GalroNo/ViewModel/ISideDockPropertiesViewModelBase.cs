/*
 * Requires a side-dock properties view model to offer a way to accept changes.
 */
namespace GalroNo.ViewModel;

public interface ISideDockPropertiesViewModelBase
{
    public void AcceptChanges();
}
