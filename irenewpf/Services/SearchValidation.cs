/*
 * Static parsers that return whether a string parses and leave the parsed value in shared static
 * fields, which callers read through the matching property right after the call. Every call
 * overwrites the field it uses, so a value must be read before the next parse of the same kind.
 * NrValue and DblValue share one field, as do YearValue and IntValue.
 */
using ZaldeRex;
using System;
using System.Globalization;

namespace irenewpf.Services;

public static class SearchValidation
{
    private static double _dblValue;

    private static int _intValue;

    private static long _lngValue;

    private static GeoPointD _pointValue = GeoPointD.Invalid;

    public static double DblValue => _dblValue;

    public static double NrValue => _dblValue;

    public static int IntValue => _intValue;

    public static long LngValue => _lngValue;

    public static int YearValue => _intValue;

    public static GeoPointD PointValue => _pointValue;

    public static bool IsNumber(string str)
    {
        // Commas become dots before an en-US parse, so "3,5" gives 3.5; "1,000" becomes "1.000"
        // and gives 1.0, not a thousand.
        str = str.Trim().Replace(',', '.');
        return double.TryParse(str, NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out _dblValue);
    }

    public static bool IsInt(string str)
    {
        str = str.Trim();
        // This parse uses the current culture. A failed parse leaves _intValue at 0.
        return int.TryParse(str, out _intValue);
    }

    public static bool IsLong(string str)
    {
        str = str.Trim();
        return long.TryParse(str, out _lngValue);
    }

    public static bool IsPositiveInt(string str) => IsInt(str) && IntValue >= 0;

    public static bool IsPositiveLng(string str) => IsLong(str) && LngValue >= 0;

    public static bool IsYear(string str)
    {
        // Only four-digit values from 1000 to 9999 pass: "999" and "10000" fail, "2024" passes.
        if (IsInt(str))
        {
            if (_intValue > 999)
            {
                if (_intValue < 10000)
                    return true;
            }
        }

        return false;
    }

    public static bool IsPointD(string str)
    {
        var single = false;
        if (str.StartsWith("RD"))
        {
            single = true;
            // This removes every "RD" in the string, not just the prefix.
            str    = str.Replace("RD", string.Empty);
        }

        _pointValue = new GeoPointD(0, 0, eCoordinateSystem.Amersfoort);
        var str2 = str.Trim(' ', '(', ')', '[', ']');
        // The comma must come after the first character. Only the first two comma-separated parts
        // are read, and any further parts are ignored.
        if (str2.IndexOf(',') > 0)
        {
            var strs = str2.Split(',');
            if (!IsNumber(strs[0].Trim()))
            {
                _pointValue = GeoPointD.Invalid;
                return false;
            }

            // The next IsNumber call overwrites _dblValue, so x has to be copied first.
            var x = _dblValue;
            if (!IsNumber(strs[1].Trim()))
            {
                _pointValue = GeoPointD.Invalid;
                return false;
            }

            var y = _dblValue;
            _pointValue = new GeoPointD(x, y, eCoordinateSystem.Amersfoort);
        }
        else
        {
            _pointValue = GeoPointD.Invalid;
            return false;
        }

        if (single)
            _pointValue = new GeoPointD(_pointValue.X / 1000.0, _pointValue.Y / 1000.0, _pointValue.CS);

        return true;
    }

    public static bool IsEAN18(string str)
    {
        if (string.IsNullOrEmpty(str))
            return false;

        // Length is checked before trimming. Eighteen digits always fit in a long.
        if (str.Length > 18)
            return false;

        return IsPositiveLng(str);
    }
}
