/*
 * Defines a designer tool for a time-of-day input field whose value is a nullable DateTime. Every
 * settable property stores into its backing field and then calls Changed with its own property
 * name, so those strings must match the property names exactly. The constructor maps the field to
 * one DateTime2 SQL column. GetCustomDataAttribute describes that same column for reporting,
 * CreateToken wraps the current value and input mask in a DatumToken, and the Resolved brushes
 * turn the configured colors into theme-aware brushes with theme fallbacks.
 */
using System;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using Raldero.Tokens;
using Raldero.Types;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.Components.SourceData.Binding;
using Priletra.life.Designer.ViewModel;
using Priletra.life.Enumerations;
using Priletra.life.Infrastructure;
using Priletra.life.Types;
using Priletra.life.Reporting.LabelConverter;

namespace Priletra.life.Configurator.Tools
{
    public class TimeTool : ToolBase, IColorable, ISupportsImportTool, IProvideViewConditionProperty, ISupportsTokenTool
    {
        [Browsable(false)]
        public override bool SupportsDisplayInTable => true;

        [Browsable(false)]
        public override bool SupportsUseInTable => true;
        
        /// <summary>
        /// Starts at 140, which matches the [DefaultValue(140d)] on Width, so a property grid shows
        /// an untouched width as the default rather than as a change.
        /// </summary>
        private double _Width = 140;

        public TimeTool()
        {
            // Writes the backing field directly, so building a tool raises no SqlMapping change
            // notification; the single entry maps the tool to one DateTime2 column tied to the
            // "Value" property.
            _SqlMapping = new SqlFieldDescription[] {
                new(SqlDbType.DateTime2, "", "", "Value", 0)
            };
        }

        /// <summary>
        /// Parses a fixed string on every read instead of caching the result; the value is the same
        /// for every instance.
        /// </summary>
        public override DateTime _CreationTime { get { return DateTime.Parse("2016-07-11"); } }

        public override string _Description => "Ein Uhrzeitfeld, das ausschließlich korrekte Uhrzeiten erlaubt.";

        public override string _Name => "Uhrzeitfeld";

        public override string _TypeName => "TimeTool";

        public override string ToolboxName => "Uhrzeitfeld";

        public override string ToolboxToolTip => _Description;

        [DisplayName("Bezeichnung"), Category("Allgemein"), Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
        public override string Caption
        {
            get => _Caption;
            // The incoming text goes through ProcessCaption instead of being stored directly here,
            // so reading Caption back returns whatever ProcessCaption left in _Caption.
            set => ProcessCaption(value);
        }

        [Category("Daten")]
        [DisplayName("Aktuelle Zeit")]
        [Description("Enthält den aktuellen Zeitwert in diesem Feld.")]
        [XmlIgnore]
        [TypeConverter(typeof(Nullable<DateTime>))]
        [PropertyEditor("TimeEditTemplate")]
        [MergableProperty(false)]
        public override object Value
        {
            get { return _Value; }
            set
            {
                // The cast accepts null and boxed DateTime or DateTime? values; any other object
                // type throws InvalidCastException before the field or the change notification is
                // touched.
                _Value = (Nullable<DateTime>)value;
                base.Changed("Value");
            }
        }
        private Nullable<DateTime> _Value;
        
        [Browsable(false)]
        [XmlIgnore]
        public override Type ValueType => typeof(Nullable<DateTime>);

        [Category("Daten")]
        [DisplayName("Standardwert")]
        [Description("Enthält den Standardwert dieses Feldes. Der Standardwert wird bei neuen Einträgen automatisch als Wert eingetragen.")]
        [TypeConverter(typeof(string))]
        public override object DefaultValue
        {
            get { return _DefaultValue; }
            set
            {
                // Stored as the raw object with no conversion to DateTime, unlike Value, so it may
                // hold whatever the property editor supplies.
                _DefaultValue = value;
                base.Changed("DefaultValue");
            }
        }
        private object _DefaultValue;

        [DisplayName("Maximale Uhrzeit")]
        [Category("Allgemein")]
        [Description("Legt die Obergrenze der Uhrzeit fest.")]
        [PropertyEditor("TimeEditTemplate")]
        public Nullable<DateTime> MaxDate
        {
            get { return _MaxDate; }
            set
            {
                // Stored as given; this setter does not compare the new bound with MinDate.
                _MaxDate = value;
                base.Changed("MaxDate");
            }
        }
        private Nullable<DateTime> _MaxDate;
        
        [DisplayName("Minimale Uhrzeit")]
        [Category("Allgemein")]
        [Description("Legt die Untergrenze der Uhrzeit fest.")]
        [PropertyEditor("TimeEditTemplate")]
        public Nullable<DateTime> MinDate
        {
            get { return _MinDate; }
            set
            {
                _MinDate = value;
                base.Changed("MinDate");
            }
        }
        private Nullable<DateTime> _MinDate;

        [DisplayName("Wasserzeichen-Text")]
        [Category("Allgemein")]
        [Description("Wird angezeigt, wenn kein Wert angegeben wurde.")]
        public string NullText
        {
            get { return _NullText; }
            set
            {
                _NullText = value;
                base.Changed("NullText");
            }
        }
        private string _NullText;

        /// <summary>
        /// Eingabemaske
        /// </summary>
        [DisplayName("Eingabemaske")]
        [Category("Allgemein")]
        [Description("Legt das Eingabeformat fest.")]
        public string InputMask
        {
            get
            {
                return _inputMask;
            }
            set
            {
                _inputMask = value;
                Changed("InputMask");
            }
        }
        /// <summary>
        /// Defaults to "t", the same format letter used in the "{0:t}" StringFormat of
        /// GetCustomDataAttribute, and is passed unchanged to the DatumToken in CreateToken.
        /// </summary>
        private string _inputMask = "t";

        public override string ToolboxGroupName => "Eingabe";

        public override SqlFieldDescription[] SqlMapping
        {
            get
            {
                return _SqlMapping;
            }
            set
            {
                _SqlMapping = value;
                base.Changed("SqlMapping");
            }
        }
        private SqlFieldDescription[] _SqlMapping;

        /// <summary>
        /// Looks up the shared icon table by the same key as _TypeName; a missing key would throw
        /// on access.
        /// </summary>
        public override Tuple<DataTemplate, DataTemplate> Icon => Listings.Icons["TimeTool"];

        [Browsable(false)]
        public Brush EditorForegroundResolved => ThemedColorConverter.Convert(EditorForeground) ?? App.GetBrush("Theme.Foreground", true);

        [Browsable(false)]
        public Brush EditorBackgroundResolved => ThemedColorConverter.Convert(EditorBackground) ?? App.GetBrush("Theme.Editor.Background", true);

        [Browsable(false)]
        public Brush EditorBorderBrushResolved => ThemedColorConverter.Convert(EditorBorderBrush) ?? App.GetBrush("Theme.Border", true);

        [Browsable(false)]
        public Brush LabelForegroundResolved => ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark", true);

        /// <summary>
        /// Unlike the other Resolved brushes, this falls back to Transparent instead of a theme
        /// resource, so an unset label background draws nothing.
        /// </summary>
        [Browsable(false)]
        public Brush LabelBackgroundResolved => ThemedColorConverter.Convert(LabelBackground) ?? Brushes.Transparent;
        
        [DisplayName("Editor-Schriftfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Textfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Brush EditorForeground
        {
            get => _EditorForeground;
            set
            {
                _EditorForeground = value;
                base.Changed("EditorForeground");
            }
        }
        private Brush _EditorForeground;

        [DisplayName("Editor-Hintergrundfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Brush EditorBackground
        {
            get => _EditorBackground;
            set
            {
                _EditorBackground = value;
                base.Changed("EditorBackground");
            }
        }
        private Brush _EditorBackground;

        [DisplayName("Editor-Rahmenfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Brush EditorBorderBrush
        {
            get => _EditorBorderBrush;
            set
            {
                _EditorBorderBrush = value;
                base.Changed("EditorBorderBrush");
            }
        }
        private Brush _EditorBorderBrush;

        [DisplayName("Bezeichnung-Schriftfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Brush LabelForeground
        {
            get => _LabelForeground;
            set
            {
                _LabelForeground = value;
                base.Changed("LabelForeground");
            }
        }
        private Brush _LabelForeground;

        /// <summary>
        /// Hidden from the property grid by Browsable(false), so this color can only be set from
        /// code or loaded data even though it carries editor attributes.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Bezeichnung-Hintergrundfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Brush LabelBackground
        {
            get => _LabelBackground;
            set
            {
                _LabelBackground = value;
                base.Changed("LabelBackground");
            }
        }
        private Brush _LabelBackground;

        /// <summary>
        /// Breite
        /// </summary>
        [DisplayName("Breite")]
        [Category("Darstellung")]
        [Description("Legt die Breite des Feldes fest. Diese hat nur Auswirkung, wenn die horizontale Ausrichtung nicht auf \"gestreckt\" eingestellt ist.")]
        [DefaultValue(140d)]
        public double Width
        {
            get { return _Width; }
            set
            {
                _Width = value;
                Changed("Width");
            }
        }

        /// <summary>
        /// Horizontale Ausrichtung
        /// </summary>
        [DisplayName("Horizontale Ausrichtung")]
        [Category("Darstellung")]
        [Description("Geben Sie hier an, wie das Feld ausgerichtet sein soll. \"gestreckt\" ist der Standard.")]
        [DefaultValue(HorizontalAlignment.Left)]
        [PropertyEditor("AllowedToolValuesEnumTemplate")]
        public HorizontalAlignment HorizontalAlignment
        {
            get => _HorizontalAlignment;
            set
            {
                _HorizontalAlignment = value;
                Changed("HorizontalAlignment");
            }
        }
        /// <summary>
        /// Not initialized, so it starts at HorizontalAlignment.Left, the enum's zero value, which
        /// is what [DefaultValue(HorizontalAlignment.Left)] declares.
        /// </summary>
        private HorizontalAlignment _HorizontalAlignment;

        /// <summary>
        /// Builds the reporting description of this field from the table and column names. For
        /// tablename "T" and field "F", UniqueSelectName becomes "T#F" and SQLField becomes "T.F";
        /// the value type stays DateTime? and values are formatted with the standard short-time
        /// pattern.
        /// </summary>
        internal override CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string field, string[] Joins, string Kategorie)
        {
            CustomDataAttribute Result = new CustomDataAttribute(this)
            {
                Name = toolname,
                UseStichtag = true,
                Titel = NormalizedCaption,
                Kategorie = Kategorie,
                UniqueSelectName = tablename + "#" + field,
                SQLField = tablename + "." + field,
                ColumnValueType = typeof(Nullable<DateTime>),
                StringFormat = "{0:t}",
                JOIN = Joins
            };
            return Result;
        }

        /// <summary>
        /// Creates a fresh tool instead of cloning this one, so only the field name, caption and
        /// parent carry over and every other property starts at its default. The caption is set to
        /// the field name through the Caption setter, so it also passes through ProcessCaption.
        /// </summary>
        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            ToolBase Result = new TimeTool()
            {
                FieldName = FieldName,
                Caption = FieldName,
                Parent = Parent
            };
            return Result;
        }

        /// <summary>
        /// Casts Value to DateTime?, which succeeds for null or a stored time, and pairs it with
        /// the current InputMask so the token renders with the same mask as the editor.
        /// </summary>
        public Raldero.Tokens.TokenModel.DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        {
            return this.createToken<Raldero.Tokens.TokenModel.DatumToken>(
                new Raldero.Tokens.TokenModel.DatumToken((DateTime?)this.Value, this.InputMask), null);
        }

        [XmlIgnore]
        [Browsable(false)]
        public ToolPresentationInfo PresentationInfo => new(new ToolBasePropertyDescriptor[] {
            new ToolBasePropertyDescriptor(this, "Value", () => Value, typeof(string)) });
    }
}
