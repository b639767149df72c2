/*
 * Models a text input field as a configurable tool. It holds the current and default text, length
 * limits, layout and color settings, and each setting carries attributes that give it a display
 * name, a category and a description in a property grid. Most setters store the new value and then
 * call Changed with the property name, so each edit is announced. Color settings keep the chosen
 * brush as set, and the matching Resolved getters convert it and fall back to a theme brush when
 * the converter returns null. ResolveTokens keeps a copy of the first default text in
 * OriginalDefaultValue, and CreateToken turns the current value into a text token.
 */
using Priletra.life.Classes.Configurator.ToolSettings;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.Enumerations;
using Priletra.life.Interfaces.Training;
using Priletra.life.Interfaces.UsableTools;
using Priletra.life.Model;
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents.Serialization;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools
{
    /// <summary>
    /// Besides the ToolBase contract, the class implements the color, import, view-condition and
    /// token interfaces. Both table flags below are fixed to true and hidden from the property
    /// grid.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class TextTool : ToolBase, IColorable, ISupportsImportTool, IProvideViewConditionProperty, ISupportsTokenTool, ISupportsToken
    {
        [Browsable(false)]
        public override bool SupportsDisplayInTable { get; } = true;
        [Browsable(false)]
        public override bool SupportsUseInTable { get; } = true;
        /// <summary>
        /// Backing field for Value. It is always a string or null, because the Value setter
        /// converts whatever object it receives with ToString.
        /// </summary>
        private string _Value = default;
        private string _DefaultValue = default;
        /// <summary>
        /// Starts at 22, the same number as the DefaultValue attribute on Height, so a designer
        /// reading that attribute sees a new field as unchanged.
        /// </summary>
        private double _Height = 22;
        /// <summary>
        /// NaN means no fixed width is set. The property's own description says width only matters
        /// when the alignment is not Stretch.
        /// </summary>
        private double _Width = double.NaN;
        /// <summary>
        /// Nullable, so an unset limit can be told apart from a limit of zero. The same applies to
        /// _MinLength.
        /// </summary>
        private int? _MaxLength;
        private int? _MinLength;
        private string _NullText = default;
        private HorizontalAlignment _HorizontalAlignment = HorizontalAlignment.Stretch;
        /// <summary>
        /// Starts as true, which matches the DefaultValue(true) attribute on AllowSpellChecking.
        /// </summary>
        private bool _AllowSpellChecking = true;
        private bool _AllowFormatting = default;
        private bool _AllowMultiLine = default;
        private string _InputMask = default;
        /// <summary>
        /// Empty until the constructor fills it with one column description.
        /// </summary>
        private SqlFieldDescription[] _SqlMapping = default;
        private Brush _EditorForeground = default;
        private Brush _EditorBackground = default;
        private Brush _EditorBorderBrush = default;
        private Brush _LabelForeground = default;
        private Brush _LabelBackground = default;
        public TextTool() : base()
        {
            // Every new instance starts with one NVarChar mapping that names Value. The two empty
            // strings and the zero are passed as they stand.
            _SqlMapping = [new(SqlDbType.NVarChar, "", "", "Value", 0)];
        }
        /// <summary>
        /// The value is parsed again from a constant string on every read. DateTime.Parse uses the
        /// current culture to do this.
        /// </summary>
        public override DateTime _CreationTime
        {
            get
            {
                return DateTime.Parse("2016-07-11");
            }
        }

        /// <summary>
        /// Fixed description text. ToolboxToolTip returns this same text.
        /// </summary>
        public override string _Description
        {
            get
            {
                return "Ein Textfeld, in das beliebige Zeichen eingegeben werden können.";
            }
        }

        public override string _Name
        {
            get
            {
                return "Textfeld";
            }
        }

        /// <summary>
        /// Returns the class name as a string. Icon looks up its entry with nameof(TextTool), which
        /// is the same text.
        /// </summary>
        public override string _TypeName
        {
            get
            {
                return "TextTool";
            }
        }

        public override string ToolboxName
        {
            get
            {
                return "Einfaches Textfeld";
            }
        }

        public override string ToolboxToolTip
        {
            get
            {
                return _Description;
            }
        }

        [DisplayName("Bezeichnung")]
        [Category("Allgemein")]
        [Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
        public override string Caption
        {
            // Reads the base field _Caption directly.
            get
            {
                return _Caption;
            }
            // Writes do not go to _Caption here. They go through ProcessCaption, so whatever a new
            // caption needs is done in that method.
            set
            {
                ProcessCaption(value);
            }
        }

        /// <summary>
        /// XmlIgnore keeps the typed text out of XML serialization, so only configuration such as
        /// DefaultValue is written.
        /// </summary>
        [Category("Daten")]
        [DisplayName("Aktueller Wert")]
        [Description("Enthält den aktuellen Text in diesem Feld.")]
        [XmlIgnore()]
        [TypeConverter(typeof(string))]
        [MergableProperty(false)]
        public override object Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // Any object is stored as its ToString text. For example, an int 42 becomes "42".
                // A null value stays null and does not throw.
                _Value = value?.ToString();
                Changed(nameof(Value));
            }
        }

        /// <summary>
        /// Holds the default text as it was before placeholders were replaced. ResolveTokens sets
        /// it, and it is neither serialized nor shown in the grid.
        /// </summary>
        [XmlIgnore()]
        [Browsable(false)]
        [DisplayName("Originaltext")]
        [Category("Daten")]
        [Description("Der Originaltext, wenn Platzhalter ersetzt wurden.")]
        public string OriginalDefaultValue { get; set; }


        [Browsable(false)]
        [XmlIgnore()]
        public override Type ValueType
        {
            get
            {
                return typeof(string);
            }
        }

        /// <summary>
        /// The SupportsToken attribute links this property to OriginalDefaultValue by name.
        /// </summary>
        [Category("Daten")]
        [DisplayName("Standardwert")]
        [Description("Enthält den Standardtext dieses Feldes. Dieser Text wird bei neuen Einträgen automatisch als Wert eingetragen.")]
        [TypeConverter(typeof(string))]
        [SupportsToken(nameof(OriginalDefaultValue))]
        public override object DefaultValue
        {
            get
            {
                return _DefaultValue;
            }
            set
            {
                // Uses the same conversion as Value: ToString for any object, and null stays null.
                _DefaultValue = value?.ToString();
                Changed(nameof(DefaultValue));
            }
        }

        [DisplayName("Maximale Länge")]
        [Category("Allgemein")]
        [Description("Legt die maximale Länge der Eingabe fest.")]
        public int? MaxLength
        {
            get
            {
                return _MaxLength;
            }
            set
            {
                _MaxLength = value;
                Changed(nameof(MaxLength));
            }
        }

        [DisplayName("Minimale Länge")]
        [Category("Allgemein")]
        [Description("Legt die minimale Länge der Eingabe fest.")]
        public int? MinLength
        {
            get
            {
                return _MinLength;
            }
            set
            {
                _MinLength = value;
                Changed(nameof(MinLength));
            }
        }

        /// <summary>
        /// The DefaultValue attribute only tells designers and serializers which value counts as
        /// the default. The actual starting value comes from the _Height initializer, so the two
        /// must be kept equal.
        /// </summary>
        [DisplayName("Höhe")]
        [Category("Darstellung")]
        [Description("Legt die Höhe des Textfeldes fest.")]
        [DefaultValue(22d)]
        public double Height
        {
            get
            {
                return _Height;
            }
            set
            {
                _Height = value;
                Changed(nameof(Height));
            }
        }

        /// <summary>
        /// NaN in the attribute matches the _Width initializer, so an unset width is recognised as
        /// the default.
        /// </summary>
        [DisplayName("Breite")]
        [Category("Darstellung")]
        [Description("Legt die Breite des Textfeldes fest. Diese hat nur Auswirkung, wenn die horizontale Ausrichtung nicht auf \"gestreckt\" eingestellt ist.")]
        [DefaultValue(double.NaN)]
        public double Width
        {
            get
            {
                return _Width;
            }
            set
            {
                _Width = value;
                Changed(nameof(Width));
            }
        }

        /// <summary>
        /// PropertyEditor names the template the grid uses to offer the enum values.
        /// </summary>
        [DisplayName("Horizontale Ausrichtung")]
        [Category("Darstellung")]
        [Description("Geben Sie hier an, wie das Feld ausgerichtet sein soll. \"gestreckt\" ist der Standard.")]
        [DefaultValue(HorizontalAlignment.Stretch)]
        [PropertyEditor("AllowedToolValuesEnumTemplate")]
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return _HorizontalAlignment;
            }
            set
            {
                _HorizontalAlignment = value;
                Changed(nameof(HorizontalAlignment));
            }
        }

        [DisplayName("Wasserzeichen-Text")]
        [Category("Allgemein")]
        [Description("Wird angezeigt, wenn kein Wert angegeben wurde.")]
        public string NullText
        {
            get
            {
                return _NullText;
            }
            set
            {
                _NullText = value;
                Changed(nameof(NullText));
            }
        }

        [DisplayName("Rechtschreibprüfung")]
        [Category("Allgemein")]
        [Description("(De-)Aktiviert die Rechtschreibprüfung in diesem Feld.")]
        [DefaultValue(true)]
        public bool AllowSpellChecking
        {
            get
            {
                return _AllowSpellChecking;
            }
            set
            {
                _AllowSpellChecking = value;
                Changed(nameof(AllowSpellChecking));
            }
        }

        /// <summary>
        /// Hidden from the grid, but it can still be set in code and through serialization.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Formatieren erlaubt")]
        [Category("Allgemein")]
        [Description("Gestattet Textformatierungen in diesem Feld.")]
        [DefaultValue(false)]
        public bool AllowFormatting
        {
            get
            {
                return _AllowFormatting;
            }
            set
            {
                // Only stores the value. Unlike the other setters, it does not call Changed.
                _AllowFormatting = value;
            }
        }

        [DisplayName("Mehrzeilig")]
        [Category("Allgemein")]
        [Description("Legt fest ob das Textfeld mehrere Zeilen unterstützt.")]
        [DefaultValue(false)]
        public bool AllowMultiLine
        {
            get
            {
                return _AllowMultiLine;
            }
            set
            {
                _AllowMultiLine = value;
                Changed(nameof(AllowMultiLine));
            }
        }

        [DisplayName("Eingabemaske")]
        [Category("Allgemein")]
        [Description("Legt das Eingabeformat fest.")]
        public string InputMask
        {
            get
            {
                return _InputMask;
            }
            set
            {
                _InputMask = value;
                Changed(nameof(InputMask));
            }
        }

        public override string ToolboxGroupName
        {
            get
            {
                return "Eingabe";
            }
        }

        /// <summary>
        /// The setter replaces the whole array, not single entries, and then raises Changed once.
        /// </summary>
        public override SqlFieldDescription[] SqlMapping
        {
            get
            {
                return _SqlMapping;
            }
            set
            {
                _SqlMapping = value;
                Changed(nameof(SqlMapping));
            }
        }

        /// <summary>
        /// The icon pair is looked up by the class name each time the property is read.
        /// </summary>
        public override Tuple<DataTemplate, DataTemplate> Icon
        {
            get
            {
                return Listings.Icons[nameof(TextTool)];
            }
        }

        /// <summary>
        /// Hidden from the grid. It returns the converted EditorForeground, or the Theme.Foreground
        /// brush when the converter returns null.
        /// </summary>
        [Browsable(false)]
        public Brush EditorForegroundResolved
        {
            get
            {
                return ThemedColorConverter.Convert(EditorForeground) ?? App.GetBrush("Theme.Foreground", true);
            }
        }

        /// <summary>
        /// Same pattern as above, with Theme.Editor.Background as the fallback brush.
        /// </summary>
        [Browsable(false)]
        public Brush EditorBackgroundResolved
        {
            get
            {
                return ThemedColorConverter.Convert(EditorBackground) ?? App.GetBrush("Theme.Editor.Background", true);
            }
        }

        /// <summary>
        /// Same pattern as above, with Theme.Border as the fallback brush.
        /// </summary>
        [Browsable(false)]
        public Brush EditorBorderBrushResolved
        {
            get
            {
                return ThemedColorConverter.Convert(EditorBorderBrush) ?? App.GetBrush("Theme.Border", true);
            }
        }

        /// <summary>
        /// Falls back to a named gray brush from App instead of a theme key.
        /// </summary>
        [Browsable(false)]
        public Brush LabelForegroundResolved
        {
            get
            {
                return ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark", true);
            }
        }

        [Browsable(false)]
        public Brush LabelBackgroundResolved
        {
            // Falls back to Brushes.Transparent rather than an App brush, so the label background
            // draws nothing unless the converter returns a brush.
            get
            {
                return ThemedColorConverter.Convert(LabelBackground) ?? Brushes.Transparent;
            }
        }

        /// <summary>
        /// Per the descriptions, every picked color must be chosen for the light design. The
        /// Resolved getters pass each one through ThemedColorConverter before it is used.
        /// </summary>
        [DisplayName("Editor-Schriftfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Textfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Brush EditorForeground
        {
            get
            {
                return _EditorForeground;
            }
            set
            {
                _EditorForeground = value;
                Changed(nameof(EditorForeground));
            }
        }

        [DisplayName("Editor-Hintergrundfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Brush EditorBackground
        {
            get
            {
                return _EditorBackground;
            }
            set
            {
                _EditorBackground = value;
                Changed(nameof(EditorBackground));
            }
        }

        [DisplayName("Editor-Rahmenfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Brush EditorBorderBrush
        {
            get
            {
                return _EditorBorderBrush;
            }
            set
            {
                _EditorBorderBrush = value;
                Changed(nameof(EditorBorderBrush));
            }
        }

        [DisplayName("Bezeichnung-Schriftfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Brush LabelForeground
        {
            get
            {
                return _LabelForeground;
            }
            set
            {
                _LabelForeground = value;
                Changed(nameof(LabelForeground));
            }
        }

        /// <summary>
        /// Hidden from the grid like AllowFormatting, but its setter still raises Changed.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Bezeichnung-Hintergrundfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Brush LabelBackground
        {
            get
            {
                return _LabelBackground;
            }
            set
            {
                _LabelBackground = value;
                Changed(nameof(LabelBackground));
            }
        }
        /// <summary>
        /// Builds a new TextTool for a new field. The field name also becomes the first caption,
        /// and the tool is attached to the given parent. All other settings come from the field
        /// initializers and the constructor, not from the instance this is called on.
        /// </summary>
        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            TextTool tt = new()
            {
                FieldName = FieldName,
                Caption = FieldName,
                Parent = Parent
            };
            return tt;
        }

        /// <summary>
        /// Starts as true and is cleared by the first ResolveTokens call. It is never set back, so
        /// OriginalDefaultValue only ever holds the default seen on that first call.
        /// </summary>
        private bool IsFirstTokenResolving = true;
        /// <summary>
        /// Wraps the current value in a TextToken. When UseDisplayText is true, the text comes from
        /// ValueToDisplayText; otherwise it is Value's own string, or null when Value is null. The
        /// Tokenizer argument is not read here.
        /// </summary>
        public Raldero.Tokens.TokenModel.DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer)
        {
            return createToken(new Raldero.Tokens.TokenModel.TextToken(UseDisplayText ? ValueToDisplayText(Value) : Value?.ToString()), default);
        }

        /// <summary>
        /// Builds a new descriptor array on every read, one entry for the value and one for its
        /// length. The lambdas read Value only when they are called, so they show the current text.
        /// For example, "abc" gives a length of 3, and a null Value gives a null length.
        /// </summary>
        [XmlIgnore()]
        [Browsable(false)]
        public ToolPresentationInfo PresentationInfo
        {
            get
            {
                ToolBasePropertyDescriptor[] Properties =
                [
                    new(this, nameof(Value), () => Value, typeof(string)),
                    new(this, "Länge", () => Value?.ToString().Length, typeof(int))
                ];
                return new(Properties);
            }
        }

        /// <summary>
        /// Only the first call copies DefaultValue into OriginalDefaultValue. Later calls change
        /// nothing, so the first default text is kept even if DefaultValue changes afterwards.
        /// </summary>
        public void ResolveTokens()
        {
            if (IsFirstTokenResolving)
            {
                OriginalDefaultValue = DefaultValue?.ToString();
                IsFirstTokenResolving = false;
            }
        }
    }
}
