/*
 * Adapts BrightnessConverter to the current theme. A dark theme lightens the input color by 0.7,
 * and a light or unset theme darkens it by 0.7.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Raldero.Images;

[ValueConversion(typeof(object), typeof(Brush))]
public class OfficeProBrightnessConverter : IValueConverter
{
    static OfficeProBrightnessConverter? _Instance;
    private OfficeProBrightnessConverter()
    {

    }
    public static OfficeProBrightnessConverter Instance => _Instance ??= new();
    public object? Convert (object? value, System.Type targetType, object? parameter, CultureInfo culture)
	{
		return BrightnessConverter.Instance.Convert (value, null, StaticProperties.IsDarkTheme is true ? (float?)0.7 : (float?)-0.7, null);
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Passes the opposite factor, but truncation to bytes means the round trip need not
        // restore the original color.
        return BrightnessConverter.Instance.ConvertBack(value, null, StaticProperties.IsDarkTheme is true ? (float?)-0.7 : (float?)0.7, null);
    }
}
