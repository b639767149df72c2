/*
 * Defines the shared base for string-valued selection tools: it sets up a one-column SQL layout,
 * editor and label colours, width, alignment, watermark text and a default value, each marked with
 * display attributes for the configurator's property editors. Every settable property stores its
 * backing field and then calls Changed(), so any edit is reported the same way. The *Resolved
 * properties turn the stored brushes into theme-aware brushes, falling back to an application
 * theme resource. PresentationInfo exposes the current Value for presentation code.
 */
using Priletra.life.Classes.ValueConverter;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools;

public abstract class SelectEditTool : ToolBase, IColorable, IProvideViewConditionProperty
{
    [Browsable(false)]
    public override bool SupportsDisplayInTable { get; } = true;

    [Browsable(false)]
    public override bool SupportsUseInTable { get; } = true;

    public SelectEditTool()
    {
        // Default column layout for subclasses: a single NVarChar column named "Value", matching
        // ValueType string; subclasses may replace this array in their own constructor.
        _SqlMapping = new SqlFieldDescription[]
        {
            new SqlFieldDescription(SqlDbType.NVarChar, "", "", "Value")
        };
    }

    public override DateTime _CreationTime => DateTime.Parse("2025-12-20");

    public override string _Description => "Basisklasse";

    public override string _Name => "SelectEditTool";

    public override string _TypeName => "SelectEditTool";

    public override string ToolboxName => "SelectEditToolBasis";

    public override string ToolboxToolTip => _Description;

    private string? _NullText;

    /// <summary>
    /// The getter returns the inherited _Caption, but the setter does not assign it directly; the
    /// value goes through ProcessCaption.
    /// </summary>
    [DisplayName("Bezeichnung"), Category("Allgemein"), Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
    public override string Caption { get => _Caption; set => ProcessCaption(value); }

    /// <summary>
    /// Shown in the empty editor as a watermark; null is allowed, and the setter calls Changed()
    /// like every other property here.
    /// </summary>
    [DisplayName("Wasserzeichen-Text"), Category("Allgemein"), Description("Wird angezeigt, wenn kein Wert angegeben wurde.")]
    public string? NullText { get => _NullText; set { _NullText = value; Changed(); } }

    public override string ToolboxGroupName => "Eingabe";

    [Browsable(false), XmlIgnore()]
    public override Type ValueType { get => typeof(string); }

    protected SqlFieldDescription[] _SqlMapping;
    public override SqlFieldDescription[] SqlMapping { get => _SqlMapping; set { _SqlMapping = value; Changed(); } }

    private object? _DefaultValue;

    /// <summary>
    /// Uses a template-based text editor, so whatever the user enters or picks ends up in the
    /// setter below.
    /// </summary>
    [Category("Daten"), DisplayName("Standardwert"), Description("Enthält den Standardwert dieses Feldes. Diese Auswahl wird bei neuen Einträgen automatisch als Wert eingetragen."), PropertyEditor("TextboxWithChoosingTemplate")]
    public override object? DefaultValue
    {
        get => _DefaultValue;
        // Any object is stored as its ToString() form and null stays null; for example, assigning
        // the int 42 stores the string "42", which matches ValueType string.
        set
        {
            _DefaultValue = value?.ToString();
            Changed();
        }
    }


    public override Tuple<DataTemplate, DataTemplate>? Icon => null;

    /// <summary>
    /// Each *Resolved brush first runs the stored colour through ThemedColorConverter; when that
    /// yields null, the named application theme brush is used instead, so the editor always gets a
    /// brush.
    /// </summary>
    [Browsable(false)]
    public Brush EditorForegroundResolved => ThemedColorConverter.Convert(EditorForeground) ?? App.GetBrush("Theme.Foreground");

    [Browsable(false)]
    public Brush EditorBackgroundResolved => ThemedColorConverter.Convert(EditorBackground) ?? App.GetBrush("Theme.Editor.Background");

    [Browsable(false)]
    public Brush EditorBorderBrushResolved => ThemedColorConverter.Convert(EditorBorderBrush) ?? App.GetBrush("Theme.Border");

    [Browsable(false)]
    public Brush LabelForegroundResolved => ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark");

    /// <summary>
    /// Unlike the other resolved brushes, the label background falls back to a fixed Transparent
    /// brush rather than a theme resource.
    /// </summary>
    [Browsable(false)]
    public Brush LabelBackgroundResolved => ThemedColorConverter.Convert(LabelBackground) ?? Brushes.Transparent;


    /// <summary>
    /// The brush backing fields start out null until a colour is chosen, which is the case the
    /// *Resolved fallbacks cover.
    /// </summary>
    private Brush _EditorForeground;
    [DisplayName("Editor-Schriftfarbe"), Category("Darstellung"), Description("Legt die Textfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein."), PropertyEditor("SelectColorTemplate")]
    public Brush EditorForeground { get => _EditorForeground; set { _EditorForeground = value; Changed(); } }


    private Brush _EditorBackground;
    [DisplayName("Editor-Hintergrundfarbe"), Category("Darstellung"), Description("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein."), PropertyEditor("SelectColorTemplate")]
    public Brush EditorBackground { get => _EditorBackground; set { _EditorBackground = value; Changed(); } }

    private Brush _EditorBorderBrush;
    [DisplayName("Editor-Rahmenfarbe"), Category("Darstellung"), Description("Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein."), PropertyEditor("SelectColorTemplate")]
    public Brush EditorBorderBrush { get => _EditorBorderBrush; set { _EditorBorderBrush = value; Changed(); } }

    private Brush _LabelForeground;
    [DisplayName("Bezeichnung-Schriftfarbe"), Category("Darstellung"), Description("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein."), PropertyEditor("SelectColorTemplate")]
    public Brush LabelForeground { get => _LabelForeground; set { _LabelForeground = value; Changed(); } }

    private Brush _LabelBackground;
    [Browsable(false), DisplayName("Bezeichnung-Hintergrundfarbe"), Category("Darstellung"), Description("Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein."), PropertyEditor("SelectColorTemplate")]
    public Brush LabelBackground { get => _LabelBackground; set { _LabelBackground = value; Changed(); } }

    /// <summary>
    /// NaN is the "no explicit width" value; the initializer and the [DefaultValue] attribute must
    /// stay equal so that the default is recognised.
    /// </summary>
    private double _Width = double.NaN;
    [DisplayName("Breite"), Category("Darstellung"), Description("Legt die Breite des Feldes fest. Diese hat nur Auswirkung, wenn die horizontale Ausrichtung nicht auf \"gestreckt\" eingestellt ist.")]
    [DefaultValue(double.NaN)]
    public double Width { get => _Width; set { _Width = value; Changed(); } }

    /// <summary>
    /// Stretch is the initial alignment; as with Width, the initializer and the [DefaultValue]
    /// attribute have to agree.
    /// </summary>
    private HorizontalAlignment _HorizontalAlignment = HorizontalAlignment.Stretch;
    [DisplayName("Horizontale Ausrichtung"), Category("Darstellung"), Description("Geben Sie hier an, wie das Feld ausgerichtet sein soll. \"gestreckt\" ist der Standard.")]
    [DefaultValue(HorizontalAlignment.Stretch)]
    public HorizontalAlignment HorizontalAlignment { get => _HorizontalAlignment; set { _HorizontalAlignment = value; Changed(); } }

    [XmlIgnore, Browsable(false)]
    public ToolPresentationInfo PresentationInfo
    {
        get
        {
            // A new descriptor array is built on every get; the lambda reads Value at the time it
            // is called, not when the descriptor is created, and the type is reported as string.
            var properties = new[]
            {
                new ToolBasePropertyDescriptor(this, nameof(Value), () => Value, typeof(string))
            };
            return new ToolPresentationInfo(properties);
        }
    }
}
