/*
 * Maps an enum member to the text of its DescriptionAttribute and maps that text back to the
 * member. Members are found through the field named by the value's string form. Values without a
 * single named field, such as flag combinations, therefore pass through unchanged.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Xml.Serialization;
using System.ComponentModel;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToDiscriptionAttributeConverter : IValueConverter
    {
        private EnumToDiscriptionAttributeConverter()
        {

        }
        public object? Convert(object? value, Type? targetType, object? parameter, System.Globalization.CultureInfo? culture)
        {
            if (value != null && value != DBNull.Value)
            {
                if (value is Enum)
                {
                    object[]? attributes = value.GetType().GetField(value.ToString() ?? "")?.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    if (attributes?.Any() == true)
                        return ((DescriptionAttribute)attributes[0]).Description;
                }
            }
            return value;
        }

        public object? ConvertBack(object? value, Type targetTypes, object? parameter, System.Globalization.CultureInfo? culture)
        {
            // Searches the target type's members in Enum.GetValues order and returns the first one
            // whose attribute text exactly equals the string form of value. If nothing matches, or
            // the target type is not an enum, the input comes back unchanged.
            if (value != null && value != DBNull.Value && targetTypes.IsSubclassOf(typeof(Enum)))
            {
                foreach (object v in Enum.GetValues(targetTypes))
                {
                    object[]? attributes = targetTypes.GetField(v.ToString() ?? "")?.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    if (attributes?.Any() == true)
                    {
                        if (attributes.Any(Attribut => value.ToString() == (((DescriptionAttribute)Attribut).Description ?? "")))
                            return v;
                        // A member with a DescriptionAttribute is matched on that text only; its
                        // XmlEnumAttribute is never consulted.
                        continue;
                    }
                    attributes = targetTypes.GetField(v.ToString() ?? "")?.GetCustomAttributes(typeof(XmlEnumAttribute), false);
                    if (attributes?.Any() == true)
                        if (attributes.Any(Attribut => value.ToString() == (((XmlEnumAttribute)Attribut).Name ?? "")))
                            return v;
                }
            }
            return value;
        }
        public static EnumToDiscriptionAttributeConverter Instance = new EnumToDiscriptionAttributeConverter();
    }
}
