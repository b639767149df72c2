/*
 * Converts an enum to its int value and, given the enum Type as parameter, converts an int back to
 * the matching member.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(int), typeof(Enum))]
    public class EnumToIntConverter : IValueConverter
    {
        private EnumToIntConverter() { }

        public static readonly EnumToIntConverter Instance = new EnumToIntConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return value;
            // The unbox works only for an int or an enum whose underlying type is int; other types
            // throw InvalidCastException.
            return (int)value;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            // Members are scanned in GetEnumValues order, so 3 returns the first member whose
            // value is 3. No match, a value that is not an int, or a missing Type parameter gives
            // null.
            if (value is int myInt && parameter is Type enumType)
                foreach (var enumItem in enumType.GetEnumValues())
                    if (System.Convert.ToInt32(enumItem) == myInt)
                        return enumItem;
            return null;
        }
    }
}
