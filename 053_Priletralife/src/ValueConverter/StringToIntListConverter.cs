/*
 * Converts semicolon-separated text into a list of ints, and a sequence of ints back into such
 * text.
 */
namespace Priletra.life.ValueConverter;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

[ValueConversion(typeof(string), typeof(List<int>))]
public class StringToIntListConverter : IValueConverter
{
    public static StringToIntListConverter _Instance;

    public static StringToIntListConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new StringToIntListConverter();
            }

            return _Instance;
        }
    }

    private StringToIntListConverter() {}

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null)
        {
            return new List<int>();
        }
        else
        {
            // Parts that do not parse are dropped, so "1;x;;3" gives [1, 3] and an empty string
            // gives an empty list. Null also gives an empty list, never null.
            return value.ToString().Split(';').Select(x => { if (int.TryParse(x, out int AsInt) == false) { return new int?(); } else { return new int?(AsInt); } }).Where(x => x.HasValue).Select(x => x.Value).ToList();
        }
    }

    public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
    {
        if (value == null || !(value is IEnumerable))
        {
            return "";
        }
        else
        {
            // OfType keeps only int elements. A string is itself an IEnumerable of chars, so a
            // string value gives "".
            return string.Join(";", ((IEnumerable)value).OfType<int>());
        }
    }
}
