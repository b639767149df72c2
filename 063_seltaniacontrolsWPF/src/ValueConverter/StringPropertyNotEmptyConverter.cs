using System;using System.Collections.Generic;using System.Linq;using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Konvertiert die Auflistung und entfernt alle Leeren Felder.
	/// </summary>
	[ValueConversion(typeof(IEnumerable<object>), typeof(IEnumerable<object>))]
    public class StringPropertyNotEmptyConverter : IValueConverter
    {
        /// <summary>
        /// Private so that every binding uses the shared Instance.
        /// </summary>
        private StringPropertyNotEmptyConverter()
        {
        }
        /// <summary>
        /// Konvertiert die Auflistung und entfernt alle Leeren Felder.
        /// </summary>
        /// <param name="value">Der Eigangswert selbst der Listen</param>
        /// <param name="targetType">Der Zieltyp.</param>
        /// <param name="parameter">Der Name der zu prüfenden Eigenschaft.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // String lists are checked first, because a string list is also an IEnumerable<object>
            // through covariance. The string branch ignores the parameter.
            if (value is IEnumerable<string> sEnum)
            {
                // Lazy filter; it runs again each time the target enumerates the result.
                return sEnum.Where(v => !string.IsNullOrWhiteSpace(v));
            }
            else if (value is IEnumerable<object> oEnum && parameter is string)
            {
                if (!string.IsNullOrWhiteSpace(parameter?.ToString()))
                {
                    // Items that are null or lack the named property are dropped, the same as
                    // empty ones. The property is looked up by reflection per item, so mixed types
                    // work.
                    return oEnum.Where(v => v?.GetType().GetProperty(parameter?.ToString()) != null ? !string.IsNullOrWhiteSpace(v.GetType().GetProperty(parameter?.ToString())?.GetValue(v, null)?.ToString()) : false);
                }
            }

            // A list of value types, or an object list without a usable name, gives null, not the
            // input.
            return null;
        }
        /// <summary>
        /// Nicht Implementiert.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always returns null.
            return null;
        }

		/// <summary>
		/// Eine Instanz auf den Konverter.
		/// </summary>
		public static StringPropertyNotEmptyConverter Instance = new StringPropertyNotEmptyConverter();
    }
}
