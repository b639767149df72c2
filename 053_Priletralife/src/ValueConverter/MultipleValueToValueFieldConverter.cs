/*
 * Passes the values of a multi-binding through as one array, so several bound values reach a
 * single target property. The way back returns null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    /// <summary>
    /// Converter vom einzelnen Werten in IEnumerable.
    /// </summary>
    public class MultipleValueToValueFieldConverter : IMultiValueConverter
    {
        private static MultipleValueToValueFieldConverter _Instance;
        private MultipleValueToValueFieldConverter()
        {
        }

        public static MultipleValueToValueFieldConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new MultipleValueToValueFieldConverter();
                }

                return _Instance;
            }
        }


        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
                // Array.Clone makes a new array that holds the same element references, so the
                // elements themselves are not copied.
                return value.Clone();
        }

        

        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
