/*
 * Turns a color string from a binding into a WPF Color and turns a Color back into text. Null,
 * DBNull, empty or unparsable input gives Transparent. One shared instance is created on first
 * access through a static property.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using Raldero.Infrastructure.Media;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(String), typeof(Color))]
    public class ColorStringToColorConverter : IValueConverter
    {
        private static ColorStringToColorConverter _Instance;

        /// <summary>
        /// The private constructor means the converter can only be reached through Instance.
        /// </summary>
        private ColorStringToColorConverter() {}

        public static ColorStringToColorConverter Instance
        {
            get
            {
                return (_Instance) ?? (_Instance = new ColorStringToColorConverter());
            }
        } 

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                if (value != DBNull.Value)
                {
                    // Empty text skips parsing, and a null ToString result counts as empty.
                    if ((value.ToString() ?? "") != (string.Empty ?? ""))
                    {
                        Color result;

                        try
                        {
                            result = Raldero.Infrastructure.Media.ColorHelper.ConvertFromString(value.ToString());
                        }
                        catch (Exception)
                        {
                            // Any parse exception becomes default(Color), so the check below sends
                            // it to Transparent.
                            result = default(Color);
                        }

                        if (result != default(Color)) return result;
                    }
                }
            }

            return Colors.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            try
            {
                Color c = (Color)value;
                // Color.ToString gives the "#AARRGGBB" hex form; a non-Color value makes the cast
                // throw and an empty string is returned.
                return c.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

    }
}
