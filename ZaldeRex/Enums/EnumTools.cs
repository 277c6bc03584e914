using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace ZaldeRex.Enums
{
    public static class EnumTools
    {
        /// <summary>
        /// Prefers a DisplayAttribute description, then a DescriptionAttribute, then the plain
        /// ToString text; null input gives null.
        /// </summary>
        /// <summary>
        /// The enum field of the value; of several names for one value, the one with a Display
        /// attribute.
        /// </summary>
        internal static FieldInfo DisplayMember(object value)
            => value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                   .Where(f => Equals(f.GetValue(null), value))
                   .OrderByDescending(f => f.IsDefined(typeof(DisplayAttribute)))
                   .FirstOrDefault();

        public static string ToResourceString(object value)
        {
            if (value != null)
            {
                var type = value.GetType();
                var info = DisplayMember(value);
                // "unknown" is used as a not-found marker, so an enum whose real description is
                // "unknown" falls through to the next lookup.
                var description = info?.GetCustomAttribute<DisplayAttribute>()?.GetDescription()??"unknown";
                if (description is not null &&
                    !description.Equals("unknown"))
                    return description;

                var fi = type.GetField(value.ToString()!);
                if (fi != null)
                {
                    var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    // An empty Description also falls back to the member name.
                    return attributes.Length == 0 || string.IsNullOrEmpty(attributes[0].Description)
                        ? value.ToString()
                        : attributes[0].Description;
                }
            }
            return value?.ToString();
        }
    }
}
