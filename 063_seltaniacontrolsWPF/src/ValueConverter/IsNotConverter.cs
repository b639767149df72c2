using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Prüft ob das Binding eine Boolsche Negation liefert.
	/// </summary>
	[ValueConversion(typeof(object), typeof(object))]
    public class IsNotConverter : IValueConverter
    {
        /// <summary>
        /// Private so that every binding uses the shared Instance.
        /// </summary>
        private IsNotConverter()
        {
        }

        /// <summary>
        /// Wandelt den Wert in einen anderen um.
        /// </summary>
        /// <param name="value">The target value.</param>
        /// <param name="targetType">Typ des Rückgabewertes.</param>
        /// <param name="parameter">Wert welcher mitgesendet wird</param>
        /// <param name="culture">Der Cultureinfo</param>
        /// <returns>die logische NICHT Operation.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Negates whatever IsConverter returns. The cast requires IsConverter to give back a
            // bool for the same inputs.
            return !(bool)IsConverter.Instance.Convert(value, targetType, parameter, culture);
        }

        /// <summary>
        /// Wandelt den Wert in einen anderen um.
        /// </summary>
        /// <param name="value">The target value.</param>
        /// <param name="targetTypes">Typ des Rückgabewertes.</param>
        /// <param name="parameter">Wert welcher mitgesendet wird</param>
        /// <param name="culture">Der Cultureinfo</param>
        /// <returns>die logische NICHT Operation.</returns>
        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The target value must be a bool, or the cast throws. It is negated before being
            // passed to IsConverter, so the two converters stay symmetric.
            return IsConverter.Instance.ConvertBack(!((bool)value), targetTypes, parameter, culture);
        }

		/// <summary>
		/// Eine Instanz auf den Konverter.
		/// </summary>
		public static readonly IsNotConverter Instance = new IsNotConverter();
    }
}
