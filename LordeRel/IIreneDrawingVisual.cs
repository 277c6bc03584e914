using ZaldeRex;
using System.Windows;
using System.Windows.Media;

namespace LordeRel;

// The interface is for understaning how to use the drawing visuals
// as they have some strange properties which need explanation 
public interface IIreneDrawingVisual
{
    bool Visible { get; set; }
    /// <summary>
    /// Bounds in world coordinates, while PixelBounds is in screen pixels.
    /// </summary>
    GeoRectangleD WorldBounds { get; }  // here the world coordinates called might be designated as GeoCoordinates
    Rect PixelBounds { get; }
    /// <summary>
    /// Only valid for drawing at the current view; recomputed values must not be stored or reused
    /// for geometry.
    /// </summary>
    Point[] DeviceCoordinates { get; }  // this are the devicecoordinates to draw the objekt on the screen
                                        // those should not be used for any other purpose

    double LineThickness { get; }
    /// <summary>
    /// bitmapLocation is in world coordinates and scale is the current map scale.
    /// </summary>
    void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale);
    SolidColorBrush GetBrush();
    double GetVisualScale(double scale);
    double GetVisualScaleFromTheme(IreneDraw ireneDraw, double scale);
    /// <summary>
    /// Settable so the tile server can assign the node when the object is placed.
    /// </summary>
    knp Node { get; set; } // Node to locate the objects in the TileServer
}
