/*
 * Maps an integer to the member of the enum Type given as the parameter whose numeric value
 * matches. ConvertBack turns the value into an int with Convert.ToInt32.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.Linq;
	using System.Windows.Data;

	[ValueConversion(typeof(Enumerable), typeof(int))]
	public class IntToEnumConverter : IValueConverter
	{
		public static readonly IntToEnumConverter Instance = new IntToEnumConverter();

		private IntToEnumConverter() { }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if (value != null && parameter is Type type) {
				// Members are scanned in GetEnumValues order and the first match wins. With no
				// match, or no Type parameter, the input is returned unchanged.
				foreach (var e in type.GetEnumValues()) {
					if (System.Convert.ToInt32(e) == System.Convert.ToInt32(value)) {
						return e;
					}
				}
			}

			return value;
		}

		public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			return System.Convert.ToInt32(value);
		}
	}
}
