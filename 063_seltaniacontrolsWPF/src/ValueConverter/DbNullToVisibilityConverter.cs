/*
 * Maps empty values to a hidden state and everything else to Visible, using the same emptiness
 * test as the other DbNull converters. The converter parameter picks between Hidden and Collapsed,
 * and ConvertBack returns null.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(object), typeof(Visibility))]
    public class DbNullToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// The constructor is public, so separate instances can be created besides the shared
        /// Instance.
        /// </summary>
        public DbNullToVisibilityConverter() { }

        public static readonly DbNullToVisibilityConverter Instance = new DbNullToVisibilityConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((value == null || value == DBNull.Value || value.GetType() == typeof(string) && value.ToString().Trim() == string.Empty
                || value is IEnumerable e && !e.GetEnumerator().MoveNext()))
            {
                // Only the text "hidden", trimmed and in any case, selects Hidden. Any other
                // parameter, or none, gives Collapsed.
                return parameter != null && parameter.ToString().Trim().ToLower() == "hidden" ? Visibility.Hidden : Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
