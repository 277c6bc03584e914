/*
 * Declares two layer contracts: one wrapping a WPF DrawingVisual with enable state, one with
 * geographic bounds and visibility.
 */
using ZaldeRex;
using System.Windows.Media;

namespace LordeRel.Layers;
public interface IIreneLayer
{
    System.Windows.Media.DrawingVisual Layer { get; }
    bool IsEnabled { get; }
    bool CanEnable { get; }
    void Show();
    void Hide();
}
public interface ILayer
{
    public GeoRectangleD Bounds { get; set; }
    void Hide();
    void Show();
    bool Visible();
}
