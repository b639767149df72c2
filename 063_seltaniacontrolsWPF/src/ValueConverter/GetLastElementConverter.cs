/*
 * Returns the last element of a bound sequence. A null value, an empty sequence, or a value that
 * is not IEnumerable<object> gives null.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;

	[ValueConversion(typeof(IEnumerable<object>), typeof(object))]
	public class GetLastElementConverter : IValueConverter
	{
		public static readonly GetLastElementConverter Instance = new GetLastElementConverter();

		private GetLastElementConverter() { }


		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

			if (value != null) {

				// Covariance lets a List<string> pass this test, but a List<int> or any other
				// value-type sequence does not, and so gives null.
				if (value is IEnumerable<object> collection) {

					return collection.LastOrDefault();
				}
			}

			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			return null;
		}
	}
}
