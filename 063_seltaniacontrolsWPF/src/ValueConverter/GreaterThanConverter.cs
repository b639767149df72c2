/*
 * Tells whether the bound number is strictly greater than the converter parameter. The parameter
 * is converted to the value's own numeric type before comparing.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.Windows.Data;

	[ValueConversion(typeof(long), typeof(bool))]
	public class GreaterThanConverter : IValueConverter
	{
		public static readonly GreaterThanConverter Instance = new GreaterThanConverter();

		private GreaterThanConverter() { }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// XAML parameters usually arrive as strings, e.g. "5", which the Convert methods parse
			// with the current culture. Other value types, such as short, are compared as decimal,
			// and a null value gives false.
			return value switch
			{
				decimal d => d > System.Convert.ToDecimal(parameter),
				float f => f > System.Convert.ToSingle(parameter),
				double d1 => d1 > System.Convert.ToDouble(parameter),
				int i => i > System.Convert.ToInt32(parameter),
				long l => l > System.Convert.ToInt64(parameter),
				null => false,
				_ => System.Convert.ToDecimal(value) > System.Convert.ToDecimal(parameter),
			};
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			return null;
		}
	}
}
