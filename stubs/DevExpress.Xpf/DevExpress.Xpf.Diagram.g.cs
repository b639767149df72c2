// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Diagram), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Diagram
{
    public partial class DiagramContentItem : DiagramItem
    {
        public object BackgroundId { get; set; }
        public object Content { get; set; }
        public object ContentTemplate { get; set; }
        public int Height { get; set; }
        public object ThemeStyleId { get; set; }
        public int Width { get; set; }
        protected virtual DiagramContentItemController CreateContentItemController() => new DiagramContentItemController(this);
    }
    public partial class DiagramDesignerControl : DiagramControl
    {
        public DiagramDesignerControl() { }
        public System.Collections.ObjectModel.ObservableCollection<global::DevExpress.Xpf.Bars.IControllerAction> Actions { get; } = new System.Collections.ObjectModel.ObservableCollection<global::DevExpress.Xpf.Bars.IControllerAction>();
    }
    public partial class DiagramShape : DiagramItem
    {
        protected virtual object CreateShapeController() { return default; }
    }
}

namespace DevExpress.Xpf.Diagram
{
    using global::DevExpress.Diagram.Core;
    using global::DevExpress.Diagram.Core.Layout;

    /// <summary>An item on a diagram: shape, content item or connector.</summary>
    public partial class DiagramItem : System.Windows.Controls.Control
    {
        public bool CanDelete { get; set; } = true;
        public bool CanMove { get; set; } = true;
        public bool CanResize { get; set; } = true;
        public bool CanRotate { get; set; } = true;
        public bool CanSelect { get; set; } = true;
    }
    public partial class DiagramConnector : DiagramItem
    {
        public ConnectorType Type { get; set; }
        public object ThemeStyleId { get; set; }
        public DiagramItem BeginItem { get; set; }
        public int BeginItemPointIndex { get; set; }
        public DiagramItem EndItem { get; set; }
        public int EndItemPointIndex { get; set; }
    }
    /// <summary>The registry of item types that a diagram can save and load.</summary>
    public partial class DiagramItemTypeRegistrator
    {
        readonly System.Collections.Generic.List<System.Type> types = new System.Collections.Generic.List<System.Type>();
        public void Register(System.Type itemType) { if (!types.Contains(itemType)) types.Add(itemType); }
    }
    public partial class DiagramCommands
    {
        public System.Windows.Input.ICommand FitToDrawing { get; set; }
    }
    public partial class DiagramControl
    {
        public static DiagramItemTypeRegistrator ItemTypeRegistrator { get; } = new DiagramItemTypeRegistrator();
        public event System.EventHandler<DiagramExceptionMessageEventArgs> ExceptionMessage;
        public event System.EventHandler<DiagramItemsChangedEventArgs> ItemsChanged;
        public event System.EventHandler<DiagramAddingNewItemEventArgs> AddingNewItem;
        public DiagramTheme Theme { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<string> SelectedStencils { get; } = new System.Collections.ObjectModel.ObservableCollection<string>();
        public bool ShowRulers { get; set; }
        public bool ShowGrid { get; set; }
        public bool ShowPageBreaks { get; set; }
        public CanvasSizeMode CanvasSizeMode { get; set; }
        public System.Collections.Generic.List<DiagramItem> Items { get; } = new System.Collections.Generic.List<DiagramItem>();
        public System.Collections.Generic.List<DiagramItem> SelectedItems { get; } = new System.Collections.Generic.List<DiagramItem>();
        public DiagramCommands Commands { get; } = new DiagramCommands();
        public bool HasChanges { get; set; }
        public void NewDocument() { Items.Clear(); SelectedItems.Clear(); HasChanges = false; }
        public void SelectItem(DiagramItem item) { SelectedItems.Clear(); SelectedItems.Add(item); }
        public void ApplyTreeLayout(TreeLayoutSettings settings) { }
        public void SaveDocument(System.IO.Stream stream) { }
        public void SaveDocument(string fileName) { }
        public void LoadDocument(System.IO.Stream stream) { }
        protected virtual DiagramShape CreateShape() { return new DiagramShape(); }
        protected virtual void OnItemInitializing(DiagramItemInitializingEventArgs e) { }
    }
    public partial class DiagramExceptionMessageEventArgs : System.EventArgs
    {
        public string Message { get; set; }
        public System.Exception Exception { get; set; }
        public bool Handled { get; set; }
    }
    public partial class DiagramItemInitializingEventArgs : System.EventArgs
    {
    }
    public partial class DiagramItemsChangedEventArgs : System.EventArgs
    {
    }
    public partial class DiagramAddingNewItemEventArgs : System.EventArgs
    {
    }
}

namespace DevExpress.Diagram.Core
{
    public enum CanvasSizeMode { None, AutoSize, Fill }
    public enum ConnectorType { Straight, Curved, RightAngle }
    /// <summary>A diagram theme, kept by name.</summary>
    public partial class DiagramTheme
    {
        public DiagramTheme(string name) { Name = name; }
        public string Name { get; }
    }
    public static partial class DiagramThemes
    {
        public static DiagramTheme Linear { get; } = new DiagramTheme("Linear");
    }
}

namespace DevExpress.Diagram.Core.Layout
{
    public enum LayoutDirection { TopToBottom, BottomToTop, LeftToRight, RightToLeft }
    public enum Alignment { Near, Center, Far }
    public partial class TreeLayoutSettings
    {
        public TreeLayoutSettings(double horizontalSpacing, double verticalSpacing, LayoutDirection direction, bool isCompact, Alignment alignment)
        {
            HorizontalSpacing = horizontalSpacing; VerticalSpacing = verticalSpacing; Direction = direction; IsCompact = isCompact; Alignment = alignment;
        }
        public double HorizontalSpacing { get; }
        public double VerticalSpacing { get; }
        public LayoutDirection Direction { get; }
        public bool IsCompact { get; }
        public Alignment Alignment { get; }
    }
}
