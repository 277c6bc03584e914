namespace LordeRel;
using ZaldeRex;
using IreneTransformations;
using System.Windows;
using System.Windows.Media;

/// <summary>
/// <para>Visualisation class for drawing on top of tiles and map visuals, etc.</para> 
/// </summary>
public abstract class IreneDrawingVisual : IIreneDrawingVisual {

    /// <summary>
    /// Set by DrawOnBitmap once the item has been plotted; the bounds fields below are only valid
    /// after that.
    /// </summary>
    protected bool _visible;

    protected GeoRectangleD _worldBounds;
    protected Rect _pixelBounds;
    /// <summary>
    /// Device-space points of the last draw, refreshed on each DrawOnBitmap call.
    /// </summary>
    protected Point[] _deviceCoordinates;
    protected double _lineThickness;
    protected SolidColorBrush _brush = Brushes.Black;
    /// <summary>
    /// Route and tour visuals: the two ends and the pointer, in world coordinates, and the shape
    /// used for hit tests.
    /// </summary>
    protected GeoPointD _startLocation, _endLocation, _arrowLocation;
    protected Geometry _visualInfo;

    #region Methods
    public abstract SolidColorBrush GetBrush();

    /// <summary>
    /// Implementations fill the device coordinates, pixel bounds, world bounds and line thickness
    /// as a side effect of drawing. Visuals that draw through DrawOnDrawingContext keep this one:
    /// the offset moves device points into the bitmap whose corner is bitmapLocation.
    /// </summary>
    public virtual void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, System.Windows.Media.SolidColorBrush brush, double scale)
        => DrawOnDrawingContext(dc, -(Vector)Transformations.WorldToDevicePoint(bitmapLocation), brush, scale, 1d);

    /// <summary>
    /// Draws with a pen of PenSize in the brush's colour at the given opacity.
    /// </summary>
    public virtual void DrawOnDrawingContext(DrawingContext dc, Vector offset, SolidColorBrush brush, double scale, double opacity) {
        var brushWithOpacity = new SolidColorBrush(brush.Color) { Opacity = opacity };
        brushWithOpacity.Freeze();
        var pen = new Pen(brushWithOpacity, PenSize);
        pen.Freeze();
        DrawOnDrawingContext(dc, offset, pen, scale);
    }

    /// <summary>
    /// Draws the visual shifted by offset from its device position; a visual that draws here
    /// overrides it.
    /// </summary>
    public virtual void DrawOnDrawingContext(DrawingContext dc, Vector offset, Pen pen, double scale) { }

    /// <summary>
    /// Pixel bounds from a device rectangle grown by half the stroke on each side, and the world
    /// bounds of the same rectangle.
    /// </summary>
    public void ComputePixelAndWorldBounds(Rect deviceBounds, double thickness) {
        _lineThickness = thickness;
        _pixelBounds = deviceBounds;
        _pixelBounds.Inflate(0.5 * thickness, 0.5 * thickness);
        _worldBounds = Transformations.DeviceToWorldGeoRectangleD(_pixelBounds);
    }

    public void ComputePixelAndWorldBounds(Geometry deviceGeometry, double thickness)
        => ComputePixelAndWorldBounds(deviceGeometry.Bounds, thickness);

    public void ComputePixelAndWorldBounds(Point[] deviceCoordinates, double thickness) {
        _deviceCoordinates = deviceCoordinates;
        var bounds = Rect.Empty;
        foreach (var p in deviceCoordinates)
            bounds.Union(p);
        ComputePixelAndWorldBounds(bounds, thickness);
    }

    /// <summary>
    /// Route and tour visuals: both ends, and the pointer halfway between them.
    /// </summary>
    protected void InitializeVisual(GeoPointD start, GeoPointD end) {
        _startLocation = start;
        _endLocation = end;
        end = end.ToCS(start.CS);
        _arrowLocation = new GeoPointD((start.X + end.X) / 2, (start.Y + end.Y) / 2, start.CS);
    }

    /// <summary>
    /// Property indicating if item is drawn on screen or bitmaps
    /// </summary>
    public virtual bool Visible {
        get => _visible;
        set => _visible = value;
    }

    /// <summary>
    /// <para>A virtual function, to be called from inside a DrawingVisual </para> 
    /// <para>Function to work out the scale of drawn items so that they are not plotted too large or too small on the screen.</para> 
    /// <para>Code to calculate scale factor - determines at what <b>scale</b> item will be drawn.</para> 
    /// <para> Scale of 1 = same scale as map and will appear too large, a factor of 0.2 means that the radius of drawn elements is 1/5th the actual metres.</para> 
    /// <para>Equations to work our relationship between zoom and <b>scale</b> factor:<br/>
    /// https://groups.google.com/forum/#!topic/google-maps-js-api-v3/hDRO4oHVSeM<br/>
    /// https://groups.google.com/forum/#!topic/google-maps-js-api-v3/hDRO4oHVSeM%5B1-25%5D<br/>
    /// Metres per Pixel calculation<br/>
    /// http://en.wikipedia.org/wiki/Zoom_level#Zoom_levels_and_resolution<br/>
    /// Scale bar stuff <br/>
    /// http://www.modestmaps.com/tour/#tour-14<br/>
    /// http://openlayers.org/dev/examples/control.html<br/>
    /// http://docs.openlayers.org/library/scale.html <br/>
    /// http://code.google.com/p/openlayers/source/browse/trunk/openlayers/lib/OpenLayers/Control/ScaleLine.js#15<br/>
    /// http://www.codeproject.com/Articles/176763/Getting-started-with-Windows-Phone-Maps<br/> 
    /// </para> 
    /// </summary>
    /// <param name="scale">Scale factor reduces size of object to account for
    /// the scale of the display</param>
    /// <returns></returns>
    public virtual double GetVisualScale(double scale) {
        // Scale is capped at 1 and then divided by the metres per pixel, floored at 1. For
        // example, scale 4 with 2 metres per pixel gives 0.25 / 2 = 0.125. A scale below 1 never
        // enlarges items.
        return Math.Min(1, 1 / scale) / Math.Max(1, IreneTransformations.Transformations.MetersPerPixel);
    }

    public virtual double GetVisualScaleFromTheme(IreneDraw ireneDraw, double scale) {
        // The base ignores the theme and scale and always returns 1; derived visuals override this
        // to size from the theme.
        return 1d;
    }
    #endregion

    #region Properties
    public GeoRectangleD WorldBounds => _worldBounds;

    /// <summary>
    /// <para>
    /// Rectangle describing size of 
    /// item in pixels.</para>
    /// <para>Height and Width of the
    /// <see cref="System.Windows.Rect"/> can be used
    /// to work out the optimal <see cref="LineThickness"/> of a line at any scale</para></summary>
    public Rect PixelBounds { get => _pixelBounds; set => _pixelBounds = value; }

    public Point[] DeviceCoordinates => _deviceCoordinates;

    public double LineThickness => _lineThickness;

    /// <summary>
    /// Pen width in device units that DrawOnDrawingContext draws with.
    /// </summary>
    public virtual double PenSize => 1d;

    public knp Node { get; set; }
    #endregion
}
