/*
 * Models a sub-table element for a page designer. Its child tools act as the table's columns, and
 * it holds a DataTable of rows that a grid control displays. Changes reach bindings through
 * Changed notifications, and any edit to the child tools or to the grid's layout is also reported
 * to the associated page. Once a GridControl becomes the UI instance, it receives any stored
 * initial layout settings and has its layout changes watched. CreateToken turns the column tools
 * and each data row into a tree of tokens.
 */
using DevExpress.Xpf.Grid;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using Priletra.life.Classes;
using Priletra.life.Configurator.Data;
using Priletra.life.Configurator.Models;
using Raldero.Infrastructure.Extensions;
using Raldero.Components.GridControl;
using GridControl = Raldero.Components.GridControl.GridControl;
using LayoutChangedEventArgs = DevExpress.Xpf.Core.Serialization.LayoutChangedEventArgs;

namespace Priletra.life.Configurator.Tools
{
    public class TableTool : ToolBase, IContainerTool, IColorable,ISupportTable,ISupportsTokenTool
    {
        private DataTable _Data;
        /// <summary>
        /// Starts as an empty array, so SqlMapping returns no entries rather than null until
        /// something assigns it.
        /// </summary>
        private SqlFieldDescription[] _SqlMapping = new SqlFieldDescription[0];
        private HorizontalAlignment _HorizontalAlignment = HorizontalAlignment.Stretch;
        /// <summary>
        /// Positive infinity means no width limit; MaxWidth's setter maps 0 to this value and its
        /// getter maps NaN to it.
        /// </summary>
        private double _MaxWidth = double.PositiveInfinity;
        private GridLength _Width = new GridLength(1, GridUnitType.Star);
        /// <summary>
        /// Created lazily by the Tools getter, which also subscribes ToolsCollectionChanged, so
        /// every path to the collection gets the change handler.
        /// </summary>
        private ToolCollection _Tools;
        private object _SelectedTool;
        private bool _UserCanSaveSettings = true;
        private object _SelectedItem;
        private string _NoRecordsText = "keine Daten vorhanden";
        private string _NoRecordsFoundText = "Filter ergibt kein Ergebnis";
        private string _TableId;
        /// <summary>
        /// Set only by the InitialSettings setter, even when the assigned value is null; it gates
        /// SettingsName and the settings load in UiInstanceChanged.
        /// </summary>
        private bool InitialSettingsLoaded;
        private string _AddButtonCaption = "Eintrag hinzufügen";
        private string _RemoveButtonCaption = "Auswahl entfernen";
        [XmlIgnore]
        internal string _InitialSettings;
        private Brush _EditorForeground;
        private Brush _EditorBackground;
        private Brush _EditorBorderBrush;
        private Brush _LabelForeground;
        private Brush _LabelBackground;

        private SubTableLayoutSettings _LayoutSettings = new SubTableLayoutSettings();

        public TableTool()
        {
            // The table listens to its own PropertyChanged so that each new UiInstance that is a
            // GridControl gets a LayoutChanged handler.
            PropertyChanged += TableTool_PropertyChanged;
        }

        public override DateTime _CreationTime => DateTime.Parse("2016-12-21");

        public override string _Description => "Eine Element, das eine Untertabelle zur Verfügung stellt.";

        public override string _Name => "Tabelle";

        public override string _TypeName => "TableTool";
        public override Tuple<DataTemplate, DataTemplate> Icon => Enumerations.Listings.Icons["TableTool"];
        public override SqlFieldDescription[] SqlMapping
        {
            get => _SqlMapping;
            set
            {
                _SqlMapping = value;
                Changed(nameof(SqlMapping));
            }
        }

        public override string ToolboxGroupName => "Layout";
        public override string ToolboxName => "Tabelle";
        public override string ToolboxToolTip => _Description;
        [DisplayName("Bezeichnung"), Category("Allgemein"), Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
        public override string Caption { get => _Caption; set => ProcessCaption(value); }
        [Browsable(false),XmlIgnore]
        public override bool IsInDesignMode => Parent?.IsInDesignMode == true;
        [Browsable(false), XmlIgnore]
        public bool IsInRuntimeMode => Parent?.IsInRuntimeMode == true;
        [Browsable(false), XmlIgnore]
        public Visibility InDesignModeVisibility => IsInDesignMode.ToVisibility();
        [Browsable(false), XmlIgnore]
        public Visibility InRuntimeModeVisibility => IsInRuntimeMode.ToVisibility();
        [Browsable(false), XmlIgnore]
        public Visibility TopContentBarVisibility => Visibility.Visible;
        [DisplayName("Horizontale Ausrichtung"), Category("Darstellung"),
         Description("Geben Sie hier an, wie der Inhalt ausgerichtet sein soll. \"gestreckt\" ist der Standard. Dies hat nur Auswirkung, wenn die Breite des Kontainers begrenzt und auf dem Bildschirm mehr Platz ist."),
         DefaultValue(HorizontalAlignment.Stretch), PropertyEditor("AllowedToolValuesEnumTemplate")]
        public HorizontalAlignment HorizontalAlignment { get => _HorizontalAlignment; set { _HorizontalAlignment = value; Changed(nameof(HorizontalAlignment)); } }
        /// <summary>
        /// Neither property is ever assigned, so both read false; a TableTool placed inside Tools
        /// is therefore left out of TableTools and gets no column.
        /// </summary>
        [Browsable(false)] public override bool SupportsDisplayInTable { get; }
        [Browsable(false)] public override bool SupportsUseInTable { get; }

        /// <summary>
        /// The four mode properties are computed from Parent and have no setters, so the parent's
        /// mode switch only reaches bindings through these explicit notifications.
        /// </summary>
        void IContainerTool.ActivateDesignMode()
        {
            Changed(nameof(InDesignModeVisibility));
            Changed(nameof(InRuntimeModeVisibility));
            Changed(nameof(IsInDesignMode));
            Changed(nameof(IsInRuntimeMode));
        }

        /// <summary>
        /// SelectedTools is a snapshot filtered on IsSelected, so bindings must be told to re-read
        /// it after any child's selection changes.
        /// </summary>
        public void OnSelectionChanged(ToolBase toolBase)
        {
            Changed(nameof(SelectedTools));
        }

        [Browsable(false), XmlIgnore]
        public DataTable Data
        {
            get => _Data;
            // Begin/EndDataUpdate around the swap make the grid process the new table as one
            // update; when UiInstance is not a GridControl, both calls are skipped and only the
            // field changes.
            set
            {
                ((DataControlBase)(UiInstance as GridControl))?.BeginDataUpdate();
                _Data = value;
                Changed();
                ((DataControlBase)(UiInstance as GridControl))?.EndDataUpdate();
            }
        }
        [Browsable(false), XmlIgnore]
        public TableColumnModel[] TableColumns => CustomPageModel.GenerateTableColumns(Data?.Columns, TableTools);

        [Browsable(true), Category("Technisch"), DisplayName("Enthaltene Tabellenelemente"), Description("Diese Auflistung enthält die Tabellenelemente (Spalten). Sie sollte nur durch versierte Benutzer manuell geändert werden. Nicht fachgerechte Änderungen führen evtl. zu Datenverlust.")]
        public ToolCollection Tools
        {
            get
            {
                if (_Tools == null)
                {
                    _Tools = new ToolCollection();
                    _Tools.CollectionChanged += ToolsCollectionChanged;
                }
                return _Tools;
            }
        }
        /// <summary>
        /// One collection change can flip HasTools, so all four derived flags and TableColumns are
        /// re-announced, and the page is told, provided it is set.
        /// </summary>
        void ToolsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Changed(nameof(HasNoToolsVisibility));
            Changed(nameof(HasToolsVisibility));
            Changed(nameof(HasTools));
            Changed(nameof(HasNoTools));
            Changed(nameof(TableColumns));
            AssociatedPage?.NotifyForToolChanges();
        }
        [XmlIgnore, Browsable(false)]
        public IEnumerable<ToolBase> TableTools => Tools.Where(x => x.SupportsDisplayInTable && x.SupportsUseInTable).ToArray();
        [Browsable(false), XmlIgnore]
        public object SelectedTool { get => _SelectedTool; set { _SelectedTool = value; if (Parent != null) Parent.SelectedTool = value; if (_SelectedTool != this) SelectedItem = null; Changed(nameof(SelectedTool)); Changed(nameof(IsSelectedTool)); } }
        [Browsable(false), XmlIgnore]
        public IEnumerable<object> SelectedTools => Tools.Where(x => x.IsSelected).ToArray();
        [Browsable(false)]
        public bool HasTools => Tools.Any();
        [Browsable(false)]
        public bool HasNoTools => !HasTools;
        [Browsable(false)]
        public Visibility HasToolsVisibility => HasTools.ToVisibility();
        [Browsable(false)]
        public Visibility HasNoToolsVisibility => HasNoTools.ToVisibility();

        [DisplayName("Maximale Breite"), Category("Darstellung"), Description("Legt die maximale Breite des Container fest. Bei Eingabe einer 0 wird die Beschränkung aufgehoben."), DefaultValue(double.PositiveInfinity)]
        public double MaxWidth
        {
            get => !double.IsNaN(_MaxWidth) ? _MaxWidth : double.PositiveInfinity;
            set
            {
                // Example: setting 0 stores PositiveInfinity and lifts the limit, while setting
                // 400 stores 400; any other value, negative included, is kept as given.
                if (value == 0) //0 means infinity
                {
                    _MaxWidth = double.PositiveInfinity;
                }
                else
                {
                    _MaxWidth = value;
                }
                Changed(nameof(MaxWidth));
            }
        }
        [DisplayName("Breite"), Category("Darstellung"), Description("Legt die Breite des Containers und der enthaltenen Elemente fest. Bei dem Stern (* = Standard) ist die Breite durch das übergeordnete Element bestimmt."), XmlIgnore]
        public GridLength Width
        {
            get => _Width;
            set
            {
                // Only the numeric Value is checked, so a length of 0 in any unit falls back to
                // 1*; Width is XmlIgnore and is not persisted with the tool.
                if (value.Value == 0)
                {
                    _Width = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    _Width = value;
                }
                Changed();
            }
        }
        [Browsable(false), XmlIgnore]
        public object SelectedItem { get => _SelectedItem; set { _SelectedItem = value; Changed(); } }
        [Category("Technisch"), DisplayName("Interne Tabellen-ID"), Description("Diese ID identifiziert die Tabelle eindeutig. Sie wird automatisch festgelegt und kann nicht geändert werden."), ReadOnly(true)]
        public string TableId { get => _TableId ??= Guid.NewGuid().ToString().Replace("-", ""); set { _TableId = value; Changed(); } }
        [Category("Darstellung"), DisplayName("Benutzerdefinierte Einstellungen erlaubt"), Description("Gestattet es den Benutzern, geänderte Tabelleneinstellungen als Standard für dessen Endgerät zu speichern.")]
        public bool UserCanSaveSettings
        {
            get => _UserCanSaveSettings;
            set
            {
                _UserCanSaveSettings = value;
                Changed();
                Changed(nameof(SettingsName));
            }
        }
        [Category("Darstellung"), DisplayName("Hinweistext keine Daten"), Description("Sie können hier den Text angeben, der angezeigt wird, wenn in der Tabelle noch keine Daten enthalten sind.")]
        public string NoRecordsText { get => _NoRecordsText; set { _NoRecordsText = value; Changed(); } }
        [Category("Darstellung"), DisplayName("Hinweistext keine Daten gefiltert"), Description("Sie können hier den Text angeben, der angezeigt wird, wenn in der Tabelle keine Daten aufgrund der Filtereinstellung enthalten sind.")]
        public string NoRecordsFoundText { get => _NoRecordsFoundText; set { _NoRecordsFoundText = value; Changed(); } }

        [Browsable(false)]
        public string InitialSettings { get => _InitialSettings; set { _InitialSettings = value; Changed(); InitialSettingsLoaded = true; Changed(nameof(SettingsName)); } }

        [Category("Aktionen"), DisplayName("Text Hinzufügen-Schaltfläche"), Description("Gibt an, welcher Text auf der Hinzufügen-Schaltfläche und im Kontextmenü steht."), DefaultValue("Eintrag hinzufügen")]
        public virtual string AddButtonCaption { get => _AddButtonCaption; set { _AddButtonCaption = value; Changed(); } }
        [Category("Aktionen"), DisplayName("Text Entfernen-Schaltfläche"), Description("Gibt an, welcher Text auf der Entfernen-Schaltfläche und im Kontextmenü steht."), DefaultValue("Auswahl entfernen")]
        public virtual string RemoveButtonCaption { get => _RemoveButtonCaption; set { _RemoveButtonCaption = value; Changed(); } }
        [Browsable(false), XmlIgnore, ReadOnly(true)]
        public string SettingsName => IsInRuntimeMode && !IsPreview && UserCanSaveSettings && InitialSettingsLoaded ? $"CustomPageTable_{TableId}" : null;
        [Browsable(false), XmlIgnore, ReadOnly(true)]
        public bool IsPreview => Parent is CustomPageModel cpm && cpm.IsPreview;

        [Category("Darstellung"), DisplayName("Layout-Einstellungen"), Description("Enthält Einstellungen für die Untertabelle."), ReadOnly(true), TypeConverter(typeof(ExpandableObjectConverter))]
        public SubTableLayoutSettings LayoutSettings { get { return _LayoutSettings; } set { _LayoutSettings = value; Changed(); } }
        [Browsable(false), XmlIgnore]
        public FieldTableLayoutSettings TableLayoutSettings { get => null; set { } }

        /// <summary>
        /// Reads straight through Parent, so it needs a Parent to be set.
        /// </summary>
        [XmlIgnore, Browsable(false)] public PageLayouts PageLayout => Parent.PageLayout;


        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            // The new table starts with its caption equal to the field name and is attached to the
            // given parent.
            return new TableTool() { FieldName = FieldName, Caption = FieldName, Parent = Parent };
        }
        void TableTool_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The handler is attached on every UiInstance change and never detached. A UI
            // instance that is null or not a GridControl is skipped.
            if (e.PropertyName == "UiInstance" && UiInstance is GridControl grid)
                grid.LayoutChanged += GridLayoutChanged;
        }

        /// <summary>
        /// Grid layout edits change what the page would persist, so each one is passed on to the
        /// associated page.
        /// </summary>
        void GridLayoutChanged(object sender, LayoutChangedEventArgs e)
        {
            AssociatedPage.NotifyForToolChanges();
        }
        [Browsable(false)]
        public override object Value { get => base.Value; set => base.Value = value; }
        /// <summary>
        /// Always reads null and ignores assignment, so the table itself has no default value.
        /// </summary>
        [Browsable(false)]
        public override object DefaultValue { get => null; set { } }
        [Browsable(false)]
        public bool NotAllowNullValue { get; set; }
        /// <summary>
        /// Each resolved brush runs the user-chosen brush through the themed converter and falls
        /// back to a theme brush from App when the result is null, for example when no colour was
        /// chosen.
        /// </summary>
        [Browsable(false)]
        public Brush EditorForegroundResolved
        {
            get => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorForeground) ?? App.GetBrush("Theme.Foreground", true);
        }
        [Browsable(false)]
        public Brush EditorBackgroundResolved
        {
            get => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorBackground) ?? App.GetBrush("Theme.Editor.Background", true);
        }
        [Browsable(false)]
        public Brush EditorBorderBrushResolved
        {
            get => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorBorderBrush) ?? App.GetBrush("Theme.Border", true);
        }
        [Browsable(false)]
        public Brush LabelForegroundResolved
        {
            get => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark", true);
        }
        [Browsable(false)]
        public Brush LabelBackgroundResolved
        {
            // Unlike the other resolved brushes, an unset label background falls back to
            // Transparent rather than a theme brush.
            get => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(LabelBackground) ?? Brushes.Transparent;
        }
        [Browsable(false),DisplayName("Editor-Schriftfarbe"), Category("Darstellung"), Description("Diese Eigenschaft hat keine Auswirkung in Tabellen."), PropertyEditor("SelectColorTemplate")]
        public Brush EditorForeground
        {
            get => _EditorForeground; set { _EditorForeground = value; Changed(); }
        }
        [Browsable(false), DisplayName("Editor-Hintergrundfarbe"), Category("Darstellung"), Description("Diese Eigenschaft hat keine Auswirkung in Tabellen."), PropertyEditor("SelectColorTemplate")]
        public Brush EditorBackground
        {
            get => _EditorBackground; set { _EditorBackground = value; Changed(); }
        }
        [Browsable(false), DisplayName("Editor-Rahmenfarbe"), Category("Darstellung"), Description("Diese Eigenschaft hat keine Auswirkung in Tabellen."), PropertyEditor("SelectColorTemplate")]
        public Brush EditorBorderBrush
        {
            get => _EditorBorderBrush; set { _EditorBorderBrush = value; Changed(); }
        }
        [DisplayName("Bezeichnung-Schriftfarbe"), Category("Darstellung"), Description("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein."), PropertyEditor("SelectColorTemplate")]
        public Brush LabelForeground
        {
            get => _LabelForeground; set { _LabelForeground = value; Changed(); }
        }
        [Browsable(false), DisplayName("Bezeichnung-Hintergrundfarbe"), Category("Darstellung"), Description("Diese Eigenschaft hat keine Auswirkung in Tabellen."), PropertyEditor("SelectColorTemplate")]
        public Brush LabelBackground
        {
            get => _LabelBackground; set { _LabelBackground = value; Changed(); }
        }
        /// <summary>
        /// A fresh GridControl gets the stored layout before the base handling runs; this is
        /// skipped until InitialSettings has been assigned at least once.
        /// </summary>
        internal override void UiInstanceChanged()
        {
            if (UiInstance is GridControl gc && InitialSettingsLoaded)
            {
                gc.LoadInitialSettings(InitialSettings);
            }
            base.UiInstanceChanged();
        }
        /// <summary>
        /// Column tokens are built once from the child tools that support tokens. For each data
        /// row, every such tool is cloned through CreateInstance and filled from that row's cell,
        /// so the column tools themselves are left unchanged. Example: 3 token tools and 2 rows
        /// give 3 column tokens and 2 row tokens of 3 cell tokens each. Data must be set.
        /// </summary>
        public DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        {
            var tools = Tools.OfType<ISupportsTokenTool>().ToArray();
            var PropContainers = tools.Select(t => t.CreateToken(Tokenizer)).ToArray();
            return createToken(new DataTableToken(Tokenizer, PropContainers, Data.Rows.Select(d => new DataTableRowToken(Tokenizer,
                                                                  PropContainers, tools.Select(c =>
                                                                  {
                                                                      var tb = (ToolBase)c;
                                                                      var t = tb.CreateInstance(tb.FieldName, tb.Parent);
                                                                      // The row is indexed by the tool itself; the cell
                                                                      // supplies the stored database value, and its
                                                                      // display text is converted to a string when
                                                                      // present.
                                                                      t.Value = d[tb].DataBaseValue;
                                                                      t.DisplayText = d[tb].DisplayText?.ToString();
                                                                      return ((ISupportsTokenTool)t).CreateToken(Tokenizer);
                                                                  }).ToArray())).ToArray()));
        }
    }
}
