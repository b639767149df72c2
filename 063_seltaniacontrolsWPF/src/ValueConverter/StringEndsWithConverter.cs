using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Prüft ob der Text mit dem im Parameter übergebenen Text endet.
	/// </summary>
	[ValueConversion(typeof(string), typeof(bool))]
	public class StringEndsWithConverter : IValueConverter
	{
		/// <summary>
		/// Private so that every binding uses the shared Instance.
		/// </summary>
		private StringEndsWithConverter()
		{
		}

		/// <summary>
		/// Prüft ob der Text mit dem im Parameter übergebenen Text endet.
		/// </summary>
		/// <param name="value">Der <see cref="Binding"/>Wert der geprüft werden soll in der Convertierung.</param>
		/// <param name="targetType">Typ des ergebnisses nicht benutzt.</param>
		/// <param name="parameter">Wert welcher mitgesendet wird</param>
		/// <param name="culture">Die Cultur info nicht benutzt.</param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Both sides must be strings. EndsWith without a comparison argument uses the current
			// culture, unlike the ordinal Contains in StringContainsConverter.
			return value != null && value != DBNull.Value &&
				   parameter != null && parameter != DBNull.Value &&
				   value is string && parameter is string &&
				   value.ToString().EndsWith(parameter?.ToString());
		}
		/// <summary>
		/// Nicht Implementiert.
		/// </summary>
		/// <param name="value">Der <see cref="Binding"/>Wert der geprüft werden soll in der Convertierung.</param>
		/// <param name="targetTypes">Typ des ergebnisses nicht benutzt.</param>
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
		public static StringEndsWithConverter Instance = new StringEndsWithConverter();
	}
}
