/*
 * Maps a boolean binding to the paint used for axis labels: true gives a solid black paint, while
 * false, null or any non-bool value gives null, which leaves the axis without a labels paint;
 * conversion runs one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using LiveChartsCore.SkiaSharpView.Painting;
using SkiaSharp;

namespace GalroNo.Converters;

public class BoolToAxisLabelsPaintConverter: IValueConverter
{
  public object? Convert(object? value, 
                         Type                     targetType, 
                         object?                  parameter, 
                         CultureInfo              culture)
  {
    if (value is not bool flag || !flag) return null;
    return new SolidColorPaint(SKColors.Black);
  }

  public object? ConvertBack(object? value, 
                             Type                     targetType, 
                             object?                  parameter, 
                             CultureInfo              culture)
  {
    throw new NotSupportedException();
  }
}
