/*
 * Draws two unfilled circles, one at each end point of a line, using one pen shared by all
 * instances. Each circle has a radius of one coordinate-system unit times CSToEPSG3857. Changing
 * PenSize or Brush rebuilds that pen and raises VisualChanged. Existing instances keep their old
 * drawing until Render is called again.
 */
using System;
using System.Windows;
using System.Windows.Media;
using IreneTransformations;

namespace LordeRel;

public class EndPoints : DrawingVisual
{
    private static double radius = 1;
    private static double _penSize = 1;
    private static Pen _drawingPen;
    /// <summary>
    /// Positions are kept so Render can redraw with the current shared pen.
    /// </summary>
    private Point _firstPoint, _lastPoint;
    private static SolidColorBrush _brush = Brushes.Black;
    public static event Action? VisualChanged;

    static EndPoints()
    {
        _drawingPen = new Pen(_brush, PenSizeCanvas());
        _drawingPen.Freeze();
    }

    public EndPoints(Point firstPoint, Point lastPoint)
    {
        _firstPoint = firstPoint;
        _lastPoint = lastPoint;
        Render();
    }

    public static double PenSize
    {
        get => _penSize;
        set
        {
            if (_penSize != value)
            {
                _penSize = value;
                UpdateDrawingPen();
                VisualChanged?.Invoke();
            }
        }
    }

    /// <summary>
    /// Converts the pen size into canvas units through CSToEPSG3857, the same factor used for the
    /// radius.
    /// </summary>
    static double PenSizeCanvas()
    {
        return _penSize * Transformations.CSToEPSG3857;
    }

    public static SolidColorBrush Brush
    {
        get => _brush;
        set
        {
            // This is a reference comparison, so a new brush object of the same color still
            // rebuilds the pen and raises the event.
            if (_brush != value)
            {
                _brush = value;
                UpdateDrawingPen();
                VisualChanged?.Invoke();
            }
        }
    }
    #region public methods for line visual
    /// <summary>
    /// RenderOpen replaces the previous content. Disposing the context at the end of the method
    /// commits the two ellipses.
    /// </summary>
    public void Render()
    {
        using DrawingContext dc = RenderOpen();
        dc.DrawEllipse(null, _drawingPen, _firstPoint, radius * Transformations.CSToEPSG3857, radius * Transformations.CSToEPSG3857);
        dc.DrawEllipse(null, _drawingPen, _lastPoint, radius * Transformations.CSToEPSG3857, radius * Transformations.CSToEPSG3857);
    }
    #endregion
    #region private methods for line visual
    private static void UpdateDrawingPen()
    {
        _drawingPen = new Pen(_brush, PenSizeCanvas());
        _drawingPen.Freeze();
    }
    #endregion
}
