/*
 * Converts between text and double using fixed en-US number rules, so a point is the decimal
 * separator whatever the user's culture. The typed overloads let code call the converter outside a
 * binding.
 */
namespace Priletra.life.ValueConverter;

using System;
using System.Globalization;
using System.Windows.Data;

[ValueConversion(typeof(string), typeof(bool))]
public class StringToDoubleConverter : IValueConverter
{
    public static StringToDoubleConverter _Instance;

    public static StringToDoubleConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new StringToDoubleConverter();
            }

            return _Instance;
        }
    }

    /// <summary>
    /// With this fixed culture, "1,234.5" parses to 1234.5, and 1234.5 is written back as "1234.5".
    /// </summary>
    private readonly CultureInfo EnCulture = CultureInfo.CreateSpecificCulture("en-US");

    private StringToDoubleConverter() {}

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null || !(value is string) || string.IsNullOrWhiteSpace((string)value))
        {
            return null;
        }

        // NumberStyles.Number allows a sign, surrounding white space, thousands separators and a
        // decimal point, but no exponent.
        if (double.TryParse(value.ToString(), NumberStyles.Number, EnCulture, out double result))
        {
            return result;
        }

        return null;
    }

    public double? Convert(string value)
    {
        // Passing null for the other arguments works because Convert does not use them. A null
        // result casts to an empty double?.
        return (double?)Convert((object)value, null, null, null);
    }

    public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
    {
        if (value == null || !(value is double))
        {
            return null;
        }

        return ((double)value).ToString(EnCulture);
    }
    public string ConvertBack(double value)
    {
        return ConvertBack((object)value, null, null, null)?.ToString();
    }
}
