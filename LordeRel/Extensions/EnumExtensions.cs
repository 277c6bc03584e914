/*
 * Looks up an enum member's DisplayAttribute description by reflection.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace LordeRel.Extensions;
public static class EnumExtensions
{
    /// <summary>
    /// Falls back to "unknown" when no member, attribute or description is found.
    /// </summary>
    public static string GetDisplayDescription(this Enum enumValue)
        => enumValue.GetType()?.GetMember(enumValue.ToString())?.FirstOrDefault()?.GetCustomAttribute<DisplayAttribute>()?.GetDescription() ?? "unknown";
}
