/*
 * Parses entered text into numbers, years, long codes and points. Each check returns success and
 * leaves the parsed value in a static field, which the caller reads through the matching property
 * right after the call. A later check overwrites an earlier result, so the value must be read
 * before the next check.
 */
using System;
using System.Globalization;
using DalvaNex.GeoObjects;


namespace DalvaNex
{
    public static class Validation
    {
        static double _dblValue;
        public static double DblValue { get { return _dblValue; } }
        static int _intValue;
        /// <summary>
        /// NrValue and DblValue read the same field, and YearValue likewise reads the int field
        /// that IsInt sets.
        /// </summary>
        public static double NrValue { get { return _dblValue; } }
        public static int IntValue { get { return _intValue; } }
        static long _lngValue;
        public static long LngValue { get { return _lngValue; } }
        public static int YearValue { get { return _intValue; } }
        static GeoPointD _pointValue = GeoPointD.Invalid;
        public static GeoPointD PointValue { get { return _pointValue; } }

        public static bool IsNumber(string str)
        {
            // Commas become dots before parsing with en-US rules, so "1,5" and "1.5" both yield
            // 1.5.
            str = str.Trim().Replace(',', '.');
            return double.TryParse(str, NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out _dblValue);
        }

        public static bool IsInt(string str)
        {
            str = str.Trim();
            return int.TryParse(str, out _intValue);
        }

        public static bool IsLong(string str)
        {
            str = str.Trim();
            return long.TryParse(str, out _lngValue);
        }

        public static bool IsPositiveInt(string str)
        {
            return Validation.IsInt(str) && (Validation.IntValue >= 0);
        }

        public static bool IsPositiveLng(string str)
        {
            return Validation.IsLong(str) && (Validation.LngValue >= 0);
        }

        /// <summary>
        /// Accepts only integers from 1000 to 9999; "999" and "10000" fail, but IntValue is still
        /// updated.
        /// </summary>
        public static bool IsYear(string str)
        {
            if (Validation.IsInt(str) && _intValue > 999 && _intValue < 10000)
                return true;
            return false;
        }
        
        public static bool IsPointD(string str)
        {
            bool convertCoordinates = false;
            // An "RD" prefix marks input whose coordinates are divided by 1000 below; the prefix
            // is removed before brackets and spaces are trimmed.
            if (str.StartsWith("RD"))
            {
                convertCoordinates = true;
                str = str.Replace("RD", string.Empty);
            }
            _pointValue = new GeoPointD(0, 0, Conversion.DisplayCoordinateSystem);
            string str1;
            str1 = str.Trim(new[] { ' ', '(', ')', '[', ']' });

            // Input fails when there is no comma or the comma is at position 0; only the first two
            // parts are used, so "1,2,3" gives (1, 2).
            int idx = str1.IndexOf(',');
            if (idx > 0)
            {
                string[] tmp = str1.Split(new[] { ',' });
                string val0 = tmp[0].Trim();
                string val1 = tmp[1].Trim();
                if (!Validation.IsNumber(tmp[0]))
                {
                    _pointValue = GeoPointD.Invalid;
                    return false;
                }
                else
                    _pointValue.X = _dblValue;


                if (!Validation.IsNumber(tmp[1]))
                {
                    _pointValue = GeoPointD.Invalid;
                    return false;
                }
                else
                    _pointValue.Y = _dblValue;
            }
            else
            {
                _pointValue = GeoPointD.Invalid;
                return false;
            }

            // Example: "RD 155000,463000" parses to (155000, 463000) and ends as (155, 463).
            if (convertCoordinates)
            {
                _pointValue.X = _pointValue.X / 1000;
                _pointValue.Y = _pointValue.Y / 1000;
            }

            return true;
        }

        /// <summary>
        /// Accepts at most 18 characters that form a non-negative long; 18 digits always fit in a
        /// long, and surrounding spaces count toward the length.
        /// </summary>
        public static bool IsEAN18(string str)
        {
            if (string.IsNullOrEmpty(str)) return false;
            if (str.Length > 18) return false;
            return IsPositiveLng(str);
        }

    }

}
