/*
 * Converts between an enum value and its int value for bindings.
 */
using System;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(int), typeof(Enum))]
    public class EnumToIntConverter : IValueConverter
    {
        private EnumToIntConverter()
        {

        }
        public object? Convert(object? value, Type? targetType, object? parameter, System.Globalization.CultureInfo? culture)
        {
            if (value == null)
                return value;
            // Unboxes straight to int. This works for enums whose underlying type is int; other
            // values throw InvalidCastException.
            return (int)value;
        }

        public object? ConvertBack(object? value, Type targetTypes, object? parameter, System.Globalization.CultureInfo? culture)
        {
            // Returns the first member of the Type parameter whose value equals val. It returns
            // null if nothing matches or no Type is given.
            if (value is int val)
            {
                if (parameter is Type enumType)
                {
                    foreach (var v in enumType.GetEnumValues())
                        if (System.Convert.ToInt32(v)==val)
                            return v;
                }
            }
            return null;
        }

        public static readonly EnumToIntConverter Instance = new EnumToIntConverter();
    }
}
