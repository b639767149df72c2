/*
 * Builds from an enum Type an array of EnumDescriptionItem entries whose description comes from
 * EnumToXmlEnumAttributeConverter. The array is sorted by that description, or by integer value
 * when the parameter is "value" in any letter case. Other inputs give null, and ConvertBack always
 * gives null.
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
	public class EnumTypeToEnumXmlAttributeListConverter : IValueConverter
	{
		public static readonly EnumTypeToEnumXmlAttributeListConverter Instance = new EnumTypeToEnumXmlAttributeListConverter();

		private EnumTypeToEnumXmlAttributeListConverter() { }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if (value != null && value != DBNull.Value && value is Type type && type.IsEnum) {
				// ChangeType yields the numeric value boxed as object, which fits the object-typed
				// first slot of the item.
				var enumValues = Enum.GetValues(type).ToIEnumerable().Select(v => new EnumDescriptionItem<object, object, object>(System.Convert.ChangeType(v, typeof(int)), v, EnumToXmlEnumAttributeConverter.Instance.Convert(v, null, null, culture)));

				if (parameter != null && parameter is string s && s.ToLower() == "value") {
					return enumValues.OrderBy(x => x.IntValue).ToArray();
				}

				// Description is typed object here, so the default comparer compares the returned
				// objects directly rather than their ToString text.
				return enumValues.OrderBy(x => x.Description).ToArray();
			}

			return null;
		}

		public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture) {
			return null;
		}
	}
}
