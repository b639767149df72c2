namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Windows.Data;

	#region [Rgn] Documentation

	/// <summary> 
	/// <para> Int64toTimeSpanConverter is used to convert Int64-Values to a TimeSpan-Value and back. Parameter determines, what kind of value should be used</para> 
	/// <para> and also which kind of value should be returned. </para> 
	/// <para> Value must be int64 or TimeSpan. String-Values are NOT supported </para>
	/// <para> </para>
	/// <para> Usage Xaml:  </para>
	/// <para> Text="{Binding Path=MyTime, Converter={x:Static comp:Int64toTimeSpanConverter.Instance}, ConverterParameter=Seconds}"</para>
	/// </summary> 

	#endregion [Rgn End]

	[Description("Diese Klasse konvertiert einen Int64-Value in ein TimeSpan-Objekt und umgekehrt. Es wird benötigt, um TimeSpan-Objekt in SQL-Datenbank speichern zu können.")]
	public class Int64toTimeSpanConverter : IValueConverter
	{
		public static readonly Int64toTimeSpanConverter Instance = new Int64toTimeSpanConverter();

		private Int64toTimeSpanConverter() { }

		/// <summary>
		/// Convert Function
		/// </summary>
		/// <param name="value">Input value</param>
		/// <param name="targetType">Target type</param>
		/// <param name="parameter">Must contain Ticks, milliseconds, Seconds, Minutes, Hours or Days</param>
		/// <param name="culture">Culture information</param>
		/// <returns>Returns value depends on Parameter</returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {

			// Null passes through before the parameter is checked, so an unset parameter is
			// tolerated for null values.
			if (value == null) { return null; }

			if (parameter == null) { throw new ArgumentException("Parameter is not set. Parameter must contain Ticks, milliseconds, Seconds, Minutes, Hours or Days.", "Parameter"); }

			// Only boxed long matches; an int or string value falls through and throws, e.g. int 5
			// is rejected.
			if (value is long time) {
				// The parameter is case-insensitive; "Seconds" and "seconds" behave the same.
				switch (parameter.ToString().ToLower()) {
				case "ticks":
					return TimeSpan.FromTicks(time);
				case "milliseconds":
					return TimeSpan.FromMilliseconds(time);
				case "seconds":
					// Example: 90 with "seconds" gives 00:01:30.
					return TimeSpan.FromSeconds(time);
				case "minutes":
					return TimeSpan.FromMinutes(time);
				case "hours":
					return TimeSpan.FromHours(time);
				case "days":
					return TimeSpan.FromDays(time);
				default:
					throw new ArgumentException("Parameter has not supported value. Parameter must contain Ticks, milliseconds, Seconds, Minutes, Hours or Days.", "Parameter");
				}
			}

			if (value is TimeSpan ts) {
				switch (parameter.ToString().ToLower()) {
				case "ticks":
					// Only ticks come back as long; all other units come back as double, e.g. 90
					// seconds with "minutes" gives 1.5.
					return ts.Ticks;
				case "milliseconds":
					return ts.TotalMilliseconds;
				case "seconds":
					return ts.TotalSeconds;
				case "minutes":
					return ts.TotalMinutes;
				case "hours":
					return ts.TotalHours;
				case "days":
					return ts.TotalDays;
				default:
					throw new ArgumentException("Parameter has not supported value. Parameter must contain Ticks, milliseconds, Seconds, Minutes, Hours or Days.", "Parameter");
				}
			}

			throw new ArgumentException("Value must be from type int64 or timespan.", "value");
		}

		/// <summary>
		/// ConvertBack-Function
		/// </summary>
		/// <param name="value">Input value</param>
		/// <param name="targetType">Target type</param>
		/// <param name="parameter">Must contain Ticks, milliseconds, Seconds, Minutes, Hours or Days</param>
		/// <param name="culture">Culture information</param>
		/// <returns>Returns value depends on Parameter</returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			// Direction follows the value type, so ConvertBack shares the same rules; a double
			// from a Total property is rejected.
			// A double result is rounded to long when the source expects Int64.
			object result = Convert(value, targetType, parameter, culture);
			if (result is double d && (targetType == typeof(long) || targetType == typeof(long?))) { return (long)Math.Round(d); }
			return result;
		}

	}
}
