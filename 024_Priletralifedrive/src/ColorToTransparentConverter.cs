/*
 * Makes a bound color fully transparent while keeping its RGB channels, and makes it fully opaque
 * again on the way back. One shared instance is handed out through the static Instance property.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;

namespace Priletra.life.drive
{
    /// <summary>
    /// Converter Klasse, die eine Farbe vollständig transparent macht (Alpha 0) und beim Zurückwandeln wieder deckend (Alpha 255).
    /// </summary>
    [ValueConversionAttribute(typeof(long), typeof(string))]
    public class ColorToTransparentConverter : IValueConverter
    {
        private static ColorToTransparentConverter _Instance = null;
        /// <summary>
        /// The instance is created on first read and reused after that. The private constructor
        /// means outside code cannot create another one.
        /// </summary>
        public static ColorToTransparentConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ColorToTransparentConverter();
                }
                return _Instance;
            }
        }
        private ColorToTransparentConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
               // A null source converts to Transparent rather than throwing.
               return Colors.Transparent; 
            }
            else
            {
                // Any non-null value that is not a Color throws InvalidCastException here.
                Color sourceColor = (Color)value;
                // Only alpha changes. For example, ARGB (128,10,20,30) becomes (0,10,20,30).
                return Color.FromArgb(0, sourceColor.R, sourceColor.G, sourceColor.B);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return Colors.White;
            }
            else
            {
                 Color sourceColor = (Color)value;
                 // Reverses Convert by forcing alpha to 255. For example, (0,10,20,30) becomes
                 // (255,10,20,30). The original alpha of 128 is not restored.
                 return Color.FromArgb(255, sourceColor.R, sourceColor.G, sourceColor.B);
            }
        }
    }
}
