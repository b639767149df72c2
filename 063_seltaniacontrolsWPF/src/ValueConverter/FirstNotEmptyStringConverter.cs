/*
 * Returns the text of the first binding value that is set and whose ToString is neither null nor
 * empty; when there is none, it returns an empty string. ConvertBack gives null.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Data;

	[ValueConversion(typeof(IEnumerable<string>), typeof(string))]
	public class FirstNotEmptyStringConverter : IMultiValueConverter
	{
		public static FirstNotEmptyStringConverter Instance = new FirstNotEmptyStringConverter();

		private FirstNotEmptyStringConverter() { }

		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			foreach (var item in values) {
				// A binding with no value yet yields UnsetValue, which is skipped so its ToString
				// text never appears.
				if (item != DependencyProperty.UnsetValue) {
					// Whitespace-only text counts as non-empty here and is returned.
					if (!string.IsNullOrEmpty(item?.ToString())) {
						return item?.ToString();
					}
				}
			}

			return string.Empty;
		}



		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			return null;
		}

	}
}
