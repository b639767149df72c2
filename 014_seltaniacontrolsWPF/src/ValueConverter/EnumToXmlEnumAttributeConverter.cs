/*
 * Shows an enum member as text, taken from its XmlEnumAttribute name or else from the member name,
 * with ae, oe and ue written as umlauts. ConvertBack maps an attribute name back to the member.
 * Convert accepts an enum value, or a member name as a string together with the enum Type as
 * parameter.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Xml.Serialization;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToXmlEnumAttributeConverter : IValueConverter
    {
        private EnumToXmlEnumAttributeConverter()
        {

        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value != DBNull.Value)
            {
                object[] attributes = null;
                if (value is Enum)
                    attributes = value.GetType().GetField(value.ToString())?.GetCustomAttributes(typeof(XmlEnumAttribute), false) ?? Array.Empty<object>();
                else if (value is string && parameter != null)
                    attributes = ((Type)parameter).GetField(value.ToString())?.GetCustomAttributes(typeof(XmlEnumAttribute), false) ?? Array.Empty<object>();
                // Only values that are neither an enum nor a string with a Type parameter leave
                // attributes null and give "ERROR".
                if (attributes == null)
                    return "ERROR";
                // The replace chain turns ae, oe and ue into umlauts in every letter case. It then
                // undoes the ones that followed an a or e. So "Mauer" becomes "Maür" and then
                // "Mauer" again, while "Groesse" becomes "Grösse".
                if (attributes.Any())
                    return ((XmlEnumAttribute)attributes[0]).Name.Replace("ae", "ä").Replace("oe", "ö").Replace("ue", "ü").Replace("Ae", "Ä").Replace("Oe", "Ö").Replace("Ue", "Ü").Replace("AE", "Ä").Replace("OE", "Ö").Replace("UE", "Ü").Replace("AÜ", "AUE").Replace("Aü", "Aue").Replace("aü", "aue").Replace("EÜ", "EUE").Replace("Eü", "Eue").Replace("eü", "eue");
                if (value is Enum)
                    return value.ToString().Replace("ae", "ä").Replace("oe", "ö").Replace("ue", "ü").Replace("Ae", "Ä").Replace("Oe", "Ö").Replace("Ue", "Ü").Replace("AE", "Ä").Replace("OE", "Ö").Replace("UE", "Ü").Replace("AÜ", "AUE").Replace("Aü", "Aue").Replace("aü", "aue").Replace("EÜ", "EUE").Replace("Eü", "Eue").Replace("eü", "eue");
                if (value is string && parameter != null)
                    return ((string)value).Replace("ae", "ä").Replace("oe", "ö").Replace("ue", "ü").Replace("Ae", "Ä").Replace("Oe", "Ö").Replace("Ue", "Ü").Replace("AE", "Ä").Replace("OE", "Ö").Replace("UE", "Ü").Replace("AÜ", "AUE").Replace("Aü", "Aue").Replace("aü", "aue").Replace("EÜ", "EUE").Replace("Eü", "Eue").Replace("eü", "eue");

                return "ERROR";
            }
            return value;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Compares the string form of value with the raw XmlEnumAttribute names, not with the
            // umlaut text Convert returns, and returns the first matching member. Members without
            // the attribute never match, and if nothing matches the input is returned unchanged.
            if (value != null && value != DBNull.Value && targetTypes.IsSubclassOf(typeof(Enum)))
            {
                foreach (object v in Enum.GetValues(targetTypes))
                {
                    var attributes = targetTypes.GetField(v.ToString() ?? "")?.GetCustomAttributes(typeof(XmlEnumAttribute), false);
                    if (attributes != null && attributes.Length != 0)
                    {
                        foreach (var Attribut in attributes)
                        {
                            if ((value?.ToString() ?? "") == (((XmlEnumAttribute)Attribut).Name ?? ""))
                                return v;
                        }
                    }
                }
            }
            return value;
        }

        public static readonly EnumToXmlEnumAttributeConverter Instance = new EnumToXmlEnumAttributeConverter();
    }
}
