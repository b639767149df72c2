// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Grid), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing unless their comment says what they do.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Grid
{
    /// <summary>A grid's search box.</summary>
    public partial class GridSearchControl : global::DevExpress.Xpf.Editors.SearchControl
    {
    }
    public partial class FormatConditionBase : System.Windows.DependencyObject
    {
        public string FieldName { get; set; }
    }
    public partial class FormatConditionCollection : global::System.Collections.ObjectModel.ObservableCollection<FormatConditionBase>
    {
    }
    public enum AutoFilterCondition {  }
    public partial class BandBase : System.Windows.FrameworkContentElement
    {
    }
    public partial class BandsLayoutBase : System.Windows.FrameworkContentElement
    {
    }
    public partial class CanSelectCellEventArgs : System.EventArgs
    {
    }
    public partial class GridCard : System.Windows.Controls.Control
    {
    }
    public partial class CardData
    {
        public object Row { get; set; }
    }
    public partial class CardView : DataViewBase
    {
        public dynamic GetRowElementByMouseEventArgs(object p0) {  return default; }
        public bool PrintAutoCardWidth { get; set; }
        public CardViewHitInfo CalcHitInfo(System.Windows.Point p0) { return new CardViewHitInfo(); }
    }
    public partial class CardViewHitInfo
    {
        public bool InRow { get; set; }
        public int RowHandle { get; set; }
    }
    public partial class ClipboardCopyMode
    {
        public static object IncludeHeader { get; set; }
    }
    public partial class ColumnBase : System.Windows.FrameworkContentElement
    {
        public static readonly System.Windows.DependencyProperty AutoFilterValueProperty = System.Windows.DependencyProperty.Register("AutoFilterValue", typeof(object), typeof(ColumnBase));
        public object ColumnChooserHeaderCaption { get; set; }
        public global::DevExpress.Xpf.Grid.ColumnFilterMode ColumnFilterMode { get; set; }
        public static readonly System.Windows.DependencyProperty FieldNameProperty = System.Windows.DependencyProperty.Register("FieldName", typeof(object), typeof(ColumnBase));
        public dynamic FieldName { get => GetValue(FieldNameProperty); set => SetValue(FieldNameProperty, value); }
        public global::System.Type FieldType { get; set; }
        public object HeaderCaption { get; set; }
        public string UnboundExpression { get; set; }
        public static readonly System.Windows.DependencyProperty UnboundExpressionProperty = System.Windows.DependencyProperty.Register("UnboundExpression", typeof(object), typeof(ColumnBase));
    }
    public enum ColumnFilterMode { DisplayText, Value }
    public partial class ColumnHeaderDockPanel : System.Windows.Controls.DockPanel
    {
    }
    public partial class ColumnWrapper
    {
        public DevExpress.Xpf.Grid.ColumnBase Column { get; set; }
    }
    public partial class CustomCellAppearanceEventArgs : CustomRowAppearanceEventArgs
    {
    }
    public partial class CustomRowAppearanceEventArgs : System.Windows.RoutedEventArgs
    {
        public dynamic ConditionalValue { get; set; }
        public dynamic Property { get; set; }
        public object Result { get; set; }
        public dynamic RowSelectionState { get; set; }
    }
    public partial class CustomUniqueValuesEventArgs : System.EventArgs
    {
        public DevExpress.Xpf.Grid.ColumnBase Column { get; set; }
        public bool Handled { get; set; }
        public global::DevExpress.Xpf.Data.ValueAndCount[] UniqueValuesAndCounts { get; set; }
    }
    public partial class DataControlBase : System.Windows.Controls.Control
    {
        public const int NewItemRowHandle = -2147483647;
        public void BeginDataUpdate() { }
        public void EndDataUpdate() { }
        public static readonly System.Windows.DependencyProperty ColumnsSourceProperty = System.Windows.DependencyProperty.Register("ColumnsSource", typeof(object), typeof(DataControlBase));
    }
    public partial class DataControlDetailDescriptor : System.Windows.FrameworkContentElement
    {
    }
    public partial class DataSourceRefreshEventArgs : System.EventArgs
    {
    }
    public partial class DataViewBase : System.Windows.Controls.Control
    {
        public void ExportToCsv(string p0, global::DevExpress.XtraPrinting.CsvExportOptionsEx p1) { }
        public void ExportToHtml(string p0, global::DevExpress.XtraPrinting.HtmlExportOptions p1) { }
        public void ExportToImage(string p0, global::DevExpress.XtraPrinting.ImageExportOptions p1) { }
        public void ExportToMht(string p0, global::DevExpress.XtraPrinting.MhtExportOptions p1) { }
        public void ExportToPdf(string p0, global::DevExpress.XtraPrinting.PdfExportOptions p1) { }
        public void ExportToRtf(string p0, global::DevExpress.XtraPrinting.RtfExportOptions p1) { }
        public void ExportToText(string p0, global::DevExpress.XtraPrinting.TextExportOptions p1) { }
        public void ExportToXlsx(string p0, global::DevExpress.XtraPrinting.XlsxExportOptionsEx p1) { }
        public void ExportToXps(string p0, global::DevExpress.XtraPrinting.XpsExportOptions p1) { }
        public int FocusedRowHandle { get; set; }
        public dynamic IsColumnChooserVisible { get; set; }
        public void MoveNextCell() { }
        public void ScrollIntoView(int p0) { }
        public dynamic ShowColumnChooser() {  return default; }
        public void ShowEditor(bool p0) { }
        public bool AllowDragDrop { get; set; }
        public string SearchString { get => (string)GetValue(TableView.SearchStringProperty); set => SetValue(TableView.SearchStringProperty, value); }
        public void ScrollIntoView(object p0) { }
    }
    public partial class DragDropManagerBase : DevExpress.Mvvm.UI.Interactivity.Behavior<System.Windows.FrameworkElement>
    {
        public System.Collections.IList DraggingRows { get; set; }
        public DevExpress.Xpf.Grid.DragDropViewInfo ViewInfo { get; set; }
    }
    public partial class DragDropViewInfo : System.Windows.DependencyObject
    {
        public System.Collections.IList DraggingRows { get; set; }
        public object DropTargetRow { get; set; }
        public dynamic FirstDraggingObject { get; set; }
        public dynamic GroupInfo { get; set; }
    }
    public enum EditFormShowMode { Dialog, None }
    public partial class EditGridCellData
    {
        public RowData RowData { get; set; }
        public dynamic Row { get; set; }
    }
    public enum FixedStyle { Left }
    public partial class GridColumn : ColumnBase
    {
        public bool ReadOnly { get; set; }
        public global::DevExpress.Data.Filtering.Helpers.ClauseType? AutoFilterCriteria { get; set; }
        public object AutoFilterValue { get; set; }
        public System.Windows.Data.BindingBase Binding { get; set; }
        public dynamic EditSettings { get => GetValue(EditSettingsProperty); set => SetValue(EditSettingsProperty, value); }
        public static readonly System.Windows.DependencyProperty EditSettingsProperty = System.Windows.DependencyProperty.Register("EditSettings", typeof(object), typeof(GridColumn));
        public global::DevExpress.Xpf.Grid.FixedStyle Fixed { get; set; }
        public bool FixedWidth { get; set; }
        public static readonly System.Windows.DependencyProperty GroupIndexProperty = System.Windows.DependencyProperty.Register("GroupIndex", typeof(int), typeof(GridColumn));
        public int GroupIndex { get => (int)GetValue(GroupIndexProperty); set => SetValue(GroupIndexProperty, value); }
        public object GroupInterval { get; set; }
        public static readonly System.Windows.DependencyProperty HeaderProperty = System.Windows.DependencyProperty.Register("Header", typeof(object), typeof(GridColumn));
        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public string HeaderToolTip { get; set; }
        public object HorizontalHeaderContentAlignment { get; set; }
        public bool ShowCriteriaInAutoFilterRow { get; set; }
        public bool ShowInColumnChooser { get; set; }
        public static readonly System.Windows.DependencyProperty UnboundDataTypeProperty = System.Windows.DependencyProperty.Register("UnboundDataType", typeof(object), typeof(GridColumn));
        public global::DevExpress.Data.UnboundColumnType UnboundType { get => (global::DevExpress.Data.UnboundColumnType)GetValue(UnboundTypeProperty); set => SetValue(UnboundTypeProperty, value); }
        public dynamic View { get; set; }
        public bool Visible { get => (bool)GetValue(VisibleProperty); set => SetValue(VisibleProperty, value); }
        public int VisibleIndex { get; set; }
        public static readonly System.Windows.DependencyProperty VisibleProperty = System.Windows.DependencyProperty.Register("Visible", typeof(bool), typeof(GridColumn));
        public dynamic Width { get; set; }
    }
    public partial class GridColumnDataEventArgs : System.EventArgs
    {
        public DevExpress.Xpf.Grid.ColumnBase Column { get; set; }
        public object GetListSourceFieldValue(string p0) {  return default; }
        public bool IsGetData { get; set; }
        public object ListSourceRowIndex { get; set; }
        public dynamic Source { get; set; }
        public object Value { get; set; }
    }
    public enum GridColumnUnitType { Auto, Pixel, Star }
    /// <summary>
    /// Reads and writes a column width as text: "Auto", "*" or "2*" (share of the rest), or a
    /// number of pixels.
    /// </summary>
    public partial class GridColumnWidthConverter : global::System.ComponentModel.TypeConverter
    {
        public override bool CanConvertFrom(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Type sourceType) =>
            sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        public override bool CanConvertTo(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Type destinationType) =>
            destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        public override object ConvertFrom(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value)
        {
            if (value is not string text)
                return base.ConvertFrom(context, culture, value);
            text = text.Trim();
            if (text.Length == 0 || text.Equals("Auto", global::System.StringComparison.OrdinalIgnoreCase))
                return new GridColumnWidth { Value = 1d, UnitType = GridColumnUnitType.Auto };
            if (text.EndsWith("*"))
            {
                string factor = text.Substring(0, text.Length - 1);
                return new GridColumnWidth { Value = factor.Length == 0 ? 1d : double.Parse(factor, global::System.Globalization.CultureInfo.InvariantCulture), UnitType = GridColumnUnitType.Star };
            }
            return new GridColumnWidth { Value = double.Parse(text, global::System.Globalization.CultureInfo.InvariantCulture), UnitType = GridColumnUnitType.Pixel };
        }
        public override object ConvertTo(global::System.ComponentModel.ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, global::System.Type destinationType)
        {
            if (destinationType != typeof(string) || value is not GridColumnWidth width)
                return base.ConvertTo(context, culture, value, destinationType);
            double number = global::System.Convert.ToDouble((object)width.Value ?? 0d, global::System.Globalization.CultureInfo.InvariantCulture);
            string numberText = number.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
            return width.UnitType switch
            {
                GridColumnUnitType.Auto => "Auto",
                GridColumnUnitType.Star => number == 1d ? "*" : numberText + "*",
                _ => numberText,
            };
        }
    }
    public partial class GridColumnWidth
    {
        public GridColumnWidth(double p0) { Value = p0; }
        public static explicit operator GridColumnWidth(double value) => new GridColumnWidth(value);
        public GridColumnWidth(int p0, object p1) { Value = p0; if (p1 is GridColumnUnitType unit) UnitType = unit; }
        public GridColumnWidth(int p0) { }
        public GridColumnWidth() { }
        public GridColumnUnitType UnitType { get; set; }
        public dynamic Value { get; set; }
    }
    public partial class GridControl : DataControlBase
    {
        public bool AllowInfiniteGridSize { get; set; }
        public void BeginSelection() { }
        public GridColumnCollection Columns { get; set; } = new GridColumnCollection();
        public static dynamic CriteriaOperator { get; set; }
        public static readonly System.Windows.DependencyProperty CurrentItemProperty = System.Windows.DependencyProperty.Register("CurrentItem", typeof(object), typeof(GridControl), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public object CurrentItem { get => GetValue(CurrentItemProperty); set => SetValue(CurrentItemProperty, value); }
        public event System.EventHandler<global::DevExpress.Xpf.Grid.GridColumnDataEventArgs> CustomUnboundColumnData;
        public event System.EventHandler<global::DevExpress.Xpf.Grid.CustomUniqueValuesEventArgs> CustomUniqueValues;
        public global::DevExpress.Xpf.Data.GridDataController DataController { get; set; }
        public void EndSelection() { }
        public dynamic ExportGrid(object p0) {  return default; }
        public event System.Windows.RoutedEventHandler FilterChanged;
        public object FilterCriteria { get; set; }
        public dynamic GetCellDisplayText(object p0, string p1) {  return default; }
        public dynamic GetCellValue(object p0, string p1) {  return default; }
        public dynamic GetChildRowCount(object p0) {  return default; }
        public dynamic GetRow(object p0) {  return default; }
        public dynamic GetRow(int p0) {  return default; }
        public dynamic GetRowByListIndex(object p0) {  return default; }
        public dynamic GetRowHandleByVisibleIndex(int p0) {  return default; }
        public int[] GetSelectedRowHandles() {  return default; }
        public dynamic HasVisibleRows { get; set; }
        public dynamic InitialSettings { get; set; }
        public static void InvalidateProperty(object p0) { }
        public dynamic IsGroupRowHandle(int p0) {  return default; }
        public bool IsGroupRowHandle(object p0) {  return default; }
        // ItemsSource, SelectedItems and SelectedItem are dependency properties, so the views can bind them
        public static readonly System.Windows.DependencyProperty ItemsSourceProperty = System.Windows.DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(GridControl), new System.Windows.PropertyMetadata(null, (d, e) => ((GridControl)d).OnItemsSourceChanged(e.OldValue, e.NewValue)));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public event System.EventHandler<global::System.ComponentModel.PropertyChangedEventArgs> PropertyChanged;
        public void RaisePropertyChanged(string p0) { }
        public void RefreshData() { }
        public dynamic RestoreDefaultSettings(bool p0) {  return default; }
        public void RestoreLayoutFromStream(global::System.IO.MemoryStream p0) { }
        public void SaveLayoutToStream(global::System.IO.MemoryStream p0) { }
        public dynamic SaveSettings() {  return default; }
        public dynamic SelectAll() {  return default; }
        public dynamic SelectedGroupRowValue { get; set; }
        public static readonly System.Windows.DependencyProperty SelectedItemsProperty = System.Windows.DependencyProperty.Register(nameof(SelectedItems), typeof(System.Collections.IList), typeof(GridControl), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public System.Collections.IList SelectedItems { get => (System.Collections.IList)GetValue(SelectedItemsProperty); set => SetValue(SelectedItemsProperty, value); }
        public event GridSelectionChangedEventHandler SelectionChanged;
        public static dynamic SelectionState { get; set; }
        public string Settings { get; set; }
        public System.Collections.Generic.List<dynamic> SortInfo { get; set; }
        public event System.EventHandler<global::DevExpress.Data.SubstituteFilterEventArgs> SubstituteFilter;
        public dynamic UnselectAll() {  return default; }
        public void UnselectItem(int p0) { }
        public void UpdateGroupSummary() { }
        public void UpdateTotalSummary() { }
        public DevExpress.Xpf.Grid.DataViewBase View { get; set; }
        public System.Collections.IList VisibleItems { get; set; }
        public int VisibleRowCount { get; set; }
        // a new items source is announced to subclasses and to ItemsSourceChanged's handlers
        protected virtual void OnItemsSourceChanged(object OldItemsSource, object NewItemsSource) => ItemsSourceChanged?.Invoke(this, new ItemsSourceChangedEventArgs { OldItemsSource = OldItemsSource, NewItemsSource = NewItemsSource });
        protected virtual void OnLoaded(object sender, System.Windows.RoutedEventArgs e) { }
        // a new selected item is announced to subclasses and to SelectedItemChanged's handlers
        protected virtual void RaiseSelectedItemChanged(object oldItem) => SelectedItemChanged?.Invoke(this, new SelectedItemChangedEventArgs { NewItem = SelectedItem });
        public GridControlBandCollection Bands { get; } = new GridControlBandCollection();
        public static readonly System.Windows.DependencyProperty SelectedItemProperty = System.Windows.DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(GridControl), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((GridControl)d).RaiseSelectedItemChanged(e.OldValue)));
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public GridColumn CurrentColumn { get; set; }
        protected void SetBandsLayout(BandsLayoutBase layout) { }
        protected virtual global::System.Type ColumnType => typeof(GridColumn);
        protected virtual global::System.Type BandType => typeof(GridControlBand);
        protected virtual BandBase CreateBand() => new GridControlBand();
        protected virtual BandsLayoutBase CreateBandsLayout() => new GridControlBandsLayout();
        protected virtual DataViewBase CreateDefaultView() => new TableView();
        protected virtual void OnViewChanged(global::DevExpress.Xpf.Grid.DataViewBase oldValue, global::DevExpress.Xpf.Grid.DataViewBase newValue) { }
        public event System.EventHandler<global::DevExpress.Xpf.Grid.SelectedItemChangedEventArgs> SelectedItemChanged;
        public object ClipboardCopyMode { get; set; }
    }
    public partial class GridControlBand : BandBase
    {
        public global::System.Collections.ObjectModel.ObservableCollection<GridColumn> Columns { get; } = new global::System.Collections.ObjectModel.ObservableCollection<GridColumn>();
        public object Fixed { get; set; }
        public object Header { get; set; }
        public bool OverlayHeaderByChildren { get; set; }
        protected virtual global::DevExpress.Xpf.Grid.ColumnBase CreateColumn() { return default; }
        protected virtual global::DevExpress.Xpf.Grid.BandBase CreateBand() { return default; }
    }
    public partial class GridControlBandsLayout : BandsLayoutBase
    {
    }
    public partial class GridControlBandCollection : global::System.Collections.ObjectModel.ObservableCollection<GridControlBand>
    {
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
    public partial class GridDragDropManager : DragDropManagerBase
    {
        public object DragElementTemplate { get; set; }
        protected virtual bool CanStartDrag(System.Windows.Input.MouseButtonEventArgs e) { return default; }
        public virtual void OnDragOver(global::DevExpress.Xpf.Grid.DragDropManagerBase sourceManager, System.Windows.UIElement source, System.Windows.Point pt) { }
        protected virtual void OnDrop(global::DevExpress.Xpf.Grid.DragDropManagerBase sourceManager, System.Windows.UIElement source, System.Windows.Point pt) { }
    }
    public partial class GridLayoutChangedBehavior : DevExpress.Mvvm.UI.Interactivity.Behavior<DevExpress.Xpf.Grid.GridControl>
    {
        public GridLayoutChangedBehavior() { }
        public event System.EventHandler<global::DevExpress.Xpf.Core.Serialization.LayoutChangedEventArgs> LayoutChanged;
    }
    public partial class GridMenuEventArgs : System.Windows.RoutedEventArgs
    {
        public DevExpress.Xpf.Grid.GridMenuType MenuType { get; set; }
    }
    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);
    public partial class GridSelectionChangedEventArgs : System.Windows.RoutedEventArgs
    {
        public global::System.ComponentModel.CollectionChangeAction Action { get; set; }
        public int ControllerRow { get; set; }
    }
    public partial class GridStoreAlwaysPropertyAttribute : System.Attribute
    {
        public GridStoreAlwaysPropertyAttribute() { }
    }
    public partial class GridUIPropertyAttribute : System.Attribute
    {
        public GridUIPropertyAttribute() { }
    }
    public partial class GridViewHitInfoBase
    {
        public static readonly System.Windows.DependencyProperty HitTestAcceptorProperty = System.Windows.DependencyProperty.Register("HitTestAcceptor", typeof(object), typeof(GridViewHitInfoBase));
    }
    public partial interface IChildNodesSelector
    {
    }
    public partial class MasterNodeContainer
    {
    }
    public partial class MasterRowsContainer
    {
    }
    public enum MultiSelectMode { None, Row, Cell, MultipleRow, RowAndCell }
    public partial class RowControl : System.Windows.Controls.Control
    {
    }
    public partial class RowData : System.Windows.DependencyObject
    {
        public dynamic Row { get; set; }
        public global::DevExpress.Xpf.Grid.RowHandle RowHandle { get; set; }
    }
    public partial class RowDoubleClickEventArgs : System.Windows.RoutedEventArgs
    {
        public dynamic HitInfo { get; set; }
    }
    public partial class RowHandle
    {
        public int Value { get; set; }
    }
    public partial class SelectedItemChangedEventArgs : System.Windows.RoutedEventArgs
    {
        public object NewItem { get; set; }
    }
    public enum SelectionState {  }
    public partial class SortDirection
    {
    }
    // the grid's columns as XAML lists them; a column is found by its field name
    public partial class GridColumnCollection : global::System.Collections.ObjectModel.ObservableCollection<GridColumn>
    {
        public GridColumn this[string fieldName] => global::System.Linq.Enumerable.FirstOrDefault(this, c => (string)c.FieldName == fieldName);
    }
    public partial class TableView : DataViewBase
    {
        public static readonly System.Windows.DependencyProperty SearchStringProperty = System.Windows.DependencyProperty.Register("SearchString", typeof(string), typeof(TableView));
        public TableView(object p0, object p1, object p2) { }
        public TableView() { }
        public void BestFitColumns() { }
        public global::DevExpress.Xpf.Core.BestFitMode BestFitMode { get; set; }
        public BestFitArea BestFitArea { get; set; }
        public event System.EventHandler CustomBestFit;
        public bool ShowTotalSummary { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
        public global::DevExpress.Data.Filtering.CriteriaOperator CreateAutoFilterCriteria(string p0, global::DevExpress.Xpf.Grid.AutoFilterCondition p1, object p2, object p3) {  return default; }
        public event System.EventHandler<global::DevExpress.Xpf.Grid.CustomCellAppearanceEventArgs> CustomCellAppearance;
        public event System.EventHandler<global::DevExpress.Xpf.Grid.CustomRowAppearanceEventArgs> CustomRowAppearance;
        public dynamic DataControl { get; set; }
        public event System.EventHandler<global::DevExpress.Xpf.Grid.DataSourceRefreshEventArgs> DataSourceRefresh;
        public global::DevExpress.Xpf.Grid.EditFormShowMode EditFormShowMode { get; set; }
        public global::DevExpress.Xpf.Grid.FormatConditionCollection FormatConditions { get; } = new global::DevExpress.Xpf.Grid.FormatConditionCollection();
        public dynamic Grid { get; set; }
        public dynamic GroupedColumns { get; set; }
        public bool IsTotalSummaryMenuEnabled { get; set; }
        public bool PrintAutoWidth { get; set; }
        public dynamic RowCellMenuCustomizations { get; set; }
        public event System.EventHandler<global::DevExpress.Xpf.Grid.RowDoubleClickEventArgs> RowDoubleClick;
        public dynamic SearchControl { get; set; }
        public event global::DevExpress.Xpf.Grid.GridMenuEventHandler ShowGridMenu;
        public dynamic TableViewCommands { get; set; }
        protected virtual void OnFocusedRowHandleChangedCore(int oldRowHandle) { }
        protected virtual global::DevExpress.Data.Filtering.CriteriaOperator CreateAutoFilterCriteria(string fieldName, global::DevExpress.Xpf.Grid.AutoFilterCondition condition, object value, global::DevExpress.Data.Filtering.Helpers.ClauseType clauseType) { return default; }
    }
    public partial class TableViewCommands
    {
        public dynamic AddNewRow { get; set; }
        public dynamic DeleteSelectedRows { get; set; }
        public dynamic ShowEditForm { get; set; }
    }
    public partial class TreeListControl : DataControlBase
    {
        public TreeListControl() { }
        protected virtual void ApplyNewView() { }
    }
    public partial class TreeListCustomSummaryEventArgs : System.Windows.RoutedEventArgs
    {
        public object FieldValue { get; set; }
        public dynamic Node { get; set; }
        public global::System.Action SummaryProcess { get; set; }
        public double TotalValue { get; set; }
    }
    public partial class TreeListNode
    {
        public object RowHandle { get; set; }
        public object Content { get; set; }
        public bool? IsChecked { get; set; }
        public bool IsExpanded { get; set; }
    }
    public partial class TreeListNodeImageSelector
    {
        public virtual object Select(global::DevExpress.Xpf.Grid.TreeList.TreeListRowData rowData) { return default; }
    }
    public partial class TreeListNodeIterator : global::System.Collections.Generic.IEnumerable<global::DevExpress.Xpf.Grid.TreeListNode>
    {
        private readonly global::System.Collections.Generic.IEnumerable<global::DevExpress.Xpf.Grid.TreeListNode> nodes = global::System.Array.Empty<global::DevExpress.Xpf.Grid.TreeListNode>();
        public TreeListNodeIterator(object p0) { if (p0 is global::System.Collections.Generic.IEnumerable<global::DevExpress.Xpf.Grid.TreeListNode> n) nodes = n; }
        public TreeListNodeIterator(object p0, bool p1) : this(p0) { }
        public global::System.Collections.Generic.IEnumerator<global::DevExpress.Xpf.Grid.TreeListNode> GetEnumerator() => nodes.GetEnumerator();
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public TreeListNodeIterator() { }
        public global::DevExpress.Xpf.Grid.TreeListNode Current { get; set; }
        public bool MoveNext() {  return default; }
    }
    public partial class TreeListUnboundColumnDataEventArgs : System.EventArgs
    {
        public DevExpress.Xpf.Grid.ColumnBase Column { get; set; }
        public bool IsGetData { get; set; }
        public dynamic Node { get; set; }
        public object Value { get; set; }
    }
    public partial class TreeListView : DataViewBase
    {
        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }
        public void ExpandAllNodes() { }
        public TreeListView() { }
        public event System.EventHandler<global::DevExpress.Xpf.Grid.CustomCellAppearanceEventArgs> CustomCellAppearance;
        public event System.EventHandler<global::DevExpress.Xpf.Grid.CustomRowAppearanceEventArgs> CustomRowAppearance;
        public event System.EventHandler<global::DevExpress.Xpf.Grid.TreeListUnboundColumnDataEventArgs> CustomUnboundColumnData;
        public global::DevExpress.Xpf.Grid.FormatConditionCollection FormatConditions { get; } = new global::DevExpress.Xpf.Grid.FormatConditionCollection();
        public dynamic GetNodeByRowHandle(dynamic p0) {  return default; }
        public bool IsTotalSummaryMenuEnabled { get; set; }
        public event TreeListNodeAllowEventHandler NodeCollapsing;
        public event TreeListNodeAllowEventHandler NodeExpanding;
        public dynamic Nodes { get; set; }
        public bool PrintAutoWidth { get; set; }
        public event global::DevExpress.Xpf.Grid.GridMenuEventHandler ShowGridMenu;
        public void UpdateNodeSummary() { }
        public void ExpandNode(int p0) { }
    }
}

namespace DevExpress.Xpf.Grid
{
    public partial class ColumnBase
    {
        public global::DevExpress.Utils.DefaultBoolean AllowEditing { get; set; }
        public bool TabStop { get; set; } = true;
    }
    public partial class DataViewBase
    {
        public bool IsEditing { get; set; }
        public System.Windows.FrameworkElement GetRowElementByRowHandle(int rowHandle) { return default; }
    }
    public partial class GridControl
    {
        public event CustomColumnSortEventHandler CustomColumnSort;
        public int GetRowHandleByListIndex(int listIndex) { return listIndex; }
    }
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
    public partial class CustomColumnSortEventArgs : System.EventArgs
    {
        public GridColumn Column { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }
}

namespace DevExpress.Xpf.Grid
{
    public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);
    public partial class GridRowValidationEventArgs : System.Windows.RoutedEventArgs
    {
        public object Row { get; set; }
        public int RowHandle { get; set; }
        public bool IsValid { get; set; } = true;
        public object ErrorContent { get; set; }
        public global::DevExpress.XtraEditors.DXErrorProvider.ErrorType ErrorType { get; set; }
    }
    public partial class TableViewHitInfo
    {
        public bool InRow { get; set; }
        public int RowHandle { get; set; }
        public ColumnBase Column { get; set; }
    }
    public partial class TableView
    {
        public TableViewHitInfo CalcHitInfo(System.Windows.DependencyObject d) { return new TableViewHitInfo(); }
    }
}
namespace DevExpress.Xpf.Grid
{
    // what a column's best fit measures
    [global::System.Flags]
    public enum BestFitArea { None = 0, Header = 1, Rows = 2, TotalSummary = 4, GroupFooter = 8, All = Header | Rows | TotalSummary | GroupFooter }
}
namespace DevExpress.Xpf.Core
{
    // how a column's best fit picks the rows it measures
    public enum BestFitMode { Default, AllRows, VisibleRows, DistinctValues, Smart }
}
namespace DevExpress.Xpf.Grid
{
    // the search box of a grid view: what it searches in is the view it is bound to
    public partial class GridSearchControl
    {
        public static readonly System.Windows.DependencyProperty ViewProperty = System.Windows.DependencyProperty.Register("View", typeof(DataViewBase), typeof(GridSearchControl));
        public DataViewBase View { get => (DataViewBase)GetValue(ViewProperty); set => SetValue(ViewProperty, value); }
    }
}
namespace DevExpress.Xpf.Grid
{
    // the summaries (a column's sum, count, ...) a grid shows below its rows
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
    public partial class GridSummaryItem
    {
        public string FieldName { get; set; }
        public SummaryItemType SummaryType { get; set; }
    }
    public partial class GridControl
    {
        public global::System.Collections.ObjectModel.ObservableCollection<GridSummaryItem> TotalSummary { get; } = new();
    }
}
