// Stand-in for DevExpress WPF 23.2, namespace DevExpress.Xpf.Editors (not served here). Plain,
// compile-only: editors derive from the WPF class they stand for and keep the values set on them.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Editors
{
    public class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BaseEdit),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        /// <summary>The editor that is the element itself or holds it among its ancestors, else null.</summary>
        public static BaseEdit GetOwnerEdit(DependencyObject d)
        {
            for (DependencyObject current = d; current != null;
                 current = (current is Visual ? VisualTreeHelper.GetParent(current) : null) ?? LogicalTreeHelper.GetParent(current))
                if (current is BaseEdit edit)
                    return edit;
            return null;
        }
    }
}
