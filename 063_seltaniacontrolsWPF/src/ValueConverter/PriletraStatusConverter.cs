/*
 * Maps an integer status code from 0 to 4 to a German label for display, and maps the label text
 * back to its code.
 */
using System;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Konvertiert den Priletra Status.
	/// </summary>
	[ValueConversion(typeof(int?), typeof(string))]
	public class PriletraStatusConverter : IValueConverter
	{
		private PriletraStatusConverter()
		{
		}

		///<inheritdoc/>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null value becomes the no-status label; a boxed value that is not an int, such as
			// a long or a string, makes this cast throw.
			var val = (int?)value;
			if (val == null)
				return "kein Status";
			else
			{
				switch (val)
				{
					case 0: return "aktiv";
					case 1: return "inaktiv";
					case 2: return "abgebrochen";
					case 3: return "beendet";
					case 4: return "Warteliste";
					// Codes outside 0 to 4 get the same label as null, so ConvertBack cannot
					// restore them.
					default: return "kein Status";
				}
			}
		}

		///<inheritdoc/>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Lower-casing makes the match ignore case, so "Warteliste" matches the lower-case
			// label below and gives 4.
			var val = value?.ToString()?.ToLower();
			switch (val)
			{
				case "aktiv": return 0;
				case "inaktiv": return 1;
				case "abgebrochen": return 2;
				case "beendet": return 3;
				case "warteliste": return 4;
				// Unknown text, null and the no-status label all give DBNull.Value rather than a
				// code.
				default: return DBNull.Value;
			}
		}

		/// <summary>
		/// Instanz des Konverters
		/// </summary>
		public static PriletraStatusConverter Instance = new PriletraStatusConverter();
	}
}
