/*
 * Shows an element when its bound value has content and hides it otherwise. Invert swaps the two
 * results, and UseHiddenInsteadOfCollapsed picks Hidden, which keeps the layout space, over
 * Collapsed.
 */
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Raldero.Components.Converters
{
    [ValueConversion(typeof(object), typeof(Visibility))]
    public class NullToVisibilityConverter : IValueConverter
    {
        public NullToVisibilityConverter()
        {
        }

        private static NullToVisibilityConverter _Instance;

        public static NullToVisibilityConverter Instance => _Instance ?? (_Instance = new NullToVisibilityConverter());

        private static NullToVisibilityConverter _InstanceInvert;

        public static NullToVisibilityConverter InstanceInvert =>
            _InstanceInvert ?? (_InstanceInvert = new NullToVisibilityConverter() { Invert = true });

        public bool Invert { get; set; }

        public bool UseHiddenInsteadOfCollapsed { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var visibilityHiddenOrCollapsed = UseHiddenInsteadOfCollapsed ? Visibility.Hidden : Visibility.Collapsed;
            var visibilityVisible = Visibility.Visible;

            // Empty here means null, DBNull, a null-or-whitespace string, or an enumerable with no
            // items. Unlike NullToBooleanConverter, an enum with value 0 counts as present.
            if (value != null && value != DBNull.Value
                              && (value.GetType() != typeof(string) || !string.IsNullOrWhiteSpace(value.ToString())))
            {
                var origin = value as IEnumerable;

                // Only the first element is requested, so a long collection is not walked. An
                // empty list gives Collapsed and a one-item list gives Visible.
                if (origin == null || origin.GetEnumerator().MoveNext())
                    return Invert ? visibilityHiddenOrCollapsed : visibilityVisible;
            }

            return Invert ? visibilityVisible : visibilityHiddenOrCollapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
