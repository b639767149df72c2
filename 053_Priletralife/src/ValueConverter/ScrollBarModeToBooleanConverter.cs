/*
 * Maps the DevExpress ScrollBarMode to a flag and maps the flag back to TouchOverlap or Standard.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Xpf.Core;

namespace Priletra.life.ValueConverter
{
    /// <summary>
    /// Konvertiert das Dev-Exress ScrollBarMode-Enum in einen True/False-Wert. Jeder ScrollBarMode außer Standard ergibt dann True als RückgabeWert.
    /// </summary>
    [ValueConversion(typeof(ScrollBarMode), typeof(bool))]
    public class ScrollBarModeToBooleanConverter : IValueConverter
    {
        private static ScrollBarModeToBooleanConverter _Instance;

        private ScrollBarModeToBooleanConverter() { }

        public static ScrollBarModeToBooleanConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ScrollBarModeToBooleanConverter();
                }

                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing the enum to int compares the underlying values. The value must be a boxed
            // ScrollBarMode or int, because null or other types throw.
            return (int)value == (int)ScrollBarMode.Standard ? false : true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The round trip is lossy: any mode other than Standard comes back as TouchOverlap.
            return ((bool)value) ? ScrollBarMode.TouchOverlap : ScrollBarMode.Standard;
        }
    }
}
