/*
 * Looks up the DisplayAttribute of an enum member and returns the attribute object itself. Input
 * that is not an enum is first parsed into the enum type given by the parameter. ConvertBack
 * throws NotSupportedException.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToDisplayAttributeConverter : IValueConverter
    {
        private EnumToDisplayAttributeConverter() { }
        public static readonly EnumToDisplayAttributeConverter Instance = new EnumToDisplayAttributeConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value == System.DBNull.Value)
                return value;

            // Input that is not an enum, with no Type parameter, throws InvalidOperationException.
            // With a Type parameter, Enum.Parse accepts a member name or its number as text.
            var enumValue = value as Enum ?? Enum.Parse(parameter as Type ?? throw new InvalidOperationException(), value.ToString());

            var attribut = enumValue.GetType().GetField(enumValue.ToString())?.GetCustomAttributes(typeof(DisplayAttribute), false);
            // Without a DisplayAttribute, the original input is returned, not the parsed member.
            return attribut?.Length > 0 ? (DisplayAttribute)attribut[0] : value;
        }

        /// <summary>
        /// Yields null when the member has no DisplayAttribute, because the enum then fails the as
        /// cast.
        /// </summary>
        public DisplayAttribute Convert(Enum value) => Convert(value, null, null, null) as DisplayAttribute;

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
