/*
 * Value converter that keeps a colour's RGB channels while changing its alpha: Convert makes the
 * colour fully transparent and ConvertBack makes it fully opaque, shared through one lazily
 * created instance.
 */
namespace Raldero.Update
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;

    [ValueConversion(typeof(long), typeof(string))]
    public class ColorToTransparentConverter : IValueConverter
    {
        private static ColorToTransparentConverter _Instance;

        private ColorToTransparentConverter()
        {
        }

        public static ColorToTransparentConverter Instance => _Instance ?? (_Instance = new ColorToTransparentConverter());

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value becomes Transparent; any other value that is not a Color throws on the
            // cast.
            if (value == null) return Colors.Transparent;
            var Color = (Color)value;
            return System.Windows.Media.Color.FromArgb(0, Color.R, Color.G, Color.B);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value comes back as opaque White, so a null round trip does not reproduce the
            // original.
            if (value == null) return Colors.White;
            var Color = (Color)value;
            return System.Windows.Media.Color.FromArgb(255, Color.R, Color.G, Color.B);
        }
    }
}
