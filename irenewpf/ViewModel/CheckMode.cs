/*
 * Two check levels, Basic and Full; Basic is the default value 0.
 */
namespace irenewpf.ViewModel
{
    public enum CheckMode
    {
        Basic,
        Full
    }

}
