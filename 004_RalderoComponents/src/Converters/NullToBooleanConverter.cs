/*
 * Maps a binding value to true when it counts as empty and to false otherwise, and Invert swaps
 * the two results.
 */
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Raldero.Components.Converters
{
    [ValueConversion(typeof(object), typeof(bool))]
    public class NullToBooleanConverter : IValueConverter
    {
        public NullToBooleanConverter()
        {
        }

        private static NullToBooleanConverter _Instance;

        public static NullToBooleanConverter Instance => _Instance ?? (_Instance = new NullToBooleanConverter());

        private static NullToBooleanConverter _InstanceInvert;

        /// <summary>
        /// A second shared instance with Invert already set, for bindings that should be true when
        /// a value is present.
        /// </summary>
        public static NullToBooleanConverter InstanceInvert =>
            _InstanceInvert ?? (_InstanceInvert = new NullToBooleanConverter() {Invert = true});

        public bool Invert { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Empty means null, DBNull, an enum whose integer value is 0, a null-or-whitespace
            // string, or an enumerable with no items. An empty list or "  " gives true; "abc"
            // gives false.
            if (value != null && value != DBNull.Value
                              && (!(value is Enum) || System.Convert.ToInt32(value) != 0)
                              && (value.GetType() != typeof(string) || !string.IsNullOrWhiteSpace(value.ToString())))
            {
                var origin = value as IEnumerable;
                if (origin == null || origin.GetEnumerator().MoveNext())
                    return Invert ? true : false;
            }

            return Invert ? false : true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing leaves the source value untouched.
            return Binding.DoNothing;
        }
    }
}
