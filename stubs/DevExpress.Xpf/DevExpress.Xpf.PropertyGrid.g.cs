// Stand-in for DevExpress.Xpf (DevExpress.Xpf.PropertyGrid), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.PropertyGrid
{
    public partial class CellValueChangedEventArgs : System.Windows.RoutedEventArgs
    {
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public partial class PropertyGridControl : System.Windows.Controls.Control
    {
        public static readonly System.Windows.DependencyProperty SelectedObjectProperty = System.Windows.DependencyProperty.Register("SelectedObject", typeof(object), typeof(PropertyGridControl));
        public object SelectedObject { get => GetValue(SelectedObjectProperty); set => SetValue(SelectedObjectProperty, value); }
        public event CellValueChangedEventHandler CellValueChanged;
        public void PostEditor() { }
    }
    public partial class PropertyDefinition : System.Windows.FrameworkElement
    {
    }
    public partial class RowData : System.Windows.DependencyObject
    {
        public PropertyDefinition Definition { get; set; }
    }
    public partial class PropertyDefinitionDescriptor
    {
        public System.ComponentModel.PropertyDescriptor PropertyDescriptor { get; set; }
    }
}
