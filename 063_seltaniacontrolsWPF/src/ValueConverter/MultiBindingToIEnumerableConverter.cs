using System;
using System.Collections;
using System.Linq;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Fasst die Werte einer MultiBinding in einem Array zusammen.
	/// </summary>
    public class MultiBindingToIEnumerableConverter : IMultiValueConverter
    {
        /// <summary>
        /// Private so that every binding uses the shared Instance.
        /// </summary>
        private MultiBindingToIEnumerableConverter()
        {
        }
        /// <summary>
        /// Gibt die Werte der MultiBinding als Array zurück.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Copies the values, because the array WPF hands over may be reused by the binding.
            return values.ToArray();
        }
        /// <summary>
        /// Gibt die Elemente der Auflistung als Array zurück.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be an IEnumerable, or the cast throws. Cast keeps null entries, so
            // positions stay aligned with targetTypes.
            return ((IEnumerable)value).Cast<object>().ToArray();
        }

		/// <summary>
		/// Eine Instanz auf den Konverter.
		/// </summary>
		public static MultiBindingToIEnumerableConverter Instance = new MultiBindingToIEnumerableConverter();
    }
}
