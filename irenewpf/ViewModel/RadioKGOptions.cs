/*
 * Two options, KG and Bnom; KG is the default value 0.
 */
namespace irenewpf.ViewModel
{
    public enum RadioKGOptions
    {
        KG,
        Bnom
    }
}
