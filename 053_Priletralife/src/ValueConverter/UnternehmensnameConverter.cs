/*
 * Joins up to five bound address parts into one display string: two name lines, then the remaining
 * three parts on one line separated by spaces. Null or empty parts are skipped, and the result is
 * trimmed at both ends.
 */
using System;

using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(string[]), typeof(string))]
    public class UnternehmensnameConverter : IMultiValueConverter
    {
        private UnternehmensnameConverter() { }

        private static UnternehmensnameConverter _Instance;
        public static UnternehmensnameConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new UnternehmensnameConverter();
                }
                return (_Instance);
            }
        }

        /// <summary>
        /// Needs at least five values; a shorter array throws IndexOutOfRangeException.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string ausgabeString = string.Empty;

            // Name 1
            if ((values[0] != null) && (values[0].ToString() != string.Empty))
            {
                // The first part assigns instead of appending, so the string starts with Name 1
                // when it is present.
                ausgabeString = values[0].ToString() + Environment.NewLine;
            }

            // Name 2
            if ((values[1] != null) && (values[1].ToString() != string.Empty))
            {
                ausgabeString += values[1].ToString() + Environment.NewLine;
            }

            // PLZ + Ort
            if ((values[2] != null) && (values[2].ToString() != string.Empty))
            {
                // The trailing spaces here and after values[3] keep the parts of the one-line
                // section apart and are trimmed off at the end.
                ausgabeString += values[2].ToString() + " ";
            }
            if ((values[3] != null) && (values[3].ToString() != string.Empty))
            {
                ausgabeString += values[3].ToString() + " ";
            }

            // Strasse + HausNr
            if ((values[4] != null) && (values[4].ToString() != string.Empty))
            {
                ausgabeString += values[4].ToString();
            }

            // Removes the trailing newline or space left by the last part added. Example: with
            // only Name 1 set, the result is just that name with no line break.
            ausgabeString = ausgabeString.Trim().Trim(Environment.NewLine.ToCharArray());

            return (ausgabeString);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns null; no conversion back to the separate parts is done.
            return (null);
        }
    }
}
