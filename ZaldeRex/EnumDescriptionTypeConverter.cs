using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace ZaldeRex
{
    /// <summary>
    /// This class allow overwrite Enum to show Description in Grid from the Enum Attributes
    /// </summary>
    public class EnumDescriptionTypeConverter : EnumConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EnumDescriptionTypeConverter"/>.
        /// </summary>
        /// <param name="type">Type of the converter.</param>
        public EnumDescriptionTypeConverter(Type type) : base(type)
        {
        }

        /// <summary>
        ///     Converts the given object to another type.  The most common types to convert
        ///     are to and from a string object.  The default implementation will make a call
        ///     to ToString on the object if the object is valid and if the destination
        ///     type is string.  If this cannot convert to the destination type, this will
        ///     throw a NotSupportedException.
        /// </summary>
        /// <param name="context">An object that provides a format context.</param>
        /// <param name="culture">A CultureInfo. If null is passed, the current culture is
        ///     assumed.</param>
        /// <param name="value">The value to convert.</param>
        /// <param name="destinationType">The type to convert the value to.</param>
        /// <returns>An Object that represents the converted value.</returns>
        public override object? ConvertTo(ITypeDescriptorContext? context,
            CultureInfo? culture,
            object? value,
            Type destinationType)
        {
            // Only conversion to string is replaced. Every other target type goes to the standard
            // enum converter.
            if (destinationType == typeof(string))
            {
                if (value != null)
                {
                    Type valueType = value.GetType();
                    // A DisplayAttribute description takes priority. "unknown" marks a missing
                    // member, attribute or description.
                    string desc = ZaldeRex.Enums.EnumTools.DisplayMember(value)?
                        .GetCustomAttribute<DisplayAttribute>()?
                        .GetDescription()
                        ?? "unknown";

                    // A DisplayAttribute whose description really is "unknown" is treated as
                    // absent as well.
                    if (desc != null && !desc.Equals("unknown"))
                    {
                        return desc;
                    }

                    // The second choice is a DescriptionAttribute on the enum field. A field
                    // without one shows its plain enum name.
                    FieldInfo? fieldInfo = valueType.GetField(value.ToString()!);
                    if (fieldInfo != null)
                    {
                        DescriptionAttribute[] attrs = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
                        return (attrs.Length > 0 && !string.IsNullOrEmpty(attrs[0].Description))
                            ? attrs[0].Description
                            : value.ToString();
                    }
                }

                // A null value, or a value with no matching field, shows as an empty string rather
                // than throwing.
                return string.Empty;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
