/*
 * Turns an integer, or any value whose text parses as one, into the DescriptionAttribute text of
 * the matching member of the enum Type passed as the parameter. An unmatched value or a missing
 * Type gives null. ConvertBack unboxes the value as int.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.Windows.Data;

	[ValueConversion(typeof(int), typeof(string))]
	public class IntToEnumDescriptionConverter : IValueConverter
	{
		public static IntToEnumDescriptionConverter Instance = new IntToEnumDescriptionConverter();

		private IntToEnumDescriptionConverter() { }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

			int v;

			// Parsing the ToString text means both "2" and 2 work. Text such as "abc" or 2.5 fails
			// TryParse and gives null.
			if (value != null && value != DBNull.Value && int.TryParse(value.ToString(), out v) && parameter is Type type) {
				foreach (var e in type.GetEnumValues()) {
					if (System.Convert.ToInt32(e) == v) {
						var attr = (System.ComponentModel.DescriptionAttribute)System.Attribute.GetCustomAttribute(type.GetField(e.ToString()), typeof(System.ComponentModel.DescriptionAttribute));
						// Without a non-empty Description the member name is used.
						return attr == null || string.IsNullOrEmpty(attr.Description) ? Enum.GetName(type, e) : attr.Description;
					}
				}
			}

			return null;
		}

		public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			return (int)value;
		}
	}
}
