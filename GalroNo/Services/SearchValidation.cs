/*
 * Parses search text into numbers, years, long codes and coordinate points. Each Is* method
 * returns whether the text matched and leaves the parsed value in a shared static field, so
 * callers test first and then read the property. DblValue and NrValue share one field, as do
 * IntValue and YearValue.
 */
using System.Globalization;
using ZaldeRex;

namespace GalroNo.Services;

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
		// Commas become points and parsing uses en-US, so "1,5" and "1.5" both give 1.5.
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
		return IsInt(str) && !(IntValue < 0);
	}

	public static bool IsPositiveLng(string str)
	{
		return IsLong(str) && !(LngValue < 0);
	}

	public static bool IsYear(string str)
	{
		// Accepts only four-digit years, 1000 through 9999.
		return IsInt(str) && _intValue > 999 && _intValue < 10000;
	}


	public static bool IsPointD(string str)
	{
		var doConvert = false;
		if (str.StartsWith("RD"))
		{
			doConvert = true;
			str = str.Replace("RD", string.Empty);
		}

		_pointValue = new GeoPointD(0, 0, eCoordinateSystem.RD);

		// Strips surrounding spaces and brackets, so "(1, 2)" and "[1,2]" both reach the split.
		var trimmed = str.Trim(' ', '(', ')', '[', ']');

		// Text with no comma, or with one at position zero, fails. With more commas only the first
		// two parts are read.
		if (trimmed.IndexOf(',') > 0)
		{
			var split = trimmed.Split(',');

			if (!IsNumber(split[0].Trim()))
			{
				_pointValue = GeoPointD.Invalid;
				return false;
			}

			var x = _dblValue;
			if (!IsNumber(split[1].Trim()))
			{
				_pointValue = GeoPointD.Invalid;
				return false;
			}

			var y = _dblValue;

			_pointValue = new GeoPointD(x, y, eCoordinateSystem.RD);
		}
		else
		{
			_pointValue = GeoPointD.Invalid;
			return false;
		}

		// An "RD" prefix scales both coordinates down by 1000, so "RD120000,480000" becomes (120,
		// 480).
		if (doConvert) _pointValue = new GeoPointD(_pointValue.X / 1000, _pointValue.Y / 1000, _pointValue.CS);

		return true;
	}

	public static bool IsEAN18(string str)
	{
		if (string.IsNullOrEmpty(str)) return false;
		// Length is checked before trimming, so surrounding spaces count toward the 18 characters.
		// Zero passes.
		return str.Length <= 18 && IsPositiveLng(str);
	}
}
