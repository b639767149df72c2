/*
 * Provides a page-layout container tool that holds child tools in its Tools collection under a
 * caption, with a body that can be expanded or collapsed. Layout properties store their value and
 * raise a change notification through Changed, while design and runtime mode values are read from
 * Parent. Changes to the child collection re-raise the derived HasTools properties and notify the
 * associated page. The expansion state takes part in view conditions: changing it makes the page
 * re-resolve them, and PresentationInfo exposes it as IstAuf and IstZu next to the children's own
 * properties. Selection is not kept here but on an object reached by walking up the Parent chain.
 */
using Raldero.Components;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using Raldero.Infrastructure.Extensions;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Priletra.life.Configurator.Models;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools {
    public class ExpanderTool : ToolBase, IContainerTool, IProvideViewConditionProperty, ISupportsTokenTool {
        HorizontalAlignment _HorizontalAlignment = HorizontalAlignment.Stretch;
        bool _IsContainerExpanded = true;
        double _MaxWidth = double.PositiveInfinity;
        GridLength _Width = new GridLength(1, GridUnitType.Star);
        ToolCollection _Tools;
        SqlFieldDescription[] _SqlMapping = [];
        Brush _Foreground;
        /// <summary>
        /// Expansion changes must reach the page before the base notification, because the IstAuf
        /// and IstZu descriptors in PresentationInfo read IsContainerExpanded and conditions built
        /// on them would otherwise stay stale.
        /// </summary>
        public override void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == nameof(IsContainerExpanded)) AssociatedPage?.ResolveViewConditions(this);
            base.OnPropertyChanged(sender, e);
        }

        #region Implementation of Base
        public override DateTime _CreationTime => DateTime.Parse("2016-07-11");
        public override string _Description => "Container mit Überschrift und ein-/ausklappbarem Inhalt.";
        public override string _Name => "Expanderfeld";
        public override string _TypeName => nameof(ExpanderTool);
        public override string ToolboxName => "Expanderfeld";
        public override string ToolboxToolTip => _Description;
        public override string ToolboxGroupName => "Layout";
        #endregion

        #region Implementierung von Properties
        [DisplayName("Bezeichnung"), Category("Allgemein"), Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
        public override string Caption {
            get => _Caption;
            // The value is not stored here directly: ProcessCaption handles it, and the getter
            // returns whatever ends up in _Caption.
            set {
                ProcessCaption(value);
            }
        }
        [Browsable(false)]
        public override bool IsInDesignMode => Parent?.IsInDesignMode ?? false;
        [Browsable(false)]
        public bool IsInRuntimeMode => Parent?.IsInRuntimeMode ?? false;
        [Browsable(false)]
        public Visibility InDesignModeVisibility => Parent?.InDesignModeVisibility ?? Visibility.Visible;
        [Browsable(false)]
        public Visibility InRuntimeModeVisibility => Parent?.InRuntimeModeVisibility ?? Visibility.Visible;
        [Browsable(false), XmlIgnore]
        public Visibility TopContentBarVisibility => Visibility.Visible;
        [DisplayName("Horizontale Ausrichtung"), Category("Darstellung"), Description("Geben Sie hier an, wie der Inhalt ausgerichtet sein soll. \"getreckt\" ist der Standard. Dies hat nur Auswirkung, wenn die Breite des Kontainers begrenzt und auf dem Bildschirm mehr Platz ist."), DefaultValue(HorizontalAlignment.Stretch), PropertyEditor("AllowedToolValuesEnumTemplate")]
        public HorizontalAlignment HorizontalAlignment {
            get => _HorizontalAlignment;
            set {
                _HorizontalAlignment = value;
                Changed(nameof(HorizontalAlignment));
            }
        }
        [Browsable(false)] public override bool SupportsDisplayInTable { get; } = false;
        [Browsable(false)] public override bool SupportsUseInTable { get; } = false;
        /// <summary>
        /// Switching modes changes nothing stored here, but these four properties read their values
        /// from Parent, so bindings must be told to re-read them.
        /// </summary>
        void IContainerTool.ActivateDesignMode() {
            Changed(nameof(InDesignModeVisibility));
            Changed(nameof(InRuntimeModeVisibility));
            Changed(nameof(IsInDesignMode));
            Changed(nameof(IsInRuntimeMode));
        }
        /// <summary>
        /// Child selection changes are forwarded to the page after SelectedTools is refreshed, so
        /// the page sees the new selection state.
        /// </summary>
        public void OnSelectionChanged(ToolBase sender) {
            Changed(nameof(SelectedTools));
            AssociatedPage.OnSelectionChanged(sender);
        }
        [Browsable(false), XmlIgnore]
        public PageLayouts PageLayout => (Parent == null) ? PageLayouts.Formular : Parent.PageLayout;

        [DisplayName("Ist ausgeklappt"), Category("Darstellung"), Description("Legt fest, ob der Expander aus oder eingeklappt ist."), XmlElement("IsExpanded")]
        public bool IsContainerExpanded {
            get => _IsContainerExpanded;
            set {
                _IsContainerExpanded = value;
                Changed(nameof(IsContainerExpanded));
            }
        }
        [DisplayName("Maximale Breite"), Category("Darstellung"), Description("Legt die maximale Breite des Container fest. Bei Eingabe einer 0 wird die Beschränkung aufgehoben."), DefaultValue(double.PositiveInfinity)]
        public double MaxWidth {
            // A NaN stored in the field reads back as no limit, so consumers only ever see a
            // number or PositiveInfinity.
            get => (double.IsNaN(_MaxWidth) == false) ? _MaxWidth : double.PositiveInfinity;
            set {
                // Zero means no limit: setting 0 stores PositiveInfinity, and setting 500 stores
                // 500.
                _MaxWidth = (value == 0) ? double.PositiveInfinity : value;
                Changed(nameof(MaxWidth));
            }
        }
        [DisplayName("Breite"), Category("Darstellung"), Description("Legt die Breite des Containers und der enthaltenen Elemente fest. Bei dem Stern (* = Standard) ist die Breite durch das übergeordnete Element bestimmt."), XmlIgnore]
        public GridLength Width {
            get => _Width;
            set {
                // A zero length falls back to the default of one star, so a 0 pixel width becomes
                // 1* and does not hide the content.
                _Width = (value.Value == 0) ? new GridLength(1, GridUnitType.Star) : value;
                Changed(nameof(Width));
            }
        }
        /// <summary>
        /// Width is excluded from XML serialization, so this string form carries it, converted both
        /// ways with GridLengthConverter, for example "*" for the default star width.
        /// </summary>
        [Browsable(false)]
        public string InternalWidth {
            get {
                GridLengthConverter converter = new GridLengthConverter();
                return converter.ConvertToString(Width);
            }
            set {
                GridLengthConverter converter = new GridLengthConverter();
                // Setting this goes through the Width setter, so the zero-to-star fallback also
                // applies to loaded values, and both Width and InternalWidth raise change
                // notifications.
                Width = (GridLength)converter.ConvertFromString(value);
                Changed(nameof(InternalWidth));
            }
        }
        [Browsable(true), Category("Technisch"), DisplayName("Enthaltene Elemente"), Description("Diese Auflistung enthält die Elemente, die im Expander enthalten sind. Sie sollte nur durch versierte Benutzer manuell geändert werden. Nicht fachgerechte Änderungen führen evtl. zu Datenverlust.")]
        public ToolCollection Tools {
            get {
                // The collection is created lazily on first access and the handler is attached
                // only then; since there is no setter, the handler stays attached to the only
                // instance.
                if (_Tools == null) {
                    _Tools = [];
                    _Tools.CollectionChanged += ToolsCollectionChanged;
                }
                return _Tools;
            }
        }
        /// <summary>
        /// The four Has... properties are computed from Tools and have no setters, so this is the
        /// only place their change notifications are raised.
        /// </summary>
        void ToolsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            Changed("HasNoToolsVisibility");
            Changed("HasToolsVisibility");
            Changed("HasTools");
            Changed("HasNoTools");
            if (AssociatedPage != null)
                AssociatedPage.NotifyForToolChanges();
        }

        [Browsable(false), XmlIgnore]
        public object SelectedTool {
            get {
                // Returns null when the chain of parents ends without reaching a CustomPageModel.
                return GetSelectedRootItem(Parent);
            }
            set {
                SetSelectedRootItem(Parent, value);
                Changed(nameof(SelectedTool));
            }
        }
        [Browsable(false), XmlIgnore]
        public IEnumerable<object> SelectedTools => Tools.Where(x => x.IsSelected).ToArray();
        /// <summary>
        /// Recurses through ToolBase parents until a CustomPageModel is found and sets SelectedItem
        /// three Parent levels above it; for any other parent type nothing is set.
        /// </summary>
        void SetSelectedRootItem(IContainerTool Parent, object NewSelectedTool) {
            if (Parent is CustomPageModel x) {
                x.Parent.Parent.Parent.SelectedItem = NewSelectedTool;
            } else if (Parent is ToolBase x2) {
                SetSelectedRootItem(x2.Parent, NewSelectedTool);
            }
        }

        object GetSelectedRootItem(IContainerTool Parent) {
            if (Parent is CustomPageModel x) {
                return x.Parent.Parent.Parent.SelectedItem;
            } else if (Parent is ToolBase x2) {
                return GetSelectedRootItem(x2.Parent);
            }
            return null;
        }

        [Browsable(false), XmlIgnore]
        public bool HasTools => Tools.Any();
        [Browsable(false), XmlIgnore]
        public bool HasNoTools => !HasTools;
        [Browsable(false), XmlIgnore]
        public Visibility HasToolsVisibility => HasTools.ToVisibility();
        [Browsable(false), XmlIgnore]
        public Visibility HasNoToolsVisibility => HasNoTools.ToVisibility();
        public override SqlFieldDescription[] SqlMapping {
            get => _SqlMapping;
            set {
                _SqlMapping = value;
                Changed(nameof(SqlMapping));
            }
        }
        /// <summary>
        /// Looked up by _TypeName in the shared icon table, so the table needs an entry for
        /// "ExpanderTool".
        /// </summary>
        public override Tuple<DataTemplate, DataTemplate> Icon => Enumerations.Listings.Icons[_TypeName];
        [DisplayName("Schriftfarbe"), Category("Darstellung"), Description("Legt die Textfarbe der Überschrift und des Symbols fest.")]
        public Brush Foreground {
            get => _Foreground;
            set {
                _Foreground = value;
                Changed(nameof(Foreground));
            }
        }
        [Browsable(false)]
        public Brush ForegroundResolved {
            get {
                // Uses the converted Foreground when the converter returns a brush, and otherwise
                // falls back to the app brush, so an unset Foreground still yields a colour.
                return Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(this.Foreground) ?? App.GetBrush("QlBlueDark");
            }
        }
        [Browsable(false), XmlIgnore]
        public override object DefaultValue {
            // A container has no value of its own, so reads always give null and writes are
            // ignored.
            get { return null; }
            set { }
        }
        #endregion

        #region Methode(n)
        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent) {
            // The caption starts out equal to the field name and passes through the Caption
            // setter, and so through ProcessCaption.
            return new ExpanderTool() {
                FieldName = FieldName,
                Caption = FieldName,
                Parent = Parent
            };
        }
        #endregion

        #region Infrastructue
        [XmlIgnore, Browsable(false)]
        public ToolPresentationInfo PresentationInfo {
            get {
                // A new object is built on each read, with the children's condition properties
                // (found recursively through nested containers) followed by this expander's own
                // open and closed flags.
                return new ToolPresentationInfo(
                    [.. Tools.OfType<IProvideViewConditionProperty>().SelectMany(x => x.PresentationInfo),
                    .. new ToolBasePropertyDescriptor[] {
                        new (this, "IstAuf", () => IsContainerExpanded, typeof(bool)),
                        new (this, "IstZu", () => !IsContainerExpanded, typeof(bool))
                    }]
                    );
            }
        }
        public DynamicPropertyToken CreateToken(Tokenizer Tokenizer) {
            // The token wraps this container so token resolution can reach the child tools.
            return createToken<ContainerToken>(new ContainerToken(Tokenizer, this));
        }
        #endregion
    }
}
