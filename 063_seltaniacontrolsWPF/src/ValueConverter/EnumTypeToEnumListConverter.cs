/*
 * Maps an enum Type to the array GetEnumValues returns, and gives null for anything else.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.Collections;
	using System.Globalization;
	using System.Windows.Data;

	[ValueConversion(typeof(object), typeof(IEnumerable))]
	public class EnumTypeToEnumListConverter : IValueConverter
	{
		public static readonly EnumTypeToEnumListConverter Instance = new EnumTypeToEnumListConverter();

		private EnumTypeToEnumListConverter() { }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {

			if (value != null && value != DBNull.Value && value is Type type && type.IsEnum) {
				return type.GetEnumValues();
			}

			return null;
		}

		public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture) {
			// ConvertBack returns the open generic definition of the collection's type, e.g. a
			// List<MyEnum> gives List<>. A non-generic collection, such as the array Convert
			// produces, gives null.
			if (value != null && value != DBNull.Value && value is IEnumerable && value.GetType().IsGenericType) {
				return value.GetType().GetGenericTypeDefinition();
			}

			return null;
		}
	}
}
