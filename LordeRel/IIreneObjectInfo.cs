/*
 * Exposes a text description of an object through one read-only property.
 */
namespace LordeRel;
internal interface IIreneObjectInfo
{
    string ObjectInfo { get; }

}
