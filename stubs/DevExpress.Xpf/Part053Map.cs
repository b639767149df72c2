// Stand-in for DevExpress WPF Map (DevExpress.Xpf.Map), not served here. Plain and compile-only: the
// attribute of a map item that Priletra.life's statistics map adds to its country shapes.
namespace DevExpress.Xpf.Map
{
    public partial class MapItemAttribute
    {
        public string Name { get; set; }
        public global::System.Type Type { get; set; }
        public object Value { get; set; }
    }
}
