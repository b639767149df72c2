/*
 * Value converter between enum values and display text. Convert returns the DescriptionAttribute
 * text of an enum field and passes every other value through unchanged. ConvertBack walks the
 * target enum's values and returns the first one whose Description, or XmlEnum name when it has no
 * Description, equals the incoming text; otherwise it also passes the value through.
 */
namespace Raldero.Update
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using System.Xml.Serialization;

    [ValueConversion(typeof(Object), typeof(String))]
    public class EnumToDescriptionConverter : IValueConverter
    {
        public static EnumToDescriptionConverter _Instance;

        public static EnumToDescriptionConverter Instance => _Instance ?? (_Instance = new EnumToDescriptionConverter());

        private EnumToDescriptionConverter() : base()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value != DBNull.Value && value is Enum)
            {
                // Flag combinations or undefined values have no matching field, so the
                // null-conditional falls back to returning the value itself.
                object[] Attributes = value.GetType().GetField(value.ToString())?.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (Attributes?.Any() == true)
                    return ((DescriptionAttribute)Attributes[0]).Description;
            }
            return value;
        }
        


        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            // Only enum target types are searched, and a nullable enum target is not a subclass of
            // Enum.
            if (value != null && value != DBNull.Value && targetTypes.IsSubclassOf(typeof(Enum)))            
            {
                foreach (var ENUM_Value in Enum.GetValues(targetTypes))
                {
                    object[] Attributes = targetTypes.GetField(ENUM_Value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
                    // A field that has a Description matches only on that text; continue skips its
                    // XmlEnum name entirely.
                    if (Attributes.Any())
                    {
                        // Exact, case-sensitive comparison with null treated as empty: "Ready"
                        // matches Description "Ready" but not "ready".
                        if (Attributes.Any(Attribut => (value?.ToString() ?? "") == (((DescriptionAttribute)Attribut).Description ?? ""))) return ENUM_Value;
                        continue;
                    }
                    // Reached only for fields without a Description, so the XmlEnum name serves as
                    // the fallback label.
                    Attributes = targetTypes.GetField(ENUM_Value.ToString()).GetCustomAttributes(typeof(XmlEnumAttribute), false);
                    if (Attributes.Any())
                    {
                        if (Attributes.Any(Attribut => (value?.ToString() ?? "") == (((XmlEnumAttribute)Attribut).Name ?? ""))) return ENUM_Value;
                    }
                }
            }
            return value;
        }
    }
}
