/*
 * Formats a numeric binding value converted from a named unit into the user unit that the Units
 * object holds for each quantity, and parses edited text back into the named unit. The converter
 * parameter is TYPE|IN with an optional third part giving the digit count. TYPE selects both the
 * UnitType and the matching user-unit property, and NONE passes the number through unconverted.
 * Convert refreshes GCV and Density from the active sub grid before converting; ConvertBack does
 * not and uses the values already set.
 */
using System.Globalization;
using System.Windows.Data;
using LordeRel.Themes;
using UnitsConversion;

namespace GalroNo.Converters
{
  /// <summary>
  /// Wandelt einen Wert x und den Typ in formatierte Einheiten in der Form eines Strings um.
  /// </summary>
  public class UnitToUserUnitConverter : IValueConverter
  {
    /// <summary>
    /// Object from Units.Instance; it supplies both the name lookup and the per-quantity user
    /// units, so the output unit is whatever user unit it holds at call time.
    /// </summary>
    private readonly Units converter = Units.Instance;

    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
      // A null value or parameter returns the double 0.0 rather than text.
      if (value == null)
        return 0.0;
      if (parameter == null)
        return 0.0;
      if (GlobalActiveSubGrid.ActiveSubGrid is not null)
      {
        converter.GCV = GlobalActiveSubGrid.ActiveSubGrid.Gas.Hi;
        converter.Density = GlobalActiveSubGrid.ActiveSubGrid.Gas.Dens;
      }
      // At least two parts are needed, even for NONE, because param[1] is read before the type is
      // checked; fewer throws IndexOutOfRangeException.
      var param = ((string)parameter).ToUpperInvariant().Split('|');

      var paramType = param[0];
      var paramInputUnitName = param[1].Replace('_', ' ');
      // -1 marks that no digit count was given, so GetDecimalPlaces falls back to the theme count.
      var decimalPlaces = -1;

      if (param.Length > 2)
      {
        // TryParse sets 0 on failure, so a non-numeric third part such as "x" yields 0 digits
        // instead of the theme count. "-2" yields 2, and unlike UnitToUnitConverter no sign is
        // applied to the value.
        int.TryParse(param[2], out decimalPlaces);
        decimalPlaces = Math.Abs(decimalPlaces);
      }

      string val;

      switch (paramType)
      {
        case "LENGTH":
          // Example: "LENGTH|m|4" with a theme length digit count of 2 converts from "M" to
          // LengthUserUnit and formats with 4 digits, while "LENGTH|m" would use 2.
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Length), converter.LengthUserUnit, (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesLength, decimalPlaces)
          );
          break;
        case "DIAMETER":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Diameter), converter.DiameterUserUnit, (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesDiameter, decimalPlaces)
          );
          break;
        case "FLOW":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Flow), converter.FlowUserUnit, (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesFlow, decimalPlaces)
          );
          break;
        case "PRESSURE":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Pressure), converter.PressureUserUnit, (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesPressure, decimalPlaces)
          );
          break;
        case "PRESSUREGRADIENT":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.PressureGradient), converter.PressureGradientUserUnit, (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesPressureGradient, decimalPlaces)
          );
          break;
        case "TEMPERATURE":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Temperature), converter.TemperatureUserUnit, (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesTemperature, decimalPlaces)
          );
          break;
        case "VELOCITY":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Velocity), converter.VelocityUserUnit, (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesVelocity, decimalPlaces)
          );
          break;
        case "ENERGY":
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Energy), converter.EnergyUserUnit, (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesEnergy, decimalPlaces)
          );
          break;
        case "VOLUME":
          // VOLUME takes its digit count from DecimalPlacesLength.
          val = Theme.GetFormattedValue(
          Units.Convert(converter.GetUnitByName(paramInputUnitName, UnitType.Volume), converter.VolumeUserUnit, (double)value),
          GetDecimalPlaces(Theme.DecimalPlacesLength, decimalPlaces)
          );
          break;
        // NONE formats the raw value with the single-argument GetFormattedValue and ignores both
        // the unit part and any digit part.
        case "NONE":
          val = Theme.GetFormattedValue((double)value);
          break;
        default:
          val = Theme.GetFormattedValue(0.0);
          break;
      }
      return val;
    }

    /// <summary>
    /// Converts parsed text from the user unit of TYPE back to IN. NONE returns the parsed number,
    /// while unknown types and unparsable text return 0d, and any third part is ignored.
    /// </summary>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
      if (value == null)
        return 0.0;
      if (parameter == null)
        return 0.0;
      // The value must be a string for this cast, and double.TryParse reads it with the current
      // culture.
      if (double.TryParse((string)value, out double doubleValue))
      {
        // GCV and Density are not refreshed in this direction, so gas-dependent conversions use
        // whatever the Units object last received.
        var param = ((string)parameter).ToUpperInvariant().Split('|');

        var paramType = param[0];
        var paramInputUnitName = param[1].Replace('_', ' ');
        object retValue;

        switch (paramType)
        {
          case "LENGTH":
            // Source and target are swapped relative to Convert, going from the user unit to the
            // named unit.
            retValue = Units.Convert(converter.LengthUserUnit, converter.GetUnitByName(paramInputUnitName, UnitType.Length), doubleValue);
            break;
          case "DIAMETER":
            retValue = Units.Convert(converter.DiameterUserUnit, converter.GetUnitByName(paramInputUnitName, UnitType.Diameter), doubleValue);
            break;
          case "FLOW":
            retValue = Units.Convert(converter.FlowUserUnit, converter.GetUnitByName(paramInputUnitName, UnitType.Flow), doubleValue);
            break;
          case "PRESSURE":
            retValue = Units.Convert(converter.PressureUserUnit, converter.GetUnitByName(paramInputUnitName, UnitType.Pressure), doubleValue);
            break;
          case "PRESSUREGRADIENT":
            retValue = Units.Convert(converter.PressureGradientUserUnit, converter.GetUnitByName(paramInputUnitName, UnitType.PressureGradient), doubleValue);
            break;
          case "TEMPERATURE":
            retValue = Units.Convert(converter.TemperatureUserUnit, converter.GetUnitByName(paramInputUnitName, UnitType.Temperature), doubleValue);
            break;
          case "VELOCITY":
            retValue = Units.Convert(converter.VelocityUserUnit, converter.GetUnitByName(paramInputUnitName, UnitType.Velocity), doubleValue);
            break;
          case "ENERGY":
            retValue = Units.Convert(converter.EnergyUserUnit, converter.GetUnitByName(paramInputUnitName, UnitType.Energy), doubleValue);
            break;
          case "VOLUME":
            retValue = Units.Convert(converter.VolumeUserUnit, converter.GetUnitByName(paramInputUnitName, UnitType.Volume), doubleValue);
            break;
          case "NONE":
            retValue = doubleValue;
            break;
          default:
            retValue = 0d;
            break;
        }
        return retValue;
      }
      return 0d;
    }

    /// <summary>
    /// Eine angegebene Dezimalstelle gewinnt, sonst gilt die des Themes.
    /// </summary>
    private static int GetDecimalPlaces(int themeDecimalPlaces, int decimalPlacesParameter)
    {
      // Example: theme 3 with parameter -1 returns 3, while parameter 1 returns 1, so an explicit
      // count can lower the theme count, unlike UnitToUnitConverter.
      if (decimalPlacesParameter < 0)
        return themeDecimalPlaces;

      return decimalPlacesParameter;
    }
  }
}
