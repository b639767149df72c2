/*
 * Scales a double progress value by a fixed factor for display. ConvertBack always returns null,
 * so the binding works one way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(double), typeof(double))]
    public class BusyProgressConverter : IValueConverter
    {
        #region Singleton
        private BusyProgressConverter() { }

        private static BusyProgressConverter _Instance;

        /// <summary>
        /// Achtung: Nur für XAML clients da XAML ohne <x:prog/>
        /// </summary>
        public static BusyProgressConverter Instance => _Instance ?? (_Instance = new BusyProgressConverter());
        #endregion

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double d)
            {
                // For example, 50.0 becomes 90.0. A value that is not a double, including an int,
                // returns the int 0 rather than a double.
                return 1.8 * d;
            }

            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
