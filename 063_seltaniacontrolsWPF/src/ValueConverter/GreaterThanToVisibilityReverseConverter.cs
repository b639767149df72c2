/*
 * Runs GreaterThanConverter on the value and parameter and maps the bool result through the
 * ToVisibilityReverse extension. ConvertBack gives null.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using Raldero.Components.Extensions;
	using Raldero.Infrastructure.Extensions;
	using System;
	using System.Windows;
	using System.Windows.Data;

	[ValueConversion(typeof(long), typeof(Visibility))]
	public class GreaterThanToVisibilityReverseConverter : IValueConverter
	{
		public static readonly GreaterThanToVisibilityReverseConverter Instance = new GreaterThanToVisibilityReverseConverter();

		private GreaterThanToVisibilityReverseConverter() { }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// GreaterThanConverter returns a bool for every input it does not throw on, so the
			// default branch is not reached in practice.
			return GreaterThanConverter.Instance.Convert(value, targetType, parameter, culture) is bool b ? b.ToVisibilityReverse() : default;
		}

		public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			return null;
		}
	}
}
