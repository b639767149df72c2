// Stand-in for DevExpress WPF 23.2, namespace DevExpress.Xpf.Docking (not served here). Plain,
// compile-only: layout items derive from ContentControl and keep the values set on them.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Docking
{
    public abstract partial class BaseLayoutItem : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register(nameof(Caption), typeof(object), typeof(BaseLayoutItem));

        public object Caption
        {
            get => GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }
    }

    public abstract partial class ContentItem : BaseLayoutItem
    {
    }

    public partial class LayoutPanel : ContentItem
    {
    }
}
