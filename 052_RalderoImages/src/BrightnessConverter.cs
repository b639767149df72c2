/*
 * Turns a color given as a string, Color or SolidColorBrush into a new SolidColorBrush, lightened
 * or darkened by a factor taken from the binding parameter. Strings are parsed by
 * ColorStringToColorConverter, and ChangeColorBrightness does the per-channel math. Any input that
 * ends up as Colors.Transparent gets a black brush.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Raldero.Images;

[ValueConversion(typeof(object), typeof(Brush))]
public class BrightnessConverter : IValueConverter
{
    static BrightnessConverter? _Instance;
    private BrightnessConverter()
    {

    }
    public static BrightnessConverter Instance => _Instance ??= new();
    public object? Convert(object? value, System.Type targetType, object? parameter, CultureInfo culture)
    {
        Color c = Colors.Transparent;
        float brightness = 0.5f;

        // An unparseable string comes back as Colors.Transparent, so it ends with a black brush.
        if (value is string)
            c = (Color)ColorStringToColorConverter.Instance.Convert(value, null, null, null) !;
        else if (value is Color o)
        {
            c = (Color)o;
        }
        else if (value is SolidColorBrush)
        {
            c = ((SolidColorBrush)value).Color;
        }

        var attempt = parameter as string;
        if (attempt != null)
        {
            // English number format makes "0.5" read the same under any UI culture; a malformed
            // string throws out of Convert.
            brightness = float.Parse(attempt, CultureInfo.GetCultureInfo("en").NumberFormat);
        }
        else if (parameter is float || parameter is double || parameter is decimal || parameter is int)
        {
            brightness = System.Convert.ToSingle(parameter);
        }

        if (c != Colors.Transparent)
        {
            Color? result;
            // A null parameter gives 0.4, while a non-null parameter of an unhandled type keeps
            // the 0.5 default.
            float b = parameter is not null ? brightness : 0.4f;
            try
            {
                result = ChangeColorBrightness(c, b);
            }
            catch (Exception)
            {
                result = Colors.Black;
            }

            if (result != default(Color))
                return new SolidColorBrush(result.Value);
        }

        return new SolidColorBrush(Colors.Black);
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Applies the same adjustment as Convert rather than undoing it.
        return Convert(value, targetType, parameter, culture);
    }

    public static Color ChangeColorBrightness(Color baseColor, double brightness)
    {
        // The factor is clamped to [-1,1]. Negative values scale each channel toward 0 and
        // positive values move it toward 255. For example, R=100 at 0.5 gives 100+155*0.5=177.5,
        // truncated to 177, and at -0.7 gives 100*0.3=30. Alpha is kept.
        brightness = Math.Min(1, Math.Max(-1, brightness));

        Func<byte, byte> ChangeFunc = (x) => brightness <= 0 ?
                                                (byte)(x * (1 + brightness)) :
                                                (byte)(x + (255 - x) * brightness);

        return Color.FromArgb(baseColor.A,
            ChangeFunc(baseColor.R),
            ChangeFunc(baseColor.G),
            ChangeFunc(baseColor.B));
    }
}
