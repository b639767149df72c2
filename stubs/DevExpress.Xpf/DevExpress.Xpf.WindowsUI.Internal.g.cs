// Stand-in for DevExpress.Xpf (DevExpress.Xpf.WindowsUI.Internal), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.WindowsUI.Internal
{
    public partial interface IGlyphElement
    {
    }
    public partial interface ISelectable
    {
        // the selected/unselected action runs on the item itself, so implementers add nothing
        void Do(global::System.Action<dynamic> p0) => p0(this);
        bool IsSelected { get; set; }
    }
    public partial interface ISupportOwner<T>
    {
    }
    public partial interface ISupportStandaloneSelection
    {
    }
    public partial class TemplatedCollectionWithOwner<T1, T2> : TemplatedCollection<T1>
    {
        public TemplatedCollectionWithOwner(T2 owner, global::System.Func<object, T1> defaultItemContainerGenerator) { }
        public TemplatedCollectionWithOwner() { }
        public void SetItemsSourceCore(object p0) { }
    }
    public partial class TemplatedCollection<T> : global::System.Collections.ObjectModel.ObservableCollection<T>
    {
        public dynamic ContainerFromItem(object p0) {  return default; }
        public object ItemFromContainer(global::DevExpress.Xpf.WindowsUI.IHamburgerMenuItem p0) {  return default; }
    }
}
