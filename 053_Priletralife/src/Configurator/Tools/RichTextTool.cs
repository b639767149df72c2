/*
 * Defines a formatted-text field for configurable forms. Its content is held as RTF in Value, as
 * plain text in ClearText and as HTML in HtmlText. Value and ClearText each map to their own
 * NVarChar column, so reports can offer both the formatted and the unformatted text. HtmlText has
 * no column, and all three are excluded from XML. Each settable property raises Changed() after
 * storing its value. Each color setting has a Resolved counterpart that substitutes a theme brush,
 * or a transparent one, whenever the configured brush converts to null. Template tokens are built
 * from ClearText.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using Raldero.Components.RichEdit;
using Priletra.life.Classes;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace Priletra.life.Configurator.Tools;

public class RichTextTool : ToolBase, IColorable, ISupportsTokenTool
{
    public RichTextTool()
    {
        // Two NVarChar columns: the one tagged Rtf is bound to Value, and the one tagged Text is
        // bound to ClearText. GetCustomDataAttribute tells the two apart by the part of the column
        // name that is not FieldName.
        _SqlMapping = new[]
        {
            new SqlFieldDescription(System.Data.SqlDbType.NVarChar, "Rtf", string.Empty,
                nameof(Value)),
            new SqlFieldDescription(System.Data.SqlDbType.NVarChar, "Text", string.Empty,
                nameof(ClearText))
        };
    }

    #region ToolBase Members

    public override DateTime _CreationTime => DateTime.Parse("2019-02-28");

    public override string _Description =>
        "Ein Textfeld, in das beliebige Texte eingegeben und formatiert werden können.";

    public override string _Name => "FormatTextfeld";

    public override string _TypeName => "RichTextTool";

    public override string ToolboxName => "Formatierbares Textfeld";

    public override string ToolboxToolTip => _Description;

    [DisplayName("Bezeichnung")]
    [Category("Allgemein")]
    [Description(
        "Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
    public override string Caption
    {
        get { return _Caption; }
        // The setter goes through ProcessCaption instead of assigning _Caption, so what the getter
        // returns depends on how that method treats the text.
        set { ProcessCaption(value); }
    }

    private string _Value;

    [Browsable(false)]
    [Category("Daten")]
    [DisplayName("Aktueller Wert")]
    [Description("Enthält den aktuellen Text im RTF-Format.")]
    [XmlIgnore]
    [TypeConverter(typeof(string))]
    [MergablePropertyAttribute(false)]
    public override object Value
    {
        get { return _Value; }
        set
        {
            // Any assigned object is stored as its ToString() result and reads back as a string;
            // null stays null.
            _Value = value?.ToString();
            Changed();
        }
    }

    [Browsable(false)]
    [XmlIgnore]
    public override Type ValueType
    {
        // Always string, in line with the NVarChar columns and the string conversion in the
        // setter.
        get { return typeof(string); }
    }

    private string _HtmlText;

    [Browsable(false)]
    [Category("Daten")]
    [DisplayName("Text im HTML-Format")]
    [Description("Enthält den aktuellen Text im HTML-Format (Web).")]
    [XmlIgnore]
    public string HtmlText
    {
        get { return _HtmlText; }
        set
        {
            _HtmlText = value;
            Changed();
        }
    }

    private string _ClearText;

    [Browsable(false)]
    [Category("Daten")]
    [DisplayName("Text ohne Formatierung")]
    [Description("Enthält den aktuellen Text ohne Formatierungsangaben.")]
    [XmlIgnore]
    public string ClearText
    {
        get { return _ClearText; }
        set
        {
            _ClearText = value;
            Changed();
        }
    }

    private string _DefaultValue;

    [Browsable(false)]
    [Category("Daten")]
    [DisplayName("Standardwert")]
    [Description(
        "Enthält den Standardtext dieses Feldes. Dieser Text wird bei neuen Einträgen automatisch als Wert eingetragen.")]
    [TypeConverter(typeof(string))]
    public override object DefaultValue
    {
        get { return _DefaultValue; }
        set
        {
            // Uses the same ToString() conversion as Value, so the default text is always kept as
            // a string or null.
            _DefaultValue = value?.ToString();
            Changed();
        }
    }

    /// <summary>
    /// The initial 100.0 equals the DefaultValue attribute, so the property grid and XmlSerializer
    /// treat an untouched height as unchanged.
    /// </summary>
    private double _Height = 100.0;

    [DisplayName("Höhe")]
    [Category("Darstellung")]
    [Description("Legt die Höhe des Textfeldes fest.")]
    [DefaultValue(100.0)]
    public double Height
    {
        get { return _Height; }
        set
        {
            _Height = value;
            Changed();
        }
    }

    /// <summary>
    /// NaN matches the DefaultValue attribute and stands for no explicit width, as WPF sizing
    /// treats it.
    /// </summary>
    private double _Width = double.NaN;

    [DisplayName("Breite")]
    [Category("Darstellung")]
    [Description(
        "Legt die Breite des Textfeldes fest. Diese hat nur Auswirkung, wenn die horizontale Ausrichtung nicht auf \"gestreckt\" eingestellt ist.")]
    [DefaultValue(double.NaN)]
    public double Width
    {
        get { return _Width; }
        set
        {
            _Width = value;
            Changed();
        }
    }

    private HorizontalAlignment _HorizontalAlignment = HorizontalAlignment.Stretch;

    [DisplayName("Horizontale Ausrichtung")]
    [Category("Darstellung")]
    [Description(
        "Geben Sie hier an, wie das Feld ausgerichtet sein soll. \"gestreckt\" ist der Standard.")]
    [DefaultValue(HorizontalAlignment.Stretch)]
    public HorizontalAlignment HorizontalAlignment
    {
        get { return _HorizontalAlignment; }
        set
        {
            _HorizontalAlignment = value;
            Changed();
        }
    }

    private string _NullText;

    [Browsable(false)]
    [DisplayName("Wasserzeichen-Text")]
    [Category("Allgemein")]
    [Description("Wird angezeigt, wenn kein Wert angegeben wurde.")]
    public string NullText
    {
        get { return _NullText; }
        set
        {
            _NullText = value;
            Changed();
        }
    }

    private bool _AllowSpellChecking = true;

    [DisplayName("Rechtschreibprüfung")]
    [Category("Allgemein")]
    [Description("(De-)Aktiviert die Rechtschreibprüfung in diesem Feld.")]
    [DefaultValue(true)]
    public bool AllowSpellChecking
    {
        get { return _AllowSpellChecking; }
        set
        {
            _AllowSpellChecking = value;
            Changed();
        }
    }

    private ToolbarModes _ToolbarMode = ToolbarModes.Standard;

    [DisplayName("Werkzeugleiste")]
    [Category("Allgemein")]
    [Description("Gibt an, wie die Werkzeugleiste für die Textformatierung angezeigt wird.")]
    [DefaultValue(ToolbarModes.Standard)]
    public ToolbarModes ToolbarMode
    {
        get { return _ToolbarMode; }
        set
        {
            _ToolbarMode = value;
            Changed();
        }
    }

    private Brush _EditorForeground;

    [Browsable(false)]
    [DisplayName("Editor-Schriftfarbe")]
    [Category("Darstellung")]
    [Description(
        "Legt die Textfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
    [PropertyEditor("SelectColorTemplate")]
    public Brush EditorForeground
    {
        get { return _EditorForeground; }
        set
        {
            _EditorForeground = value;
            Changed();
        }
    }

    /// <summary>
    /// Whenever converting EditorForeground yields null, the Theme.Foreground brush from the
    /// application resources is used instead.
    /// </summary>
    [Browsable(false)]
    public Brush EditorForegroundResolved =>
        Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorForeground) ??
        App.GetBrush("Theme.Foreground");

    private Brush _EditorBackground;

    [DisplayName("Editor-Hintergrundfarbe")]
    [Category("Darstellung")]
    [Description(
        "Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
    [PropertyEditor("SelectColorTemplate")]
    public Brush EditorBackground
    {
        get { return _EditorBackground; }
        set
        {
            _EditorBackground = value;
            Changed();
        }
    }

    [Browsable(false)]
    public Brush EditorBackgroundResolved =>
        Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorBackground) ??
        App.GetBrush("Theme.Editor.Background");

    private Brush _EditorBorderBrush;

    [DisplayName("Editor-Rahmenfarbe")]
    [Category("Darstellung")]
    [Description(
        "Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
    [PropertyEditor("SelectColorTemplate")]
    public Brush EditorBorderBrush
    {
        get { return _EditorBorderBrush; }
        set
        {
            _EditorBorderBrush = value;
            Changed();
        }
    }

    [Browsable(false)]
    public Brush EditorBorderBrushResolved =>
        Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorBorderBrush) ??
        App.GetBrush("Theme.Border");

    private Brush _LabelForeground;

    [DisplayName("Bezeichnung-Schriftfarbe")]
    [Category("Darstellung")]
    [Description(
        "Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
    [PropertyEditor("SelectColorTemplate")]
    public Brush LabelForeground
    {
        get { return _LabelForeground; }
        set
        {
            _LabelForeground = value;
            Changed();
        }
    }

    [Browsable(false)]
    public Brush LabelForegroundResolved =>
        Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark");

    private Brush _LabelBackground;

    [Browsable(false)]
    [DisplayName("Bezeichnung-Hintergrundfarbe")]
    [Category("Darstellung")]
    [Description(
        "Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
    [PropertyEditor("SelectColorTemplate")]
    public Brush LabelBackground
    {
        get { return _LabelBackground; }
        set
        {
            _LabelBackground = value;
            Changed();
        }
    }

    [Browsable(false)]
    public Brush LabelBackgroundResolved =>
        Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(LabelBackground) ?? Brushes.Transparent;

    internal override Raldero.Types.CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename,
        string @field, string[] Joins, string Kategorie)
    {
        // Every occurrence of FieldName is removed from the column name to get its suffix. For
        // FieldName Notiz and field NotizText, S is Text, and the title becomes the normalized
        // caption followed by (Text), which gives the two mapped columns distinct titles.
        var S = @field.Replace(FieldName, string.Empty);
        var Titel = NormalizedCaption + " (" + S + ")";
        // SQLField addresses the column directly as tablename.field with no join, while
        // UniqueSelectName uses #; UseStichtag is switched on for this field.
        return new Raldero.Types.CustomDataAttribute(this)
        {
            Name = toolname,
            UseStichtag = true,
            Titel = Titel,
            Kategorie = Kategorie,
            UniqueSelectName = tablename + "#" + @field,
            SQLField = tablename + "." + @field,
            JOIN = Joins
        };
    }

    public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
    {
        return new RichTextTool { FieldName = FieldName, Caption = FieldName, Parent = Parent };
    }

    #endregion

    #region IToolLabelPairTool Members

    [Browsable(false)]
    public override bool SupportsDisplayInTable { get; }

    [Browsable(false)]
    public override bool SupportsUseInTable { get; }

    #region ISupportsSqlMapping Members

    private SqlFieldDescription[] _SqlMapping;

    public override SqlFieldDescription[] SqlMapping
    {
        get { return _SqlMapping; }
        set
        {
            // Changed() follows the assignment so listeners see the new mapping.
            _SqlMapping = value;
            Changed();
        }
    }

    #endregion

    public override string ToolboxGroupName => "Eingabe";

    public override Tuple<DataTemplate, DataTemplate> Icon =>
        Enumerations.Listings.Icons["RichTextTool"];

    #endregion

    #region ISupportsTokenTool Members

    public Raldero.Tokens.TokenModel.DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer)
    {
        // The token carries ClearText, not the RTF in Value, so template output has no formatting,
        // and a null ClearText is passed on as is.
        var T = new Raldero.Tokens.TokenModel.TextToken(ClearText);
        return this.createToken(T, null);
    }

    #endregion
}
