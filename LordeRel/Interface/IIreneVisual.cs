/*
 * An IIreneItem that also offers a parameterless Render call.
 */
using LordeRel.Interface;

namespace LordeRel.Interface
{
    public interface IIreneVisual : IIreneItem
    {
        void Render();
    }
}
