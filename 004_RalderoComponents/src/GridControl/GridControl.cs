/*
 * Extends the DevExpress WPF grid with named layout persistence, a bindable list of filtered rows,
 * a colour adjustment for conditionally formatted rows that are selected, a multi-format export
 * dialog and several event hooks. Layouts are serialized to Base64 strings and kept in one of two
 * static string dictionaries, chosen by the Settings key. An entry is kept only while it differs
 * from a per-instance default snapshot, and SaveSettingsDelegate runs after each change. Load
 * requests are coalesced: each records the latest text, and one queued dispatcher pass restores
 * it, falling back to defaults on failure. The constructor wires the filter, property,
 * unbound-column, unique-value and serializer events, and the finalizer detaches them again.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq;
using DevExpress.Data.TreeList;
using DevExpress.Export;
using DevExpress.Export.Xl;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core.ConditionalFormatting;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Printing;
using DevExpress.Xpf.Printing;
using Microsoft.Win32;
using Raldero.Components.ActionMenu;
using Raldero.Components.Converters;
using Raldero.Components.Dialogs;
using Raldero.Components.Media;
using Raldero.Components.Threading;
using Raldero.Types;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using Path = System.IO.Path;


namespace Raldero.Components.GridControl {
  public partial class GridControl : DevExpress.Xpf.Grid.GridControl {

    /// <summary>
    /// Field types that CustomUniqueValues leaves to the grid's built-in handling. For columns of
    /// these types no custom value list is built.
    /// </summary>
    readonly Type[] smartFieldTypes = [typeof(DateTime), typeof(DateOnly), typeof(TimeOnly)];


    /// <summary>
    /// Dependency properties the serializer must never write into a stored layout. AllowProperty
    /// checks this array, so a restored layout never brings back an old auto-filter value.
    /// </summary>
    static readonly DependencyProperty[] SaveInSettingsNotAllowedProperties = [ColumnBase.AutoFilterValueProperty];
    /// <summary>
    /// Names of plain (non-dependency) properties that AllowProperty excludes from the layout when
    /// AllowSaveSummarySettings is false.
    /// </summary>
    static readonly string[] AllowSaveSummarySettingsPropertyNames = ["TotalSummary", "GroupSummary"];


    /// <summary>
    /// When false, OnLoaded moves the focused row handle to the lowest int value and clears the
    /// selection, so no row starts out focused.
    /// </summary>
    public bool AutoFocusFirstRow { get; set; } = true;


    /// <summary>
    /// Shared by every grid instance. GetSettingsCollection returns one of these two dictionaries
    /// directly, so the host must assign both before any layout is read or written.
    /// </summary>
    public static StringDictionary SettingsCollectionLocal;
    public static StringDictionary SettingsCollectionGlobal;
    /// <summary>
    /// Invoked by the CurrentSettings setter after each add, update or removal, so the host can
    /// persist the dictionaries.
    /// </summary>
    public static Action? SaveSettingsDelegate = null;
    /// <summary>
    /// Per-instance snapshot of the layout taken right after the default property values were
    /// applied, keyed by settings name. CurrentSettings compares against it so that a layout equal
    /// to the default is never stored.
    /// </summary>
    readonly Dictionary<string, string> _DefaultSettings = [];


    /// <summary>
    /// Attached property placed on a view rather than on the grid. OnUseConditionalAppearance hooks
    /// or unhooks the appearance handlers when it changes.
    /// </summary>
    public static readonly DependencyProperty UseConditionalAppearanceProperty = DependencyProperty.RegisterAttached("UseConditionalAppearance", typeof(bool), typeof(GridControl), new PropertyMetadata(false, OnUseConditionalAppearance));


    /// <summary>
    /// Kept in a field so CustomizeXlsCell can read the LayoutMode of the export that is running.
    /// </summary>
    DevExpress.XtraPrinting.XlsxExportOptionsEx XlsExportSettings;
    public static XlPageMargins ExcelDefaultMargins = new() { PageUnits = XlPageUnits.Centimeters, Top = 1.91, Bottom = 1.91, Left = 1.78, Right = 1.78, Header = 0.76, Footer = 0.76 };
    /// <summary>
    /// Page margins in centimetres that CustomizeSheetSettings applies to formatted Excel sheets.
    /// </summary>
    public static XlPageMargins DinDefaultMargins = new() { PageUnits = XlPageUnits.Centimeters, Top = 2.7, Bottom = 2, Left = 2.5, Right = 2, Header = 1.3, Footer = 1.3 };


    /// <summary>
    /// Written only through SetValue in RaiseFilteredRowsChanged. The public setter throws, so this
    /// property is meant to be read by bindings.
    /// </summary>
    public static readonly DependencyProperty FilteredRowsProperty = DependencyProperty.Register(nameof(FilteredRows), typeof(IEnumerable), typeof(GridControl), new PropertyMetadata(null));

    public static readonly DependencyProperty AllowSaveSettingsProperty = DependencyProperty.Register(nameof(AllowSaveSettings), typeof(bool), typeof(GridControl), new PropertyMetadata(true));
    public static readonly DependencyProperty AllowSaveSummarySettingsProperty = DependencyProperty.Register(nameof(AllowSaveSummarySettings), typeof(bool), typeof(GridControl), new PropertyMetadata(true));

    public static readonly DependencyProperty SelectedGroupRowValueProperty = DependencyProperty.Register(nameof(SelectedGroupRowValue), typeof(object), typeof(GridControl), new PropertyMetadata(null));

    public static readonly DependencyProperty NoRecordsTextProperty =
        DependencyProperty.Register(nameof(NoRecordsText), typeof(string), typeof(GridControl), new PropertyMetadata("Keine Einträge vorhanden"));

    public static readonly DependencyProperty NoRecordsFoundTextProperty =
      DependencyProperty.Register(nameof(NoRecordsFoundText), typeof(string), typeof(GridControl), new PropertyMetadata("Keine Einträge gefunden"));


    /// <summary>
    /// Compared with the version stored inside a layout in BeforeLoadLayout and written into saved
    /// layouts by SaveSettings.
    /// </summary>
    public static readonly DependencyProperty LayoutVersionProperty = DependencyProperty.Register(nameof(LayoutVersion), typeof(string), typeof(GridControl), new PropertyMetadata(null));


    /// <summary>
    /// Registers the custom criteria function once per process, before any instance builds filters,
    /// so filter expressions can call it.
    /// </summary>
    static GridControl() {
      CriteriaOperator.RegisterCustomFunction(new RemoveDiacriticsFunction());
    }


    #region DefaultAutoTextWrapping

    public static readonly DependencyProperty DefaultAutoTextWrappingProperty =
    DependencyProperty.Register(nameof(DefaultAutoTextWrapping), typeof(bool), typeof(GridControl), new PropertyMetadata(false));

    public bool DefaultAutoTextWrapping {
      get { return (bool)GetValue(DefaultAutoTextWrappingProperty); }
      set { SetValue(DefaultAutoTextWrappingProperty, value); }
    }

    #endregion


    #region AutoTextWrapping

    /// <summary>
    /// Serialized into the layout by the attributes on the wrapper. LoadSettings resets it to
    /// DefaultAutoTextWrapping before the default snapshot is taken.
    /// </summary>
    public static readonly DependencyProperty AutoTextWrappingProperty =
    DependencyProperty.Register(nameof(AutoTextWrapping), typeof(bool), typeof(GridControl), new PropertyMetadata(false, AutoTextWrappingChanged));

    [GridUIProperty, XtraSerializableProperty(), GridStoreAlwaysProperty]
    public bool AutoTextWrapping {
      get { return (bool)GetValue(AutoTextWrappingProperty); }
      set { SetValue(AutoTextWrappingProperty, value); }
    }


    private static void AutoTextWrappingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }

    #endregion


    #region DefaultLayoutMode

    public static readonly DependencyProperty DefaultLayoutModeProperty =
    DependencyProperty.Register(nameof(DefaultLayoutMode), typeof(LayoutMode), typeof(GridControl), new PropertyMetadata(LayoutMode.Standard));

    public LayoutMode DefaultLayoutMode {
      get { return (LayoutMode)GetValue(DefaultLayoutModeProperty); }
      set { SetValue(DefaultLayoutModeProperty, value); }
    }

    #endregion

    #region LayoutMode

    public static readonly DependencyProperty LayoutModeProperty =
    DependencyProperty.Register(nameof(LayoutMode), typeof(LayoutMode), typeof(GridControl), new PropertyMetadata(LayoutMode.Standard, LayoutModeChanged));

    /// <summary>
    /// Persisted in the layout. The change callback raises PropertyChanged for IsLayoutModeTable so
    /// bindings to that flag stay in step.
    /// </summary>
    [GridUIProperty, XtraSerializableProperty(), GridStoreAlwaysProperty]
    public LayoutMode LayoutMode {
      get { return (LayoutMode)GetValue(LayoutModeProperty); }
      set { SetValue(LayoutModeProperty, value); }
    }


    private static void LayoutModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      ((GridControl)d).RaisePropertyChanged(nameof(IsLayoutModeTable));
    }


    /// <summary>
    /// Boolean view of LayoutMode for toggles: true maps to Table and false to Standard. Any other
    /// mode reads as false.
    /// </summary>
    [GridUIProperty]
    public bool IsLayoutModeTable {
      get { return LayoutMode == LayoutMode.Table; }
      set { LayoutMode = value ? LayoutMode.Table : LayoutMode.Standard; }
    }

    #endregion


    #region AllowExportGrouping

    public static readonly DependencyProperty AllowExportGroupingProperty =
    DependencyProperty.Register(nameof(AllowExportGrouping), typeof(DefaultBoolean), typeof(GridControl), new PropertyMetadata(DefaultBoolean.True, AllowExportGroupingChanged));


    private static void AllowExportGroupingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      ((GridControl)d).RaisePropertyChanged(nameof(IsAllowExportGrouping));
    }


    /// <summary>
    /// Passed to the xlsx export as AllowGrouping. Default counts as allowed in
    /// IsAllowExportGrouping.
    /// </summary>
    [GridUIProperty, XtraSerializableProperty()]
    public DefaultBoolean AllowExportGrouping {
      get { return (DefaultBoolean)GetValue(AllowExportGroupingProperty); }
      set { SetValue(AllowExportGroupingProperty, value); }
    }

    /// <summary>
    /// Treats True and Default as allowed. Setting false stores DefaultBoolean.False, and setting
    /// true stores True, never Default.
    /// </summary>
    [GridUIProperty]
    public bool IsAllowExportGrouping {
      get { return AllowExportGrouping != DefaultBoolean.False; }
      set { SetValue(AllowExportGroupingProperty, value ? DefaultBoolean.True : DefaultBoolean.False); }
    }

    #endregion


    #region DefaultExportType

    public static readonly DependencyProperty DefaultExportTypeProperty =
    DependencyProperty.Register(nameof(DefaultExportType), typeof(ExportType), typeof(GridControl), new PropertyMetadata(ExportType.DataAware));

    public ExportType DefaultExportType {
      get { return (ExportType)GetValue(DefaultExportTypeProperty); }
      set { SetValue(DefaultExportTypeProperty, value); }
    }

    #endregion

    #region ExportType

    /// <summary>
    /// Persisted with the layout. It decides whether xlsx export uses raw data mode and which type
    /// CSV export uses.
    /// </summary>
    public static readonly DependencyProperty ExportTypeProperty = DependencyProperty.Register(nameof(ExportType), typeof(ExportType), typeof(GridControl), new PropertyMetadata(ExportType.DataAware, ExportTypeChanged));

    [GridUIProperty, XtraSerializableProperty(), GridStoreAlwaysProperty]
    public ExportType ExportType {
      get { return (ExportType)GetValue(ExportTypeProperty); }
      set { SetValue(ExportTypeProperty, value); }
    }


    private static void ExportTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      ((GridControl)d).RaisePropertyChanged(nameof(IsExportTypeDataWare));
    }


    /// <summary>
    /// Boolean facade for ExportType: true selects DataAware and false selects WYSIWYG.
    /// </summary>
    [GridUIProperty]
    public bool IsExportTypeDataWare {
      get { return ExportType == ExportType.DataAware; }
      set { ExportType = value ? ExportType.DataAware : ExportType.WYSIWYG; }
    }

    #endregion


    public bool SupportsLayoutChangedEvent {
      get { return (bool)GetValue(SupportsLayoutChangedEventProperty); }
      set { SetValue(SupportsLayoutChangedEventProperty, value); }
    }


    public static readonly DependencyProperty SupportsLayoutChangedEventProperty = DependencyProperty.Register(nameof(SupportsLayoutChangedEvent), typeof(bool), typeof(GridControl), new PropertyMetadata(false, OnSupportsLayoutChangedEventChanged));


    /// <summary>
    /// Attaches a GridLayoutChangedBehavior whose LayoutChanged events are re-raised by this grid's
    /// LayoutChanged event. The callback runs only on a real value change, so true, false, true
    /// leaves at most one such behavior added here. When turned off, the behavior is unsubscribed
    /// and removed.
    /// </summary>
    private static void OnSupportsLayoutChangedEventChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      var grid = (GridControl)d;
      if ((bool)e.NewValue) {
        var behavior = new GridLayoutChangedBehavior();
        behavior.LayoutChanged += grid.OnLayoutChanged;
        Interaction.GetBehaviors(grid).Add(behavior);
      }
      else {
        var existing = Interaction.GetBehaviors(grid).SingleOrDefault(b => b is GridLayoutChangedBehavior) as GridLayoutChangedBehavior;
        if (existing != null) {
          existing.LayoutChanged -= grid.OnLayoutChanged;
          Interaction.GetBehaviors(grid).Remove(existing);
        }
      }
    }
    public event LayoutChangedEventHandler LayoutChanged;
    public delegate void LayoutChangedEventHandler(object sender, LayoutChangedEventArgs e);

    /// <summary>
    /// Re-raises the behavior's event with the grid as sender, so subscribers need not know about
    /// the behavior.
    /// </summary>
    public virtual void OnLayoutChanged(object sender, LayoutChangedEventArgs e) {
      LayoutChanged?.Invoke(this, e);
    }


    #region TopRowIndex

    public static readonly DependencyProperty TopRowIndexProperty =
        DependencyProperty.Register(nameof(TopRowIndex),
        typeof(int), typeof(GridControl),
        new UIPropertyMetadata(0, TopRowIndexChanged));

    public int TopRowIndex {
      get { return (int)GetValue(TopRowIndexProperty); }
      set { SetValue(TopRowIndexProperty, value); }
    }

    /// <summary>
    /// Scrolls the row at the new index into view. If no view is assigned yet the value is kept but
    /// nothing scrolls.
    /// </summary>
    private static void TopRowIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      GridControl This = (GridControl)d;
      DataViewBase view = This.View;
      int ChangedValue = (int)e.NewValue;
      if (view == null) {
        return;
      }
      view.ScrollIntoView(ChangedValue);
    }

    #endregion


    #region HasVisibleRows

    public static readonly DependencyProperty HasVisibleRowsProperty =
    DependencyProperty.Register(nameof(HasVisibleRows), typeof(bool), typeof(GridControl), new UIPropertyMetadata(false));


    /// <summary>
    /// Recomputes HasVisibleRows each time VisibleRowCount changes. Case order matters: collection
    /// views report their own emptiness, an instant-feedback source uses the grid's visible items,
    /// and an IList is checked by Count before the general IEnumerable case. The IList and
    /// IEnumerable cases test the whole source, not only the rows that pass the filter. A DataTable
    /// reaches its own case, and any other source yields false.
    /// </summary>
    private void GridControl_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
      if (e.PropertyName == nameof(VisibleRowCount)) {
        var grid = (GridControl)sender;
        switch (grid.ItemsSource) {
          case System.Windows.Data.CollectionViewSource s:
            grid.SetValue(HasVisibleRowsProperty, s.View?.IsEmpty == false);
            break;
          case System.Windows.Data.CollectionView c:
            grid.SetValue(HasVisibleRowsProperty, !c.IsEmpty);
            break;
          case EntityInstantFeedbackSource _:
            grid.SetValue(HasVisibleRowsProperty, grid.VisibleItems.Count > 0);
            break;
          case IList l:
            grid.SetValue(HasVisibleRowsProperty, l.Count > 0);
            break;
          case IEnumerable e1:
            grid.SetValue(HasVisibleRowsProperty, e1.OfType<object>().Any());
            break;
          case DataTable d:
            grid.SetValue(HasVisibleRowsProperty, d.Rows.Count > 0);
            break;
          default:
            grid.SetValue(HasVisibleRowsProperty, false);
            break;
        }
      }
    }
    /// <summary>
    /// Moves the CollectionChanged subscription from the old source to the new one, so FilteredRows
    /// follows later edits. It refreshes FilteredRows after the base has taken the new source, then
    /// queues InitialLoadSettings on the dispatcher so the stored layout is applied once after the
    /// source is set.
    /// </summary>
    protected override void OnItemsSourceChanged(object OldItemsSource, object NewItemsSource) {
      if (NewItemsSource == null) {
        View?.SetValue(HasVisibleRowsProperty, false);
      }

      if (OldItemsSource is INotifyCollectionChanged oldIncc) {
        oldIncc.CollectionChanged -= ItemsSourceCollectionChanged;
      }
      if (NewItemsSource is INotifyCollectionChanged newIncc) {
        newIncc.CollectionChanged += ItemsSourceCollectionChanged;
      }
      base.OnItemsSourceChanged(OldItemsSource, NewItemsSource);
      RaiseFilteredRowsChanged();
      Dispatcher.BeginInvoke(InitialLoadSettings, DispatcherPriority.Normal);
    }

    /// <summary>
    /// Skips the refresh while the data controller is missing or locked for updates, so batched
    /// changes do not recompute the filtered rows on every item.
    /// </summary>
    private void ItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      if (DataController?.IsUpdateLocked == false) {
        RaiseFilteredRowsChanged();
      }

    }

    /// <summary>
    /// ApplyContextMenu runs here as well as in OnViewChanged, because DataContext may not be
    /// available when the view is first set.
    /// </summary>
    protected override void OnLoaded(object sender, RoutedEventArgs e) {
      if (!AutoFocusFirstRow) {
        View.FocusedRowHandle = -2147483648;
        this.UnselectAll();
      }
      ApplyContextMenu(View);
      base.OnLoaded(sender, e);
    }

    /// <summary>
    /// Guards the first layout load so later ItemsSource changes do not load it again. Later
    /// reloads go through ReloadSettings instead.
    /// </summary>
    internal void InitialLoadSettings() {
      if (!this.isSettingsInitialLoaded) {
        LoadSettings();
        this.isSettingsInitialLoaded = true;
      }
    }

    /// <summary>
    /// Marks the LayoutVersion attached property as serializable, so the version is written with
    /// the layout and can be checked in BeforeLoadLayout.
    /// </summary>
    private void GetSerializableProperties(object sender, CustomGetSerializablePropertiesEventArgs e) {
      e.SetPropertySerializable(DXSerializer.LayoutVersionProperty, new DXSerializable());
    }

    public bool HasVisibleRows {
      get {
        return (bool)GetValue(HasVisibleRowsProperty);
      }
      set {
        SetValue(HasVisibleRowsProperty, value);
      }
    }
    #endregion

    #region Settings

    public static readonly DependencyProperty SettingsProperty = DependencyProperty.Register(nameof(Settings), typeof(string), typeof(GridControl),
               new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal, SettingsChanged));

    /// <summary>
    /// When the key changes from one non-null value to another, the layout stored under the new key
    /// is loaded at once. Any other change loads only if the control is already loaded; before
    /// that, the initial load queued by OnItemsSourceChanged handles it.
    /// </summary>
    private static void SettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      GridControl This = (GridControl)d;
      if (e.OldValue != null && e.NewValue != null) {
        This.LoadSettings(This.CurrentSettings);
      }
      else if (This.IsLoaded) {
        This.LoadSettings(This.CurrentSettings);
      }
    }

    /// <summary>
    /// Starts the delayed process created in the constructor. That process loads CurrentSettings,
    /// or InitialSettings when nothing is stored.
    /// </summary>
    internal void ReloadSettings() {
      this.ReloadSettingsDelayed.Start();
    }

    public string Settings {
      get {
        // Falls back to the name supplied by a DataContext that implements
        // ISupportsGridLayoutSettings when no key is set directly.
        return ((string)GetValue(SettingsProperty)) ?? GetViewModelSettingsName();
      }
      set {
        SetValue(SettingsProperty, value);
      }
    }

    string? GetViewModelSettingsName() {
      return (DataContext as ISupportsGridLayoutSettings)?.GridSettingsName;
    }

    #endregion

    #region InitialSettings

    public static readonly DependencyProperty InitialSettingsProperty = DependencyProperty.Register(nameof(InitialSettings), typeof(string), typeof(GridControl),
               new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal, InitialSettingsChanged));

    /// <summary>
    /// If nothing is stored under the current key, the new initial layout is applied through
    /// RestoreDefaultSettings.
    /// </summary>
    private static void InitialSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      GridControl This = (GridControl)d;
      if (string.IsNullOrWhiteSpace(This.CurrentSettings)) {
        This.RestoreDefaultSettings(false);
      }
    }

    public string InitialSettings {
      get {
        return (string)GetValue(InitialSettingsProperty);
      }
      set {
        SetValue(InitialSettingsProperty, value);
      }
    }

    #endregion


    /// <summary>
    /// A missing key or one starting with "global" in any letter case selects the global
    /// dictionary; any other key selects the local one. For example, "GlobalOrders" goes to the
    /// global dictionary and "orders" to the local one.
    /// </summary>
    StringDictionary GetSettingsCollection() {
      return (Settings == null || Settings.ToLower().StartsWith("global")) ?
        SettingsCollectionGlobal :
        SettingsCollectionLocal;
    }

    /// <summary>
    /// The getter returns the stored layout only when a non-empty key exists in the chosen
    /// dictionary, otherwise null. The setter keeps only differences from the default snapshot: a
    /// new non-empty value unlike the default is added, a stored entry set to null, empty or the
    /// default is removed, and any other new value replaces the entry. Each change calls
    /// SaveSettingsDelegate; an unchanged value or an empty key does nothing.
    /// </summary>
    string? CurrentSettings {
      get {
        StringDictionary collection = GetSettingsCollection();
        return (!string.IsNullOrEmpty(Settings) && collection.ContainsKey(Settings)) ?
          collection[Settings] :
          null;
      }
      set {
        StringDictionary collection = GetSettingsCollection();
        if (!string.IsNullOrEmpty(Settings)) {
          string activeDefaultSettings = Settings ?? string.Empty;
          if (!collection.ContainsKey(Settings)) {
            if (!string.IsNullOrEmpty(value) && (!_DefaultSettings.ContainsKey(activeDefaultSettings) || value != _DefaultSettings[activeDefaultSettings])) {
              collection.Add(Settings, value);
              SaveSettingsDelegate.Invoke();
            }
          }
          else if (collection[Settings] != value) {
            if (string.IsNullOrEmpty(value) || _DefaultSettings.ContainsKey(activeDefaultSettings) && value == _DefaultSettings[activeDefaultSettings]) {
              collection.Remove(Settings);
            }
            else {
              collection[Settings] = value;
            }
            SaveSettingsDelegate.Invoke();
          }
        }
      }
    }

    public delegate void ColumnRestoredEventHandler(object sender, EventArgs e);

    public event ColumnRestoredEventHandler? ColumnRestored;

    /// <summary>
    /// Skipped in the designer. If no default snapshot exists yet for this key, it resets the three
    /// persisted properties to their Default counterparts, snapshots that state as the default
    /// layout, and then queues a reload of the stored or initial layout.
    /// </summary>
    void LoadSettings() {
      if (DesignerProperties.GetIsInDesignMode(this)) {
        return;
      };
      var @this = this;
      if (string.IsNullOrEmpty(Settings) || !@this._DefaultSettings.ContainsKey(Settings ?? string.Empty)) {
        AutoTextWrapping = DefaultAutoTextWrapping;
        ExportType = DefaultExportType;
        LayoutMode = DefaultLayoutMode;
        @this.SaveDefaultSettings();
        ReloadSettings();
      }
    }

    /// <summary>
    /// Loads InitialSettings unless told to ignore them or they are empty; otherwise it loads the
    /// default snapshot if one exists. It then clears the stored entry, so the key no longer holds
    /// a customized layout.
    /// </summary>
    internal void RestoreDefaultSettings(bool IgnoreInitialSettings) {
      if (!IgnoreInitialSettings && !string.IsNullOrEmpty(InitialSettings)) {
        LoadSettings(InitialSettings);
      }
      else if (_DefaultSettings.ContainsKey(Settings ?? string.Empty)) {
        LoadSettings(_DefaultSettings[Settings ?? string.Empty]);
      }
      CurrentSettings = null;
    }

    /// <summary>
    /// Guards LastLoadingSettings and LoadingSettingsInvoked between callers of LoadSettings and
    /// the queued LoadSettingsDo.
    /// </summary>
    private readonly Lock LoadingSettingsSyncObject = new();

    /// <summary>
    /// Latest layout text requested. Only this value is applied when the queued load runs, so
    /// earlier requests in the same burst are dropped.
    /// </summary>
    string? LastLoadingSettings;
    /// <summary>
    /// True while a LoadSettingsDo call is queued, so further requests only replace
    /// LastLoadingSettings instead of queuing again.
    /// </summary>
    bool LoadingSettingsInvoked = false;

    readonly DelayedSubProcess ReloadSettingsDelayed;
    bool isSettingsInitialLoaded;

    /// <summary>
    /// Takes a default snapshot first if none exists for the key. Under the lock it then records
    /// the text and queues LoadSettingsDo at Input priority only when no load is pending. For
    /// example, three calls before the dispatcher runs queue one load that applies the third text.
    /// </summary>
    void LoadSettings(string? SettingsText) {
      if (!_DefaultSettings.ContainsKey(Settings ?? string.Empty)) {
        AutoTextWrapping = DefaultAutoTextWrapping;
        ExportType = DefaultExportType;
        LayoutMode = DefaultLayoutMode;
        SaveDefaultSettings();
        LastLoadingSettings = _DefaultSettings[Settings ?? string.Empty];
      }
      using (LoadingSettingsSyncObject.EnterScope()) {
        LastLoadingSettings = SettingsText;
        if (!LoadingSettingsInvoked) {
          LoadingSettingsInvoked = true;
          Dispatcher.BeginInvoke(LoadSettingsDo, DispatcherPriority.Input);
        }
      }

    }

    /// <summary>
    /// Decodes the Base64 text, restores the layout, clears any auto-filter value a column still
    /// carries, and raises ColumnRestored for each column. Any failure, such as bad Base64 or a
    /// broken layout, falls back to the default snapshot while ignoring InitialSettings. The flag
    /// is reset in finally so later requests can queue again.
    /// </summary>
    void LoadSettingsDo() {
      try {
        if (!string.IsNullOrEmpty(LastLoadingSettings)) {
          using MemoryStream memoryStream = new(Convert.FromBase64String(LastLoadingSettings));
          memoryStream.Position = 0L;
          RestoreLayoutFromStream(memoryStream);
          foreach (GridColumn column in this.Columns) {
            if (column.AutoFilterValue != null) {
              column.AutoFilterValue = null;
            }
            ColumnRestored?.Invoke(column, EventArgs.Empty);
          }
        }
      }
      catch (Exception) {
        RestoreDefaultSettings(true);
      }
      finally {
        LoadingSettingsInvoked = false;
      }
    }

    /// <summary>
    /// Serializes the current layout as the default snapshot for the active key, overwriting any
    /// earlier snapshot.
    /// </summary>
    void SaveDefaultSettings() {
      string activeDefaultSettings = Settings ?? string.Empty;
      if (_DefaultSettings.ContainsKey(activeDefaultSettings)) {
        _DefaultSettings[activeDefaultSettings] = GetSettings(true);
      }
      else {
        _DefaultSettings.Add(activeDefaultSettings, GetSettings(true));
      }

    }
    /// <summary>
    /// Stamps the layout version before serializing, so BeforeLoadLayout can compare it on the next
    /// load. Assigning CurrentSettings then stores, replaces or removes the entry.
    /// </summary>
    internal void SaveSettings() {
      DXSerializer.SetLayoutVersion(this, LayoutVersion);
      CurrentSettings = GetSettings(false);
    }

    /// <summary>
    /// Saves the layout into a memory stream and returns it as Base64. Any serialization error
    /// yields null, which CurrentSettings treats as empty.
    /// </summary>
    public string? GetSettings(bool IsDefaultSettings) {
      try {
        using MemoryStream memoryStream = new();
        SaveLayoutToStream(memoryStream);
        memoryStream.Position = 0L;
        return Convert.ToBase64String(memoryStream.ToArray());
      }
      catch (Exception) {
      }
      return null;
    }

    protected override void OnViewChanged(DataViewBase oldValue, DataViewBase newValue) {
      ApplyContextMenu(newValue);
      base.OnViewChanged(oldValue, newValue);
    }

    /// <summary>
    /// Adds one menu container to the table view's row-cell menu, bound to ContextMenuItems of the
    /// grid's DataContext. It acts only when DataContext implements ISupportsActionMenu and the
    /// menu has no customizations yet, so repeated calls from OnLoaded and OnViewChanged add
    /// nothing more.
    /// </summary>
    private void ApplyContextMenu(DataViewBase newValue) {
      if (newValue is TableView tableView) {
        ISupportsActionMenu? supportsActionMenu = DataContext as ISupportsActionMenu;

        if (supportsActionMenu is not null && !tableView.RowCellMenuCustomizations.Any()) {
          #region Binding Actionmenu

          Binding bindingRowCellMenuCustomization = new() {
            Path = new PropertyPath("ContextMenuItems"),
            Mode = BindingMode.OneWay
          };

          // The source is an anonymous object built once, so visibility reflects whether items
          // existed when the menu was added.
          Binding visibileBinding = new Binding() {
            Path = new PropertyPath("HasItems"),
            Source = new { HasItems = supportsActionMenu.ContextMenuItems?.Any() ?? false },
            Mode = BindingMode.OneWay,
          };

          BarLinkContainerItem itemRecursiveShowContainer = new() {
            ItemTemplateSelector = TryFindResource("ActionMenuTemplateSelector") as DataTemplateSelector,
          };

          Binding dataContextBinding = new Binding() {
            Path = new PropertyPath("DataContext"),
            Source = this,
            Mode = BindingMode.OneWay,
          };

          itemRecursiveShowContainer.SetBinding(BarItem.IsVisibleProperty, visibileBinding);
          itemRecursiveShowContainer.SetBinding(BarLinkContainerItem.ItemLinksSourceProperty, bindingRowCellMenuCustomization);
          itemRecursiveShowContainer.SetBinding(FrameworkContentElement.DataContextProperty, dataContextBinding);

          tableView.RowCellMenuCustomizations.Add(itemRecursiveShowContainer);

          #endregion
        }
      }
    }

    #region ConditionalAppearance
    public static bool GetUseConditionalAppearance(DependencyObject element) {
      if (element is null)
        throw new ArgumentNullException("element");
      return (bool)element.GetValue(UseConditionalAppearanceProperty);
    }

    public static void SetUseConditionalAppearance(DependencyObject element, bool value) {
      if (element is null)
        throw new ArgumentNullException("element");
      element.SetValue(UseConditionalAppearanceProperty, value);
    }

    /// <summary>
    /// The attached value is read from the view. Only DevExpress table and tree-list views are
    /// handled; for any other object the value is stored and nothing else happens.
    /// </summary>
    static void OnUseConditionalAppearance(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      switch (d) {
        case DevExpress.Xpf.Grid.TableView tableView:
          BindTableView(tableView, (bool)e.NewValue);
          break;
        case DevExpress.Xpf.Grid.TreeListView treeListView:
          BindTableView(treeListView, (bool)e.NewValue);
          break;
      }
    }

    static void BindTableView(DevExpress.Xpf.Grid.TableView UsedView, bool Bind) {
      if (Bind) {
        UsedView.CustomCellAppearance += CustomCellAppearance;
        UsedView.CustomRowAppearance += CustomRowAppearance;
      }
      else {
        UsedView.CustomCellAppearance -= CustomCellAppearance;
        UsedView.CustomRowAppearance -= CustomRowAppearance;
      }
    }

    static void BindTableView(DevExpress.Xpf.Grid.TreeListView UsedView, bool Bind) {
      if (Bind) {
        UsedView.CustomCellAppearance += CustomCellAppearance;
        UsedView.CustomRowAppearance += CustomRowAppearance;
      }
      else {
        UsedView.CustomCellAppearance -= CustomCellAppearance;
        UsedView.CustomRowAppearance -= CustomRowAppearance;
      }
    }

    /// <summary>
    /// Cell events are handled by the row logic, so cells and rows get the same adjustment.
    /// </summary>
    [DebuggerStepThrough]
    static void CustomCellAppearance(object Sender, CustomCellAppearanceEventArgs e) {
      CustomRowAppearance(Sender, e);
    }

    /// <summary>
    /// Acts only on selected or focused rows whose conditional value is a solid brush. The
    /// background is shifted in brightness by GetSelectionStateCorrection so the selection stays
    /// visible, and the foreground keeps the conditional brush instead of the selection colour.
    /// Other properties and brush types keep the grid's default handling.
    /// </summary>
    [DebuggerStepThrough]
    static void CustomRowAppearance(object Sender, CustomRowAppearanceEventArgs e) {
      if (e.RowSelectionState != SelectionState.None) {
        if (e.ConditionalValue is SolidColorBrush solidColorBrush) {
          switch (e.Property.Name) {
            case "Background":
              double luminance = solidColorBrush.Color.GetRelativeLuminance();
              bool isDarkTheme = Raldero.Images.StaticProperties.IsDarkTheme.GetValueOrDefault();
              e.Result = BrightnessConverter.Instance.Convert(solidColorBrush, null, GetSelectionStateCorrection(luminance, isDarkTheme), null);
              e.Handled = true;
              break;
            case "Foreground":
              e.Result = solidColorBrush;
              e.Handled = true;
              break;
          }
        }
      }
    }

    /// <summary>
    /// Maps luminance, clamped to 0..1, to a brightness shift. Dark theme: below 0.65 it lightens
    /// by 0.07 to 0.14; from 0.65 up it darkens by 0.1 to 0.2. Light theme: above 0.35 it darkens
    /// by 0.1 to 0.2; up to 0.35 it lightens by 0.1 to 0.2. Example: dark theme, luminance 0.325
    /// gives 0.07 + 0.07 × 0.5 = 0.105; light theme, luminance 0.675 gives −0.1 − 0.1 × 0.5 =
    /// −0.15.
    /// </summary>
    static double GetSelectionStateCorrection(double luminance, bool isDarkTheme) {
      luminance = Math.Clamp(luminance, 0, 1);
      if (isDarkTheme) {
        return luminance < 0.65 ? 0.07 + (0.07 * ((0.65 - luminance) / 0.65)) : -0.1 - (0.1 * ((luminance - 0.65) / 0.35));
      }
      else {
        return luminance > 0.35 ? -0.1 - (0.1 * ((luminance - 0.35) / 0.65)) : 0.1 + (0.1 * ((0.35 - luminance) / 0.35));
      }
    }

    #endregion


    /// <summary>
    /// Lets the user choose a file and exports the current view in the format given by the file's
    /// extension. Other view types raise NotSupportedException. Auto width is turned off first so
    /// printed columns keep their widths. Data is refreshed before exporting, and afterwards the
    /// user can open the file with the program the shell associates with its type.
    /// </summary>
    public void ExportGrid(string? ExportFilter = null) {
      if (View is not (TableView or TreeListView or CardView or DevExpress.Xpf.Grid.TableView or DevExpress.Xpf.Grid.TreeListView)) {
        throw new NotSupportedException("Export ist bisher nur für Table-, Card- und TreeView implementiert.");
      }
      var treeView = View as DevExpress.Xpf.Grid.TreeListView;
      switch (View) {
        case DevExpress.Xpf.Grid.TableView tableView:
          tableView.PrintAutoWidth = false;
          break;
        case CardView cardView:
          cardView.PrintAutoCardWidth = false;
          break;
        default:
          treeView.PrintAutoWidth = false;
          break;
      }

      SaveFileDialog dlg = new SaveFileDialog {
        CheckPathExists = true,
        CheckFileExists = false,
        AddExtension = true,
        DefaultExt = "xlsx",
        FileName = $"Liste {DateTime.Now:ddMMyy-HHmmss}.xlsx",
        Filter = ExportFilter ?? "Excel-Arbeitsmappe|*.xlsx|" +
                 "Excel 97-2003-Arbeitsmappe|*.xls|" +
                 "PDF-Dokument|*.pdf|" +
                 "XPS-Dokument|*.xps|" +
                 "Webseite|*.htm;*.html;*.xhtml;*.shtml;*.mht|" +
                 "Text-Dokument|*.txt;*.rtf;*.csv|" +
                 "Bild|*.jpg; *.jpeg; *.png; *.gif; *.tif; *.tiff; *.wmf; *.bmp; *.emf; *.exif|" +
                 "Alle Dateien|*.*",
        Title = "Speicherort für den Export wählen",
        ValidateNames = true,
        CreatePrompt = false,
        OverwritePrompt = true
      };
      if (dlg.ShowDialog() != true)
        return;
      var fileName = dlg.FileName;
      RefreshData();
      try {

        Mouse.OverrideCursor = Cursors.Wait;
        // Image exports render at 300 dpi.
        int resolution = 300;
        string[] extensions = ["png", "tiff", "tif", "wmf", "bmp", "jpeg", "jpg", "gif", "exif", "emf"];
        // Parallel to the extensions array: an extension's index selects its format, so "tif" at
        // index 2 maps to Tiff. Both arrays must keep the same order.
        ImageFormat[] imageFormats = [ImageFormat.Png, ImageFormat.Tiff, ImageFormat.Tiff, ImageFormat.Wmf, ImageFormat.Bmp, ImageFormat.Jpeg, ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Exif, ImageFormat.Emf];
        string? imageFileExtension = extensions.SingleOrDefault(x => dlg.FileName.EndsWith(x));
        bool imageFileExtensionExists = imageFileExtension != null;
        ImageFormat imageFormat = imageFileExtensionExists ? imageFormats[Array.IndexOf(extensions, imageFileExtension)] : null;


        // Both .xlsx and .xls names go to the xlsx exporter. Raw data mode follows ExportType, and
        // the per-cell and per-sheet formatting handlers are attached only when raw mode is off.
        if (dlg.FileName.EndsWith(".xlsx") || dlg.FileName.EndsWith(".xls")) {
          XlsExportSettings = new XlsxExportOptionsEx() {
            ExportType = ExportType.DataAware,
            RawDataMode = ExportType == ExportType.DataAware,
            SheetName = "Tabelle",
            SuppressEmptyStrings = true,
            AllowConditionalFormatting = DefaultBoolean.True,
            AllowConditionalFormattingGlyphs = DefaultBoolean.True,
            AllowCellImages = DefaultBoolean.True,
            AllowGrouping = AllowExportGrouping,
            AllowFixedColumnHeaderPanel = DefaultBoolean.True,
            AllowFixedColumns = DefaultBoolean.True,
            AllowSortingAndFiltering = DefaultBoolean.True,
            ApplyFormattingToEntireColumn = DefaultBoolean.True,
            GroupState = GroupState.CollapseAll,
            AllowLookupValues = DefaultBoolean.True,

            LayoutMode = LayoutMode,

            UnboundExpressionExportMode = UnboundExpressionExportMode.AsValue,
            DocumentCulture = CultureInfo.CurrentUICulture,
            AllowCellMerge = DefaultBoolean.False,
            ShowTotalSummaries = DefaultBoolean.False,
            ShowGroupSummaries = DefaultBoolean.False,
          };

          if (!XlsExportSettings.RawDataMode) {
            XlsExportSettings.CustomizeCell += CustomizeXlsCell;
            XlsExportSettings.CustomizeSheetSettings += CustomizeSheetSettings;
          }
          View.ExportToXlsx(fileName, XlsExportSettings);
          if (!XlsExportSettings.RawDataMode) {
            XlsExportSettings.CustomizeCell -= CustomizeXlsCell;
            XlsExportSettings.CustomizeSheetSettings -= CustomizeSheetSettings;
          }
        }
        else if (dlg.FileName.EndsWith(".xps")) {
          View.ExportToXps(fileName, new XpsExportOptions());
        }
        else if (dlg.FileName.EndsWith(".htm") || dlg.FileName.EndsWith(".html") || dlg.FileName.EndsWith(".xhtml") || dlg.FileName.EndsWith(".shtml")) {
          View.ExportToHtml(fileName, new HtmlExportOptions { EmbedImagesInHTML = true, ExportMode = HtmlExportMode.SingleFile });
        }
        else if (dlg.FileName.EndsWith(".mht")) {
          View.ExportToMht(fileName, new MhtExportOptions { EmbedImagesInHTML = true, ExportMode = HtmlExportMode.SingleFile });
        }
        else if (dlg.FileName.EndsWith(".pdf")) {
          View.ExportToPdf(fileName, new PdfExportOptions { ImageQuality = PdfJpegImageQuality.High });
        }
        else if (dlg.FileName.EndsWith(".rtf")) {
          View.ExportToRtf(fileName, new RtfExportOptions() { ExportMode = RtfExportMode.SingleFile });
        }
        else if (dlg.FileName.EndsWith(".txt")) {
          View.ExportToText(fileName, new TextExportOptions());
        }
        else if (imageFileExtensionExists) {
          View.ExportToImage(fileName, new ImageExportOptions { Format = (DevExpress.Drawing.DXImageFormat)imageFormat, ExportMode = ImageExportMode.SingleFile, Resolution = resolution });
        }
        else {
          // Fallback for .csv and any extension not matched above.
          View.ExportToCsv(fileName, new CsvExportOptionsEx { ExportType = ExportType, SuppressEmptyStrings = true });
        }
        // The wait cursor is cleared before the message box is shown. The finally block clears it
        // again if the export throws.
        Mouse.OverrideCursor = null;
        if (Msg.Show(@"Export", @"Exportvorgang abgeschlossen", $@"Die Tabelle wurde erfolgreich exportiert. Sie finden die Datei unter:<br />{fileName}",
            new MsgCustomButtons { Button1Content = "Datei öffnen", Button2Content = "Ok", MsgButtons = MsgButtons.OkCancel }, MsgIcons.Ok) == MsgResult.Ok) {
          var ps = new ProcessStartInfo(fileName) {
            UseShellExecute = true
          };
          try {
            Process.Start(ps);
          }
          catch (Exception Ex) {
            Msg.Show(@"Programm starten", @"Fehler beim Startvorgang", $@"Das mit dem Dateityp verknüpfte Programm konnte nicht gestartet werden. Öffnen Sie die Datei manuell.", MsgButtons.Ok, MsgIcons.ErrorMsg, MsgResult.MsgDefault, Ex);
          }
        }
      }
      catch (Exception) {
        throw;
      }
      finally {
        Mouse.OverrideCursor = null;
      }

    }
    /// <summary>
    /// Sets A4 paper, horizontal centring and the DIN margins on each exported sheet. It runs only
    /// for formatted (non-raw) xlsx exports.
    /// </summary>
    void CustomizeSheetSettings(CustomizeSheetEventArgs e) {
      e.Sheet.PageSetup.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
      e.Sheet.PrintOptions = new XlPrintOptions() { HorizontalCentered = true, VerticalCentered = false };
      e.Sheet.PageMargins = DinDefaultMargins;

      IList<XlConditionalFormatting> conditionalFormattings = e.Sheet.ConditionalFormattings;
    }

    /// <summary>
    /// Clears the font and makes sure an alignment object exists. Columns whose DataContext is an
    /// ITnListeProperty take their horizontal alignment from AlignmentInt and are centred
    /// vertically. Header and other non-data cells get a grey background unless the layout is
    /// Table, and stop there. In data cells NaN becomes 0, and boolean columns become "Ja", "Nein",
    /// or "--" for null.
    /// </summary>
    void CustomizeXlsCell(CustomizeCellEventArgs e) {
      var ex = e as CustomizeCellEventArgsExtended;
      var extendedEx = ex is not null;
      var wrapper = (ex?.Column as ColumnWrapper)?.Column;
      var columnIsNotNull = wrapper is not null;
      var iTnListeProperty = wrapper?.DataContext as ITnListeProperty;
      var iTnListeisNotNull = iTnListeProperty is not null;

      bool isLayoutModeTable = XlsExportSettings.LayoutMode == LayoutMode.Table;
      e.Formatting.Font = null;

      e.Formatting.Alignment ??= new XlCellAlignment();

      if (iTnListeisNotNull) {
        e.Formatting.Alignment.HorizontalAlignment = (XlHorizontalAlignment)iTnListeProperty.AlignmentInt;
        e.Formatting.Alignment.VerticalAlignment = XlVerticalAlignment.Center;
      }


      if (e.AreaType != SheetAreaType.DataArea) {
        if (!isLayoutModeTable) {
          e.Formatting.BackColor = System.Drawing.Color.Gainsboro;
        }
        e.Handled = true;
        return;
      }

      var val = e.Value;
      if (val is double d && double.IsNaN(d)) {
        e.Value = 0d;
        e.Handled = true;
      }

      // Cells of ITnListeProperty columns are always marked handled here, so the check on the
      // extended column type below is reached only for other columns.
      if (iTnListeisNotNull) {
        if (iTnListeProperty.PropertyType == typeof(bool) || iTnListeProperty.PropertyType == typeof(bool?)) {
          e.Value = (bool?)e.Value == true ? "Ja" : (bool?)e.Value == false ? "Nein" : "--";
        }
        e.Handled = true;
        return;
      }

      if (extendedEx) {
        if (ex?.Column.ColumnType == typeof(bool) || ex?.Column.ColumnType == typeof(bool?)) {
          e.Value = (bool?)e.Value == true ? "Ja" : (bool?)e.Value == false ? "Nein" : "--";
          e.Handled = true;
          return;
        }
      }
    }

    #region GetFilteredRows

    /// <summary>
    /// Returns the data controller's filtered and sorted rows when a filter or sort is active.
    /// Otherwise it returns the raw source: an enumerable as is, the list of an IListSource such as
    /// a DataTable, and null for anything else.
    /// </summary>
    static IEnumerable? GetFilteredRows(GridControl instance) {
      if (instance.DataController != null) {
        if (instance.DataController.IsFiltered || instance.DataController.IsSorted) {
          return instance.DataController.GetAllFilteredAndSortedRows();
        }
      }
      return instance.ItemsSource switch {
        IEnumerable enumerable => enumerable,
        IListSource listSource => listSource.GetList(),
        _ => null,
      };

    }

    #endregion



    #region Filter-Event
    /// <summary>
    /// Not refreshed for an instant-feedback source, whose rows are loaded separately.
    /// </summary>
    void GridControl_FilterChanged(object sender, RoutedEventArgs e) {
      if (ItemsSource is not DevExpress.Data.Linq.EntityInstantFeedbackSource) {
        RaiseFilteredRowsChanged();
      }
    }
    /// <summary>
    /// Pushes the current filtered rows into FilteredRows and re-evaluates the property, so
    /// one-way-to-source bindings receive the new sequence.
    /// </summary>
    protected virtual void RaiseFilteredRowsChanged() {
      IEnumerable? filteredRows = GetFilteredRows(this);
      SetValue(FilteredRowsProperty, filteredRows);
      InvalidateProperty(FilteredRowsProperty);
    }
    #endregion

    public IEnumerable FilteredRows {
      get => GetValue(FilteredRowsProperty) as IEnumerable;
      set => throw new InvalidOperationException("FilteredRows cannot set. It's only OneWayToSource Binding.");
    }
    /// <summary>
    /// Returns the filtered rows
    /// </summary>
    public IEnumerable<object> GetFilteredRows() {
      return GetFilteredRows<object>();
    }

    /// <summary>
    /// Returns the filtered rows casted to <typeparamref name="T"/> or empty IEnumerable if no data exists.
    /// </summary>
    public IEnumerable<T> GetFilteredRows<T>() {
      RaiseFilteredRowsChanged();
      return FilteredRows?.OfType<T>() ?? [];
    }

    #region AllowSaveSettings
    public bool AllowSaveSettings {
      get {
        return (bool)GetValue(AllowSaveSettingsProperty);
      }
      set {
        SetValue(AllowSaveSettingsProperty, value);
      }
    }
    #endregion

    #region AllowSaveSummarySettings
    public bool AllowSaveSummarySettings {
      get {
        return (bool)GetValue(AllowSaveSummarySettingsProperty);
      }
      set {
        SetValue(AllowSaveSummarySettingsProperty, value);
      }
    }
    #endregion


    #region SelectedGroupRowValue
    public object SelectedGroupRowValue {
      get {
        return GetValue(SelectedGroupRowValueProperty);
      }
      set {
        SetValue(SelectedGroupRowValueProperty, value);
      }
    }
    #endregion

    #region NoRecordsText
    public string NoRecordsText {
      get {
        return (string)GetValue(NoRecordsTextProperty);
      }
      set {
        SetValue(NoRecordsTextProperty, value);
      }
    }
    #endregion

    #region NoRecordsFoundText
    public string NoRecordsFoundText {
      get {
        return (string)GetValue(NoRecordsFoundTextProperty);
      }
      set {
        SetValue(NoRecordsFoundTextProperty, value);
      }
    }
    #endregion

    #region LayoutVersion

    public string? LayoutVersion {
      get {
        return ((string?)GetValue(LayoutVersionProperty))?.ToString();
      }
      set {
        SetValue(LayoutVersionProperty, value);
      }
    }
    #endregion


    #region Code for handling BeforeLoadLayout Event

    /// <summary>
    /// Restores a layout only when its stored version equals LayoutVersion, ignoring case. Two null
    /// versions count as equal, while a null and a non-null version do not, so a versioned grid
    /// rejects an unversioned layout.
    /// </summary>
    private void BeforeLoadLayout(object sender, BeforeLoadLayoutEventArgs e) {
      e.Allow = string.Compare(e.RestoredVersion, LayoutVersion, StringComparison.OrdinalIgnoreCase) == 0;
    }

    /// <summary>
    /// Plain properties named in AllowSaveSummarySettingsPropertyNames are blocked only when
    /// AllowSaveSummarySettings is false. Dependency properties are blocked when listed in
    /// SaveInSettingsNotAllowedProperties; everything else is allowed.
    /// </summary>
    private void AllowProperty(object sender, AllowPropertyEventArgs e) {
      e.Allow = !(e.DependencyProperty == null ?
         ((!AllowSaveSummarySettings) && AllowSaveSummarySettingsPropertyNames.Contains(e.Property.Name)) : SaveInSettingsNotAllowedProperties.Contains(e.DependencyProperty));
    }

    #endregion

    /// <summary>
    /// Base exceptions are written to the console and rethrown unchanged. A new non-null
    /// ColumnsSource triggers a reload so the stored layout is applied to the columns built from
    /// it.
    /// </summary>
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
      try {
        base.OnPropertyChanged(e);
      }
      catch (Exception Ex) {
        Console.WriteLine(Ex);
        throw;
      }
      if (e.Property == DataControlBase.ColumnsSourceProperty && e.NewValue != null) {
        ReloadSettings();
      }
    }

    #region UnboundJump
    /// <summary>
    /// Only the left Ctrl key is checked. The key event still goes on to the base handler.
    /// </summary>
    protected override void OnPreviewKeyDown(KeyEventArgs e) {
      if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.Space) {
        if (View is DevExpress.Xpf.Grid.TableView thisTableView) {
          SwitchTableViewFormShowMode(thisTableView, EditFormShowMode.None, EditFormShowMode.Dialog);
        }
      }
      base.OnPreviewKeyDown(e);
    }

    /// <summary>
    /// Swaps between the two given modes. An edit form mode equal to neither is left as it is.
    /// </summary>
    private void SwitchTableViewFormShowMode(DevExpress.Xpf.Grid.TableView view, EditFormShowMode state1, EditFormShowMode state2) {
      if (view.EditFormShowMode == state1)
        view.EditFormShowMode = state2;
      else if (view.EditFormShowMode == state2)
        view.EditFormShowMode = state1;
    }
    #endregion


    void GridControl_LayoutUpgrade(object sender, LayoutUpgradeEventArgs e) {
    }

    /// <summary>
    /// Each filter passes through DiacriticInsensitiveFilter.Substitute before it is applied. That
    /// may rely on the custom function registered in the static constructor.
    /// </summary>
    void GridControl_SubstituteFilter(object sender, SubstituteFilterEventArgs e) {
      e.Filter = DiacriticInsensitiveFilter.Substitute(e.Filter);
    }

    /// <summary>
    /// Detaches the instance handlers added in the constructor, except CustomUniqueValues and the
    /// serializer routed events, which the finalizer removes itself.
    /// </summary>
    private void RemoveEvents() {
      FilterChanged -= GridControl_FilterChanged;
      PropertyChanged -= GridControl_PropertyChanged;
      CustomUnboundColumnData -= GridControl_CustomUnboundColumnData;
      SubstituteFilter -= GridControl_SubstituteFilter;
    }


    /// <summary>
    /// Fills an unbound column named "RowNumber" with the 1-based visible position of the row:
    /// visible index 0 shows 1 and index 4 shows 5.
    /// </summary>
    private void GridControl_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e) {
      if (e.IsGetData && e.Column.FieldName == "RowNumber") {
        int rowHandle = e.Source.GetRowHandleByListIndex(e.ListSourceRowIndex);

        e.Value = e.Source.GetRowVisibleIndexByHandle(rowHandle) + 1;
      }
    }

    #region SetDefaultLayout

    public void LoadInitialSettings(string initialSettings) {
      InitialSettings = initialSettings;
    }

    #endregion

    /// <summary>
    /// Adds the item only if it is not already selected and the ItemsSource is an IList that
    /// contains it. With SingleSelection the previous selection is cleared first. For sources that
    /// are not lists, nothing is selected.
    /// </summary>
    public void SelectItem(object DataItem, bool SingleSelection = false) {
      if (SelectedItems != null && !SelectedItems.Contains(DataItem)) {
        var Ssource = ItemsSource as IList;
        if (Ssource != null && Ssource.Contains(DataItem)) {
          if (SingleSelection) {
            SelectedItems.Clear();
          }
          SelectedItems.Add(DataItem);
        }
      }
    }



    /// <summary>
    /// For tree-list views, builds the column's filter value list from every node the iterator
    /// visits, counting how often each value or display text occurs. Empty field names and the
    /// types in smartFieldTypes keep the default list. Nulls are counted apart and put first: the
    /// values A, B, A and null give (null, 1), (A, 2), (B, 1).
    /// </summary>
    void GridControl_CustomUniqueValues(object sender, CustomUniqueValuesEventArgs e) {
      if (sender is not GridControl gridis || gridis.View is not TreeListView view) {
        return;
      }

      if (e.Column?.FieldName == null || string.IsNullOrWhiteSpace(e.Column.FieldName)) {
        return;
      }

      if (smartFieldTypes.Contains(e.Column.FieldType)) {
        return;
      }

      string fieldName = e.Column.FieldName;
      Dictionary<object, int> uniqueValues = [];
      int? removedValuesCount = 0;

      TreeListNodeIterator iterator = new(view.Nodes);
      while (iterator.MoveNext()) {
        TreeListNode node = iterator.Current;
        if (node != null) {
          object? val = e.Column.ColumnFilterMode == DevExpress.Xpf.Grid.ColumnFilterMode.DisplayText
                                  ? gridis.GetCellDisplayText(node.RowHandle, fieldName)
                                  : gridis.GetCellValue(node.RowHandle, fieldName);
          if (val != null) {
            if (!uniqueValues.TryAdd(val, 1)) {
              uniqueValues[val] += 1;
            }
          }
          else {
            removedValuesCount++;
          }
        }
      }


      // Optional: sortieren
      e.UniqueValuesAndCounts = [.. uniqueValues.OrderBy(x => x.Key).Select(x => new DevExpress.Xpf.Data.ValueAndCount(x.Key, x.Value))];
      if (removedValuesCount > 0) {
        e.UniqueValuesAndCounts = [new(null, removedValuesCount.Value), .. e.UniqueValuesAndCounts];
      }
      e.Handled = true;
    }

    /// <summary>
    /// Removes the handlers added in the constructor. RemoveEvents runs on the dispatcher thread,
    /// directly when already on it and otherwise through BeginInvoke.
    /// </summary>
    ~GridControl() {
      CustomUniqueValues -= GridControl_CustomUniqueValues;
      RemoveHandler(DXSerializer.CustomGetSerializablePropertiesEvent, new CustomGetSerializablePropertiesEventHandler(GetSerializableProperties));
      RemoveHandler(DXSerializer.BeforeLoadLayoutEvent, new BeforeLoadLayoutEventHandler(BeforeLoadLayout));
      RemoveHandler(DXSerializer.AllowPropertyEvent, new AllowPropertyEventHandler(AllowProperty));

      if (Dispatcher.CheckAccess()) {
        RemoveEvents();
      }
      else {
        Dispatcher.BeginInvoke(new Action(RemoveEvents));
      }
    }

    public GridControl() {
      // The delayed reload applies the stored layout, or InitialSettings when nothing is stored
      // for the key. It is set up with dispatcher execution, zero standard delay and normal
      // priority.
      ReloadSettingsDelayed = new DelayedSubProcess(ProcessExecutionMode.Dispatcher, delegate {
        LoadSettings((string.IsNullOrWhiteSpace(CurrentSettings)) ? InitialSettings : CurrentSettings);
      }, StdDelay: 0, StdMaxDelay: int.MaxValue, FireAndForget: false, Priorität: DispatcherPriority.Normal);

      FilterChanged += this.GridControl_FilterChanged;
      PropertyChanged += GridControl_PropertyChanged;
      CustomUnboundColumnData += GridControl_CustomUnboundColumnData;
      SubstituteFilter += GridControl_SubstituteFilter;

      CustomUniqueValues += GridControl_CustomUniqueValues;

      AllowInfiniteGridSize = false;



      // Serializer hooks: LayoutVersion is added to the saved properties, version checks run
      // before loading, and some properties are filtered out while saving.
      this.AddHandler(DXSerializer.CustomGetSerializablePropertiesEvent, new CustomGetSerializablePropertiesEventHandler(GetSerializableProperties));
      this.AddHandler(DXSerializer.BeforeLoadLayoutEvent, new BeforeLoadLayoutEventHandler(BeforeLoadLayout));
      this.AddHandler(DXSerializer.AllowPropertyEvent, new AllowPropertyEventHandler(AllowProperty));
      this.AddHandler(DXSerializer.LayoutUpgradeEvent, new LayoutUpgradeEventHandler(GridControl_LayoutUpgrade));

      // All layout properties are stored, so the serializable attributes on properties such as
      // LayoutMode take effect.
      DXSerializer.SetStoreLayoutMode(this, StoreLayoutMode.All);

      // Copy puts a non-blank string parameter on the clipboard and ignores clipboard errors, such
      // as another process holding the clipboard. CanExecute is true only for such a parameter.
      CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, (_, e) => {
        if (e.Parameter is string s && !string.IsNullOrWhiteSpace(s)) {
          try {
            Clipboard.SetText(s);
          }
          catch { }
        }
      }, (_, e) => {
        e.CanExecute = e.Parameter is string s && !string.IsNullOrWhiteSpace(s);
      }));
    }

  }
}
