/*
 * Finds the Display2Attribute on an enum member, or else its DisplayAttribute, and returns the
 * attribute object itself rather than a string. The Convert and Convert2 helpers let other
 * converters read names from it.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToDisplayAttributeConverter : IValueConverter
    {
        private EnumToDisplayAttributeConverter()
        {

        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value != DBNull.Value)
            {
                // A non-enum value needs the enum Type as its parameter and is parsed by its
                // string form, so a member name or a numeric string such as "2" both work. Without
                // a parameter this throws InvalidOperationException.
                var enumValue = value as Enum ?? Enum.Parse((Type)parameter ?? throw new InvalidOperationException(), value.ToString());
                if (enumValue.GetType().GetField(enumValue.ToString())
                    ?.GetCustomAttributes(typeof(Display2Attribute), false).FirstOrDefault() is Display2Attribute attr2)
                {
                    return attr2;
                }
                if (enumValue.GetType().GetField(enumValue.ToString())
                    ?.GetCustomAttributes(typeof(DisplayAttribute), false).FirstOrDefault() is DisplayAttribute attr)
                {
                    return attr;
                }
            }
            // If neither attribute is present, or the input is null or DBNull, the input is
            // returned as given.
            return value;
        }
        public DisplayAttribute? Convert(Enum value)
        {
            return Convert(value, null, null, null) as DisplayAttribute;
        }
        public Display2Attribute? Convert2(Enum value)
        {
            return Convert(value, null, null, null) as Display2Attribute;
        }


        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public static readonly EnumToDisplayAttributeConverter Instance = new EnumToDisplayAttributeConverter();
    }
}
