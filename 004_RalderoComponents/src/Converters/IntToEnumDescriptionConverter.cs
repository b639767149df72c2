/*
 * Works like the enum description converter, except that the bound value is an integer. Convert
 * finds the member with that number in the enum type given as parameter and returns its
 * Description text or name. ConvertBack returns the matching member's number as an int.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;

namespace Raldero.Components.Converters
{
	[ValueConversion(typeof(int), typeof(String))]
	public class IntToEnumDescriptionConverter : IValueConverter
	{
		public static IntToEnumDescriptionConverter _Instance;
		public static IntToEnumDescriptionConverter Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new IntToEnumDescriptionConverter();
				}
				return _Instance;
			}
		}

		private IntToEnumDescriptionConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var convertCount=0;
			// A value whose text does not parse as an int, such as "abc" or "2.5", returns null
			// before the lookup.
			if (value == null || value == DBNull.Value || !int.TryParse(value.ToString(), out convertCount) || !(parameter is Type))
			{
				return null;
			}

			foreach (var val in ((Type)parameter).GetEnumValues())
			{
				// Example: value "4", with an enum whose member X = 4 carries Description "Four",
				// returns "Four"; without the attribute it returns "X".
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

				if (str == value.ToString())
				{
					// Text that matches no member's description or name returns null.
					return System.Convert.ToInt32(val);
				}
			}

			return null;
		}
	}
}
