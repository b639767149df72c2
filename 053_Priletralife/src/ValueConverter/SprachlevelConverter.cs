/*
 * Maps between text and Sprachlevels values. Convert turns a string, or any value whose ToString
 * matches, into the enum member with that name, and ConvertBack turns a member back into its name.
 */
namespace Priletra.life.ValueConverter;

using Raldero.Types.Enums;

using System;
using System.Globalization;
using System.Windows.Data;

[ValueConversion(typeof(Sprachlevels), typeof(string))]
public class SprachlevelConverter : IValueConverter
{
    private static SprachlevelConverter _Instance;

    private SprachlevelConverter() {}

    public static SprachlevelConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new SprachlevelConverter();
            }

            return _Instance;
        }
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null || value.ToString() == string.Empty)
        {
            return null;
        }

        // Both sides are upper-cased before comparing, so any casing of a member name matches.
        // Text that matches no name gives null rather than the exception Enum.Parse would throw.
        string[] names = Enum.GetNames(typeof(Sprachlevels));

        foreach (string name in names)
        {
            if (name.ToUpper() == value.ToString().ToUpper())
            {
                return Enum.Parse(typeof(Sprachlevels), name);
            }
        }

        return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Anything that is not a Sprachlevels value, including null, gives null instead of text.
        if (value == null || (value is Sprachlevels) == false)
        {
            return null;
        }

        return Enum.GetName(typeof(Sprachlevels), value);
    }
}
