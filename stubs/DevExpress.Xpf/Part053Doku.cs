// Stand-in for DevExpress WPF (windowsui navigation, editors), not served here. Plain and compile-only: the members
// that Priletra.life's documentation, goal, deadline and time-tracking views set.
// - PopupBaseEdit.PopupContentTemplate: the popup's content (the goal assignment editors' lists).
// - LookUpEdit.ItemsSource/DisplayMember/ValueMember: the choices of the services lists' group and provider filters.
namespace DevExpress.Xpf.Editors
{
    public partial class PopupBaseEdit
    {
        public static readonly System.Windows.DependencyProperty PopupContentTemplateProperty = System.Windows.DependencyProperty.Register("PopupContentTemplate", typeof(System.Windows.Controls.ControlTemplate), typeof(PopupBaseEdit));
        public System.Windows.Controls.ControlTemplate PopupContentTemplate { get => (System.Windows.Controls.ControlTemplate)GetValue(PopupContentTemplateProperty); set => SetValue(PopupContentTemplateProperty, value); }
    }
}

namespace DevExpress.Xpf.Grid.LookUp
{
    public partial class LookUpEdit
    {
        public static readonly System.Windows.DependencyProperty ItemsSourceProperty = System.Windows.DependencyProperty.Register("ItemsSource", typeof(object), typeof(LookUpEdit));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
    }
}
