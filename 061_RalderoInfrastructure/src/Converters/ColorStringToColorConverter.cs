/*
 * Turns color text into a WPF Color through ColorHelper.ConvertFromString, and turns a Color back
 * into text with Color.ToString. Parse failures and empty input become Colors.Transparent, which
 * the other color converters treat as having no color.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using Raldero.Infrastructure.Media;

namespace Raldero.Infrastructure.Converters
{
    [ValueConversion(typeof(string), typeof(Color))]
    public class ColorStringToColorConverter : IValueConverter
    {
        #region Ctor

        private ColorStringToColorConverter() { }

        #endregion

        #region Static Properties

        private static ColorStringToColorConverter _Instance;
        public static ColorStringToColorConverter Instance
        {
            get { return _Instance ?? (_Instance = new ColorStringToColorConverter()); }
        }

        #endregion

        #region Convert

        /// <summary>
        /// Parsing exceptions are swallowed. Both a thrown exception and a parsed Color with alpha
        /// and all channels zero are reported as Colors.Transparent.
        /// </summary>
        public Color Convert(string value)
        {
            Color temp;
            try
            {
                temp = ColorHelper.ConvertFromString(value);
            }
            catch (Exception)
            {
                temp = new Color();
            }
            if (temp == new Color())
            {
                return Colors.Transparent;
            }
            return temp;
        }

        #endregion

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-string values go through ToString, so any object whose text ColorHelper accepts
            // also parses; null, DBNull and empty text skip parsing entirely.
            if (value != null && value != DBNull.Value && value.ToString() != string.Empty)
            {
                return Convert(value.ToString());
            }
            return Colors.Transparent;
        }

        /// <summary>
        /// Anything that is not a boxed Color, including null, fails the cast and yields an empty
        /// string.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var temp = (Color)value;
                return temp.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
