using System;
using System.Globalization;
using IreneGreenPlus.Properties;

namespace IreneGreenPlus.Converters;

public class HourlyTimeStampToStringConverter
{
    /// <summary>
    /// Ignores targetType, parameter and culture and forwards to ConvertToString, so the text is
    /// the same for every culture.
    /// </summary>
    public static object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return ConvertToString(value);
    } // convert

    public static string ConvertToString(object value)
    {
        if (value is DateTime time)
        {
            // Pads the hour to two digits (7 becomes "07", 14 stays "14"); minutes are always
            // written as 00, so 07:45 on day 45 gives "<day label> 45 - 07:00".
            var hour = time.Hour < 10 ? $"0{time.Hour}" : $"{time.Hour}";
            return $"{Messages.GP_BuffertimeDayLower} {time.DayOfYear} - {hour}:00";
        }
        // Any input that is not a DateTime, null included, yields "-".
        return "-";
    } // ConvertToString

    public static string ConvertHourToString(object value)
    {
        if (value is DateTime time)
        {
            var hour = time.Hour < 10 ? $"0{time.Hour}" : $"{time.Hour}";
            return $"{hour}:00";
        }
        return "-";
    } // ConvertHourToString

    public static string ConvertHourWithNewLineDayToString(object value)
    {
        if (value is DateTime time)
        {
            var hour = time.Hour < 10 ? $"0{time.Hour}" : $"{time.Hour}";
            // Hour text comes first and the day label follows after the line break, with a space
            // on each side of the break.
            return $"{hour}:00 {Environment.NewLine} {Messages.GP_BuffertimeDayLower} {time.DayOfYear}";
        }
        return "-";
    } // ConvertHourWithNewLineDayToString

} // class
