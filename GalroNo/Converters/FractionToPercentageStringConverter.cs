/*
 * Shows a fraction as percentage text and reads such text back as a fraction, formatting and
 * parsing with the current culture.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GalroNo.Converters;

public class FractionToPercentageStringConverter : IValueConverter
{
  public object Convert(object value, 
                        Type   targetType, 
                        object parameter, 
                        CultureInfo   culture)
  {
    var fraction  = System.Convert.ToDouble(value);
    var percent    = fraction * 100;
    // Values above one percent keep one decimal and smaller ones two, e.g. 0.25 gives 25 formatted
    // with F1, while 0.005 gives 0.5 formatted with F2.
    var digits     = percent > 1 ? 1 : 2;
    return string.Format(CultureInfo.CurrentCulture, "{0:F" + digits + "}", percent);
  }

  public object ConvertBack(object value, 
                            Type   targetType, 
                            object parameter, 
                            CultureInfo   culture)
  {
    double fraction = 0;
    // Text that does not parse yields 0 instead of an error; "25" yields 0.25.
    if (double.TryParse((string)value, out var doubleValue))
      fraction = doubleValue / 100;

    return fraction;
  }

}
