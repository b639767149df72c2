/*
 * Parses color strings into WPF Colors with ColorConverter and formats Colors back into strings,
 * through one shared instance and typed convenience overloads. Null, DBNull, empty or unparseable
 * input yields Colors.Transparent instead of throwing.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Raldero.Images;
[ValueConversion(typeof(string), typeof(Color))]
public class ColorStringToColorConverter : IValueConverter
{
    static ColorStringToColorConverter? _Instance;

    private ColorStringToColorConverter()
    {
    }

    public static ColorStringToColorConverter Instance
    {
        get
        {
            _Instance ??= new ColorStringToColorConverter();
            return _Instance;
        }
    }

    public Color Convert(string value)
    {
        return (Color)Convert(value, null, null, null);
    }

    public object Convert(object value, Type targetType, object? parameter, CultureInfo? culture)
    {
        if (value is not null && value != DBNull.Value && value.ToString() != string.Empty)
        {
            Color output;
            try
            {
                output = (Color)ColorConverter.ConvertFromString(value.ToString()!);
            }
            catch (Exception)
            {
                // A parse failure becomes default(Color), which the check below turns into
                // Colors.Transparent.
                output = default(Color);
            }

            if (output != default(Color))
            {
                return output;
            }
        }

        return Colors.Transparent;
    }

    public string ConvertBack(Color value)
    {
        return (string)ConvertBack(value, null, null, null);
    }

    public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo? culture)
    {
        try
        {
            Color clr = (Color)value;

            // Color.ToString gives a string that ColorConverter can parse back.
            return clr.ToString();
        }
        catch (Exception)
        {
            // A value that is not a Color fails the cast and yields an empty string.
            return string.Empty;
        }
    }
}
