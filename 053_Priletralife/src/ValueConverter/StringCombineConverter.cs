/*
 * Joins the string values of a multi-binding into one text. The converter parameter is the
 * separator, or a single space when none is given. Non-string values are skipped, and ConvertBack
 * returns null.
 */
namespace Priletra.life.ValueConverter;

using System;
using System.Globalization;
using System.Windows.Data;

[ValueConversion(typeof(string), typeof(string))]
public class StringCombineConverter : IMultiValueConverter
{
    private static StringCombineConverter _Instance;

    private StringCombineConverter() {}

    public static StringCombineConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new StringCombineConverter();
            }

            return _Instance;
        }
    }

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        string    ConvertedValue = string.Empty;

        if (values == null)
        {
            return string.Empty;
        }

        string Seperator = " ";

        if (parameter != null)
        {
            Seperator = parameter.ToString();
        }

        foreach (object value in values)
        {
            if (value is string)
            {
                ConvertedValue += (string)value + Seperator;
            }
        }

        // TrimEnd removes any trailing run of the separator's characters, not just the last
        // separator. With ", " as separator, the values "a" and "b," give "a, b".
        ConvertedValue = ConvertedValue.TrimEnd(Seperator.ToCharArray());

        return ConvertedValue;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
