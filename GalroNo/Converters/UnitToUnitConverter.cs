/*
 * Formats a numeric binding value converted from one named unit to another, and parses edited text
 * back. The converter parameter is a string TYPE|IN|OUT with an optional fourth part. Both
 * directions split it the same way and look up both units by name within the UnitType that TYPE
 * selects. When a sub grid is active, they first copy its gas values into GCV and Density. Convert
 * goes from IN to OUT and returns text formatted by Theme, and ConvertBack goes from OUT to IN and
 * returns a double.
 */
using System.Globalization;
using System.Windows.Data;
using LordeRel.Themes;
using UnitsConversion;

namespace GalroNo.Converters
{
  public class UnitToUnitConverter : IValueConverter
  {
    /// <summary>
    /// Object from Units.Instance; the GCV and Density written into it stay set for every later
    /// conversion that uses it.
    /// </summary>
    private readonly Units converter = Units.Instance;

    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
      // A null value or parameter returns the double 0.0 rather than formatted text.
      if (value == null)
        return 0.0;
      if (parameter == null)
        return 0.0;
      // With no active sub grid, GCV and Density keep whatever values were last set.
      if (GlobalActiveSubGrid.ActiveSubGrid is not null)
      {
        converter.GCV = GlobalActiveSubGrid.ActiveSubGrid.Gas.Hi;
        converter.Density = GlobalActiveSubGrid.ActiveSubGrid.Gas.Dens;
      }

      // The parameter is uppercased before splitting, so TYPE matching ignores case and unit names
      // reach GetUnitByName in upper case with underscores turned into spaces. Fewer than three
      // parts throws IndexOutOfRangeException.
      var param = ((string)parameter).ToUpperInvariant().Split('|');
      var paramType = param[0];
      var paramInputUnitName = param[1].Replace('_', ' ');
      var paramOutputUnitName = param[2].Replace('_', ' ');
      var decimalPlaces = 0;
      // A leading minus in the fourth part negates the value before conversion, and the absolute
      // integer sets a minimum digit count. For example, "-2" negates and gives 2, "-" alone
      // negates and gives 0 because TryParse fails, and "3" gives 3.
      if (param.Length > 3)
      {
        if (param[3].StartsWith("-"))
          value = (double)value! * -1d;
        int.TryParse(param[3], out decimalPlaces);
        decimalPlaces = Math.Abs(decimalPlaces);
      }

      string val;

      // Each case picks the UnitType for both names and the Theme digit count for that quantity;
      // VOLUME uses DecimalPlacesLength.
      switch (paramType)
      {
        case "LENGTH":
          // Example: "LENGTH|m|km|1" with a theme length digit count of 3 converts from "M" to
          // "KM" and formats with max(3, 1) = 3 digits.
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Length), converter.GetUnitByName(paramOutputUnitName, UnitType.Length), (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesLength, decimalPlaces)
          );
          break;
        case "DIAMETER":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Diameter), converter.GetUnitByName(paramOutputUnitName, UnitType.Diameter), (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesDiameter, decimalPlaces)
          );
          break;
        case "FLOW":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Flow), converter.GetUnitByName(paramOutputUnitName, UnitType.Flow), (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesFlow, decimalPlaces)
          );
          break;
        case "PRESSURE":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Pressure), converter.GetUnitByName(paramOutputUnitName, UnitType.Pressure), (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesPressure, decimalPlaces)
          );
          break;
        case "PRESSUREGRADIENT":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.PressureGradient), converter.GetUnitByName(paramOutputUnitName, UnitType.PressureGradient), (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesPressureGradient, decimalPlaces)
          );
          break;
        case "TEMPERATURE":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Temperature), converter.GetUnitByName(paramOutputUnitName, UnitType.Temperature), (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesTemperature, decimalPlaces)
          );
          break;
        case "VELOCITY":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Velocity), converter.GetUnitByName(paramOutputUnitName, UnitType.Velocity), (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesVelocity, decimalPlaces)
          );
          break;
        case "ENERGY":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Energy), converter.GetUnitByName(paramOutputUnitName, UnitType.Energy), (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesEnergy, decimalPlaces)
          );
          break;
        case "VOLUME":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Volume), converter.GetUnitByName(paramOutputUnitName, UnitType.Volume), (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesLength, decimalPlaces)
          );
          break;
        default:
          // An unknown TYPE shows 0.0 through the single-argument GetFormattedValue overload.
          val = Theme.GetFormattedValue(0.0);
          break;
      }
      return val;
    }

    /// <summary>
    /// Inverse of Convert: it parses the text, converts from OUT back to IN, and then applies the
    /// sign. Because the steps run in reverse order, a negated display maps back to the stored
    /// sign.
    /// </summary>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
      if (value == null)
        return 0.0;
      if (parameter == null)
        return 0.0;
      // Sets GCV and Density through Units.Instance directly, while the unit lookups below go
      // through the converter field.
      if (GlobalActiveSubGrid.ActiveSubGrid is not null)
      {
        Units.Instance.GCV = GlobalActiveSubGrid.ActiveSubGrid.Gas.Hi;
        Units.Instance.Density = GlobalActiveSubGrid.ActiveSubGrid.Gas.Dens;
      }
      // Text that does not parse returns 0. Of the fourth parameter part only a leading minus is read here.
      if (double.TryParse((string)value, out double doubleValue))
      {
        var param = ((string)parameter).ToUpperInvariant().Split('|');

        var paramType = param[0];
        var paramInputUnitName = param[1].Replace('_', ' ');
        var paramOutputUnitName = param[2].Replace('_', ' ');
        // The sign is -1 only if a fourth part starts with "-". For example, "-2" gives -1, while
        // "2" or no fourth part gives 1.
        var sign = param.Length > 3 && param[3].StartsWith("-") ? -1d : 1d;

        switch (paramType)
        {
          case "LENGTH":
            // The output unit is the source and the input unit the target, which reverses Convert.
            return sign * Units.Convert(converter.GetUnitByName(paramOutputUnitName, UnitType.Length), converter.GetUnitByName(paramInputUnitName, UnitType.Length), doubleValue);
          case "DIAMETER":
            return sign * Units.Convert(converter.GetUnitByName(paramOutputUnitName, UnitType.Diameter), converter.GetUnitByName(paramInputUnitName, UnitType.Diameter), doubleValue);
          case "FLOW":
            return sign * Units.Convert(converter.GetUnitByName(paramOutputUnitName, UnitType.Flow), converter.GetUnitByName(paramInputUnitName, UnitType.Flow), doubleValue);
          case "PRESSURE":
            return sign * Units.Convert(converter.GetUnitByName(paramOutputUnitName, UnitType.Pressure), converter.GetUnitByName(paramInputUnitName, UnitType.Pressure), doubleValue);
          case "PRESSUREGRADIENT":
            return sign * Units.Convert(converter.GetUnitByName(paramOutputUnitName, UnitType.PressureGradient), converter.GetUnitByName(paramInputUnitName, UnitType.PressureGradient), doubleValue);
          case "TEMPERATURE":
            return sign * Units.Convert(converter.GetUnitByName(paramOutputUnitName, UnitType.Temperature), converter.GetUnitByName(paramInputUnitName, UnitType.Temperature), doubleValue);
          case "VELOCITY":
            return sign * Units.Convert(converter.GetUnitByName(paramOutputUnitName, UnitType.Velocity), converter.GetUnitByName(paramInputUnitName, UnitType.Velocity), doubleValue);
          case "ENERGY":
            return sign * Units.Convert(converter.GetUnitByName(paramOutputUnitName, UnitType.Energy), converter.GetUnitByName(paramInputUnitName, UnitType.Energy), doubleValue);
          case "VOLUME":
            return sign * Units.Convert(converter.GetUnitByName(paramOutputUnitName, UnitType.Volume), converter.GetUnitByName(paramInputUnitName, UnitType.Volume), doubleValue);
          default:
            // An unknown TYPE returns 0d.
            return 0d;
        }
      }
      return 0d;
    }

    /// <summary>
    /// Die höchste angegebene Dezimalstelle gewinnt.
    /// </summary>
    public static int GetDecimalPlaces(int themeDecimalPlaces, int decimalPlacesParameter)
    {
      // Example: theme 3 with parameter 2 returns 3, and theme 1 with parameter 4 returns 4, so
      // the converter parameter can only raise the digit count.
      if (themeDecimalPlaces >= decimalPlacesParameter)
        return themeDecimalPlaces;

      return decimalPlacesParameter;
    }
  }
}
