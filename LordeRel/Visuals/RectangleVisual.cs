using System.Windows.Media;

using ZaldeRex;
using LordeRel.Visuals;

namespace LordeRel.Visuals
{
    /// <summary>
    /// small class to draw a rectagle with dashed lines in a viewport, used to draw the selection square
    /// when rubberband selecting in the viewport.
    /// </summary>
    internal class RectangleVisual : DrawingVisual
    {
        private static SolidColorBrush _brush = Brushes.Black;
        private static Pen _drawingPen;
        private GeoRectangleD _rect;

        public RectangleVisual(GeoRectangleD bounds)
        {
            // The pen is static but replaced by every constructor, so all instances share the last
            // pen created.
            _drawingPen = new Pen(_brush, 4);
            _drawingPen.Freeze();
            _rect = bounds;
        }

        /// <summary>
        /// RenderOpen replaces the previous drawing, so calling this again redraws rather than
        /// adding a second rectangle.
        /// </summary>
        public void DrawRectangle() // Make sure _rect is set correctly before calling DrawRectangle()
        {
            using DrawingContext dc = RenderOpen();
            // The fill uses the visual's OpacityMask brush; the rectangle is unfilled when that is
            // null.
            dc.DrawRectangle(OpacityMask, _drawingPen, DrawUtils.GeoRectangleDToRect(_rect));
        }
    }
}
