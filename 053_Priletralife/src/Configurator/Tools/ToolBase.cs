using System.ComponentModel;
using System.Windows;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Ql.Interfaces;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Priletra.life.Configurator.Models;
using Priletra.life.Configurator.Tools.Internal;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools
{
    /// <summary>
    /// <para>IPageConfigurationTool-implementing Base-class for all tool-models.</para>
    /// </summary>
    [Serializable]
    public abstract class ToolBase : ViewModelBase, Raldero.Types.IPageConfigurationTool, ISupportViewCondition
    {
        internal const string PageConfigColorAddText = "Farbangaben müssen immer für das helle Design ausgelegt sein.";

        // Properties that should not be copyable. If this gets more, we should change the implementation somehow.
        private static readonly string[] NonCopyableProperties = new[] { "InternalFieldName", "ID", "TableId", "SqlMapping", "DisplayText", "Tools", "Parent" };

        private string _Id;
        private UIElement _UiInstance;
        private string _FieldName;
        protected string _Caption;
        private string _ToolTip;
        private int _OrderIndex;
        private bool _NotAllowNullValue;
        private FieldFormLayoutSettings _FormLayoutSettings;
        private FieldTableLayoutSettings _TableLayoutSettings;
        private string _HelpContent;
        private bool _IsExpanded;

        /// <summary>
        /// Zeigt an, ob das Element im Designer gerade angezeigt wird. 
        /// In der Vorschau ist dieser Wert False.
        /// </summary>
        [BrowsableAttribute(false)]
        public virtual bool IsInDesignMode => AssociatedPage?.IsInDesignMode ?? false;

        [System.ComponentModel.Browsable(false)]
        public Visibility InDesignModeVisibility => this.IsInDesignMode.ToVisibility();

        #region Tool interface

        /// <summary>
        /// Type of the tool.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public abstract string _TypeName { get; }

        /// <summary>
        /// Name of the tool.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public abstract string _Name { get; }

        /// <summary>
        /// Description of the tool.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public abstract string _Description { get; }

        /// <summary>
        /// Creation time of the tool.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public abstract DateTime _CreationTime { get; }

        [DisplayName("SQL-Mapping")]
        [Description("Gibt die in der Datenbank zu verwendenden Felder an. Der Wert wird automatisch festgelegt und sollte nur von versierten Benutzern bei Bedarf geändert werden. Unsachgemäße Änderungen können zu Datenverlust führen.")]
        [Category("Technisch")]
        [MergableProperty(false)]
        public abstract SqlFieldDescription[] SqlMapping { get; set; }

        /// <summary>
        /// The parameter "@SqlFieldName" with the value of the tool property the field maps to (DBNull
        /// for null); a container looks the field up among its tools.
        /// </summary>
        internal Microsoft.Data.SqlClient.SqlParameter AddSqlParameter(string SqlFieldName)
        {
            var Tool = this is IContainerTool Container ? CustomPageModel.FindToolBySqlFieldName(Container, SqlFieldName) : this;
            var PropertyName = Tool.SqlMapping.Single(x => x.SqlFieldName == SqlFieldName).MappedToolPropertyName;
            return new("@" + SqlFieldName, Tool.GetType().GetProperty(PropertyName).GetValue(Tool) ?? DBNull.Value);
        }

        /// <summary>
        /// Name of the tool in the toolbox
        /// </summary>
        [BrowsableAttribute(false)]
        [XmlIgnore]
        public abstract string ToolboxName { get; }

        /// <summary>
        /// Name of the tool-group
        /// </summary>
        [BrowsableAttribute(false)]
        [XmlIgnore]
        public abstract string ToolboxGroupName { get; }

        /// <summary>
        /// ToolTip
        /// </summary>
        [BrowsableAttribute(false)]
        [XmlIgnore]
        public abstract string ToolboxToolTip { get; }

        /// <summary>
        /// Get the icon as a DataTemplate. The Item1 is Big-Icon, the Item2 the small one.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public abstract Tuple<DataTemplate, DataTemplate> Icon { get; }

        /// <summary>
        /// Create a new Instance of the tool.
        /// </summary>
        /// <param name="FieldName">The name of the field</param>
        /// <param name="Parent">The Parent-Element of the Tool-Instance in the current Page-Configuration.</param>
        public abstract ToolBase CreateInstance(string FieldName, IContainerTool Parent);

        /// <summary>
        /// Caption-Property
        /// </summary>
        [DisplayName("Bezeichnung")]
        [Category("Allgemein")]
        [Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
        public abstract string Caption { get; set; }

        /// <summary>
        /// Defines whether this tool supports being displayed as a treatment/table-column.
        /// </summary>
        [Browsable(false)]
        public abstract bool SupportsDisplayInTable { get; }

        /// <summary>
        /// Defines whether this is the tool is the right tool for a table-column. Needed because standard tools don't support this. This setting is set by FormModel.RebuildTable
        /// </summary>
        [Browsable(false)]
        public abstract bool SupportsUseInTable { get; }

        /// <summary>
        /// Gets or sets the default-value. Usually the default-value is applied when adding a new treatment.
        /// </summary>
        [Category("Daten")]
        [DisplayName("Standardwert")]
        [Description("Enthält den Standardwert dieses Feldes. Der Standardwert wird bei neuen Einträgen automatisch als Wert eingetragen.")]
        [XmlIgnore]
        public abstract object DefaultValue { get; set; }

        #endregion

        protected ToolBase() : this(null) { }

        protected ToolBase(IContainerTool Parent)
        {
            this.Parent = Parent;
            this.UseAsToken = true;
            this.UseInReports = true;
            this.IsVisible = true;
        }

        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }

        #region Changes / property refresh

        /// <summary>
        /// A new Value re-evaluates the view conditions of the page, since other elements' formulas
        /// may refer to this value. For colorable tools each raw color change also raises its
        /// resolved counterpart, so bindings to the resolved colors refresh.
        /// </summary>
        public override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Value))
            {
                this.AssociatedPage?.ResolveViewConditions(this);
            }

            if (this is IColorable)
            {
                switch (e.PropertyName)
                {
                    case nameof(IColorable.EditorForeground):
                        this.Changed(nameof(IColorable.EditorForegroundResolved));
                        break;

                    case nameof(IColorable.EditorBackground):
                        this.Changed(nameof(IColorable.EditorBackgroundResolved));
                        break;

                    case nameof(IColorable.EditorBorderBrush):
                        this.Changed(nameof(IColorable.EditorBorderBrushResolved));
                        break;

                    case nameof(IColorable.LabelForeground):
                        this.Changed(nameof(IColorable.LabelForegroundResolved));
                        break;

                    case nameof(IColorable.LabelBackground):
                        this.Changed(nameof(IColorable.LabelBackgroundResolved));
                        break;
                }
            }

            base.OnPropertyChanged(sender, e);
        }

        /// <summary>
        /// A theme switch changes the resolved colors without any raw color changing, so all
        /// resolved properties are raised explicitly.
        /// </summary>
        internal virtual void OnThemeChanged()
        {
            if (this is IColorable)
            {
                this.Changed(nameof(IColorable.EditorForegroundResolved));
                this.Changed(nameof(IColorable.LabelForegroundResolved));
                this.Changed(nameof(IColorable.EditorBackgroundResolved));
                this.Changed(nameof(IColorable.EditorBorderBrushResolved));
                this.Changed(nameof(IColorable.LabelBackgroundResolved));
            }
        }

        #endregion

        #region Base properties and methods

        /// <summary>
        /// Überschriebene <see cref="ToString"/>-Methode.    
        /// </summary>
        /// <returns>
        /// Gibt die textuelle Repräsentation dieses Objektes zurück.
        /// </returns>
        public override string ToString()
        {
            return $"{Name} (Type: {TypeName}; Fieldname: {InternalFieldName})";
        }

        /// <summary>
        /// Eindeutige ID dieses Tools
        /// </summary>
        [Category("Technisch")]
        [DisplayName("Interne Element-ID")]
        [Description("Diese ID identifiziert dieses Seitenelement eindeutig. Sie wird automatisch festgelegt und kann nicht geändert werden.")]
        [ReadOnly(true)]
        [XmlAttribute]
        [MergableProperty(false)]
        public string ID
        {
            get
            {
                // The ID is created lazily on first read as a 32-character hex GUID without
                // dashes; a deserialized value set through the setter takes precedence.
                if (this._Id == null)
                {
                    this._Id = Guid.NewGuid().ToString().Replace("-", "");
                }

                return _Id;
            }
            set
            {
                _Id = value;
                Changed(nameof(ID));
            }
        }

        [BrowsableAttribute(false)]
        [XmlIgnore]
        public DateTime CreationTime => this._CreationTime;

        [BrowsableAttribute(false)]
        [XmlIgnore]
        public string Description => this._Description;
        #endregion

        [BrowsableAttribute(false)]
        public string Name => this._Name;

        [BrowsableAttribute(false)]
        public string TypeName => this._TypeName;

        [BrowsableAttribute(false)]
        [XmlIgnore]
        [MergableProperty(false)]
        public UIElement UiInstance
        {
            get => _UiInstance;
            set
            {
                _UiInstance = value;

                Changed(nameof(UiInstance));
                SetValue(_UiInstance, UiInstanceChanged, nameof(UiInstance));
            }
        }

        internal virtual void UiInstanceChanged()
        {
            // intentionally no code here
        }

        /// <summary>
        /// Stellt den eigentümlichen ContainerTool dieses Tools dar, bspw. ein TreatmentTool für ein NumericTool.
        /// </summary>
        [XmlIgnore] // don't remove. This will cause that the XML-Deserializer crashed
        [BrowsableAttribute(false)]
        public IContainerTool Parent
        {
            get { return GetValue<IContainerTool>(); }
            set { SetValue<IContainerTool>(value); }
        }

        /// <summary>
        /// Der interne Feldname (also z.B. "Grad") dieses Elements. 
        /// </summary>
        [DisplayName("Interner Feldname")]
        [Category("Allgemein")]
        [Description("Der Feldname wird intern und im Reportdesigner verwendet. Er sollte so gewählt werden, dass erkennbar ist, welche Daten genau enthalten sind. Der Name muss innerhalb seines Containers unabhängig von der Groß-/Kleinschreibung eindeutig sein. " + 
            "Die Endungen \"ID\" und \"Id\" sind unzulässig; die Wortendung \"id\", beispielsweise in \"Foerderbescheid\", ist erlaubt. " +
            "Technische Feldnamen wie \"ID\", \"PersonID\" und \"PrimaryID\" sind in jeder Schreibweise reserviert. " +
            "Weiterhin darf der Name keine Leer- und Sonderzeichen beinhalten.")]
        [Required(ErrorMessage = "Geben Sie einen internen Feldnamen ein.")]
        [ToolFieldName]
        [PropertyEditor("FieldNameTemplate", false)]
        [MergableProperty(false)]
        public string FieldName
        {
            get => _FieldName;
            set
            {
                // Every assigned name is normalized first, so the equality check and the change
                // notifications only see the normalized form; NodeCaption is raised too because it
                // embeds FieldName.
                value = value.AsVariableName(keepUmlauts: false, isTechnicalName: true);

                if (string.Equals(_FieldName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _FieldName = value;
                Changed(nameof(FieldName));
                Changed(nameof(NodeCaption));
            }
        }

        #region Konkatenierte Feldnamen

        /// <summary>
        /// Der interne Feldname dieses Tools, einschließlich der Feldnamen übergeordneter Tools (getrennt mit '.') z.B. Person.Name.Geschlecht
        /// </summary>
        [BrowsableAttribute(false)]
        [XmlIgnore]
        public string InternalFieldName
        {
            get
            {
                ToolBase toolBase = this.Parent as ToolBase;

                return (toolBase != null ? toolBase.InternalFieldName + '.' : string.Empty) + FieldName;
            }
        }

        protected void ProcessCaption(string value)
        {
            // The column header follows the caption only while it is empty or still equal to the
            // previous caption; a header the user changed separately is kept.
            bool updateColumnHeader = string.IsNullOrEmpty(TableLayoutSettings.ColumnHeader)
                || TableLayoutSettings.ColumnHeader == _Caption;
            string oldCaption = _Caption;

            _Caption = value;

            Changed(nameof(Caption));

            if (updateColumnHeader)
            {
                TableLayoutSettings.ColumnHeader = _Caption;
            }

            // The field name is only regenerated while it still looks generated, i.e. it matches
            // the tool name or the old caption with an optional trailing number; a field name the
            // user typed by hand is kept. oldCaption must not be null here, or AsVariableName is
            // called on null.
            if ((Parent != null) && GetIsDefaultInternalFieldName(Name, oldCaption.AsVariableName(keepUmlauts: false, isTechnicalName: true)))
            {
                this.SynchronizeInternalFieldname();
            }
        }

        /// <summary>
        /// Der volle Name (Konkatenierte Titel) dieses Tools, einschließlich der Titel übergeordneter Tools (getrennt mit Pfeil).
        /// </summary>
        [BrowsableAttribute(false)]
        [XmlIgnore]
        public string FullCaption
        {
            get
            {
                ToolBase toolBase = this.Parent as ToolBase;

                return (toolBase != null ? toolBase.FullCaption + " → " : string.Empty) + Caption;
            }
        }

        /// <summary>
        /// Gets the caption without double puncts at the end.
        /// </summary>
        [BrowsableAttribute(false)]
        [XmlIgnore]
        public string NormalizedCaption => this.Caption?.TrimEnd(':').Trim();

        private void SynchronizeInternalFieldname()
        {
            // Sibling names are lowered once so the uniqueness check is case-insensitive, matching
            // the rule that field names are unique within their container regardless of casing.
            string[] existingFieldNames = Parent.Tools.Select(x => x.FieldName.ToLower()).ToArray();

            string _FieldName = this.Caption
                .AsVariableName(keepUmlauts: false, isTechnicalName: true)
                .TrimString(50);

            // On a clash the caption's variable name gets the lowest free number starting at 1,
            // e.g. with "Dosis" and "Dosis1" taken the result is "Dosis2". The numbered name is
            // built from the untrimmed caption, so it is not limited to 50 characters.
            if (existingFieldNames.Contains(_FieldName.ToLower()))
            {
                int Counter = 1;

                while (existingFieldNames.Any(x => string.Compare(x, GetNumberedFieldName(Counter), StringComparison.OrdinalIgnoreCase) == 0))
                {
                    Counter++;
                }

                _FieldName = GetNumberedFieldName(Counter);
            }

            // Assigning through the property runs AsVariableName again with keepUmlauts false, so
            // the stored name matches the candidate compared above.
            this.FieldName = _FieldName;
        }

        private string GetNumberedFieldName(int No) { return string.Format(this.Caption.AsVariableName(keepUmlauts: false, isTechnicalName: true) + "{0}", No); }

        private bool GetIsDefaultInternalFieldName(params string[] DefaultNames)
        {
            // The names are escaped, joined into an alternation and the pattern is anchored, so it
            // must match the whole FieldName; for names "Text" and "Alter", the pattern is
            // "^(Text|Alter)\d*$".
            Regex regex = new Regex("^(" + string.Join("|", DefaultNames.Select(Regex.Escape)) + @")\d*$");
            return regex.IsMatch(this.FieldName);
        }
        #endregion

        /// <summary>
        /// Die ToolTip / der Hinweistext für dieses Tool
        /// </summary>     
        [DisplayName("Hinweistext")]
        [Category("Allgemein")]
        [Description("Ein Hinweistext der erscheint, wenn die Maus z.B. über die Tabellenüberschrift bewegt wird. Wird auch als Beschreibung von Platzhaltern verwendet. I.d.R. eine Erklärung zum Feldinhalt.")]
        [PropertyEditor("MemoTemplate")]
        public string ToolTip
        {
            get => _ToolTip;
            set
            {
                _ToolTip = value;
                Changed(nameof(ToolTip));
            }
        }

        /// <summary>
        /// Gibt die Reihenfolge dieses Elements an.
        /// </summary>
        [BrowsableAttribute(false)]
        [Required]
        public int OrderIndex
        {
            get => _OrderIndex;
            set
            {
                _OrderIndex = value;
                Changed(nameof(OrderIndex));
            }
        }

        /// <summary>
        /// Gibt an, ob dieses Feld ein Pflichtfeld ist. False: wenn für dieses Feld kein Wert hinterlegt ist; bzw. wenn Datenbankseitig "null" hinterlegt ist. True: Pflichtfeld.
        /// </summary>
        [DisplayName("Pflichtangabe")]
        [Category("Allgemein")]
        [Description("Zeigt an, dass dieses Feld ein Pflichtfdeld ist und damit immer mit einem Wert versehen sein muss.")]
        public bool NotAllowNullValue
        {
            get => _NotAllowNullValue;
            set
            {
                _NotAllowNullValue = value;

                Changed(nameof(NotAllowNullValue));
                Changed(nameof(AllowNullValue));

                // Timespan tools expose separate from/to required flags derived from this one, so
                // they are raised here as well.
                if (this is TimespanTool)
                {
                    //the from and to state aren't properties of the TimespanTool class, so we have to notify them this way too
                    Changed(nameof(TimespanTool.NotAllowFromNullValue));
                    Changed(nameof(TimespanTool.NotAllowToNullValue));
                    Changed(nameof(TimespanTool.AllowFromNullValue));
                    Changed(nameof(TimespanTool.AllowToNullValue));
                }
                else if (this is BoolTool && ((BoolTool)this).IsThreeState && this.NotAllowNullValue)
                {
                    ((BoolTool)this).IsThreeState = false;
                }
            }
        }

        /// <summary>
        /// Hilfseigenschaft für XAML-Binding.
        /// </summary>
        [XmlIgnore]
        [BrowsableAttribute(false)]
        public bool AllowNullValue
        {
            get => !_NotAllowNullValue;
            set
            {
                // This setter writes the backing field directly, so the BoolTool three-state
                // adjustment in NotAllowNullValue is not applied on this path.
                _NotAllowNullValue = !value;
                Changed(nameof(AllowNullValue));
                Changed(nameof(NotAllowNullValue));
                Changed(nameof(TimespanTool.NotAllowFromNullValue));
                Changed(nameof(TimespanTool.NotAllowToNullValue));
            }
        }

        public void ChangeReadOnly(string Propertyname, bool IsReadOnly)
        {
            // ermöglicht es die Read Only Eigenschaft einer Eigenschaft im Designer nachtrglich zu ändern 
            Attribute attr = TypeDescriptor.GetProperties(GetType())[Propertyname].Attributes[typeof(ReadOnlyAttribute)];
            // The read-only flag is changed on the attribute instance returned by TypeDescriptor,
            // which is shared per type, so the change affects every tool of the same type. If the
            // property has no ReadOnlyAttribute, attr is null and GetType throws.
            attr.GetType().GetField("isReadOnly", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(attr, IsReadOnly);
        }

        public bool IsPropertyReadOnly(string PropertyName)
        {
            Attribute attr = TypeDescriptor.GetProperties(GetType())[PropertyName].Attributes[typeof(ReadOnlyAttribute)];
            // Falls back to false when the private field is not found; a property without
            // ReadOnlyAttribute throws on attr.
            return (bool)(attr.GetType().GetField("isReadOnly", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(attr) ?? false);
        }

        #region ITool-Implementations

        /// <summary>
        /// Gets or sets the value of the currently loaded treatment.
        /// </summary>
        [Category("Daten")]
        [DisplayName("Aktueller Wert")]
        [Description("Enthält den aktuellen Wert dieses Feldes.")]
        [XmlIgnore]
        [MergableProperty(false)]
        public virtual object Value
        {
            get => GetValue<object>();
            set => SetValue<object>(value);
        }

        /// <summary>
        /// Type of property "Value".
        /// </summary>
        [BrowsableAttribute(false)]
        [XmlIgnore]
        public virtual Type ValueType
        {
            // the value usually always is an object, but it can be different (i.e. string, if it's a TextTool)
            get { return this.UseDisplayText ? typeof(string) : (this.SqlMapping.Length != 1 ? typeof(object) : this.SqlMapping[0].GetSqlDataTypeSystemType()); }
        }

        [BrowsableAttribute(false)]
        [XmlIgnore]
        public virtual bool IsReadOnly
        {
            get => GetValue<bool>();
            set => SetValue<bool>(value);
        }

        [BrowsableAttribute(false)]
        [XmlIgnore]
        public virtual bool IsSelected
        {
            get => GetValue<bool>();
            set
            {
                if (value == this.IsSelected)
                {
                    return;
                }

                // Selection changes are refused while the page configuration says selection may
                // not change; the setter then returns without raising any notification.
                if (this.AssociatedPage?.PageConfig?.CanChangeSelection() == false)
                {
                    return;
                }

                this.SetValue<bool>(value, IsSelectedChanged);
            }
        }

        private void IsSelectedChanged()
        {
            (this.Parent as ToolBase)?.Changed("SelectedTools", "SelectedItem");
            this.Parent?.OnSelectionChanged(this);

            // Children of a table or expander also notify the container above it, so that
            // container sees the selection of nested elements.
            IContainerTool tool = this.Parent switch
            {
                TableTool t => t.Parent, ExpanderTool t => t.Parent,
                _ => null 
            };

            tool?.OnSelectionChanged(this);
        }

        [BrowsableAttribute(false)]
        [XmlIgnore]
        public virtual bool IsEnabled
        {
            get
            {
                // An unset value reads as enabled; the nullable read distinguishes "never set"
                // from an explicit false.
                return GetValue<bool?>().GetValueOrDefault(true);
            }
            set => SetValue<bool>(value);
        }

        [BrowsableAttribute(false)]
        public object TransferValue { get; set; }

        [Category("Darstellung")]
        [DisplayName("Formularlayout-Einstellungen")]
        [Description("Enthält Einstellungen, die nur im Seitenlayout \"Formular\" gelten.")]
        [ReadOnly(true)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public FieldFormLayoutSettings FormLayoutSettings
        {
            get => _FormLayoutSettings ??= new FieldFormLayoutSettings();
            set
            {
                _FormLayoutSettings = value;
                Changed(nameof(FormLayoutSettings));
            }
        }

        [Category("Darstellung")]
        [DisplayName("Tabellenlayout-Einstellungen")]
        [Description("Enthält Einstellungen, die nur im Seitenlayout \"Tabelle\" gelten.")]
        [ReadOnly(true)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public FieldTableLayoutSettings TableLayoutSettings
        {
            get => _TableLayoutSettings ??= new FieldTableLayoutSettings(this);
            set
            {
                _TableLayoutSettings = value;
                Changed(nameof(TableLayoutSettings));
            }
        }

        [Category("Allgemein")]
        [DisplayName("Hilfetext")]
        [Description("Enthält Hilfetext für den Benutzer. Wenn Text enthalten ist, wird automatisch das Hilfe-Symbol angezeigt. Beim Klick auf dieses Symbol erscheint dieser Text.")]
        [PropertyEditor("MemoTemplate")]
        public string HelpContent
        {
            get => _HelpContent;
            set
            {
                _HelpContent = value;
                Changed(nameof(HelpContent));
            }
        }


        #endregion

        #region Value-Display
        [BrowsableAttribute(false)]
        [XmlIgnore]
        public virtual string DisplayText { get => this.Value?.ToString(); set { } }
        #endregion

        /// <summary>
        /// <para>Kopiert alle Properties der übergebenen Instanz <paramref name="SourceTool"/> in diese.</para>
        /// <para>Ausgenommen sind die in <see cref="NonCopyableProperties"/> aufgeführten Properties.</para>
        /// </summary>
        /// <param name="IgnoreNonCopyableProperties">
        /// <para><c>True</c>: Kopiert auch die in <see cref="NonCopyableProperties"/> aufgeführten Properties.</para>
        /// <para><c>False</c>: Überspringt die in <see cref="NonCopyableProperties"/> aufgeführten Properties.</para>
        /// </param>
        internal virtual void CopyFrom(ToolBase SourceTool, bool IgnoreNonCopyableProperties = false)
        {
            if (SourceTool == null)
            {
                throw new ArgumentNullException(nameof(SourceTool));
            }

            Type myType = this.GetType(), yourType = SourceTool.GetType();
            // Copying is restricted to identical runtime types, because the property list is taken
            // from this type and applied to the source; a subclass or sibling type would fail on
            // properties the other lacks.
            if (myType != yourType)
            {
                throw new NotSupportedException("SourceTool must be from same type as this: " + myType);
            }

            // Alle änderbaren Properties durchiterieren
            foreach (PropertyInfo p in myType
                .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p =>       p.CanWrite && p.CanRead
                    && ( IgnoreNonCopyableProperties || !NonCopyableProperties.Contains(p.Name)))
                .ToArray())
            {
                Type t = p.PropertyType;

                // Layout settings are copied into a fresh instance property by property, so the
                // target never shares the source's settings object; a shared object would let
                // edits on one element change the other.
                if (t == typeof(FieldFormLayoutSettings) ||
                    t == typeof(FieldTableLayoutSettings) ||
                    t == typeof(SubTableLayoutSettings))
                {
                    // Activator.CreateInstance needs a public parameterless constructor on each of
                    // these settings types; the getter of TableLayoutSettings uses a constructor
                    // taking the tool, so a copied FieldTableLayoutSettings is built without that
                    // reference.
                    object newValue = Activator.CreateInstance(t);
                    foreach (PropertyInfo sp in t
                        .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                        .Where(p => p.CanWrite && p.CanRead)
                        .ToArray())
                    {
                        // If the source's settings object is null, every inner property is skipped
                        // and the target receives a freshly constructed settings object with its
                        // default values.
                        object value = p.GetValue(SourceTool);
                        if (value != null)
                        {
                            object propVal = sp.GetValue(value);
                            sp.SetValue(newValue, propVal);
                        }
                    }
                    p.SetValue(this, newValue);
                }
                else
                {
                    // All other writable public properties, including those of derived types, are
                    // assigned by reference, so reference-typed values other than the layout
                    // settings end up shared between source and target.
                    p.SetValue(this, p.GetValue(SourceTool));
                }
            }

            // Copy tools if this is a contianer-tool recursively;

            if (SourceTool is IContainerTool sourceContainerTool)
                foreach (ToolBase item in sourceContainerTool.Tools)
                {
                    // The cast holds because this and SourceTool share one runtime type, so when
                    // the source is a container the target is one as well.
                    IContainerTool targetContainerTool = (IContainerTool)this;
                    // Each child is created under the target container and copied recursively; the
                    // child copy runs without IgnoreNonCopyableProperties, so its ID, SqlMapping
                    // and the other listed properties are not taken from the source child.
                    ToolBase targetItem = item.CreateInstance(item.FieldName, targetContainerTool);
                    targetItem.CopyFrom(item);
                    targetContainerTool.Tools.Add(targetItem);
                }
        }

        /// <summary>
        /// Kopiert alle kopierbaren Properties der übergebenen Instanz <paramref name="SourceTool"/> in <paramref name="TargetTool"/>.
        /// </summary>
        /// <param name="TargetTool"></param>
        /// <param name="SourceTool"></param>
        internal static void CopyFrom(ToolBase TargetTool, ToolBase SourceTool)
        {
            if (TargetTool == null)
            {
                throw new ArgumentNullException(nameof(TargetTool));
            }

            if (SourceTool == null)
            {
                throw new ArgumentNullException(nameof(SourceTool));
            }

            TargetTool.CopyFrom(SourceTool);
        }

        public virtual string ValueToDisplayText(object value)
        {
            if (value == null)
            {
                return null;
            }

            return value.ToString();
        }

        [BrowsableAttribute(false)]
        [XmlIgnore]
        public virtual bool UseDisplayText { get; private set; }

        #region Helper-Methods
        [BrowsableAttribute(false)]
        [XmlIgnore]
        public CustomPageModel AssociatedPage
        {
            get
            {
                // Walks up through the parents until a CustomPageModel is found; any other
                // container type in the chain makes GetAssociatedPage throw.
                return Parent != null ? (CustomPageModel)GetAssociatedPage(Parent) : null;
            }
        }

        [BrowsableAttribute(false)]
        [XmlIgnore]

        public bool IsLoading
        {
            // Without an associated page the tool counts as loading.
            get { return this.AssociatedPage?.IsLoading ?? true; }
        }

        [BrowsableAttribute(false)]
        [XmlIgnore]
        public Dictionary<object, object> DisplayTextCache { get; set; }

        [BrowsableAttribute(false)]
        [XmlIgnore]
        public bool IsSelectedTool { get { return (this.Parent?.SelectedTool != this) ? this is IContainerTool && ((IContainerTool)this).Tools?.Cast<object>().Contains(this.Parent?.SelectedTool) == true : true; } }

        /// <summary>
        /// Find recursively the implementing <see cref="IContainerTool"/> that is <see cref="CustomPageModel"/>.
        /// </summary>
        /// <param name="Container"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException">If Container is not derived from <see cref="CustomPageModel"/> or <see cref="ToolBase"/>.</exception>
        public IContainerTool GetAssociatedPage(IContainerTool Container)
        {
            switch (Container)
            {
                case CustomPageModel pageModel:
                    return pageModel;
                case null:
                    return null;
                case ToolBase tool:
                    return this.GetAssociatedPage(tool.Parent);
                default: throw new ArgumentException($"Container must derive from {nameof(CustomPageModel)} or {nameof(ToolBase)}.");
            }
        }

        internal virtual Raldero.Types.CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string field, string[] Joins, string Kategorie)
        {
            return new Raldero.Types.CustomDataAttribute(this)
            {
                Name = toolname,
                UseStichtag = true,
                Titel = this.NormalizedCaption,
                Kategorie = Kategorie,
                UniqueSelectName = tablename + "#" + field,
                SQLField = tablename + "." + field,
                JOIN = Joins
            };
        }

        #endregion

        #region Node Properties

        [BrowsableAttribute(false)]
        [XmlIgnore]
        public string NodeCaption
        {
            get
            {
                return $"{this.ToolboxName}: {this.FieldName}";
            }
        }

        [BrowsableAttribute(false)]
        [XmlIgnore]
        public DataTemplate NodeImage
        {
            get
            {
                return this.Icon.Item2;
            }
        }

        [BrowsableAttribute(false)]
        [XmlIgnore]
        public bool IsExpanded
        {
            get => this._IsExpanded;
            set
            {
                this._IsExpanded = value;
                Changed(nameof(IsExpanded));
            }
        }

        #endregion

        #region Sichtbarkeitssteuerung

        [XmlElement("ViewCondition")]
        [BrowsableAttribute(false)]
        public string viewCondition { get; set; }

        [DisplayName("Darstellungsbedingung")]
        [Category("Darstellung")]
        [Description("Eine Formel, die angibt, ob das Element dargestellt werden soll oder nicht. Wenn keine Formel hinterlegt ist, wird das Element immer dargestellt.")]
        [PropertyEditor("FilterCriteriaTemplate", true)]
        [XmlIgnore]
        public string ViewCondition 
        {
            // The displayed condition is prefixed with its current result, "[Anzeigen]" or
            // "[Ausblenden]", while the raw formula is serialized through viewCondition.
            get => this.HasViewCondition ? $"[{(this.CanShow ? "Anzeigen" : "Ausblenden")}] {this.viewCondition}" : null;
            set
            {
                // Conditions differing only in letter case count as equal and are not stored.
                // The page is only notified when the tool sits on a page.
                value = StripViewConditionPrefix(value);
                if (string.Compare(viewCondition, value, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    viewCondition = value;
                    this.ViewConditionChanged();
                    this.AssociatedPage?.NotifyForToolChanges();
                }
            }
        }

        private static string StripViewConditionPrefix(string value)
        {
            foreach (string prefix in new[] { "[Anzeigen] ", "[Ausblenden] " })
            {
                if (value != null && value.StartsWith(prefix, StringComparison.Ordinal))
                {
                    return value.Substring(prefix.Length);
                }
            }

            return value;
        }

        public void ViewConditionChanged()
        {
            this.Changed(nameof(ViewCondition));
            // In the designer a condition only dims the element via Opacity, while at runtime it
            // hides it via Visibility.
            this.Changed(this.IsInDesignMode ? nameof(this.Opacity) : nameof(this.Visibility));
        }

        /// <summary>
        /// Gibt an, ob das Element Nutzenden angezeigt werden soll oder nicht.
        /// </summary>
        [DisplayName("Sichtbar für Benutzer")]
        [Category("Darstellung")]
        [Description("Wenn dieses Seitenelement für Benutzer nicht sichtbar sein soll, muss diese Eigenschaft deaktiviert sein. Dies wird normalerweise nur zum Verbergen von Referenz-Inhaltselementen verwwendet.")]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool IsVisible
        {
            get => this.GetValue<bool>();
            set => this.SetValue<bool>(value, IsVisibleChanged);
        }

        private void IsVisibleChanged()
        {
            this.Changed(nameof(Visibility));
            this.Changed(nameof(Opacity));
        }


        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public Visibility Visibility => (IsInDesignMode || (IsVisible && CanShow)).ToVisibility();

        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public double Opacity => (IsInDesignMode == false || (IsVisible && CanShow)) ? 1.0 : 0.75;

        /// <summary>
        /// Gibt an, ob das Element dem Nutzenden angezeigt werden kann. (Wird die Sichtbarkeitsbedingung vollständig erfüllt?)
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public bool CanShow => HasViewCondition ? (this.AssociatedPage?.GetViewConditionResult(viewCondition, this) ?? true) : true;

        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public bool HasViewCondition => string.IsNullOrWhiteSpace(viewCondition) == false;

        #endregion

        #region Formular Einstellungen

        [DisplayName("In Auswertungen verfügbar")]
        [Category("Auswertung, Formulare und Ausgabe")]
        [Description("Gibt an, ob dieses Feld in Auswertungen und Berichten zur Verfügungn steht. Der Name des Feldes ist der interne Feldname.\nDiese Eigenschaft hat momentan noch keine Auswirkung.")]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool UseInReports { get => GetValue<bool>(); set => SetValue<bool>(value); }

        [DisplayName("Als Platzhalter verfügbar")]
        [Category("Auswertung, Formulare und Ausgabe")]
        [Description("Gibt an, ob dieses Feld als Platzhalter (#Seite) zur Verfügung steht. Der Name des Platzhalters ist der interne Feldname.")]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool UseAsToken { get => GetValue<bool>(); set => SetValue<bool>(value); }

        public string GetViewCondition() => this.viewCondition;

        #endregion

        /// <summary>
        /// Gibt den Wert der SqlField-bezogenen Property zurück (<see cref="SqlFieldDescription"/>)
        /// </summary>
        /// <param name="SqlFieldName"></param>
        /// <returns></returns>
        public object GetPropertyValue(string SqlFieldName)
        {
            Type type = this.GetType();

            // Single throws when no mapping or more than one mapping carries this SQL field name.
            SqlFieldDescription sqlField = this.SqlMapping.Single(x => x.SqlFieldName == SqlFieldName);
            PropertyInfo propertyInfo = type.GetProperty(sqlField.MappedToolPropertyName);

            
            return propertyInfo.GetValue(this);
        }

        /// <summary>
        /// Setzte den Wert einer SqlField-bezogenen Property (<see cref="SqlFieldDescription"/>)
        /// </summary>
        /// <param name="SqlFieldName">Name der Sql-Fieldname von <see cref="SqlFieldDescription"/></param>
        /// <param name="newValue">Wert, der zugewiesen wird.</param>
        public void SetPropertyValue(string SqlFieldName, object newValue)
        {
            Type type = this.GetType();

            SqlFieldDescription sqlField = this.SqlMapping.Single(x => x.SqlFieldName == SqlFieldName);
            PropertyInfo propertyInfo = type.GetProperty(sqlField.MappedToolPropertyName);

            propertyInfo.SetValue(this, newValue);
        }

        /// <summary> 
        /// Erstellt neue Instanz eines DynamicPropertyTokens und ergänzt den Übergebenen Tokenstring um die Tool-bezogenen Informationen.
        /// </summary>
        /// <typeparam name="TTokenType"></typeparam>
        /// <param name="token">Dynamic Property Token</param>
        /// <param name="Description">ToolTip/Anzeigetext der Interna des Tools.</param>
        /// <returns>Gibt den Token als gemappten DynamicPropertyToken zurück.</returns>
        protected DynamicPropertyToken createToken<TTokenType>(TTokenType token, string Description = null) where TTokenType : TokenBase
        {
            // The token description falls back from the argument to the tool's ToolTip and then to
            // the toolbox tooltip.
            DynamicPropertyToken t = new DynamicPropertyToken<TTokenType>(token, Description ?? ToolTip ?? ToolboxToolTip);
            t.ToolReference = InternalFieldName;
            t.ToolFieldName = FieldName;

            return t;
        }

        /// <summary>
        /// Re-raises visibility and opacity so bindings re-read view condition results computed
        /// elsewhere.
        /// </summary>
        public void NotifyUpdateBindings()
        {
            Changed(nameof(Opacity));
            Changed(nameof(Visibility));
        }
    }
}
