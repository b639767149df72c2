/*
 * Splits a flags enum value into a list of its set members and joins such a list back into one
 * value, for multi-select controls. Member arrays are cached per enum type so Enum.GetValues runs
 * once per type. The generic subclass wraps the shared instance with typed static methods.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Raldero.Components.Converters
{

	[ValueConversion(typeof(Enum), typeof(List<Enum>))]
	public class EnumFlagToListConverter : IValueConverter
	{
		protected static EnumFlagToListConverter instance;
		private readonly ConcurrentDictionary<Type, Enum[]> _enumTypeCache = new ConcurrentDictionary<Type, Enum[]>();

		/// <summary>
		/// Static initializers run in declaration order, so instance is still null here, and the
		/// single shared object is created and stored in both fields.
		/// </summary>
		public static readonly EnumFlagToListConverter Instance 
			= instance ?? (instance = new EnumFlagToListConverter());

		protected EnumFlagToListConverter() { }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == DependencyProperty.UnsetValue)
				return Binding.DoNothing;

			if (value == null)
				return new List<Enum>();

			var enumType = Nullable.GetUnderlyingType(value.GetType()) ?? value.GetType();
			if (!enumType.IsEnum)
				throw new ArgumentException("Value must be an Enum or Nullable<Enum>.");

			var enumValues = _enumTypeCache.GetOrAdd(enumType, x => Enum.GetValues(x).Cast<Enum>().ToArray());

			var val = (Enum)Enum.ToObject(enumType, System.Convert.ToInt64(value));
			// Zero members are skipped because HasFlag is true for zero on any value. With A=1,
			// B=2 and C=4, the value 5 yields [A, C]; a member A|B=3 also appears once both its
			// bits are set.
			var list = enumValues
				.Where(v => System.Convert.ToInt64(v) != 0)
				.Where(val.HasFlag)
				.ToList();

			return list;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is not IEnumerable enumerable)
				return Binding.DoNothing;

			var enumType = Nullable.GetUnderlyingType(targetType) ?? targetType;
			if (!enumType.IsEnum)
				throw new ArgumentException("Target type must be Enum or Nullable<Enum>.");

			// An empty list gives the enum's zero value, and items that are not enums are ignored.
			long resultValue = 0;

			foreach (var item in enumerable)
			{
				if (item is Enum en)
					resultValue |= System.Convert.ToInt64(en);
			}

			return Enum.ToObject(enumType, resultValue);
		}
	}

	public class EnumFlagToListConverter<T> : EnumFlagToListConverter where T : Enum
	{
		/// <summary>
		/// Converts an enum value that may represent multiple values with bitwise AND condition
		/// into a list of enum values that can be used within a multi- or listselector. 
		/// </summary>
		public static List<T> Convert(T value) => 
			(instance.Convert(value, typeof(T), typeof(T), null) as IEnumerable)?.Cast<T>().ToList();

		public static T ConvertBack(IEnumerable<T> value) => 
			(T)instance.ConvertBack(value, typeof(T), typeof(T), null);
	}
}
