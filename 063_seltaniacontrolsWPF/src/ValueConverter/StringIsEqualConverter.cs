/*
 * Reports as a bool whether the bound string equals the parameter string, and on the way back
 * returns the parameter when the target is true.
 */
using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Konvertiert ob ein String gleich ist.
	/// </summary>
	[ValueConversion(typeof(string), typeof(bool))]
    public class StringIsEqualConverter : IValueConverter
    {
        private StringIsEqualConverter()
        {
        }

        ///<inheritdoc/>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both sides must be strings; null, DBNull or any other type gives false, and ==
            // compares ordinally with case, so "a" and "A" differ.
            return value != null && value != DBNull.Value && parameter != null && parameter != DBNull.Value && value is string && parameter is string && (value?.ToString() ?? "") == (parameter?.ToString() ?? "");
        }

        ///<inheritdoc/>
        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The pattern matches only a boxed true; false or any other value returns null.
            if (value is true)
            {
                return parameter.ToString();
            }

            return null;
        }

		/// <summary>
		/// Instanz des Konverters
		/// </summary>
		public static readonly StringIsEqualConverter Instance = new StringIsEqualConverter();
    }
}
