/*
 * Formats nullable and plain doubles to a fixed number of decimals and negates them, treating null
 * as zero.
 */
namespace LordeRel.Extensions;

internal static class NumericExtensions
{
    /// <summary>
    /// Null formats as zero, e.g. null with 2 places gives "0.00".
    /// </summary>
    internal static string UseDecimalPlaces(this double? value, int decimalPlaces)
    => value.HasValue ? value.Value.ToString($"F{decimalPlaces}") : 0.ToString($"F{decimalPlaces}");
    internal static string UseDecimalPlaces(this double value, int decimalPlaces)
    => value.ToString($"F{decimalPlaces}");

    /// <summary>
    /// Null and zero both return 0, which avoids producing negative zero.
    /// </summary>
    internal static double NegateNumber(this double? value)
     => value.HasValue && value.Value != 0 ? value.Value * -1D : 0D;
    internal static double NegateNumber(this double value)
     => value != 0 ? value * -1D : 0D;

}
