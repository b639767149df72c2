/*
 * Reverses DbNullToVisibilityConverter: empty values (null, DBNull, blank strings, empty
 * sequences) are shown, and values with content are collapsed. No parameter is read, so the hidden
 * state is always Collapsed. ConvertBack returns null.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(object), typeof(Visibility))]
    public class DbNullToVisibilityReverseConverter : IValueConverter
    {
        private DbNullToVisibilityReverseConverter() { }

        public static readonly DbNullToVisibilityReverseConverter Instance = new DbNullToVisibilityReverseConverter();

        /// <summary>
        /// For example, "" and an empty list give Visible, while "abc" or 0 give Collapsed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            !(value == null || value == DBNull.Value || value.GetType() == typeof(string) && value.ToString().Trim() == string.Empty)
            && !(value is IEnumerable e && !e.GetEnumerator().MoveNext()) ? Visibility.Collapsed : Visibility.Visible;
        

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
