/*
 * Passes a bound value through as a double in both directions and exposes one lazily created
 * shared instance, together with a static slot that holds optional DpiScale information.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    public class ZoomDpiScalingConverter : IValueConverter
    {
        private static ZoomDpiScalingConverter _Instance;
        public static ZoomDpiScalingConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ZoomDpiScalingConverter();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// Static, so one value is shared by all users; null means no scaling info has been set.
        /// </summary>
        public static DpiScale? DpiScalingInfo { get; set; }

        public object Convert(object value,      // Wert an ein Zielformat anpassen
                              Type targetType,
                              object parameter,
                              System.Globalization.CultureInfo culture)
        {
            return System.Convert.ToDouble(value);
        }


        public object ConvertBack(object value,  // Wert an ein Ausgangsformat anpassen
                                  Type targetType,
                                  object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            return System.Convert.ToDouble(value);
        }
    }
}
