/*
 * Turns a report-book period into a calendar-week label, "KW" followed by the week number, based
 * on the period's start date Von. The start date is first moved back to the Monday of its week,
 * and that Monday is handed to DateTimeHelper.GetCalendarWeek. The converter is for display only:
 * writing back leaves the source untouched.
 */
using Raldero.Infrastructure;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
	[ValueConversion(typeof(ZeitraumType), typeof(String))]
	public class BerichtsheftZeitraumToKwConverter : IValueConverter
	{
		private static BerichtsheftZeitraumToKwConverter _Instance;
		public static BerichtsheftZeitraumToKwConverter Instance
		{
			get
			{
				if (_Instance == null) _Instance = new BerichtsheftZeitraumToKwConverter();
				return _Instance;
			}
		}

		private BerichtsheftZeitraumToKwConverter()
		{

		}
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value != null && value is ZeitraumType)
			{
				if (((ZeitraumType)value).Von != null)
				{
					DateTime Date = ((ZeitraumType)value).Von.Value;
					//make sure we always have Monday as first day of the week
					int Day = 0;
					// Sunday is remapped from its DayOfWeek value 0 to 7, so Day runs from 1 for
					// Monday up to 7 for Sunday.
					switch (Date.DayOfWeek)
					{
						case DayOfWeek.Monday: Day = ((int)Date.DayOfWeek); break; //physical value = 1
						case DayOfWeek.Tuesday: Day = ((int)Date.DayOfWeek); break; // phys = 2
						case DayOfWeek.Wednesday: Day = ((int)Date.DayOfWeek); break; //phys = 3
						case DayOfWeek.Thursday: Day = ((int)Date.DayOfWeek); break; //phys = 4
						case DayOfWeek.Friday: Day = ((int)Date.DayOfWeek); break; //phys = 5
						case DayOfWeek.Saturday: Day = ((int)Date.DayOfWeek); break; //phys = 6
						case DayOfWeek.Sunday: Day = 7; break;
					}
					// Subtracting Day - 1 days lands on the Monday. For example, a Wednesday (3)
					// goes back 2 days, and a Sunday (7) goes back 6 days to the Monday before it.
					Date = Date.AddDays(-Day + 1);
					int z = Raldero.Infrastructure.DateTimeHelper.GetCalendarWeek(Date);
					return "KW" + z;
				}
			}
			// This is reached for null, for a value that is not a ZeitraumType, or for a period
			// without Von, so the label stays blank.
			return String.Empty;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return Binding.DoNothing;
		}
	}
}
