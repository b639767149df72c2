/*
 * Turns an enum member, or a member name with its enum Type as parameter, into display text. The
 * text comes from the member's XmlEnumAttribute name or, if there is none, from the name itself.
 * It then goes through a chain of Replace calls that spells ae, oe and ue as umlauts and then
 * restores the sequences aue and eue. ConvertBack looks up XmlEnum names in the target enum type
 * by exact match.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Xml.Serialization;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToXmlEnumAttributeConverter : IValueConverter
    {
        private EnumToXmlEnumAttributeConverter() { }

        public static readonly EnumToXmlEnumAttributeConverter Instance = new EnumToXmlEnumAttributeConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value != DBNull.Value)
            {
                // An enum reads XmlEnum attributes from its own field. A string with a parameter
                // reads them from the field of that name in the parameter, which must be a Type or
                // the cast throws InvalidCastException. A missing field gives an empty array
                // through ??, so only the name fallback below runs.
                object[] attribut = null;

                //Übergebe Enum als Value - hole XMLEnum Namen
                if (value is Enum) attribut = value.GetType().GetField(value.ToString())?.GetCustomAttributes(typeof(XmlEnumAttribute), false) ?? Array.Empty<object>();

                //Übergebe string mit Enum als Value - hole XMLEnum Namen vom Enum aus parameter
                else if (value is string && parameter != null) attribut = ((Type)parameter).GetField(value.ToString())?.GetCustomAttributes(typeof(XmlEnumAttribute), false) ?? new object[0];

                // attribut is still null only when the value is neither an enum nor a string with
                // a parameter.
                if (attribut == null)
                {
                    return "ERROR";
                }

                if (attribut.Length > 0)
                {
                    // The pairs are replaced lowercase first, then capitalised, then upper case.
                    // The last six calls then undo the umlaut where ue followed a or e. For
                    // example, "Bauer" becomes "Baür" after the ue step and "Bauer" again after aü
                    // becomes aue, while "Groesse" ends as "Grösse".
                    return ((XmlEnumAttribute)attribut[0]).Name.
                        Replace("ae", "ä").Replace("oe", "ö").Replace("ue", "ü").
                        Replace("Ae", "Ä").Replace("Oe", "Ö").Replace("Ue", "Ü").
                        Replace("AE", "Ä").Replace("OE", "Ö").Replace("UE", "Ü").
                        Replace("AÜ", "AUE").Replace("Aü", "Aue").Replace("aü", "aue").
                        Replace("EÜ", "EUE").Replace("Eü", "Eue").Replace("eü", "eue");
                }
                else if (value is Enum)
                {
                    // Same chain applied to the member name, so "Feuer" turns into "Feür" and then
                    // back into "Feuer".
                    return value.ToString().Replace("ae", "ä").Replace("oe", "ö").Replace("ue", "ü").
                        Replace("Ae", "Ä").Replace("Oe", "Ö").Replace("Ue", "Ü").
                        Replace("AE", "Ä").Replace("OE", "Ö").Replace("UE", "Ü").
                        Replace("AÜ", "AUE").Replace("Aü", "Aue").Replace("aü", "aue").
                        Replace("EÜ", "EUE").Replace("Eü", "Eue").Replace("eü", "eue");
                }
                else if (value is string valueString && parameter != null)
                {
                    // A string with no matching field, or no XmlEnum attribute, in the parameter
                    // type is transliterated as it was given.
                    return valueString.Replace("ae", "ä").Replace("oe", "ö").Replace("ue", "ü").
                        Replace("Ae", "Ä").Replace("Oe", "Ö").Replace("Ue", "Ü").
                        Replace("AE", "Ä").Replace("OE", "Ö").Replace("UE", "Ü").
                        Replace("AÜ", "AUE").Replace("Aü", "Aue").Replace("aü", "aue").
                        Replace("EÜ", "EUE").Replace("Eü", "Eue").Replace("eü", "eue");
                }
                else
                {
                    return "ERROR";
                }
            }

            return value;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            // Only enum target types are searched; null or DBNull is returned as it is.
            if (value != null && value != DBNull.Value && (targetTypes.IsSubclassOf(typeof(Enum))))
            {
                foreach (Enum item in Enum.GetValues(targetTypes))
                {
                    var attribut = targetTypes.GetField(item.ToString()).GetCustomAttributes(typeof(XmlEnumAttribute), false);
                    if (attribut.Length > 0)
                        foreach (XmlEnumAttribute _item in attribut)
                        {
                            // The comparison is exact and case-sensitive against the raw input,
                            // and a null Name counts as empty. The first member in GetValues order
                            // that matches wins.
                            if ((value?.ToString() ?? "") == (_item.Name ?? ""))
                            {
                                return item;
                            }
                        }
                }
            }

            // Text that matches no XmlEnum name is returned unchanged.
            return value;
        }
    }
}
