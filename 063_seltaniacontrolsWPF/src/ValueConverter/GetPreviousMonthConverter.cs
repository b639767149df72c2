/*
 * Moves a date to the first day of the previous month; ConvertBack moves it to the first day of
 * the next month. Values that are not DateTime give null.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.Globalization;
	using System.Windows.Data;

	[ValueConversion(typeof(DateTime), typeof(DateTime))]
	public class GetPreviousMonthConverter : IValueConverter
	{
		public static readonly GetPreviousMonthConverter Instance = new GetPreviousMonthConverter();

		private GetPreviousMonthConverter() { }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {

			if (value is DateTime dt) {
				// Subtracting Day-1 days snaps to the first of the month, e.g. 31 March 14:20
				// gives 1 March 00:00 and then 1 February. This keeps AddMonths from clamping the
				// day.
				var date = dt.Date.AddDays(1 - dt.Day);
				return date.AddMonths(-1);
			}

			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {

			if (value is DateTime dt) {
				var date = dt.Date.AddDays(1 - dt.Day);
				return date.AddMonths(1);
			}

			return null;
		}
	}
}
