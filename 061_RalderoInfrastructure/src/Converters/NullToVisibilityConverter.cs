/*
 * Maps an empty bound value to Hidden or Collapsed and any other value to Visible, and Invert
 * swaps the two outcomes. Null, DBNull, whitespace-only strings and sequences with no first
 * element all count as empty.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Data;

namespace Raldero.Infrastructure.Converters
{
    [ValueConversion(typeof(object), typeof(Visibility))]
    public class NullToVisibilityConverter : IValueConverter
    {
        private static NullToVisibilityConverter _Instance;

        /// <summary>
        /// The constructor is public, so separate instances can carry their own Invert and
        /// UseHiddenInstedOfCollapsed settings, while a change to the properties of Instance
        /// affects every binding that uses it.
        /// </summary>
        public NullToVisibilityConverter()
        {

        }

        public static NullToVisibilityConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new NullToVisibilityConverter();
                }
                return _Instance;
            }
        }

        public bool Invert { get; set; }

        public bool UseHiddenInstedOfCollapsed { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A sequence is tested for emptiness with one MoveNext on a fresh enumerator, which
            // runs a lazy sequence only up to its first element.
            if ((value == null || value == DBNull.Value) ||
                (value.GetType() == typeof(string) && string.IsNullOrWhiteSpace(value.ToString())) ||
                (value is IEnumerable && !((IEnumerable)value).GetEnumerator().MoveNext()))
            {
                return Invert ? Visibility.Visible : (UseHiddenInstedOfCollapsed ? Visibility.Hidden : Visibility.Collapsed);
            }
            else
            {
                return Invert ? (UseHiddenInstedOfCollapsed ? Visibility.Hidden : Visibility.Collapsed) : Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("NullToVisibilityConverter does not support ConvertBack.");
        }
    }
}
