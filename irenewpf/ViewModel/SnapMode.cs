/*
 * Two states, NotSnapped and Snapped; NotSnapped is the default value 0.
 */
namespace irenewpf.ViewModel
{
    public enum SnapMode
    {
        NotSnapped,
        Snapped
    }
}
