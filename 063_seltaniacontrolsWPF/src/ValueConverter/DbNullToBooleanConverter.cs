/*
 * Gives true when a value has content, and false when it is null, DBNull, a blank string or an
 * empty sequence. ConvertBack returns null.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(object), typeof(bool))]
    public class DbNullToBooleanConverter : IValueConverter
    {
        private DbNullToBooleanConverter() { }

        public static readonly DbNullToBooleanConverter Instance = new DbNullToBooleanConverter();

        /// <summary>
        /// A string of spaces such as "  " trims to empty and gives false. A collection is checked
        /// with a single MoveNext, so [] gives false and [0] gives true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            !(value == null || value == DBNull.Value || value.GetType() == typeof(string) && value.ToString().Trim() == string.Empty)
            && !(value is IEnumerable e && !e.GetEnumerator().MoveNext());

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
