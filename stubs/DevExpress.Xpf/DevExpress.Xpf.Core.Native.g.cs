// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Core.Native), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Core.Native
{
    public static partial class CommonThemeHelper
    {
        public static event System.EventHandler ApplicationThemeChanged;
        public static event System.EventHandler ApplicationThemeChangedWeakEvent;
        public static string ActualApplicationThemeName { get; set; }
    }
    public static partial class DefaultStyleKeyRegistrator
    {
        /// <summary>Records that the type's default style is looked up under its own type key.</summary>
        public static void Register(System.Type type) => Registered.Add(type);
        private static readonly System.Collections.Generic.HashSet<System.Type> Registered = new();
    }
    public partial class FrameworkRenderElementContext : object
    {
    }
    public static partial class LayoutHelper
    {
        public static System.Windows.FrameworkElement FindElementByName(this System.Windows.FrameworkElement root, string name) { return default; }
        public static TM FindParentObject<TM>(object p0) where TM : class {  return default; }
        public static void ForEachElement(object p0, global::System.Action<dynamic> p1) { }
        public static global::System.Collections.Generic.IEnumerable<System.Windows.DependencyObject> VisualParents(this System.Windows.DependencyObject node, bool includeStartNode)
        {
            for (var current = includeStartNode ? node : System.Windows.Media.VisualTreeHelper.GetParent(node); current != null; current = System.Windows.Media.VisualTreeHelper.GetParent(current))
                yield return current;
        }
    }
    public partial class RenderTemplate : object
    {
    }
    public partial class RenderTemplateSelector
    {
        public virtual global::DevExpress.Xpf.Core.Native.RenderTemplate SelectTemplate(System.Windows.FrameworkElement chrome, global::DevExpress.Xpf.Core.Native.FrameworkRenderElementContext context, object content) { return default; }
    }
}
