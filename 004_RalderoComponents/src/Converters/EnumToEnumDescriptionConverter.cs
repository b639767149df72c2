/*
 * Shows an enum value as the text of its Description attribute, or as its member name when that
 * attribute is missing or empty, and maps such text back to the enum value. The enum type must
 * arrive as the converter parameter. Without it, or with null or DBNull input, both directions
 * return null.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;

namespace Raldero.Components.Converters
{
	[ValueConversion(typeof(Enum), typeof(String))]
	public class EnumToEnumDescriptionConverter : IValueConverter
	{
		public static EnumToEnumDescriptionConverter _Instance;
		public static EnumToEnumDescriptionConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new EnumToEnumDescriptionConverter();
				}
				return _Instance;
			}
		}

		private EnumToEnumDescriptionConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null || value == DBNull.Value || !(parameter is Type))
			{
				return null;
			}

			foreach (var val in ((Type)parameter).GetEnumValues())
			{
				// Matching is by integer value, so an int or another enum with the same number
				// also finds this member. When several members share a value, the first one
				// GetEnumValues returns wins.
				if (System.Convert.ToInt32(val) == System.Convert.ToInt32(value))
				{
					var fi = ((Type)parameter).GetField(val.ToString());
					var Attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
					return (Attributes.Length > 0) && (!string.IsNullOrEmpty(Attributes[0].Description)) ? Attributes[0].Description : Enum.GetName((Type)parameter, val);
				}
			}

			return null;
		}

		public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
		{
			if (value == null || value == DBNull.Value || !(parameter is Type))
			{
				return null;
			}

			foreach (var val in ((Type)parameter).GetEnumValues())
			{
				var fi = ((Type)parameter).GetField(val.ToString());
				var Attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
				var str = (Attributes.Length > 0) && (!string.IsNullOrEmpty(Attributes[0].Description)) ? Attributes[0].Description : Enum.GetName((Type)parameter, val);

				// The comparison is exact and case-sensitive, and text that matches no member
				// returns null.
				if (str == value.ToString())
				{
					return val;
				}
			}

			return null;
		}
	}
}
