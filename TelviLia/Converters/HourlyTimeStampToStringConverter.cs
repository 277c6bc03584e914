/*
 * Formats DateTime values for WPF bindings as two-digit hour labels, some with the localized day
 * word and the day of year; any other value, null included, becomes "-". All three formatters pad
 * the hour the same way and drop minutes and seconds.
 */
using ZaldeRex;
using TelviLia.Properties;
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace TelviLia.Converters
{
    public class HourlyTimeStampToStringConverter : IValueConverter
    {
        /// <summary>
        /// Delegates to ConvertToString, so the binding's target type, parameter and culture are
        /// ignored.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertToString(value);
        }

        /// <summary>
        /// Always throws, so bindings using this converter can only run from source to target.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public string ConvertToString(object value)
        {
            if (value is DateTime time)
            {
                // Single-digit hours get a leading zero: hour 7 gives "07" and hour 14 gives "14".
                // A time of 07:45 on day 45 therefore shows as the day word followed by "45 -
                // 07:00".
                string hour = time.Hour < 10 ? $"0{time.Hour}" : $"{time.Hour}";
                return $"{Messages.GP_BuffertimeDayLower} {time.DayOfYear} - {hour}:00";
            }
            else
            {
                return "-";
            }
        }

        public string ConvertHourToString(object value)
        {
            if (value is DateTime time)
            {
                string hour = time.Hour < 10 ? $"0{time.Hour}" : $"{time.Hour}";
                return $"{hour}:00";
            }
            else
            {
                return "-";
            }
        }

        public string ConvertHourWithNewLineDayToString(object value)
        {
            if (value is DateTime time)
            {
                string hour = time.Hour < 10 ? $"0{time.Hour}" : $"{time.Hour}";
                return $"{hour}:00 {Environment.NewLine} {Messages.GP_BuffertimeDayLower} {time.DayOfYear}";
            }
            else
            {
                return "-";
            }
        }
    }
}
