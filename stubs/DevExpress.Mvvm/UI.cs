// Stand-in for DevExpress.Mvvm.UI, not served here: the markup extensions and converters that the
// parts use, doing the conversion their names say.
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Mvvm.UI
{
    public partial class BooleanToVisibilityConverter : IValueConverter
    {
        public bool Inverse { get; set; }
        public bool HiddenInsteadOfCollapsed { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool flag = value is bool b && b;
            if (Inverse) flag = !flag;
            return flag ? Visibility.Visible : HiddenInsteadOfCollapsed ? Visibility.Hidden : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool flag = value is Visibility v && v == Visibility.Visible;
            return Inverse ? !flag : flag;
        }
    }

    public partial class BooleanToVisibilityConverterExtension : MarkupExtension
    {
        public bool Inverse { get; set; }
        public bool HiddenInsteadOfCollapsed { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider) =>
            new BooleanToVisibilityConverter { Inverse = Inverse, HiddenInsteadOfCollapsed = HiddenInsteadOfCollapsed };
    }
}

namespace DevExpress.Mvvm.UI
{
    using System.Windows.Media;

    /// <summary>Walks the visual tree upwards or downwards from an element.</summary>
    public static partial class LayoutTreeHelper
    {
        public static IEnumerable<DependencyObject> GetVisualParents(DependencyObject child, DependencyObject stopNode = null)
        {
            for (DependencyObject parent = VisualTreeHelper.GetParent(child); parent != null && parent != stopNode; parent = VisualTreeHelper.GetParent(parent))
                yield return parent;
        }

        public static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject parent)
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                yield return child;
                foreach (DependencyObject grandChild in GetVisualChildren(child))
                    yield return grandChild;
            }
        }
    }
}
