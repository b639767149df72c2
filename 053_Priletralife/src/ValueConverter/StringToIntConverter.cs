/*
 * Parses text into an int and writes an int back as text. Blank, non-string or unparsable input
 * gives null.
 */
namespace Priletra.life.ValueConverter;
using System;
using System.Globalization;
using System.Windows.Data;

[ValueConversion(typeof(string), typeof(int))]
public class StringToIntConverter : IValueConverter
{
    public static StringToIntConverter _Instance;

    public static StringToIntConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new StringToIntConverter();
            }

            return _Instance;
        }
    }

    private StringToIntConverter() {}

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null || !(value is string) || string.IsNullOrWhiteSpace((string)value))
        {
            return null;
        }

        // TryParse fails on values outside the int range, so "3000000000" gives null rather than
        // an overflow.
        if (int.TryParse((string)value, out int asInt))
        {
            return asInt;
        }
        else
        {
            return null;
        }
    }

    public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
    {
        // Only a boxed int is accepted; a long or a string gives null.
        if (value == null || !(value is int))
        {
            return null;
        }

        return value.ToString();
    }
}
