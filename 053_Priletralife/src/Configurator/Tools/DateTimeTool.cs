/*
 * Defines a configurator tool for a nullable date-and-time field that holds a current value, a
 * default, optional lower and upper dates, a watermark text and an input mask, plus colours, width
 * and alignment edited in a property grid. The constructor maps the value onto one DateTime2 SQL
 * column. GetCustomDataAttribute describes that column for queries with a general date/time
 * format, and CreateToken wraps the value and input mask in a DatumToken. Each setter stores its
 * field and then calls Changed with the property's own name. The *Resolved brushes pass the
 * configured colours through ThemedColorConverter and fall back to theme brushes when that gives
 * null.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Raldero.Tokens.TokenModel;
using System.ComponentModel;
using System.Windows.Media;
using System.Xml.Serialization;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.Types;

namespace Priletra.life.Configurator.Tools
{
    /// <summary>
    /// A single nullable DateTime backs the field's value; the remaining members are designer
    /// configuration or display helpers built from it.
    /// </summary>
    public class DateTimeTool : ToolBase, IColorable, ISupportsImportTool, IProvideViewConditionProperty, ISupportsTokenTool
    {
        #region Properties
        /// <summary>
        /// Getter-only and initialised to true, so it cannot be switched off per instance;
        /// Browsable(false) keeps the flag out of the property grid.
        /// </summary>
        [Browsable(false)]
        public override bool SupportsDisplayInTable { get; } = true;

        [Browsable(false)]
        public override bool SupportsUseInTable { get; } = true;

        /// <summary>
        /// Backing store for Value; null means no date has been entered.
        /// </summary>
        private DateTime? _Value;
        #endregion

        #region Constructor
        public DateTimeTool()
            : base()
        {
            // Scanning every SqlDbType member with First always finds DateTime2, so it cannot
            // throw and the single mapping entry uses exactly SqlDbType.DateTime2; the string
            // "Value" in it matches the name of the Value property.
            this._SqlMapping = new[]
			{
				new SqlFieldDescription(Enum.GetValues(typeof(SqlDbType)).OfType<SqlDbType>().First(i=>i== SqlDbType.DateTime2),"","","Value",0)
			};

        }
        /// <summary>
        /// The fixed creation timestamp is parsed again on every read rather than cached.
        /// </summary>
        public override DateTime _CreationTime
        {
            get { return DateTime.Parse("2016-07-11"); }
        }

        public override string _Description
        {
            get { return "Ein Datum- und Uhrzeitfeld, das ausschließlich korrekte Datumsangaben mit Uhrzeit erlaubt."; }
        }

        public override string _Name
        {
            get { return "DatumUhrzeitfeld"; }
        }

        public override string _TypeName
        {
            get { return "DateTool"; }
        }

        public override string ToolboxName
        {
            get { return "Datum- und Uhrzeitfeld"; }
        }

        /// <summary>
        /// Reuses _Description, so the tooltip and the description cannot drift apart.
        /// </summary>
        public override string ToolboxToolTip
        {
            get { return this._Description; }
        }
        #endregion



        #region Properties


        /// <summary>
        /// Reads _Caption directly but sends writes through ProcessCaption instead of assigning the
        /// field, so what the getter returns after a set depends on that method.
        /// </summary>
        [DisplayName("Bezeichnung"), Category("Allgemein"), Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
        public override string Caption
        {
            get { return this._Caption; }
            set { this.ProcessCaption(value); }
        }

        /// <summary>
        /// XmlIgnore keeps the current value out of XML serialisation, so a saved configuration
        /// carries no entered date; MergableProperty(false) hides it when several tools are
        /// selected together in a property grid.
        /// </summary>
        [Category("Daten"), DisplayName("Aktuelle Zeit"), Description("Enthält den aktuellen Datum- und Zeitwert in diesem Feld."), XmlIgnore,TypeConverter(typeof(Nullable<DateTime>))]
        [MergableProperty(false)]
        public override object Value
        {
            get { return this._Value; }
            set
            {
                // The cast unboxes: null stays null and a boxed DateTime becomes a DateTime?, but
                // any other type, a string for example, throws InvalidCastException before Changed
                // is called.
                this._Value = (DateTime?)value;
                this.Changed("Value");
            }
        }

        /// <summary>
        /// Gets the type of the value.
        /// </summary>
        /// <value>The type of the value.</value>
        [Browsable(false), XmlIgnore]
        public override Type ValueType
        {
            get { return typeof(DateTime?); }
        }

        /// <summary>
        /// Typed as object and stored without a cast, so unlike Value this setter accepts a value
        /// of any type.
        /// </summary>
        private object _DefaultValue;
        [Category("Daten"), DisplayName("Standardwert"), Description("Enthält den Standardwert dieses Feldes. Der Standardwert wird bei neuen Einträgen automatisch als Wert eingetragen."),TypeConverter(typeof(Nullable<DateTime>))]
        public override object DefaultValue
        {
            get { return this._DefaultValue; }
            set
            {
                this._DefaultValue = value;
                this.Changed("DefaultValue");
            }
        }

        /// <summary>
        /// The setter stores the date as given and does not compare it with MinDate.
        /// </summary>
        private DateTime? _MaxDate;
        [DisplayName("Maximales Datum"), Category("Allgemein"), Description("Legt die Obergrenze des Datums fest.")]
        public DateTime? MaxDate
        {
            get { return this._MaxDate; }
            set
            {
                this._MaxDate = value;
                this.Changed("MaxDate");
            }
        }

        private DateTime? _MinDate;
        [DisplayName("Minimales Datum"), Category("Allgemein"), Description("Legt die Untergrenze des Datums fest.")]
        public DateTime? MinDate
        {
            get { return this._MinDate; }
            set
            {
                this._MinDate = value;
                this.Changed("MinDate");
            }
        }

        private string _NullText;
        [DisplayName("Wasserzeichen-Text"), Category("Allgemein"), Description("Wird angezeigt, wenn kein Wert angegeben wurde.")]
        public string NullText
        {
            get { return this._NullText; }
            set
            {
                this._NullText = value;
                this.Changed("NullText");
            }
        }

        /// <summary>
        /// Standard format specifier "g" (general date, short time) by default; CreateToken hands
        /// it to DatumToken, while GetCustomDataAttribute writes its own "{0:g}" and does not read
        /// this property.
        /// </summary>
        private string _InputMask = "g";
        [DisplayName("Eingabemaske"), Category("Allgemein"), Description("Legt das Eingabeformat fest.")]
        public string InputMask
        {
            get { return this._InputMask; }
            set
            {
                this._InputMask = value;
                this.Changed("InputMask");
            }
        }

        public override string ToolboxGroupName
        {
            get { return "Eingabe"; }
        }
        /// <summary>
        /// Filled in the constructor, so a new instance starts with one mapping entry rather than
        /// null.
        /// </summary>
        SqlFieldDescription[] _SqlMapping;

        public override SqlFieldDescription[] SqlMapping
        {
            get { return this._SqlMapping; }
            set { this._SqlMapping = value; this.Changed("SqlMapping"); }
        }

        /// <summary>
        /// Looks up the shared icon pair under the key "DatetimeTool".
        /// </summary>
        public override Tuple<DataTemplate, DataTemplate> Icon
        {
            get { return Enumerations.Listings.Icons["DatetimeTool"]; }
        }

        [Browsable(false)]
        public System.Windows.Media.Brush EditorForegroundResolved
        {
            get
            {
                // A null result from the converter selects the app's "Theme.Foreground" brush, so
                // an unset colour follows the active theme.
                return ThemedColorConverter.Convert(EditorForeground) ?? App.GetBrush("Theme.Foreground");
            }
        }
        [Browsable(false)]
        public System.Windows.Media.Brush EditorBackgroundResolved
        {
            get
            {
                return ThemedColorConverter.Convert(EditorBackground) ?? App.GetBrush("Theme.Editor.Background");
            }
        }
        [Browsable(false)]
        public System.Windows.Media.Brush EditorBorderBrushResolved
        {
            get
            {
                return ThemedColorConverter.Convert(EditorBorderBrush) ?? App.GetBrush("Theme.Border");
            }
        }
        [Browsable(false)]
        public System.Windows.Media.Brush LabelForegroundResolved
        {
            get
            {
                return ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark");
            }
        }
        [Browsable(false)]
        public System.Windows.Media.Brush LabelBackgroundResolved
        {
            get
            {
                // Unlike the other resolved brushes, the fallback here is a fixed transparent
                // brush, with no resource lookup.
                return ThemedColorConverter.Convert(LabelBackground) ?? System.Windows.Media.Brushes.Transparent;
            }
        }

        private Brush _EditorForeground;
        /// <summary>
        /// Per its description, colours are chosen for the light theme; the matching *Resolved
        /// getter passes them through ThemedColorConverter before display.
        /// </summary>
        [DisplayName("Editor-Schriftfarbe"), Category("Darstellung"), Description("Legt die Textfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Brush EditorForeground
        {
            get { return this._EditorForeground; }
            set
            {
                this._EditorForeground = value;
                this.Changed("EditorForeground");
            }
        }

        private Brush _EditorBackground;
        [DisplayName("Editor-Hintergrundfarbe"), Category("Darstellung"), Description("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Brush EditorBackground
        {
            get { return this._EditorBackground; }
            set
            {
                this._EditorBackground = value;
                this.Changed("EditorBackground");
            }
        }

        private Brush _EditorBorderBrush;
        [DisplayName("Editor-Rahmenfarbe"), Category("Darstellung"), Description("Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Brush EditorBorderBrush
        {
            get { return this._EditorBorderBrush; }
            set
            {
                this._EditorBorderBrush = value;
                this.Changed("EditorBorderBrush");
            }
        }

        private Brush _LabelForeground;
        [DisplayName("Bezeichnung-Schriftfarbe"), Category("Darstellung"), Description("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Brush LabelForeground
        {
            get { return this._LabelForeground; }
            set
            {
                this._LabelForeground = value;
                this.Changed("LabelForeground");
            }
        }

        private Brush _LabelBackground;
        /// <summary>
        /// Browsable(false) hides this colour from the property grid despite its display metadata,
        /// so it is changed only through code or loaded configuration.
        /// </summary>
        [DisplayName("Bezeichnung-Hintergrundfarbe"), Category("Darstellung"), Description("Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein."), Browsable(false)]
        [PropertyEditor("SelectColorTemplate")]
        public Brush LabelBackground
        {
            get { return this._LabelBackground; }
            set
            {
                this._LabelBackground = value;
                this.Changed("LabelBackground");
            }
        }
        /// <summary>
        /// The field starts at 140, matching DefaultValue(140D); that attribute only informs
        /// designers and serialisers and does not set the field itself.
        /// </summary>
        private double _Width = 140D;
        [DisplayName("Breite"), Category("Darstellung"), Description("Legt die Breite des Feldes fest. Diese hat nur Auswirkung, wenn die horizontale Ausrichtung nicht auf \"gestreckt\" eingestellt ist."), DefaultValue(140D)]
        public double Width
        {
            get { return this._Width; }
            set
            {
                this._Width = value;
                this.Changed("Width");
            }
        }

        /// <summary>
        /// Left uninitialised, so it starts at the enum's zero value, Left, which matches
        /// DefaultValue(HorizontalAlignment.Left).
        /// </summary>
        private HorizontalAlignment _HorizontalAlignment;
        [DisplayName("Horizontale Ausrichtung"), Category("Darstellung"), Description("Geben Sie hier an, wie das Feld ausgerichtet sein soll. \"Left\" ist der Standard."), PropertyEditor("AllowedToolValuesEnumTemplate"), DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment HorizontalAlignment
        {
            get { return this._HorizontalAlignment; }
            set
            {
                this._HorizontalAlignment = value;
                this.Changed("HorizontalAlignment");
            }
        }
        #endregion
        #region Methods
        #region Stichtag
        /// <summary>
        /// Builds a column description from table and field name: tablename "T1" and field "Start"
        /// give UniqueSelectName "T1#Start" and SQLField "T1.Start"; the title comes from
        /// NormalizedCaption and the joins array is passed through unchanged.
        /// </summary>
        internal override Raldero.Types.CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string @field, string[] Joins, string Kategorie)
        {
            return new Raldero.Types.CustomDataAttribute(this)
            {
                Name = toolname,
                UseStichtag = true,
                Titel = this.NormalizedCaption,
                Kategorie = Kategorie,
                UniqueSelectName = tablename + "#" + @field,
                SQLField = tablename + "." + @field,
                ColumnValueType = typeof(DateTime?),
                StringFormat = "{0:g}",
                JOIN = Joins
            };
        }


        #endregion
        /// <summary>
        /// Returns a fresh tool with default configuration, not a copy of this one; the initialiser
        /// assigns left to right after the constructor, so Caption is set from FieldName through
        /// ProcessCaption before Parent is assigned.
        /// </summary>
        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            var R = new DateTimeTool() { FieldName = FieldName, Caption = FieldName, Parent = Parent };

            return R;
        }

        public DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer)
        {
            // The as-cast yields null when Value is null; the token receives the value and
            // InputMask current at this call.
            return createToken(new DatumToken(this.Value as DateTime?, this.InputMask));
        }
        #endregion
        /// <summary>
        /// Builds a new object on every read; the lambda reads Value when the descriptor is
        /// queried, not when PresentationInfo was created.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public ToolPresentationInfo PresentationInfo
        {
            get
            {
                return new ToolPresentationInfo(
                    new ToolBasePropertyDescriptor(this, "Value", () =>
                { return this.Value; }, typeof(DateTime))
                );
            }
        }
    }
}
