/*
 * Joins the Anrede, Titel, Vorname and Nachname of a NameType into one display string, in that
 * order. Each part that is null or only whitespace is skipped. The way back is not supported.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    /// <summary>
    /// Liefert sofern vorhanden aus einem NameType Anrede, Titel, Vorname, Nachname als String zurück.
    /// Fehlerhafter Type ergibt eine fehlermeldung als return-Wert. Null-Referenz = String.Empty
    /// </summary>
    [ValueConversion(typeof(NameType), typeof(string))]
    public class PersonenNameConverter : IValueConverter
    {
        private static PersonenNameConverter _Instance;

        private PersonenNameConverter() { }

        public static PersonenNameConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new PersonenNameConverter();
                }

                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            if (value == null)
            {
                return string.Empty;
            }

            // The exact runtime type is compared, so instances of classes derived from NameType
            // also get the error text.
            if (value.GetType() != typeof(NameType))
            {
                return "CONVERTING EROOR (DataType)";
            }

            NameType nameValue = (NameType)value;
            // Parts are tested after trimming but appended untrimmed, each followed by a space
            // except Nachname. A name without a Nachname therefore ends in a space.
            if (nameValue.Anrede != null && nameValue.Anrede.Trim() != string.Empty)
                result = nameValue.Anrede + " ";
            // A line break goes before Titel only when Anrede was written. Anrede "A", Titel "T",
            // Vorname "V" and Nachname "N" give "A " and then a new line with "T V N". Without
            // Anrede the result is "T V N" on one line. With Anrede but no Titel there is no break
            // at all.
            if (nameValue.Titel != null && nameValue.Titel.Trim() != string.Empty)
                result += (result == string.Empty ? result : (Environment.NewLine)) + nameValue.Titel + " ";
            if (nameValue.Vorname != null && nameValue.Vorname.Trim() != string.Empty)
                result += nameValue.Vorname.ToString() + " ";
            if (nameValue.Nachname != null && nameValue.Nachname.Trim() != string.Empty)
                result += nameValue.Nachname;
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
