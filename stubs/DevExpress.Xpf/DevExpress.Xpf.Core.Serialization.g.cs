// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Core.Serialization), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Core.Serialization
{
    public partial class AllowPropertyEventArgs : System.Windows.RoutedEventArgs
    {
        public bool Allow { get; set; }
        public System.Windows.DependencyProperty DependencyProperty { get; set; }
        public System.ComponentModel.PropertyDescriptor Property { get; set; }
    }
    public delegate void AllowPropertyEventHandler(object sender, AllowPropertyEventArgs e);
    public partial class BeforeLoadLayoutEventArgs : System.Windows.RoutedEventArgs
    {
        public bool Allow { get; set; }
        public string RestoredVersion { get; set; }
    }
    public delegate void BeforeLoadLayoutEventHandler(object sender, BeforeLoadLayoutEventArgs e);
    public partial class CustomGetSerializablePropertiesEventArgs : System.Windows.RoutedEventArgs
    {
        public void SetPropertySerializable(dynamic p0, object p1) { }
    }
    public delegate void CustomGetSerializablePropertiesEventHandler(object sender, CustomGetSerializablePropertiesEventArgs e);
    public partial class DXSerializable
    {
        public DXSerializable() { }
    }
    public partial class EndDeserializingEventArgs : System.Windows.RoutedEventArgs
    {
    }
    public delegate void EndDeserializingEventHandler(object sender, EndDeserializingEventArgs e);
    public partial class LayoutChangedEventArgs : System.EventArgs
    {
    }
    public partial class LayoutUpgradeEventArgs : System.Windows.RoutedEventArgs
    {
    }
    public delegate void LayoutUpgradeEventHandler(object sender, LayoutUpgradeEventArgs e);
    public partial class XtraPropertyInfoEventArgs : System.Windows.RoutedEventArgs
    {
        public dynamic DependencyProperty { get; set; }
        public dynamic Info { get; set; }
    }
    public delegate void XtraPropertyInfoEventHandler(object sender, XtraPropertyInfoEventArgs e);
}
