using System;
using System.Windows;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Konvertiert einen leeren oder vollen text.
	/// </summary>
	[ValueConversion(typeof(string), typeof(Visibility))]
    public class StringEmptyToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Private so that every binding uses the shared Instance.
        /// </summary>
        private StringEmptyToVisibilityConverter()
        {
        }
        /// <summary>
        /// Konvertiert einen leeren oder vollen text.
        /// </summary>
        /// <param name="value">Der <see cref="Binding"/>Wert der geprüft werden soll in der Convertierung.</param>
        /// <param name="targetType">Typ des Rückgabewertes.</param>
        /// <param name="parameter">Dieser Wert wird derzeit nicht verwendet.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns>
        /// <see cref="Visibility.Collapsed"/> bei leerem Text, sonst <see cref="Visibility.Visible"/>.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value goes through ToString, so whitespace-only text also hides the element.
            // DBNull is not caught here; it shows as Visible only if its ToString is not blank.
            if (value == null || string.IsNullOrWhiteSpace(value.ToString()))
                return Visibility.Collapsed;
            return Visibility.Visible;
        }
        /// <summary>
        /// Nicht Implementiert.
        /// </summary>
        /// <param name="value">Der <see cref="P:System.Windows.Data.Binding.Target"/>-Eigenschaft des Bindungsobjekt.</param>
        /// <param name="targetTypes">Typ des Rückgabewertes.</param>
        /// <param name="parameter">Dieser Wert wird derzeit nicht verwendet.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns>Gibt <see langword="null"/> zurück.
        /// </returns>
        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always returns null.
            return null;
        }

		/// <summary>
		/// Eine Instanz auf den Konverter.
		/// </summary>
		public static StringEmptyToVisibilityConverter Instance = new StringEmptyToVisibilityConverter();
    }
}
