/*
 * Maps Visibility to bool and back for bindings through one shared instance. Convert gives true
 * only for Visible. ConvertBack gives Visible or Collapsed. A value of any other type gives null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class VisibilityToBooleanConverter : IValueConverter
    {
        private VisibilityToBooleanConverter()
        {
        }

        public static readonly VisibilityToBooleanConverter Instance = new VisibilityToBooleanConverter();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(Visibility))
                {
                    // Hidden and Collapsed both become false, so a round trip turns Hidden into
                    // Collapsed.
                    return ((Visibility)value) == Visibility.Visible;
                }
            }
            return null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value.GetType() == typeof(bool))
            {
                // False always maps to Collapsed, never to Hidden.
                return ((bool)value) == true ? Visibility.Visible : Visibility.Collapsed;
            }
            return null;
        }
    }
}
