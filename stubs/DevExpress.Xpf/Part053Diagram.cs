// Stand-in for DevExpress WPF Diagram (DevExpress.Xpf.Diagram, DevExpress.Diagram.Core), not served
// here. Plain and compile-only: the shape kinds, theme colours, shape controller and org-chart
// behaviour that Priletra.life's organisation chart shapes use; properties keep the value set.
namespace DevExpress.Diagram.Core
{
    /// <summary>A shape as its controller sees it.</summary>
    public interface IDiagramShape { }

    /// <summary>The geometry a shape is drawn with.</summary>
    public partial class ShapeDescription
    {
        public ShapeDescription(string id) { Id = id; }
        public string Id { get; }
    }

    public static partial class BasicShapes
    {
        public static ShapeDescription Rectangle { get; } = new ShapeDescription("Rectangle");
    }

    public enum DiagramThemeColorId { Black, White, Shape1, Shape2, Shape3, Shape4, Shape5, Shape6, Shape7 }

    /// <summary>Lists a shape's properties for the property panel.</summary>
    public partial class DiagramShapeController
    {
        public DiagramShapeController(IDiagramShape item) { Item = item; }
        public IDiagramShape Item { get; }
        protected virtual global::System.Collections.Generic.IEnumerable<global::System.ComponentModel.PropertyDescriptor> GetEditablePropertiesCore()
        {
            return global::System.Array.Empty<global::System.ComponentModel.PropertyDescriptor>();
        }
        protected virtual global::System.Collections.Generic.IEnumerable<global::System.ComponentModel.PropertyDescriptor> GetItemPropertiesCore()
        {
            return global::System.Array.Empty<global::System.ComponentModel.PropertyDescriptor>();
        }
    }
}

namespace DevExpress.Xpf.Diagram
{
    using global::DevExpress.Diagram.Core;

    /// <summary>Lists a content item's properties for the property panel.</summary>
    public partial class DiagramContentItemController
    {
        public DiagramContentItemController(DiagramContentItem item) { Item = item; }
        public DiagramContentItem Item { get; }
        protected virtual global::System.Collections.Generic.IEnumerable<global::System.ComponentModel.PropertyDescriptor> GetEditablePropertiesCore()
        {
            return global::System.Array.Empty<global::System.ComponentModel.PropertyDescriptor>();
        }
        protected virtual global::System.Collections.Generic.IEnumerable<global::System.ComponentModel.PropertyDescriptor> GetItemPropertiesCore()
        {
            return global::System.Array.Empty<global::System.ComponentModel.PropertyDescriptor>();
        }
    }

    public partial class DiagramShape : IDiagramShape
    {
        public ShapeDescription Shape { get; set; } = BasicShapes.Rectangle;
        public DiagramThemeColorId BackgroundId { get; set; }
    }

    /// <summary>Builds an org chart from a list; the chart is rebuilt when it is attached again.</summary>
    public class DiagramOrgChartBehavior : global::System.Windows.DependencyObject
    {
        public static readonly global::System.Windows.DependencyProperty ItemsSourceProperty =
            global::System.Windows.DependencyProperty.Register("ItemsSource", typeof(object), typeof(DiagramOrgChartBehavior), new global::System.Windows.PropertyMetadata(null));

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        protected virtual void OnAttached() { }
    }
}
