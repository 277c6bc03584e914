/*
 * Keeps a fence as an ordered list of geographic points and renders it into a semi-transparent
 * DrawingVisual. Two points are drawn as a line, and three or more as a filled, outlined polygon,
 * each with vertex dots. AddPoint extends an open fence or starts a new one once the last was
 * closed, while AddPoints and AddRectangle replace the points and close the fence at once. Draw
 * sets IsEnabled from the point count, and Refresh depends on that flag. The inside and outside
 * tests hit-test the rendered drawing, so they only see what the last Draw produced.
 */
using System.Windows.Media;
using ZaldeRex;
using IreneTransformations;
using static EllaDex.AsyncUtils;

namespace LordeRel.Layers;

public class FenceLayer(Transformations transformations) : NotifyPropertyChanges, IIreneLayer
{
    private readonly Transformations _transformations = transformations;

    public DrawingVisual Layer { get; } = new() { Opacity = 0.3 };

    public bool IsEnabled { get; private set; }

    private bool _canEnable = false;
    public bool CanEnable
    {
        get => _canEnable;
        private set => SetProperty(ref _canEnable, value);
    }

    public bool IsClosed { get; set; }

    public IList<GeoPointD> Coordinates { get; } = [];

    private static readonly double _penSize = 1;
    private static readonly double _pointSize = 2 * _penSize;

    public static double PenSize => _penSize;

    /// <summary>
    /// Both sizes are scaled by Transformations.CSToEPSG3857, and the point size is twice the pen
    /// size, so a pen of 1 gives a dot radius of 2 before scaling.
    /// </summary>
    public static double PenSizeCanvas() { return _penSize * Transformations.CSToEPSG3857; }
    public static double PointSizeCanvas() { return _pointSize * Transformations.CSToEPSG3857; }

    public void Show() { Draw(); }
    
    public void Hide() 
    {
        ClearFence();

        IsEnabled = false;
        // Marking the fence closed makes the next AddPoint discard the old points and start over.
        IsClosed = true;
    }

    public void Refresh()
    {
        ClearFence();
        // IsEnabled only holds after a Draw with three or more points, so a line or lone points
        // are cleared and not redrawn.
        if (IsEnabled) { Draw(); }
    }

    private void ClearFence()
    {
        DispatcherIfNecessaryFast(() =>
        {
            using var dc = Layer.RenderOpen();
            dc.Close();
        });
    }

    public void AddPoint(GeoPointD pt)
    {
        if (IsClosed)
        {
            Coordinates.Clear();
            IsClosed = false;
        }

        Coordinates.Add(pt);
        Draw();

        CanEnable = Coordinates.Count > 2;
    }

    public void AddPoints(IEnumerable<GeoPointD> pointCollection)
    {
        Coordinates.Clear();
        
        foreach (var point in pointCollection)
        {
            Coordinates.Add(point);
        }

        IsClosed = true;
        CanEnable = Coordinates.Count > 2;

        Show();
    }

    public bool IsPointInside(GeoPointD p)
    {
        var point = DrawUtils.GeoPointToPointInDrawUnits(p);

        // HitTest finds the filled polygon, its outline or a vertex dot; below three points only
        // the line and dots can be hit.
        var hitResult = Layer.HitTest(point);
        return hitResult != null;
    }

    public bool IsPointOutside(GeoPointD p)
    {
        var point = DrawUtils.GeoPointToPointInDrawUnits(p);

        var hitResult = Layer.HitTest(point);
        return hitResult == null;
    }

    public bool ArePointsInside(GeoPointD firstPoint, GeoPointD lastPoint)
    {
        return IsPointInside(firstPoint) && IsPointInside(lastPoint);
    }

    public bool ArePointsInside(IEnumerable<GeoPointD> pointCollection)
    {
        // Only the first and last items are tested, the points in between are ignored, and First
        // throws on an empty sequence.
        return ArePointsInside(pointCollection.First(), pointCollection.Last());
    }

    public bool ArePointsOutside(GeoPointD firstPoint, GeoPointD lastPoint)
    {
        // True when either end lies outside, which makes it the exact negation of ArePointsInside
        // for the same pair.
        return IsPointOutside(firstPoint) || IsPointOutside(lastPoint);
    }

    public bool ArePointsOutside(IEnumerable<GeoPointD> pointCollection)
    {
        return ArePointsOutside(pointCollection.First(), pointCollection.Last());
    }

    public void CloseFence()
    {
        if (!IsClosed)
        {
            IsClosed = true;
        }
    }

    private void Draw()
    {
        Pen drawingPen = new(Brushes.Black, PenSize);
        // Frozen pens can be used by the dispatcher callback on a thread other than the one that
        // built them.
        drawingPen.Freeze();

        Pen penYellow = new(Brushes.Black, 0.5 * PenSize);
        penYellow.Freeze();

        var pts = Transformations.WorldToDevicePoints(Coordinates);

        if (Coordinates.Count > 2)
        {
            var geometry = DrawUtils.CreateGeometry(pts, true, true, true);
        
            DispatcherIfNecessaryFast(() =>
            {
                using var dc = Layer.RenderOpen();
                
                try
                {
                    dc.DrawGeometry(Brushes.Yellow, drawingPen, geometry);
                    DrawPoints(dc, drawingPen);
                }
                finally
                {
                    dc.Close();
                }
            });
        }
        else if(Coordinates.Count == 2)
        {
            DispatcherIfNecessaryFast(() =>
            {
                using var dc = Layer.RenderOpen();
                try
                {
                    dc.DrawLine(drawingPen, pts[0], pts[1]);
                    // The same segment is stroked twice, first at full width and then at half
                    // width over it.
                    dc.DrawLine(penYellow, pts[0], pts[1]);

                    DrawPoints(dc, drawingPen);
                }
                finally
                {
                    dc.Close();
                }
            });
        }
        else
        {
            // With one point only its dot is drawn, and with none the layer is left empty.
            DispatcherIfNecessaryFast(() =>
            {
                using var dc = Layer.RenderOpen();
                try
                {
                    DrawPoints(dc, drawingPen);
                }
                finally
                {
                    dc.Close();
                }
            });
        }

        IsEnabled = Coordinates.Count > 2;
    }

    private void DrawPoints(DrawingContext dc, Pen drawingPen)
    {
        var pointSize = _pointSize;

        foreach (var point in Transformations.WorldToDevicePoints(Coordinates))
        {
            dc.DrawEllipse(Brushes.Yellow, drawingPen, point, pointSize, pointSize);
        }
    }

    public void AddRectangle(GeoPointD startPoint, GeoPointD endPoint)
    {
        Coordinates.Clear();
        
        Coordinates.Add(startPoint);

        // The corners go start, (end X, start Y), end, (start X, end Y), all in the start point's
        // coordinate system, so start (0,0) and end (10,5) give (0,0), (10,0), (10,5), (0,5).
        var tmp = new GeoPointD(endPoint.X, startPoint.Y, startPoint.CS);
        Coordinates.Add(tmp);

        tmp = new GeoPointD(endPoint.X, endPoint.Y, startPoint.CS);
        Coordinates.Add(tmp);

        tmp = new GeoPointD(startPoint.X, endPoint.Y, startPoint.CS);
        Coordinates.Add(tmp);
        
        IsClosed = true;
        CanEnable = Coordinates.Count > 2;

        Show();
    }
}
