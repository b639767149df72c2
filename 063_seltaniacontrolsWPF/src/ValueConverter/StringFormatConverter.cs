using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Konvertiert den übergebenen String in einen formatierten string.
	/// </summary>
	[ValueConversion(typeof(object), typeof(string))]
	public class StringFormatConverter : IValueConverter
	{
		/// <summary>
		/// Private so that every binding uses the shared Instance.
		/// </summary>
		private StringFormatConverter()
		{
		}

		/// <summary>
		/// Konvertiert den übergebenen String in einen formatierten string.
		/// </summary>
		/// <param name="value">Der <see cref="Binding"/>Wert der geprüft werden soll in der Convertierung.</param>
		/// <param name="targetType">Typ des ergebnisses nicht benutzt.</param>
		/// <param name="parameter">Wert welcher mitgesendet wird</param>
		/// <param name="culture">Die Cultur info nicht benutzt.</param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The parameter is the format string, for example "{0:N2} kg". A null parameter makes
			// string.Format throw, and so does a format that refers to {1}. Formatting uses the
			// current culture, not the binding culture.
			return string.Format(parameter?.ToString(), value);
		}

		/// <summary>
		/// NIcht Impl.
		/// </summary>
		/// <param name="value">Der <see cref="P:System.Windows.Data.Binding.Target"/>-Eigenschaft des Bindungsobjekt.</param>
		/// <param name="targetTypes">Typ des Rückgabewertes.</param>
		/// <param name="parameter">Wert welcher mitgesendet wird</param>
		/// <param name="culture">Die Cultur info nicht benutzt.</param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			// Always returns null.
			return null;
		}

		/// <summary>
		/// Eine Instanz auf den Konverter.
		/// </summary>
		public static StringFormatConverter Instance = new StringFormatConverter();
	}
}
