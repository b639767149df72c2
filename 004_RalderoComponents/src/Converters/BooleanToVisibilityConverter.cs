/*
 * Turns a bool binding value into a Visibility and back. Because the class is its own markup
 * extension, XAML can create it inline with Inverse and UseHidden set on the spot.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Raldero.Components.Converters
{
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    public class BooleanToVisibilityConverter : MarkupExtension, IValueConverter
    {
        public bool Inverse { get; set; }
        public bool UseHidden { get; set; }

        /// <summary>
        /// Returns this object itself, so each inline XAML use gets its own configured converter.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool boolValue;

            // Anything other than a bool, including null, yields UnsetValue, so the binding uses
            // its fallback or default value.
            if (value is bool b)
                boolValue = b;
            else
                return DependencyProperty.UnsetValue;

            boolValue = Inverse ? !boolValue : boolValue;

            if (boolValue)
                return Visibility.Visible;
            else
                return UseHidden ? Visibility.Hidden : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility visibility;

            if (value is Visibility v)
                visibility = v;
            else
                return DependencyProperty.UnsetValue;

            // Only Visible maps to true; Hidden and Collapsed both become false before Inverse is
            // applied.
            var returnValue = visibility == Visibility.Visible;

            return Inverse ? !returnValue : returnValue;
        }
    }
}
