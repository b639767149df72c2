/*
 * Turns an enum Type into an array of EnumDescriptionItem entries, one per defined value, each
 * holding the integer value, the enum value and the text EnumToDiscriptionAttributeConverter
 * returns for it. The array is sorted by that text unless the parameter asks for value order.
 * Input that is not an enum Type gives null, and ConvertBack always gives null.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;
	using Raldero.Infrastructure.Extensions;
	using System.Windows.Data;

	[ValueConversion(typeof(object), typeof(IEnumerable))]
	public class EnumTypeToEnumDiscriptionListConverter : IValueConverter
	{
		public static EnumTypeToEnumDiscriptionListConverter Instance = new EnumTypeToEnumDiscriptionListConverter();

		private EnumTypeToEnumDiscriptionListConverter() { }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {

			if (value != null && value != DBNull.Value && value is Type type && type.IsEnum) {
				var enumValues = Enum.GetValues(type).ToIEnumerable().Select(v => new EnumDescriptionItem<int, object, object>((int)v, v, EnumToDiscriptionAttributeConverter.Instance.Convert(v, null, null, culture)));

				// The match lowercases the parameter first, so "Value" or "VALUE" also selects
				// numeric order.
				if (parameter != null && parameter is string s && s.ToLower() == "value") {
					return enumValues.OrderBy(x => x.IntValue).ToArray();
				}

				// A null description gives a null key, which the default string comparer sorts
				// before any text.
				return enumValues.OrderBy(x => x.Description?.ToString()).ToArray();
			}

			return null;
		}

		public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture) {
			return null;
		}
	}
}
