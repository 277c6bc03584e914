/*
 * Enumerates two sides, Left and Right; Left is the default value 0.
 */
namespace irenewpf.Dock
{
    public enum DockSide
    {
        Left,
        Right
    }
}
