/*
 * Maps a flags enum bound in XAML to a Visibility: Visible when the value contains the flag passed
 * as converter parameter, Collapsed otherwise; converting back always throws
 * NotSupportedException.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Raldero.Types.Enums;

namespace Priletra.life.Controls;

    public class EnumFlagToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ArgumentNullException.ThrowIfNull(value, nameof(value));
            ArgumentNullException.ThrowIfNull(parameter, nameof(parameter));

            if (parameter is not Enum)
            {
                throw new Exception("parameter need's to be an enum");
            }
            if (value is not Enum)
            {
                throw new Exception("value need's to be an enum");
            }
            var checkValue = value as Enum;
            if (checkValue is not null)
            {
                var flagValue = parameter as Enum;
                // HasFlag needs every bit of the parameter set in the value, so a combined
                // parameter requires all of its flags; value and parameter must be the same enum
                // type or HasFlag throws.
                if (flagValue is not null && checkValue.HasFlag(flagValue))
                {
                    return Visibility.Visible;
                }

            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
