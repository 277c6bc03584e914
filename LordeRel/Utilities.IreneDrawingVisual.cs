/*
 * Base for map visuals that can tell whether they overlap another on screen, and that can draw
 * themselves onto a bitmap. CalculateIntersection reads the visibility, pixel bounds and device
 * coordinates that subclasses set in the protected fields. Subclasses supply DrawOnBitmap and
 * GetBrush. RenderingType is one static value shared by every instance.
 */
using ZaldeRex;
using LordeRel.Visuals;
using IreneTransformations;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Media;

namespace LordeRel
{
    public abstract class IreneDrawingVisual : DrawingVisual
    {
        public static Layers.eTypeOfRendering RenderingType;
        public abstract SolidColorBrush GetBrush();
        protected GeoRectangleD _worldBounds = null;
        protected Rect _pixelBounds;
        protected double _lineThickness = 0;
        protected bool _visible = false;
        public bool Visible => _visible;
        public GeoRectangleD WorldBounds => _worldBounds;
        public Rect PixelBounds => _pixelBounds;
        public Point[] DeviceCoordinates => _deviceCoordinates;
        protected Point[] _deviceCoordinates;

        protected SolidColorBrush _brush = Brushes.Black;
        public bool CalculateIntersection(IreneDrawingVisual target)
        {
            if (target == null)
                return false;
            if (!_visible || !target.Visible)
                return false;
            // Disjoint pixel rectangles rule out a hit before any point is tested.
            Rect intersectionRect = Rect.Intersect(this.PixelBounds, target.PixelBounds);
            if (intersectionRect.IsEmpty)
                return false;
            // A hit needs a point of either visual inside the overlap of the two rectangles.
            // Overlapping boxes alone are not enough.
            foreach (Point p in this.DeviceCoordinates ?? System.Array.Empty<Point>())
            {
                // A target without device coordinates counts as hit as soon as this visual has any
                // point. When both have none, both loops are empty and the result is false.
                if (target.DeviceCoordinates == null || intersectionRect.Contains(p))
                    return true;
            }

            foreach (Point p in target.DeviceCoordinates ?? System.Array.Empty<Point>())
            {
                if (this.DeviceCoordinates == null || intersectionRect.Contains(p))
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Method for drawing an IreneGraphicObject
        /// </summary>
        /// <param name="dc">Graphic context in which drawing occurs</param>
        /// <param name="bitmapLocation">TopLeft coordinate of bitmap canvas</param>
        /// <param name="scale">scale of canvas</param>
        public abstract void DrawOnBitmap(DrawingContext dc, GeoPointD bitmapLocation, SolidColorBrush brush, double scale);
    }
}
