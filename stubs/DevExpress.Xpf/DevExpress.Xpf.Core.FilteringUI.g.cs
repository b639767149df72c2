// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Core.FilteringUI), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Core.FilteringUI
{
    public partial class FilterBehavior : DevExpress.Mvvm.UI.Interactivity.Behavior<System.Windows.FrameworkElement>
    {
        public dynamic AssociatedObject { get; set; }
        public dynamic Fields { get; set; }
        public dynamic ItemsSource { get; set; }
        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }
    }
    public partial class FilterEditorControl : System.Windows.Controls.Control
    {
        public event System.EventHandler<global::DevExpress.Xpf.Core.FilteringUI.QueryFieldsEventArgs> QueryFields;
        public event System.EventHandler<global::DevExpress.Xpf.Core.FilteringUI.FilterEditorQueryOperatorsEventArgs> QueryOperators;
        public void ApplyFilter() { }
    }
    public partial class FieldItem
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<global::DevExpress.Xpf.Core.FilteringUI.FieldItem> Children { get; } = new System.Collections.ObjectModel.ObservableCollection<global::DevExpress.Xpf.Core.FilteringUI.FieldItem>();
    }
    public partial class QueryFieldsEventArgs : System.EventArgs
    {
        public System.Collections.ObjectModel.ObservableCollection<global::DevExpress.Xpf.Core.FilteringUI.FieldItem> Fields { get; } = new System.Collections.ObjectModel.ObservableCollection<global::DevExpress.Xpf.Core.FilteringUI.FieldItem>();
    }
    public partial class FilterEditorQueryOperatorsEventArgs : System.EventArgs
    {
        public string FieldName { get; set; }
    }
    public partial class FilterEditorOperatorItem
    {
        public FilterEditorOperatorItem(object p0, object p1) { }
        public FilterEditorOperatorItem() { }
    }
    public partial class FilterField
    {
        public FilterField() { }
        public string Caption { get; set; }
        public dynamic EditSettings { get; set; }
        public string FieldName { get; set; }
    }
}

namespace DevExpress.Xpf.Core.FilteringUI
{
    public enum FilterEditorOperatorType { BinaryNullCheck, BinaryNotNullCheck, BinaryContainsCheck, BinaryNotContainsCheck }
}
