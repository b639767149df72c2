/*
 * Defines a configurator tool for a nullable date-only field, which can also act as a custom page
 * reference where the date identifies a version. It stores a current value, a default, optional
 * lower and upper dates, a watermark text and an input mask defaulting to short date, plus
 * colours, width and alignment edited in a property grid. The constructor maps the value onto one
 * DateTime2 SQL column, and GetCustomDataAttribute describes that column with a short-date format.
 * DisplayReference formats the value as a short date, and both duplicate messages embed that text.
 * Setters store their field and then call Changed with the property name.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Raldero.Tokens.TokenModel;
using Priletra.life.Configurator.Classes;
using System.ComponentModel;
using Priletra.life.Infrastructure;
using System.Windows.Media;
using System.Xml.Serialization;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.Enumerations;
using Priletra.life.Types;

namespace Priletra.life.Configurator.Tools
{
    /// <summary>
    /// A nullable DateTime backs the value; the members under ISupportsCustomPageReference turn
    /// that date into a reference string and into duplicate messages.
    /// </summary>
    public class DateTool : ToolBase, IColorable, ISupportsImportTool, IProvideViewConditionProperty, ISupportsTokenTool, ISupportsCustomPageReference
    {
        #region Properties
        /// <summary>
        /// Getter-only and fixed at true, so every instance reports table display support;
        /// Browsable(false) keeps it out of the property grid.
        /// </summary>
        [Browsable(false)]
        public override bool SupportsDisplayInTable { get; } = true;
        [Browsable(false)]
        public override bool SupportsUseInTable { get; } = true;

        /// <summary>
        /// Backing store for Value; null means no date has been entered, and DisplayReference then
        /// formats as an empty string.
        /// </summary>
        private DateTime? _Value;
        #endregion

        #region Constructor
        public DateTool()
            : base()
        {
            // First scans the SqlDbType members and always finds DateTime2, so the mapping entry
            // uses exactly that type; the string "Value" matches the Value property's name.
            this._SqlMapping = new[]
			{
				new SqlFieldDescription(Enum.GetValues(typeof(SqlDbType)).OfType<SqlDbType>().First(i=>i== SqlDbType.DateTime2),"","","Value",0)
			};

        }
        /// <summary>
        /// The creation timestamp is parsed from the same fixed text on each read.
        /// </summary>
        public override DateTime _CreationTime
        {
            get { return DateTime.Parse("2016-07-11"); }
        }

        public override string _Description
        {
            get { return "Ein Datumsfeld, das ausschließlich korrekte Daten erlaubt."; }
        }

        public override string _Name
        {
            get { return "Datumsfeld"; }
        }

        public override string _TypeName
        {
            get { return "DateTool"; }
        }

        public override string ToolboxName
        {
            get { return "Datumsfeld"; }
        }

        /// <summary>
        /// Shares _Description, so tooltip and description always show the same text.
        /// </summary>
        public override string ToolboxToolTip
        {
            get { return this._Description; }
        }
        #endregion

        /// <summary>
        /// The getter returns _Caption directly while the setter delegates to ProcessCaption, so
        /// the value read back after a set depends on that method.
        /// </summary>
        [DisplayName("Bezeichnung"), Category("Allgemein"), Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
        public override string Caption
        {
            get { return this._Caption; }
            set { this.ProcessCaption(value); }
        }

        /// <summary>
        /// XmlIgnore leaves the entered date out of XML serialisation; MergableProperty(false)
        /// hides the property when several tools are selected at once.
        /// </summary>
        [Category("Daten"), DisplayName("Aktuelles Datum"), Description("Enthält den aktuellen Datumswert in diesem Feld."), XmlIgnore, TypeConverter(typeof(Nullable<DateTime>))]
        [MergableProperty(false)]
        public override object Value
        {
            get { return this._Value; }
            set
            {
                // Unboxing cast: null stays null, a boxed DateTime becomes a DateTime?, and any
                // other type throws InvalidCastException before Changed runs.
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
        /// Declared as object and stored without conversion, so the setter accepts any value.
        /// </summary>
        private object _DefaultValue;
        [Category("Daten"), DisplayName("Standardwert"), Description("Enthält den Standardwert dieses Feldes. Der Standardwert wird bei neuen Einträgen automatisch als Wert eingetragen."), TypeConverter(typeof(string))]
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
        /// Stored exactly as given, with no comparison against MinDate in this setter.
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
        /// Defaults to the standard "d" (short date) specifier; CreateToken passes it to
        /// DatumToken, but the column format and DisplayReference use their own literal "d" and
        /// ignore this property.
        /// </summary>
        private string _InputMask = "d";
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
        /// Set in the constructor, so a new tool always starts with one DateTime2 mapping entry.
        /// </summary>
        SqlFieldDescription[] _SqlMapping;

        public override SqlFieldDescription[] SqlMapping
        {
            get { return this._SqlMapping; }
            set { this._SqlMapping = value; this.Changed("SqlMapping"); }
        }

        public override Tuple<DataTemplate, DataTemplate> Icon
        {
            // Fetches the icon pair under the key "DateTool" from the shared listing.
            get { return Enumerations.Listings.Icons["DateTool"]; }
        }

        [Browsable(false)]
        public System.Windows.Media.Brush EditorForegroundResolved
        {
            get
            {
                // When the converter returns null the "Theme.Foreground" resource is used, keeping
                // an unset colour in step with the theme.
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
                // Unset label colour falls back to the named resource "QlGrayDark" rather than a
                // theme key.
                return ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark");
            }
        }
        [Browsable(false)]
        public System.Windows.Media.Brush LabelBackgroundResolved
        {
            get
            {
                // Falls back to a fixed transparent brush, so no resource is looked up for this
                // one.
                return ThemedColorConverter.Convert(LabelBackground) ?? System.Windows.Media.Brushes.Transparent;
            }
        }

        private Brush _EditorForeground;
        /// <summary>
        /// The descriptions ask for light-theme colours; display code reads them through the
        /// *Resolved getters, which pass them through ThemedColorConverter.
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
        /// Hidden from the property grid by Browsable(false), so this colour is set only through
        /// code or loaded configuration.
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
        /// Initialised to 140 to match DefaultValue(140D); the attribute alone does not assign
        /// anything, it only tells designers and serialisers the default.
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
        /// Starts at the enum's zero value, Left, agreeing with the DefaultValue attribute.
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

        #region Methods
        #region Stichtag
        /// <summary>
        /// Joins table and field name two ways: tablename "T1" and field "Day" give
        /// UniqueSelectName "T1#Day" and SQLField "T1.Day"; the title comes from NormalizedCaption,
        /// the format is the short date "{0:d}", and Joins is passed on as is.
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
                StringFormat = "{0:d}",
                JOIN = Joins
            };
        }


        #endregion
        /// <summary>
        /// Creates a new tool rather than cloning this one; initialiser assignments run in order
        /// after the constructor, so ProcessCaption sees FieldName as the caption while Parent is
        /// still unassigned.
        /// </summary>
        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            var R = new DateTool() { FieldName = FieldName, Caption = FieldName, Parent = Parent };

            return R;
        }

        public DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer)
        {
            // A null Value becomes a null DateTime? through the as-cast; the token gets the value
            // and InputMask as they are at this call.
            return createToken(new DatumToken(this.Value as DateTime?, this.InputMask));
        }
        #endregion
        /// <summary>
        /// A new instance per read whose descriptor evaluates Value lazily through the lambda each
        /// time it is queried.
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

        #region ISupportsCustomPageReference Members
        /// <summary>
        /// Formats Value with the current culture's short-date pattern and ignores the time part,
        /// so two values on the same day give the same text; a null Value gives an empty string.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public string DisplayReference
        {
            get { return string.Format("{0:d}", this.Value); }
        }

        [XmlIgnore, Browsable(false)]
        public string DisplayDuplicateWarning
        {
            // HTML variant of the duplicate message, using <br/> for line breaks and embedding
            // DisplayReference as the conflicting date.
            get { return "Es existiert bereits eine Version mit dem Stand " + this.DisplayReference + ".<br/>" +
                "Für jeden Tag kann nur eine Version angelegt werden.<br/>" +
                "<br/>Der Vorgang wird abgebrochen."; }
        }

        [XmlIgnore, Browsable(false)]
        public string DisplayDuplicateException
        {
            // Plain-text variant of the same message, with newline characters instead of <br/> and
            // an extra hint to change the reference date.
            get { return "Es existiert bereits eine Version mit dem Stand " + this.DisplayReference + ".\n" +
                "Für jeden Tag kann nur eine Version angelegt werden.\n" +
                "Der Vorgang wird abgebrochen. Ändern Sie das Referenzdatum so, dass es eindeutig ist."; }
        }

        #endregion
    }
}
