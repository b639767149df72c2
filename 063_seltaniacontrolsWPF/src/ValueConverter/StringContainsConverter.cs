using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Prüft ob der Text den im Parameter übergebenen Text enthält.
	/// </summary>
	[ValueConversion(typeof(string), typeof(bool))]
    public class StringContainsConverter : IValueConverter
    {
        /// <summary>
        /// Private so that every binding uses the shared Instance.
        /// </summary>
        private StringContainsConverter()
        {
        }
        /// <summary>
        /// Prüft ob der Text den im Parameter übergebenen Text enthält.
        /// </summary>
        /// <param name="value">Der zu prüfende Text.</param>
        /// <param name="targetType">Typ des Rückgabewertes.</param>
        /// <param name="parameter">Wert welcher mitgesendet wird</param>
        /// <param name="culture">Der Cultureinfo</param>
        /// <returns>der übergebene vom typ string gibt true oder false zurück.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both sides must really be strings; an int parameter gives false and is not
            // converted. Contains is ordinal and case-sensitive, and an empty parameter always
            // matches.
            return value != null && value != DBNull.Value &&
                   parameter != null && parameter != DBNull.Value &&
                   value is string && parameter is string &&
                   value.ToString().Contains(parameter.ToString());
        }
        /// <summary>
        /// Nicht Implementiert.
        /// </summary>
        /// <param name="value"> Der Wert welcher mit ConvertBack übergeben wird.</param>
        /// <param name="targetTypes">Typ des Rückgabewertes.</param>
        /// <param name="parameter">Wert welcher mitgesendet wird</param>
        /// <param name="culture">Der Cultureinfo</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always returns null.
            return null;
        }
        /// <summary>
        /// Instanz des Konverters
        /// </summary>
        public static readonly StringContainsConverter Instance = new StringContainsConverter();
    }
}
