/*
 * Gives true for empty values, the exact inverse of DbNullToBooleanConverter: null, DBNull, a
 * string that trims to empty, or a sequence with no first element. ConvertBack returns null.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(object), typeof(bool))]
    public class DbNullToBooleanReverseConverter : IValueConverter
    {
        private DbNullToBooleanReverseConverter() { }

        public static readonly DbNullToBooleanReverseConverter Instance = new DbNullToBooleanReverseConverter();

        /// <summary>
        /// A non-empty collection gives false, and so does any other object such as 0 or false:
        /// zero and false count as content here, not as empty.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            (value == null || value == DBNull.Value || value.GetType() == typeof(string) && value.ToString().Trim() == string.Empty
            || value is IEnumerable e && !e.GetEnumerator().MoveNext()) ? true : false;
        

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
