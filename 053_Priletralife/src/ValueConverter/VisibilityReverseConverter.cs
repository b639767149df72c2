/*
 * Turns a byte code into a Visibility, showing the element for 1 or 2 and collapsing it for any
 * other byte. The public constructor also lets XAML create its own instance besides the shared
 * one.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Priletra.life.ValueConverter {
    public class VisibilityReverseConverter : IValueConverter {
        private static VisibilityReverseConverter _Instance;
        public VisibilityReverseConverter() { }
        public static VisibilityReverseConverter Instance {
            get {
                if (_Instance == null) {
                    _Instance = new VisibilityReverseConverter();
                }
                return _Instance;
            }
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value == null) return null;
            // The value must be a boxed byte, because unboxing an int or an enum of another type
            // throws InvalidCastException.
            if ((byte)value == (byte)2 || (byte)value == (byte)1) {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return Binding.DoNothing;
        }
    }
}
