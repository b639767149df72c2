/*
 * Maps enum members to the text of their DescriptionAttribute and maps such text back to a member.
 * Convert returns the value unchanged when there is nothing to look up. ConvertBack searches every
 * member of the target enum type and matches Description text. For members without a Description,
 * it matches XmlEnumAttribute names instead.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Xml.Serialization;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToDiscriptionAttributeConverter : IValueConverter
    {
        private EnumToDiscriptionAttributeConverter() { }
        public static EnumToDiscriptionAttributeConverter Instance = new EnumToDiscriptionAttributeConverter();
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value != System.DBNull.Value && value is Enum)
            {
                // The lookup goes by member name. A combined or undefined value has no field of
                // that name and is returned unchanged.
                var attribut = value.GetType().GetField(value.ToString())?.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attribut?.Length > 0)
                    return ((DescriptionAttribute)attribut[0]).Description;
            }

            // Null, DBNull, values that are not enums and members without a description come back
            // as they were.
            return value;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            // Only enum target types are searched. For any other target, and for null or DBNull,
            // the input is returned as it is.
            if (value != null && value != System.DBNull.Value && (targetTypes.IsSubclassOf(typeof(Enum))))
            {
                // Members are tried in Enum.GetValues order and the first match wins, so two
                // members with the same text resolve to the earlier one.
                foreach (Enum item in Enum.GetValues(targetTypes))
                {
                    var attribut = targetTypes.GetField(item.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
                    if (attribut.Length > 0)
                    {
                        // A null Description compares as an empty string, so empty input text can
                        // match it.
                        if (attribut.Any(
                                Attribut =>
                                    value.ToString() ==
                                    (((DescriptionAttribute)Attribut).Description ?? "")))
                        {
                            return item;
                        }
                    }
                    else
                    {
                        // This branch runs only for members that have no Description, so a member
                        // with a Description is never matched by its XmlEnum name.
                        attribut = targetTypes.GetField(item.ToString()).GetCustomAttributes(typeof(XmlEnumAttribute), false);
                        if (attribut.Length > 0)
                        {
                            if (attribut.Any(
                                    Attribut =>
                                        value.ToString() ==
                                        (((XmlEnumAttribute)Attribut).Name ?? "")))
                            {
                                return item;
                            }
                        }
                    }
                }
            }

            // Text that matches no member is returned unchanged, not converted to an enum.
            return value;
        }
    }
}
