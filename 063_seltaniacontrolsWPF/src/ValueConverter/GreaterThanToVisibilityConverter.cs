/*
 * Passes the value and parameter to GreaterThanConverter and maps the bool result through the
 * ToVisibility extension. ConvertBack throws NotSupportedException.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using Raldero.Components.Extensions;
	using Raldero.Infrastructure.Extensions;
	using System;
	using System.Windows.Data;

	public class GreaterThanToVisibilityConverter : IValueConverter
	{
		public static readonly GreaterThanToVisibilityConverter Instance = new GreaterThanToVisibilityConverter();

		private GreaterThanToVisibilityConverter() { }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// The cast relies on GreaterThanConverter returning a bool, which every branch of its
			// switch does, including false for null.
			return ((bool)GreaterThanConverter.Instance.Convert(value, targetType, parameter, culture)).ToVisibility();
		}

		public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
