/*
 * Turns an enum Type into an array of items, one per member. Each item holds the member's int
 * value, the member itself and its description from EnumToDiscriptionAttributeConverter, for
 * filling a list control. A member without a DescriptionAttribute keeps the member as its
 * description, so it sorts by its name.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Raldero.Infrastructure.Extensions;
using System.Collections;
using System.ComponentModel;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(object), typeof(IEnumerable))]
    public class EnumTypeToEnumDiscriptionListConverter : IValueConverter
    {
        private EnumTypeToEnumDiscriptionListConverter()
        {
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value != DBNull.Value && value is Type valueType && valueType.IsEnum)
            {
                var queryEnum = Enum.GetValues(valueType).ToIEnumerable().Select(v => new EnumDescriptionItem<int, object, object>((int)v, v, EnumToDiscriptionAttributeConverter.Instance.Convert(v, null, null, culture)));
                if (parameter != null)
                {
                    // The parameter "value", in any letter case, orders items by numeric value;
                    // any other parameter, or none, orders them by description text.
                    if ((parameter as string)?.ToLower() == "value")
                        return queryEnum.OrderBy(x => x.IntValue).ToArray();
                }
                return queryEnum.OrderBy(x => x.Description?.ToString()).ToArray();
            }
            return null;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        public static EnumTypeToEnumDiscriptionListConverter Instance = new EnumTypeToEnumDiscriptionListConverter();
    }
}
