/*
 * Turns colour text into a SolidColorBrush and turns a brush or Color back into its text. Parsing
 * is delegated to ColorHelper.ConvertFromString. Whenever no usable colour comes out, the result
 * is a transparent brush, so Convert always returns a brush and never null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Raldero.Components.Media;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(string), typeof(Brush))]
    public class ColorStringToBrushConverter : IValueConverter
    {
        #region Singleton
        private ColorStringToBrushConverter() { }

        private static ColorStringToBrushConverter _Instance;

        /// <summary>
        /// Achtung: Nur für XAML clients dann aber ohne <x:prog/>
        /// </summary>
        public static ColorStringToBrushConverter Instance => _Instance ?? (_Instance = new ColorStringToBrushConverter());
        #endregion

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, DBNull and values whose text is empty skip parsing. A value that is not a
            // string is parsed through its ToString text.
            if (value != null && value != System.DBNull.Value &&
                ((value as string)?.Length > 0 || !string.IsNullOrEmpty(value.ToString())))
            {
                var brush = new Color();
                var colorString = value as string ?? value.ToString();
                // Any exception from parsing is swallowed and leaves brush at default(Color),
                // which then takes the transparent fallback below.
                try
                {
                    brush = ColorHelper.ConvertFromString(colorString);
                }
                catch (Exception)
                {
                }

                // A parsed colour equal to default(Color) is treated like a failure and also gives
                // the transparent brush.
                if (brush != default(Color))
                {
                    return new SolidColorBrush(brush);
                }
            }

            return new SolidColorBrush(Colors.Transparent);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A SolidColorBrush or a Color gives its colour's ToString text and null gives null.
                // Any other type fails the cast and gives an empty string.
                if (value is SolidColorBrush brush)
                {
                    return brush.Color.ToString();
                }
                return ((Color?)value)?.ToString() ?? null;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
