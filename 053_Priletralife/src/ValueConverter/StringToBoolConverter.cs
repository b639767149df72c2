/*
 * Reads loose yes/no text as a bool and writes a bool back as text. Anything that cannot be
 * converted gives null.
 */
namespace Priletra.life.ValueConverter;

using System;
using System.Globalization;
using System.Windows.Data;

[ValueConversion(typeof(string), typeof(bool))]
public class StringToBoolConverter : IValueConverter
{
    public static StringToBoolConverter _Instance;

    public static StringToBoolConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new StringToBoolConverter();
            }

            return _Instance;
        }
    }

    private StringToBoolConverter() {}

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null || !(value is string) || string.IsNullOrWhiteSpace((string)value))
        {
            return null;
        }

        string checkValue = ((string)value).ToLower();

        // After lowercasing, text starting with t, w, 1, x, j or o is true and any other non-blank
        // text is false. For example, "Ja" and "X" give true and "nein" gives false.
        return checkValue.StartsWith("t") || checkValue.StartsWith("w") || checkValue.StartsWith("1") || checkValue.StartsWith("x") || checkValue.StartsWith("j") || checkValue.StartsWith("o");
    }

    public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
    {
        if (value == null || !(value is bool))
        {
            return null;
        }

        // Gives "True" or "False", which Convert reads back as true and false.
        return ((bool)value).ToString();
    }
}
