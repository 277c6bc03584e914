/*
 * Offers two levels for a check: Basic or Full.
 */
namespace GalroNo.ViewModel;

public enum CheckMode
{
    Basic,
    Full
}
