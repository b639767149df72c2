/*
 * Rewrites transliterated German vowel pairs as umlauts for display, for example "Mueller" becomes
 * "Müller". ConvertBack always returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    public class UmlautConverter : System.Windows.Data.IValueConverter
    {
        private UmlautConverter()
        { }


        public static UmlautConverter Instance = new UmlautConverter();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Order matters. First every ae, oe and ue pair is replaced, and then sequences
                // that arose from "aue" or "eue" are restored. For example, "Bauer" first becomes
                // "Baür" and then "Bauer" again. Matching is case-sensitive, so forms like "aE"
                // are left unchanged.
                return value.ToString()
                  .Replace("AE", "Ä")
                  .Replace("Ae", "Ä").Replace("ae", "ä")
                  .Replace("UE", "Ü")
                  .Replace("Ue", "Ü")
                  .Replace("ue", "ü")
                  .Replace("OE", "Ö")
                  .Replace("Oe", "Ö")
                  .Replace("oe", "ö")
                  .Replace("AÜ", "AUE")
                  .Replace("Aü", "Aue")
                  .Replace("aü", "aue")
                  .Replace("EÜ", "EUE")
                  .Replace("Eü", "Eue")
                  .Replace("eü", "eue");

            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
