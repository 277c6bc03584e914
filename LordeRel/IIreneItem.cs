/*
 * Gives access to an item's IIreneObject through one read-only property.
 */
using ZaldeRex;

namespace LordeRel
{
    public interface IIreneItem
    {
        IIreneObject IreneItem { get; }
    }
}
