// Stand-in for DevExpress WPF (grid, editors, bars, docking), not served here. Plain and compile-only:
// the members 053's page XAML sets (grid columns made from the items, a combo box's value member,
// a bar sub-item's child items, a layout panel's width).
namespace DevExpress.Xpf.Grid
{
    public enum AutoGenerateColumnsMode { None, AddNew, KeepOld, RemoveOld }

    public partial class GridControl
    {
        public AutoGenerateColumnsMode AutoGenerateColumns { get; set; }
        public event System.EventHandler<ItemsSourceChangedEventArgs> ItemsSourceChanged;
    }

    public class ItemsSourceChangedEventArgs : System.EventArgs
    {
        public object OldItemsSource { get; set; }
        public object NewItemsSource { get; set; }
    }
}

namespace DevExpress.Xpf.Editors
{
    public partial class ComboBoxEdit
    {
        public string ValueMember { get; set; }
        /// <summary>The editor's request for an item filter while the user types; views bind it by EventToCommand. This plain stand-in has no typing popup and does not raise it.</summary>
        public event System.EventHandler<global::DevExpress.Data.SubstituteDisplayFilterEventArgs> SubstituteDisplayFilter;
    }
}

namespace DevExpress.Xpf.Bars
{
    [System.Windows.Markup.ContentProperty("Items")]
    public partial class BarSubItem
    {
    }
}

namespace DevExpress.Xpf.Docking
{
    public abstract partial class BaseLayoutItem
    {
        public System.Windows.GridLength ItemWidth
        {
            get => (System.Windows.GridLength)GetValue(ItemWidthProperty);
            set => SetValue(ItemWidthProperty, value);
        }
        public bool ShowCaption { get; set; } = true;
    }
}

namespace DevExpress.Xpf.Editors.DateNavigator
{
    public partial class DateNavigator
    {
        /// <summary>How the navigator looks and which control it steers.</summary>
        public DateNavigatorStyleSettings StyleSettings { get; set; }
    }
}

namespace DevExpress.Xpf.Scheduling
{
    /// <summary>A date navigator that shows and sets the dates of a scheduler.</summary>
    public partial class SchedulerDateNavigatorStyleSettings : global::DevExpress.Xpf.Editors.DateNavigator.DateNavigatorStyleSettings
    {
        public static readonly System.Windows.DependencyProperty SchedulerProperty = System.Windows.DependencyProperty.Register("Scheduler", typeof(SchedulerControl), typeof(SchedulerDateNavigatorStyleSettings));
        public SchedulerControl Scheduler { get => (SchedulerControl)GetValue(SchedulerProperty); set => SetValue(SchedulerProperty, value); }
    }
}

// the members more of 053's page XAML sets: grid selection and grouping, the table view's row and cell
// events, bar and menu items, combo box items, docking captions, dialog window settings.
namespace DevExpress.Xpf.Grid
{
    public partial class DataControlBase
    {
        public static readonly System.Windows.DependencyProperty SelectionModeProperty = System.Windows.DependencyProperty.Register("SelectionMode", typeof(MultiSelectMode), typeof(DataControlBase));
        public MultiSelectMode SelectionMode { get => (MultiSelectMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public bool AllowLiveDataShaping { get; set; }
        public bool EnableSmartColumnsGeneration { get; set; }
        public bool IsSynchronizedWithCurrentItem { get; set; }
        public bool ShowLoadingPanel { get; set; }
    }
    [System.Windows.Markup.ContentProperty("Columns")]
    public partial class GridControl
    {
        public bool AutoExpandAllGroups { get; set; }
    }
    public partial class TableView
    {
        public event System.EventHandler<InitNewRowEventArgs> InitNewRow;
        public event System.EventHandler<GridRowValidationEventArgs> ValidateRow;
        public event System.EventHandler<GridCellValidationEventArgs> ValidateCell;
        public event System.EventHandler<EditFormShowingEventArgs> EditFormShowing;
        public event System.EventHandler<RowEditStartedEventArgs> RowEditStarted;
        public event System.EventHandler<RowEditFinishedEventArgs> RowEditFinished;
        public event System.EventHandler<CellValueChangedEventArgs> CellValueChanging;
        public event System.EventHandler<CellValueChangedEventArgs> CellValueChanged;
    }
}

namespace DevExpress.Xpf.Bars
{
    [System.Windows.Markup.ContentProperty("Items")]
    public partial class Bar
    {
        public System.Collections.ObjectModel.ObservableCollection<BarItem> Items { get; } = new System.Collections.ObjectModel.ObservableCollection<BarItem>();
    }
    [System.Windows.Markup.ContentProperty("Items")]
    public partial class BarContainerControl
    {
        public System.Collections.ObjectModel.ObservableCollection<object> Items { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();
    }
    public partial class PopupMenu
    {
        public event System.ComponentModel.CancelEventHandler Opening;
    }
}

namespace DevExpress.Xpf.Editors
{
    [System.Windows.Markup.ContentProperty("Items")]
    public partial class ComboBoxEdit
    {
    }
    /// <summary>An item written into a combo box's XAML: what it shows and the value it stands for (Tag).</summary>
    public partial class ComboBoxEditItem : System.Windows.Controls.ListBoxItem
    {
    }
}

namespace DevExpress.Xpf.Docking
{
    public abstract partial class BaseLayoutItem
    {
        public bool ShowCloseButton
        {
            get => (bool)GetValue(ShowCloseButtonProperty);
            set => SetValue(ShowCloseButtonProperty, value);
        }
        public object TabCaption { get; set; }
        public bool ShowMaximizeButton { get; set; }
    }
}

namespace DevExpress.Xpf.Core
{
    public partial class DialogService
    {
        public System.Windows.WindowStartupLocation DialogWindowStartupLocation { get; set; }
        public System.Windows.Style DialogStyle { get; set; }
    }
}

namespace DevExpress.Xpf.Spreadsheet
{
    public partial class SpreadsheetControl
    {
        public event System.EventHandler DocumentLoaded;
        public event System.EventHandler<ActiveSheetChangedEventArgs> ActiveSheetChanged;
        public event System.EventHandler SelectionChanged;
        public static readonly System.Windows.DependencyProperty SelectionProperty = System.Windows.DependencyProperty.Register("Selection", typeof(object), typeof(SpreadsheetControl));
        public object Selection { get => GetValue(SelectionProperty); set => SetValue(SelectionProperty, value); }
        public static readonly System.Windows.DependencyProperty DocumentSourceProperty = System.Windows.DependencyProperty.Register("DocumentSource", typeof(object), typeof(SpreadsheetControl));
        public object DocumentSource { get => GetValue(DocumentSourceProperty); set => SetValue(DocumentSourceProperty, value); }
    }
}

namespace DevExpress.Xpf.Core.ServerMode
{
    /// <summary>A grid's data source over a query; the stand-in hands the query on as its data.</summary>
    public partial class EntityInstantFeedbackDataSource : System.Windows.Controls.Control
    {
        public System.Linq.IQueryable QueryableSource { get; set; }
        public object Data => QueryableSource;
        public System.Windows.Input.ICommand DisposeCommand => new global::DevExpress.Mvvm.DelegateCommand(() => QueryableSource = null);
    }
}

namespace DevExpress.Xpf.Core
{
    public partial class DxScrollBar : System.Windows.Controls.Primitives.ScrollBar
    {
    }
}

namespace DevExpress.Xpf.Grid
{
    public partial class DataViewBase
    {
        public bool AllowEditing { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool UseLightweightTemplates { get; set; }
        public object NavigationStyle { get; set; }
    }
    public partial class TableView
    {
        public bool AutoWidth { get; set; }
        public bool ShowFixedTotalSummary { get; set; }
        public static readonly System.Windows.DependencyProperty RowDetailsTemplateSelectorProperty = System.Windows.DependencyProperty.Register("RowDetailsTemplateSelector", typeof(System.Windows.Controls.DataTemplateSelector), typeof(TableView));
        public System.Windows.Controls.DataTemplateSelector RowDetailsTemplateSelector { get => (System.Windows.Controls.DataTemplateSelector)GetValue(RowDetailsTemplateSelectorProperty); set => SetValue(RowDetailsTemplateSelectorProperty, value); }
    }
    public partial class TreeListView
    {
        public string ExpandStateFieldName { get; set; }
    }
    public partial class ColumnBase
    {
        public bool IsSmart { get; set; }
        // the template of a column's cells (the document creator's input and choice columns)
        public static readonly System.Windows.DependencyProperty CellTemplateProperty = System.Windows.DependencyProperty.Register("CellTemplate", typeof(System.Windows.DataTemplate), typeof(ColumnBase));
        public System.Windows.DataTemplate CellTemplate { get => (System.Windows.DataTemplate)GetValue(CellTemplateProperty); set => SetValue(CellTemplateProperty, value); }
    }
    public partial class GridColumn
    {
        public static readonly System.Windows.DependencyProperty UnboundTypeProperty = System.Windows.DependencyProperty.Register("UnboundType", typeof(global::DevExpress.Data.UnboundColumnType), typeof(GridColumn));
    }
}

namespace DevExpress.Xpf.Ribbon
{
    public partial class RibbonStatusBarControl
    {
        public System.Collections.ObjectModel.ObservableCollection<object> LeftItems { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();
        public System.Collections.ObjectModel.ObservableCollection<object> RightItems { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();
    }
    public partial class RibbonControl
    {
        public System.Collections.ObjectModel.ObservableCollection<object> RibbonHeaderContent { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();
    }
}

namespace DevExpress.Xpf.Charts
{
    public partial class ChartControl
    {
        public static readonly System.Windows.DependencyProperty DataSourceProperty = System.Windows.DependencyProperty.Register("DataSource", typeof(object), typeof(ChartControl));
        public object DataSource { get => GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public bool CrosshairEnabled { get; set; } = true;
    }
}

namespace DevExpress.Xpf.PdfViewer
{
    public delegate void SelectionEventHandler(System.Windows.DependencyObject d, SelectionEventArgs e);
    public delegate void PdfEditorEventHandler(System.Windows.DependencyObject d, PdfEditorEventArgs e);
    public delegate void PdfShowingEditorEventHandler(System.Windows.DependencyObject d, PdfShowingEditorEventArgs e);
    public delegate void DocumentClosingEventHandler(System.Windows.DependencyObject d, DocumentClosingEventArgs e);
    public partial class PdfViewerControl
    {
        public event System.EventHandler<ExceptionMessageEventArgs> ExceptionMessage;
        public event System.Windows.RoutedEventHandler DocumentLoaded;
        public event DocumentClosingEventHandler DocumentClosing;
        public event SelectionEventHandler SelectionEnded;
        public event PdfShowingEditorEventHandler ShowingEditor;
        public event PdfEditorEventHandler HiddenEditor;
    }
}

namespace DevExpress.Xpf.Charts
{
    public enum ScaleType { Auto, Qualitative, Numerical, DateTime }
    public partial class ChartControl
    {
        public global::System.Collections.ObjectModel.ObservableCollection<Title> Titles { get; } = new();
    }
    public partial class Title : System.Windows.Controls.ContentControl
    {
        public System.Windows.Controls.Dock Dock { get; set; }
    }
    public partial class XYDiagram2D : Diagram
    {
        public AxisY2D AxisY { get; set; }
    }
    public partial class AxisY2D : System.Windows.FrameworkElement
    {
        public bool Visible { get; set; } = true;
    }
    public partial class Series
    {
        public string DisplayName { get; set; }
        public bool ShowInLegend { get; set; } = true;
        public ScaleType ValueScaleType { get; set; }
        public bool LabelsVisibility { get; set; }
        public System.Windows.Media.Brush Brush { get; set; }
    }
    public partial class BarSideBySideSeries2D : Series
    {
        public double BarWidth { get; set; } = 0.6;
        public Bar2DGrowUpAnimation PointAnimation { get; set; }
    }
    public partial class Bar2DGrowUpAnimation
    {
        public System.TimeSpan BeginTime { get; set; }
        public System.TimeSpan Duration { get; set; }
    }
}

namespace DevExpress.Xpf.Grid
{
    // how a tree list finds the children of a node: a key/parent field pair, a selector, or templates
    public enum TreeDerivationMode { Selfreference, ChildNodesSelector, HierarchicalDataTemplate }

    public partial class TreeListView
    {
        public TreeDerivationMode TreeDerivationMode { get; set; }
        public IChildNodesSelector ChildNodesSelector { get; set; }
    }

    // drag and drop of rows within a view (raised by the view while a row is dragged)
    public delegate void DragRecordOverEventHandler(object sender, global::DevExpress.Xpf.Core.DragRecordOverEventArgs e);
    public delegate void StartRecordDragEventHandler(object sender, global::DevExpress.Xpf.Core.StartRecordDragEventArgs e);

    public partial class DataViewBase
    {
        public event DragRecordOverEventHandler DragRecordOver;
        public event StartRecordDragEventHandler StartRecordDrag;
    }
}

namespace DevExpress.Xpf.Core.FilteringUI
{
    public partial class FilterBehavior
    {
        // the filter the editor shows and ApplyFilter writes back
        public static readonly System.Windows.DependencyProperty FilterCriteriaProperty = System.Windows.DependencyProperty.Register(
            "FilterCriteria", typeof(global::DevExpress.Data.Filtering.CriteriaOperator), typeof(FilterBehavior),
            new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public global::DevExpress.Data.Filtering.CriteriaOperator FilterCriteria
        {
            get => (global::DevExpress.Data.Filtering.CriteriaOperator)GetValue(FilterCriteriaProperty);
            set => SetValue(FilterCriteriaProperty, value);
        }
    }
}

namespace DevExpress.Xpf.Grid
{
    // a column of a tree list: the field of the nodes it shows
    public partial class TreeListColumn : ColumnBase
    {
        public object Header { get; set; }
    }

    public partial class TreeListControl
    {
        public global::System.Collections.ObjectModel.ObservableCollection<TreeListColumn> Columns { get; } = new();
    }
}
