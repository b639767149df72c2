/*
 * Turns an enum Type into the array of its values for binding a list. It turns a generic
 * collection back into its open generic type definition.
 */
using System;
using System.Collections;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(object), typeof(IEnumerable))]
    public class EnumTypeToEnumListConverter : IValueConverter
    {
        private EnumTypeToEnumListConverter()
        {
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value != DBNull.Value && value is Type valueType && valueType.IsEnum)
            {
                return valueType.GetEnumValues();
            }
            return null;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // A List<int> gives List<>. The array that Convert returns is not a generic type, so
            // it yields null.
            if (value != null && value != DBNull.Value && value is IEnumerable && value.GetType().IsGenericType)
                return value.GetType().GetGenericTypeDefinition();
            return null;
        }

        public static readonly EnumTypeToEnumListConverter Instance = new EnumTypeToEnumListConverter();
    }
}
