using System.Windows.Media;

namespace Raldero.Infrastructure.Media;

/// <summary>
/// Colour helpers for the converters.
/// </summary>
public static class ColorHelper
{
    /// <summary>
    /// Parses a colour name or "#RRGGBB"/"#AARRGGBB" text; invalid text throws.
    /// </summary>
    public static Color ConvertFromString(string value)
    {
        return (Color)ColorConverter.ConvertFromString(value);
    }

    /// <summary>
    /// Relative luminance (0 black to 1 white) of the sRGB colour, as defined by WCAG.
    /// </summary>
    public static double GetRelativeLuminance(Color color)
    {
        static double Channel(byte c)
        {
            double v = c / 255.0;
            return v <= 0.03928 ? v / 12.92 : Math.Pow((v + 0.055) / 1.055, 2.4);
        }

        return 0.2126 * Channel(color.R) + 0.7152 * Channel(color.G) + 0.0722 * Channel(color.B);
    }
}
