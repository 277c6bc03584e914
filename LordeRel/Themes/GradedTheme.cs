/*
 * Turns a value range along a polyline into one WPF LinearGradientBrush per segment, so a line can
 * be painted with theme colors. GetLinearGradientBrush spreads v1..v2 over the segments in
 * proportion to their length. CalculateGradientStops then maps each segment's start and end values
 * to palette indices, and DetermineGradientDirection orients the brush along the segment. The
 * GeoPointD and Point overloads differ only in how they measure distance.
 */
using ZaldeRex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace LordeRel.Themes;
public abstract class GradedTheme : ContiniousTheme
{
    public GradedTheme(ISubGrid subGrid, string name, bool calculatedTheme, int numberOfColors, bool reverseColors = false) : base(subGrid, name, calculatedTheme, numberOfColors, ThemeType.Graded, reverseColors)
    {
    }

    /// <summary>
    /// Requires at least one coordinate, because coordinates[0] is read; with exactly one, the loop
    /// never runs and the list is empty. Otherwise there is one brush per segment, in order.
    /// Example: v1 = 0 and v2 = 10 with segments of 30 and 70 out of 100 give values 0→3 and 3→10.
    /// </summary>
    public IList<LinearGradientBrush> GetLinearGradientBrush(double v1, double v2, IList<GeoPointD> coordinates)
    {
        if (coordinates == null) throw new ArgumentNullException(nameof(coordinates));
        // Only the ratio of each segment length to this total is used, so the distance unit
        // cancels out.
        double totalDistance = Conversion.Distance_mm(coordinates);
        double scale = v2 - v1;
        double previousValue = v1;
        IList<LinearGradientBrush> brushes = [];

        GeoPointD previousPoint = coordinates[0];
        GeoPointD nextPoint;
        
        foreach (GeoPointD nextCoordianate in coordinates.Skip(1))
        {
            nextPoint = nextCoordianate;
            double part = Conversion.Distance_mm(previousPoint, nextPoint);
            double pv = previousValue;
            double nextValue = pv + (part / totalDistance * scale);
            var gradientStops = CalculateGradientStops(pv, nextValue);
            
            var(startPoint, endPoint) = DetermineGradientDirection(previousPoint, nextPoint);
            brushes.Add(new LinearGradientBrush(gradientStops, startPoint, endPoint));

            // Carrying nextValue forward makes neighbouring segments share their boundary value,
            // so the last segment ends at v2.
            previousValue = nextValue;
            previousPoint = nextCoordianate;
        }
        return brushes;
    }

    /// <summary>
    /// Same algorithm for screen points, with Euclidean lengths from GetLength in place of
    /// Conversion.Distance_mm.
    /// </summary>
    public IList<LinearGradientBrush> GetLinearGradientBrush(double v1, double v2, IList<Point> coordinates)
    {
        if (coordinates == null) throw new ArgumentNullException(nameof(coordinates));
        double totalDistance = GetLength(coordinates);
        double scale = v2 - v1;
        double previousValue = v1;
        IList<LinearGradientBrush> brushes = [];

        Point previousPoint = coordinates[0];
        Point nextPoint;

        foreach (Point  nextCoordianate in coordinates.Skip(1))
        {
            nextPoint = nextCoordianate;
            double part = GetLength([previousPoint, nextPoint]);
            double pv = previousValue;
            double nextValue = pv + (part / totalDistance * scale);
            var gradientStops = CalculateGradientStops(pv, nextValue);

            var (startPoint, endPoint) = DetermineGradientDirection(previousPoint, nextPoint);
            brushes.Add(new LinearGradientBrush(gradientStops, startPoint, endPoint));

            previousValue = nextValue;
            previousPoint = nextCoordianate;
        }
        return brushes;
    }

    /// <summary>
    /// Sums the vector lengths between consecutive points; fewer than two points give 0.
    /// </summary>
    private static double GetLength(IList<Point> coordinates)
    {
        double length = 0;
        for (int i = 0; i < coordinates.Count - 1; i++)
        {
            length += (coordinates[i + 1] - coordinates[i]).Length;
        }
        return length;
    }

    /// <summary>
    /// Counts the palette indices spanned, inclusive and in either direction; indices 5 and 2 give
    /// 1 + 3 = 4.
    /// </summary>
    public int NumberOfGradientColors(double value1, double value2)
    {
        int startIndex = CalculateColorIndex(value1);
        int endIndex = CalculateColorIndex(value2);

        return 1 + Math.Abs(startIndex - endIndex);
    }

    /// <summary>
    /// Adds one stop per palette index, stepping up or down from the start value's index to the end
    /// value's, with temporary offsets 0, 1, 2 and so on; equal indices give a single stop.
    /// </summary>
    private GradientStopCollection CalculateGradientStops(double previousValue, double nextValue)
    {
        int colorIndex = CalculateColorIndex(previousValue);
        int nextColorIndex = CalculateColorIndex(nextValue);

        GradientStopCollection gradientStopCollection = new();

        int i = 0;
        if (nextColorIndex >= colorIndex)
        {
            while (colorIndex <= nextColorIndex)
            {
                gradientStopCollection.Add(new GradientStop(ThemeColors.GetColorFromIndex(colorIndex++), i++));
            }
        }
        else
        {
            while (colorIndex >= nextColorIndex)
            {
                gradientStopCollection.Add(new GradientStop(ThemeColors.GetColorFromIndex(colorIndex--), i++));
            }
        }

        // Dividing by the count scales the offsets into 0..1: indices 3 to 5 give stops at 0, 1/3
        // and 2/3, so the last color holds from 2/3 to the end.
        foreach (var gradientStop in gradientStopCollection)
        {
            gradientStop.Offset = gradientStop.Offset / gradientStopCollection.Count; ;

        }
        return gradientStopCollection;
    }

    /// <summary>
    /// Starts from the relative diagonal (0,0)→(1,1) and flips each axis on which the segment runs
    /// toward smaller values. Example: previous (5,1) and next (2,4) flip only X, giving
    /// (1,0)→(0,1).
    /// </summary>
    private static (Point, Point) DetermineGradientDirection(GeoPointD previousPoint, GeoPointD nextPoint)
    {
        double x1 = 0, y1 = 0, x2 = 1, y2 = 1;
        if (previousPoint.X > nextPoint.X)
        {
            var h = x2;
            x2 = x1;
            x1 = h;
        }
        if (previousPoint.Y > nextPoint.Y)
        {
            var h = y2;
            y2 = y1;
            y1 = h;
        }
        return (new Point(x1, y1), new Point(x2, y2));
    }

    private static (Point, Point) DetermineGradientDirection(Point previousPoint, Point nextPoint)
    {
        double x1 = 0, y1 = 0, x2 = 1, y2 = 1;
        if (previousPoint.X > nextPoint.X)
        {
            var h = x2;
            x2 = x1;
            x1 = h;
        }
        if (previousPoint.Y > nextPoint.Y)
        {
            var h = y2;
            y2 = y1;
            y1 = h;
        }
        return (new Point(x1, y1), new Point(x2, y2));
    }

    /// <summary>
    /// Mirror of DetermineGradientDirection: an axis flips when the segment runs toward larger
    /// values, so the gradient runs from next back to previous.
    /// </summary>
    private static (Point, Point) DetermineGradientDirectionReversed(GeoPointD previousPoint, GeoPointD nextPoint)
    {
        double x1 = 0, y1 = 0, x2 = 1, y2 = 1;
        if (previousPoint.X < nextPoint.X)
        {
            var h = x2;
            x2 = x1;
            x1 = h;
        }
        if (previousPoint.Y < nextPoint.Y)
        {
            var h = y2;
            y2 = y1;
            y1 = h;
        }
        return (new Point(x1, y1), new Point(x2, y2));
    }
}
