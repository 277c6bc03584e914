using ZaldeRex;
using LordeRel.Themes;
using IreneTransformations;
using System.Windows;
using System.Windows.Media;

namespace LordeRel;

/// <summary>
/// The map canvas. Its statics are what every layer and visual reads while drawing: the part of
/// the map on screen, the extent of the whole network, the active sub-grid and the background.
/// </summary>
public class IreneDraw : FrameworkElement
{
    /// <summary>
    /// Factor by which a highlight pen is wider than the pen of the object it marks.
    /// </summary>
    public static double HiLitePaddingFactor { get; set; } = 3;

    /// <summary>
    /// Canvas background; text and grid lines take its contrast colour.
    /// </summary>
    public static SolidColorBrush BackgroundColor { get; set; } = Brushes.White;

    /// <summary>
    /// Extent of the whole network in world coordinates; layer bitmaps span it.
    /// </summary>
    public static GeoRectangleD TotalBounds { get; set; } = GeoRectangleD.CreateEmptyRect(Transformations.CSdisplay);

    /// <summary>
    /// The part of the map on screen, in world coordinates.
    /// </summary>
    public static GeoRectangleD ViewBounds => Transformations.DeviceToWorldGeoRectangleD(new Rect(Transformations.DeviceSize));

    public static ISubGrid ActiveSubGrid { get; set; }

    /// <summary>
    /// Themes in use; station and consumer symbols take their size from them.
    /// </summary>
    public Theme ActiveStationTheme { get; set; }

    public Theme ActiveConsumerTheme { get; set; }
}
