/*
 * Lists three zoom scaling modes with explicit numeric values starting at zero.
 */
namespace LordeRel.Visuals;

public enum VisualZoomScaling
{
    auto = 0,
    zoomedin = 1,
    zoomedout = 2
}
