/*
 * Parses text into a DateTime and formats a DateTime back into text. Blank, non-string or
 * unparsable input gives null.
 */
namespace Priletra.life.ValueConverter;

using System;
using System.Globalization;
using System.Windows.Data;

[ValueConversion(typeof(string), typeof(DateTime))]
public class StringToDateConverter : IValueConverter
{
    public static StringToDateConverter _Instance;

    public static StringToDateConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new StringToDateConverter();
            }

            return _Instance;
        }
    }

    private StringToDateConverter() {}

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null || !(value is string) || string.IsNullOrWhiteSpace((string)value))
        {
            return null;
        }

        // DateTime.TryParse without a provider reads the text with the current culture's date
        // rules.
        if (DateTime.TryParse((string)value, out DateTime AsDate))
        {
            return AsDate;
        }
        else
        {
            return null;
        }
    }

    public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
    {
        if (value == null || !(value is DateTime))
        {
            return null;
        }

        // The parameter must be a string or null, since the cast throws for other types. A format
        // such as "dd.MM.yyyy" is applied as given; a missing or blank one falls back to the
        // current culture's short date pattern.
        string format = (string)parameter;

        if (string.IsNullOrWhiteSpace(format) == false)
        {
            return ((DateTime)value).ToString(format);
        }
        else
        {
            return ((DateTime)value).ToShortDateString();
        }
    }
}
