/*
 * Names the two sides, left and right, where a panel docks.
 */
namespace GalroNo.Dock;

public enum DockSide
{
    Left,
    Right
}
