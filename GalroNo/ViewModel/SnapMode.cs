/*
 * Gives the two snap states, snapped and not snapped.
 */
namespace GalroNo.ViewModel;

public enum SnapMode 
{
    NotSnapped,
    Snapped,
}
