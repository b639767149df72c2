using System;
using System.Windows.Media;
using Raldero.Components.Converters;

namespace Raldero.Components.Media
{
    /// <summary>
    /// Colour helpers the controls and pages call: hex parsing, theme variants (a colour's
    /// lightness mirrored for the other theme), luminance and brush brightness. Parsing and
    /// luminance are Raldero.Infrastructure's ColorHelper.
    /// </summary>
    public static class ColorHelper
    {
        public static Color ColorFromHex(string hex) => (Color)ColorConverter.ConvertFromString(hex);

        public static Color ConvertFromString(string value) => Raldero.Infrastructure.Media.ColorHelper.ConvertFromString(value);

        public static double GetRelativeLuminance(this Color color) => Raldero.Infrastructure.Media.ColorHelper.GetRelativeLuminance(color);

        public static System.Drawing.Color ToDrawingColor(this Color color) => System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);

        /// <summary>
        /// A colour as the print designer's functions and fields take it: a Windows COLORREF,
        /// red in the low byte (0x00BBGGRR).
        /// </summary>
        public static int ToListLabelRgb(byte r, byte g, byte b) => r | (g << 8) | (b << 16);

        public static int ToListLabelRgb(this string hex)
        {
            var color = ColorFromHex(hex);
            return ToListLabelRgb(color.R, color.G, color.B);
        }

        /// <summary>
        /// For the dark theme a light colour gets the mirrored lightness (1 - L) with the same hue
        /// and saturation; for the light theme a dark colour does. Other colours and alpha stay.
        /// </summary>
        public static Color GetThemedColor(Color color, bool dark)
        {
            double r = color.R / 255d, g = color.G / 255d, b = color.B / 255d;
            double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b));
            double l = (max + min) / 2;
            if (dark ? l <= 0.5 : l >= 0.5)
                return color;

            double h = 0, s = 0, d = max - min;
            if (d > 0)
            {
                s = l > 0.5 ? d / (2 - max - min) : d / (max + min);
                h = max == r ? (g - b) / d + (g < b ? 6 : 0) : max == g ? (b - r) / d + 2 : (r - g) / d + 4;
                h /= 6;
            }
            l = 1 - l;
            if (s == 0)
            {
                byte v = (byte)Math.Round(l * 255);
                return Color.FromArgb(color.A, v, v, v);
            }
            double q = l < 0.5 ? l * (1 + s) : l + s - l * s, p = 2 * l - q;
            return Color.FromArgb(color.A, Channel(p, q, h + 1d / 3), Channel(p, q, h), Channel(p, q, h - 1d / 3));
        }

        /// <summary>
        /// The same for a System.Drawing colour, as document colours of the rich-text and
        /// spreadsheet controls are.
        /// </summary>
        public static System.Drawing.Color GetThemedColor(System.Drawing.Color color, bool dark)
        {
            var themed = GetThemedColor(Color.FromArgb(color.A, color.R, color.G, color.B), dark);
            return System.Drawing.Color.FromArgb(themed.A, themed.R, themed.G, themed.B);
        }

        /// <summary>
        /// A solid brush with its colour made brighter (0..1) or darker (-1..0); other brushes stay.
        /// </summary>
        public static Brush SetBrightness(this Brush brush, double brightness) =>
            brush is SolidColorBrush solid ? new SolidColorBrush(BrightnessConverter.ChangeColorBrightness(solid.Color, brightness)) : brush;

        private static byte Channel(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            double v = t < 1d / 6 ? p + (q - p) * 6 * t : t < 0.5 ? q : t < 2d / 3 ? p + (q - p) * (2d / 3 - t) * 6 : p;
            return (byte)Math.Round(v * 255);
        }
    }
}
