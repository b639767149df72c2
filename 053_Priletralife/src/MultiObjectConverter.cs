using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life;

/// <summary>
/// Packs two bound values into one object[], for example to pass both as a single command
/// parameter.
/// </summary>
[ValueConversion(typeof(object[]), typeof(object[]))]
public class MultiObjectConverter : IMultiValueConverter
{
    /// <summary>
    /// Lazy creation has no locking; it is meant to be used from the UI thread only.
    /// </summary>
    public static MultiObjectConverter _Instance;
    
    // Singleton.
    public static MultiObjectConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new MultiObjectConverter();
            }
            return _Instance;
        }
    }

    private MultiObjectConverter()
    {
    }

    /// <summary>
    /// Combines the first two source values into an object[]
    /// </summary>
    /// <param name="values">The bound source values</param>
    /// <param name="targetType"></param>
    /// <param name="parameter"></param>
    /// <param name="culture"></param>
    /// <returns>An object[] holding the first two source values</returns>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Needs at least two bindings; any values past the second are dropped, and fewer than two
        // throw IndexOutOfRangeException.
        object[] Params = new object[] { values[0], values[1] };

        return Params;
    }

    /// <summary>
    /// One-way only: returning null leaves the sources untouched.
    /// </summary>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
