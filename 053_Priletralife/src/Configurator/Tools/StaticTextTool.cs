/*
 * Describes a designer element that shows a fixed text, with a text type, colours, width and
 * alignment, and with placeholder tokens allowed in its text. Every settable property stores its
 * backing field and then raises Changed with the property name. Placeholder support relies on the
 * SupportsToken attribute on Text, which names OriginalText as the place where the unresolved text
 * is kept. ResolveTokens copies Text into that field on its first call only. Each colour property
 * has a Resolved counterpart that converts the chosen brush for the theme and falls back to a
 * fixed brush when the conversion gives null.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.Configurator.Components;
using Priletra.life.Configurator.Components.Designer;
using Priletra.life.Configurator.Tokens;
using Priletra.life.Enumerations;

namespace Priletra.life.Configurator.Tools
{
    public class StaticTextTool : ToolBase, IColorable, ISupportsToken
    {
        /// <summary>
        /// _Value and _DefaultValue hold only strings, because their setters convert any assigned
        /// object with ToString.
        /// </summary>
        string _Value;
        string _DefaultValue;
        string _Text;
        StaticToolTextType _Texttyp;
        /// <summary>
        /// Holds the text as it was before placeholders were replaced. It is written by
        /// ResolveTokens or by the OriginalText setter.
        /// </summary>
        string _OriginalText;
        /// <summary>
        /// The five brushes stay null until one is chosen in the designer, and null makes the
        /// matching Resolved property use its fallback brush.
        /// </summary>
        System.Windows.Media.Brush _EditorForeground;
        System.Windows.Media.Brush _EditorBackground;
        System.Windows.Media.Brush _EditorBorderBrush;
        System.Windows.Media.Brush _LabelForeground;
        System.Windows.Media.Brush _LabelBackground;


        public override System.DateTime _CreationTime
        {
            get
            {
                return System.DateTime.Parse("2019-03-01");
            }
        }

        public override string _Description
        {
            get
            {
                return "Ein Element, das es gestattet beliebige statische Texte (z.B. Hinweise, Überschriften) anzuzeigen.";
            }
        }

        public override string _Name
        {
            get
            {
                return "TextStatisch";
            }
        }

        public override string _TypeName
        {
            get
            {
                return "StaticTextTool";
            }
        }

        public override string ToolboxName
        {
            get
            {
                return "Statischer Text";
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
            get
            {
                return _Caption;
            }
            set
            {
                ProcessCaption(value);
            }
        }

        [Browsable(false)]
        [Category("Daten")]
        [DisplayName("Aktueller Wert")]
        [Description("Enthält den aktuellen Text in diesem Feld.")]
        [XmlIgnore]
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
                _Value = value?.ToString();
                Changed( nameof( Value ) );
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public override System.Type ValueType
        {
            get
            {
                return typeof(string);
            }
        }

        [Browsable(false)]
        [Category("Daten")]
        [DisplayName("Standardwert")]
        [Description("Enthält den Standardtext dieses Feldes. Dieser Text wird bei neuen Einträgen automatisch als Wert eingetragen.")]
        [TypeConverter(typeof(string))]
        public override object DefaultValue
        {
            get
            {
                return _DefaultValue;
            }
            set
            {
                _DefaultValue = value?.ToString();
                Changed( nameof( DefaultValue ) );
            }
        }

        [DisplayName("Text")]
        [Category("Daten")]
        [Description("Der enthaltene Text. Der Einsatz von Platzhaltern ist möglich.")]
        [SupportsToken(nameof(OriginalText))]
        [PropertyEditor("MemoTemplate")]
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
                Changed( nameof( Text ) );
            }
        }

        [DisplayName("Texttyp")]
        [Category("Daten")]
        [Description("Die Art des Textes bestimmt auch die Formatierung.")]
        [DefaultValue(StaticToolTextType.StandardIndent)]
        public StaticToolTextType Texttyp
        {
            get
            {
                return _Texttyp;
            }
            set
            {
                _Texttyp = value;
                Changed( nameof( Texttyp ) );
            }
        }

        #region TOKEN
        [XmlIgnore]
        [Browsable(false)]
    [DisplayName("Originaltext")]
    [Category("Daten")]
    [Description("Der Originaltext, wenn Platzhalter ersetzt wurden.")]
    public string OriginalText
    {
        get
        {
            return _OriginalText;
        }
        set
        {
            _OriginalText = value;
                Changed( nameof( OriginalText ) );
        }
    }

    /// <summary>
    /// Stays true until ResolveTokens first runs. This makes OriginalText capture the text only
    /// once, and later calls leave it unchanged.
    /// </summary>
    bool IsFirstTokenResolving = true;
    /// <summary>
    /// Only records the original text, writing the field directly, so no Changed notification for
    /// OriginalText is raised. This method does not replace any tokens in Text.
    /// </summary>
    public void ResolveTokens()
    {
        if (IsFirstTokenResolving)
        {
            _OriginalText = Text;
            IsFirstTokenResolving = false;
        }
    }

        #endregion

        public override string ToolboxGroupName
        {
            get
            {
                return "Layout";
            }
        }

        [Browsable(false)]
        public override bool SupportsDisplayInTable
        {
            get;
        }

        [Browsable(false)]
        public override bool SupportsUseInTable
        {
            get;
        } = true;
        /// <summary>
        /// Starts as an empty array, so SqlMapping is never null until something assigns null.
        /// </summary>
        SqlFieldDescription[] _SqlMapping = System.Array.Empty<SqlFieldDescription>();
        public override SqlFieldDescription[] SqlMapping
        {
            get
            {
                return _SqlMapping;
            }
            set
            {
                _SqlMapping = value;
                Changed( nameof( SqlMapping ) );
            }
        }

        /// <summary>
        /// Looks up the icon pair by the type name used as the key in the shared icon listing.
        /// </summary>
        public override System.Tuple<System.Windows.DataTemplate, System.Windows.DataTemplate> Icon
        {
            get
            {return   Enumerations.Listings.Icons["StaticTextTool"] ;
            }
        }


        #region COLORE


        // Liefert die tatsächlich verwendeten Werte für Controls
        [Browsable(false)]
        public System.Windows.Media.Brush EditorForegroundResolved
        {
            // ThemedColorConverter.Convert turns the chosen brush into the one for the current
            // theme. When it returns null, the application brush Theme.Foreground is used.
            get
            {
                return (ThemedColorConverter.Convert(EditorForeground) ?? App.GetBrush("Theme.Foreground", true));
            }
        }

        [Browsable(false)]
        public System.Windows.Media.Brush EditorBackgroundResolved
        {
            // The background, the border and the label background all fall back to Transparent, so
            // an unset colour draws nothing.
            get
            {
                return (ThemedColorConverter.Convert(EditorBackground) ?? System.Windows.Media.Brushes.Transparent);
            }
        }

        [Browsable(false)]
        public System.Windows.Media.Brush EditorBorderBrushResolved
        {
            get
            {
                return (ThemedColorConverter.Convert(EditorBorderBrush) ?? System.Windows.Media.Brushes.Transparent);
            }
        }

        [Browsable(false)]
        public System.Windows.Media.Brush LabelForegroundResolved
        {
            // Label text falls back to the QlGrayDark application brush instead of the theme
            // foreground used by the editor.
            get
            {
                return (ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark", true));
            }
        }

        [Browsable(false)]
        public System.Windows.Media.Brush LabelBackgroundResolved
        {
            get
            {
                return (ThemedColorConverter.Convert(LabelBackground) ?? System.Windows.Media.Brushes.Transparent);
            }
        }
        // Liefert die anzuzeigenden Werte für den Designer
        [DisplayName("Editor-Schriftfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Textfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush EditorForeground
        {
            get
            {
                return _EditorForeground;
            }
            set
            {
                _EditorForeground = value;
                Changed( nameof( EditorForeground ) );
            }
        }

        [DisplayName("Editor-Hintergrundfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush EditorBackground
        {
            get
            {
                return _EditorBackground;
            }
            set
            {
                _EditorBackground = value;
                Changed( nameof( EditorBackground ) );
            }
        }

        [DisplayName("Editor-Rahmenfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush EditorBorderBrush
        {
            get
            {
                return _EditorBorderBrush;
            }
            set
            {
                _EditorBorderBrush = value;
                Changed( nameof( EditorBorderBrush ) );
            }
        }

        [DisplayName("Bezeichnung-Schriftfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush LabelForeground
        {
            get
            {
                return _LabelForeground;
            }
            set
            {
                _LabelForeground = value;
                Changed( nameof( LabelForeground ) );
            }
        }

        [Browsable(false)]
        [DisplayName("Bezeichnung-Hintergrundfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush LabelBackground
        {
            get
            {
                return _LabelBackground;
            }
            set
            {
                _LabelBackground = value;
                Changed( nameof( LabelBackground ) );
            }
        }

        #endregion

        // Mit welcher Breite soll das Element angezeigt werden?
        double _Width = System.Double.NaN;
        // Wie soll das Feld ausgerichtet sein?
        System.Windows.HorizontalAlignment _HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

        [DisplayName("Breite")]
        [Category("Darstellung")]
        [Description("Legt die Breite des Textes fest. Diese hat nur Auswirkung, wenn die horizontale Ausrichtung nicht auf \"gestreckt\" eingestellt ist.")]
        [DefaultValue(System.Double.NaN)]
        public double Width
        {
            get
            {
                return _Width;
            }
            set
            {
                _Width = value;
                Changed( nameof( Width )  );
            }
        }

        [DisplayName("Horizontale Ausrichtung")]
        [Category("Darstellung")]
        [Description("Geben Sie hier an, wie das Feld ausgerichtet sein soll. \"gestreckt\" ist der Standard.")]
        [DefaultValue(System.Windows.HorizontalAlignment.Stretch)]
        [PropertyEditor("AllowedToolValuesEnumTemplate")]
        public System.Windows.HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return _HorizontalAlignment;
            }
            set
            {
                _HorizontalAlignment = value;
                Changed(nameof( HorizontalAlignment ) );
            }
        }

        /// <summary>
        /// Creates a new element with default text, colours and layout. Only FieldName, Caption
        /// (which goes through ProcessCaption) and Parent are taken from the arguments.
        /// </summary>
        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            return new StaticTextTool
            {
                FieldName = FieldName,
                Caption = FieldName,
                Parent = Parent,
            };
        }

    }
}
