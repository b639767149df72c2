/*
 * Gives the DisplayAttribute name of an enum member. It accepts an enum, a member name, a number
 * as text, or a number, with the enum Type as parameter whenever the input is not an enum. Every
 * path ends in EnumToDisplayAttributeConverter, and ConvertBack throws NotSupportedException.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToDisplayNameConverter : IValueConverter
    {
        private EnumToDisplayNameConverter() { }

        public static readonly EnumToDisplayNameConverter Instance = new EnumToDisplayNameConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            // Input that is not an enum needs the enum Type as parameter; without it the result is
            // null.
            if (!(value is Enum) && !(parameter is Type)) return null;

            // Numeric text becomes an int so that Enum.GetName can resolve it. For example, "2"
            // selects the member whose value is 2. Other text is parsed as a member name.
            if (value is string && int.TryParse(value.ToString(), out var convertedEnum))
            {
                value = convertedEnum;
            }
            else if (value is string)
            {
                value = Enum.Parse(parameter as Type, value.ToString());
            }

            // A number with no matching member makes GetName return null, which throws
            // InvalidOperationException. A member without a DisplayAttribute gives null.
            return EnumToDisplayAttributeConverter.Instance.Convert((value is Enum ? value : Enum.Parse(parameter as Type, Enum.GetName(parameter as Type, value) ?? throw new InvalidOperationException())) as Enum)?.Name;
        }

        public DisplayAttribute Convert(Enum value) => EnumToDisplayAttributeConverter.Instance.Convert(value);

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
