/*
 * Draws a one-unit red circle outline at the first and last coordinate of each pipeline into this
 * visual, once, when it is constructed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using ZaldeRex;

namespace LordeRel;

public class EndPointsEx : DrawingVisual
{
    private static readonly SolidColorBrush _brush = Brushes.Red;

    private static readonly Pen _drawingPipeLineCornersPen;
    private static readonly double _penSize = 1.0;

    private readonly IEnumerable<IPipeline> _pipeLines;

    public EndPointsEx(IEnumerable<IPipeline> pipeLines)
    {
        _pipeLines = pipeLines;

        // Drawing happens only here, so later changes to the pipelines are not shown until a new
        // instance is built.
        Render();
    }

    static EndPointsEx()
    {
        _drawingPipeLineCornersPen = new Pen(_brush, _penSize);
        // Frozen, the shared static pen is read-only and usable across threads.
        _drawingPipeLineCornersPen.Freeze();
    }

    private void Render()
    {
        // Disposing the context commits the drawing; First and Last throw on an empty coordinate
        // list.
        using var drawingContext = RenderOpen();

        // Отображение узлов
        foreach (var pl in _pipeLines)
        {
            // Первая точка
            drawingContext.DrawEllipse(null, _drawingPipeLineCornersPen, DrawUtils.GeoPointToPoint(pl.Coordinates.First()), 1, 1);

            // Последняя точка
            drawingContext.DrawEllipse(null, _drawingPipeLineCornersPen, DrawUtils.GeoPointToPoint(pl.Coordinates.Last()), 1, 1);
        }
    }
}
