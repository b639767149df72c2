/*
 * Defines a page element that leaves a gap of a set height between two page elements and can draw
 * a line, optionally with caption text. Every settable property first stores its value in a
 * backing field and then calls Changed with its own name. The attributes on each property decide
 * how the property grid labels, groups, hides or edits it. The Resolved brush properties turn the
 * chosen colors into display brushes and fall back to theme or transparent brushes. CreateInstance
 * gives each newly added element a fresh tool with default settings.
 */
using DevExpress.Xpf.Scheduling;
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel;
using System.Runtime;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;
using Ql.Attributes;
using Raldero.Components.Layout;
using Raldero.Infrastructure.Enumerations;
using Raldero.Types;
using Raldero.Types.Internal;
using Priletra;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.data;
using Priletra.life.Enumerations;

namespace Priletra.life.Configurator.Tools;

public class SeparatorTool : ToolBase, IColorable
{
	private string _Value;
	private string _DefaultValue;

	public override System.DateTime _CreationTime { get { return System.DateTime.Parse("2026-07-06"); } }
	public override string _Description { get { return "Ein Element, das horizontale Abstände zwischen zwei Seitenelementen erzeugen kann."; } }
	public override string _Name { get { return "Separator"; } }
	/// <summary>
	/// nameof keeps the type name in step with the class name, and the icon lookup below uses the
	/// same key.
	/// </summary>
	public override string _TypeName { get { return nameof(SeparatorTool); } }
	public override string ToolboxName { get { return "Trennelement"; } }
	/// <summary>
	/// The tooltip reuses _Description, so the toolbox tooltip and the description always show the
	/// same text.
	/// </summary>
	public override string ToolboxToolTip { get { return _Description; } }
	[DisplayName("Text")]
	[Category("Allgemein")]
	[Description("Dieser Text wird angezeigt, wenn Sie einen Stil auswählen, der die textanzeige unterstützt, z.B. \"Text mittig\".")]
	public override string Caption
	{
		get
		{
			return this._Caption;
		}
		// The setter does not assign _Caption directly but hands the value to ProcessCaption, so
		// that method decides what the getter later returns.
		set
		{
			this.ProcessCaption(value);
		}
	}

	/// <summary>
	/// Der aktuelle Text in diesem Feld.
	/// </summary>
	[Browsable(false)]
	[Category("Daten")]
	[DisplayName("Aktueller Wert")]
	[Description("Enthält den aktuellen Text in diesem Feld.")]
	[System.Xml.Serialization.XmlIgnore]
	[TypeConverter(typeof(string))]
	[MergableProperty(false)]
	public override object Value
	{
		// Value is hidden from the property grid, skipped by XmlSerializer through XmlIgnore, and
		// not offered when several elements are selected (MergableProperty false).
		get
		{
			return _Value;
		}
		set
		{
			// Any object is stored as its ToString result and null stays null; for example,
			// assigning the integer 42 stores "42", and the getter then returns that string.
			_Value = value != null ? value.ToString() : null;
			// The field is assigned before Changed runs, so anything Changed triggers that reads
			// Value sees the new text; every setter below keeps this order.
			Changed(nameof(Value));
		}
	}

	[Browsable(false)]
	[System.Xml.Serialization.XmlIgnore]
	public override Type ValueType
	{
		get
		{
			// Reports string, matching the Value and DefaultValue setters, which convert every
			// input to a string.
			return typeof(string);
		}
	}

	[Browsable(false)]
	/// <summary>
	/// Der Standardwert in diesem Feld, wird bein neuen Daten automatisch als STandardwert gefüllt.
	/// </summary>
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
			// Uses the same string conversion as Value, but carries no XmlIgnore, so XmlSerializer
			// writes the default text while it skips the current one.
			_DefaultValue = value != null ? value.ToString() : null;
			Changed(nameof(DefaultValue));
		}
	}

	public override string ToolboxGroupName
	{
		get { return "Layout"; }
	}

	/// <summary>
	/// A getter-only auto-property, so the false value is fixed per instance and cannot be changed
	/// through the grid or from code.
	/// </summary>
	[Browsable(false)]
	public override bool SupportsDisplayInTable { get; } = false;

	/// <summary>
	/// Starts as an empty array, so a new separator maps to no database field; the setter accepts
	/// any array, including null, and raises Changed.
	/// </summary>
	private SqlFieldDescription[] _sqlMapping = [];
	public override SqlFieldDescription[] SqlMapping
	{
		get
		{
			return _sqlMapping;
		}
		set
		{
			_sqlMapping = value;
			Changed(nameof(SqlMapping));
		}
	}

	public override Tuple<DataTemplate, System.Windows.DataTemplate> Icon
	{
		get
		{
			// The icon pair is looked up under the class name in the shared Icons listing, so an
			// entry with the key "SeparatorTool" has to exist there.
			return Enumerations.Listings.Icons[nameof(SeparatorTool)];
		}
	}



	[Browsable(false)]
	public Brush EditorForegroundResolved
	{
		// When converting the chosen brush yields null, the application's "Theme.Foreground" brush
		// is used, so the editor text keeps a themed color.
		get { return ThemedColorConverter.Convert(EditorForeground) ?? App.GetBrush("Theme.Foreground", true); }
	}

	[Browsable(false)]
	public Brush EditorBackgroundResolved
	{
		// The backgrounds and the border fall back to Transparent instead, so a color that
		// converts to null draws nothing.
		get { return ThemedColorConverter.Convert(EditorBackground) ?? Brushes.Transparent; }
	}

	[Browsable(false)]
	public Brush EditorBorderBrushResolved
	{
		get { return ThemedColorConverter.Convert(EditorBorderBrush) ?? Brushes.Transparent; }
	}

	[Browsable(false)]
	public Brush LabelForegroundResolved
	{
		// The label text falls back to the application's "QlGrayDark" brush instead of the theme
		// foreground.
		get { return ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark", true); }
	}

	[Browsable(false)]
	public Brush LabelBackgroundResolved
	{
		get { return ThemedColorConverter.Convert(LabelBackground) ?? Brushes.Transparent; }
	}

	/// <summary>
	/// Each color property stores the brush exactly as chosen; the descriptions ask for colors
	/// meant for the light design, and the Resolved getters above pass them through
	/// ThemedColorConverter before display.
	/// </summary>
	private Brush _editorForeground;
	[DisplayName("Editor-Schriftfarbe")]
	[Category("Darstellung")]
	[Description("Legt die Textfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
	[PropertyEditor("SelectColorTemplate")]
	public Brush EditorForeground
	{
		get
		{
			return _editorForeground;
		}
		set
		{
			_editorForeground = value;
			Changed(nameof(EditorForeground));
		}
	}

	private Brush _editorBackground;
	[DisplayName("Editor-Hintergrundfarbe")]
	[Category("Darstellung")]
	[Description("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
	[PropertyEditor("SelectColorTemplate")]
	public Brush EditorBackground
	{
		get
		{
			return _editorBackground;
		}
		set
		{
			_editorBackground = value;
			Changed(nameof(EditorBackground));
		}
	}

	private Brush _editorBorderBrush;
	[DisplayName("Editor-Rahmenfarbe")]
	[Category("Darstellung")]
	[Description("Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
	[PropertyEditor("SelectColorTemplate")]
	public Brush EditorBorderBrush
	{
		get
		{
			return _editorBorderBrush;
		}
		set
		{
			_editorBorderBrush = value;
			Changed(nameof(EditorBorderBrush));
		}
	}

	private Brush _labelForeground;
	[DisplayName("Bezeichnung-Schriftfarbe")]
	[Category("Darstellung")]
	[Description("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
	[PropertyEditor("SelectColorTemplate")]
	public Brush LabelForeground
	{
		get
		{
			return _labelForeground;
		}
		set
		{
			_labelForeground = value;
			Changed(nameof(LabelForeground));
		}
	}

	private Brush _labelBackground;
	/// <summary>
	/// Browsable false hides this color from the property grid, yet LabelBackgroundResolved still
	/// reads it, so it only takes effect when set outside the grid.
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
			return _labelBackground;
		}
		set
		{
			_labelBackground = value;
			Changed(nameof(LabelBackground));
		}
	}

	/// <summary>
	/// The field initializer and the DefaultValue attribute both use NaN, which WPF layout treats
	/// as automatic size. According to the description, the width only has an effect when
	/// HorizontalAlignment is not Stretch.
	/// </summary>
	private double _width = double.NaN;
	[DisplayName("Breite")]
	[Category("Darstellung")]
	[Description("Legt die Breite des Textes fest. Diese hat nur Auswirkung, wenn die horizontale Ausrichtung nicht auf \"gestreckt\" eingestellt ist.")]
	[DefaultValue(double.NaN)]
	public double Width
	{
		get
		{
			return _width;
		}
		set
		{
			_width = value;
			Changed(nameof(Width));
		}
	}

	/// <summary>
	/// The initializer 10 must match the DefaultValue attribute, so the property grid and
	/// XmlSerializer treat 10 as the unchanged gap size.
	/// </summary>
	private double _height = 10.0;
	[DisplayName("Höhe")]
	[Category("Darstellung")]
	[Description("Legt die Größe des Abstands in Pixeln fest.")]
	[DefaultValue(10.0)]
	public double Height
	{
		get
		{
			return _height;
		}
		set
		{
			_height = value;
			Changed(nameof(Height));
		}
	}

	/// <summary>
	/// The initializer and the DefaultValue attribute are paired here too; a line one unit thick is
	/// the starting value.
	/// </summary>
	private double _thickness = 1.0;
	[DisplayName("Linienstärke")]
	[Category("Darstellung")]
	[Description("Legt die Dicke der Linie in Pixeln fest.")]
	[DefaultValue(1.0)]
	public double Thickness
	{
		get
		{
			return _thickness;
		}
		set
		{
			_thickness = value;
			Changed(nameof(Thickness));
		}
	}

	/// <summary>
	/// Without an initializer, the field holds the enum's zero value until it is assigned.
	/// </summary>
	private SeparatorLineStyle _lineStyle;
	[DisplayName("Linienstil")]
	[Category("Darstellung")]
	[Description("Legt das Aussehen der Linie fest. Es stehen diverse Stile zur Auswahl.")]
	[DefaultValue(SeparatorLineStyle.None)]
	public SeparatorLineStyle LineStyle
	{
		get
		{
			return _lineStyle;
		}
		set
		{
			_lineStyle = value;
			Changed(nameof(LineStyle));
		}
	}

	private SeparatorTextStyle _textStyle;
	[DisplayName("Textstil")]
	[Category("Darstellung")]
	[Description("Legt fest, wie der Text dargestellt wird.")]
	[DefaultValue(SeparatorTextStyle.Normal)]
	public SeparatorTextStyle TextStyle
	{
		get
		{
			return _textStyle;
		}
		set
		{
			_textStyle = value;
			Changed(nameof(TextStyle));
		}
	}

	private SeparatorTextPlacement _textPlacement;
	[DisplayName("Textausrichtung")]
	[Category("Darstellung")]
	[Description("Legt fest, ob und wo ein Text an der Linie angezeigt wird.")]
	[DefaultValue(SeparatorTextPlacement.None)]
	public SeparatorTextPlacement TextPlacement
	{
		get
		{
			return _textPlacement;
		}
		set
		{
			_textPlacement = value;
			Changed(nameof(TextPlacement));
		}
	}

	/// <summary>
	/// Stretch is the starting alignment, and in that case Width is ignored according to its
	/// description.
	/// </summary>
	private HorizontalAlignment _horizontalAlignment = HorizontalAlignment.Stretch;
	[DisplayName("Horizontale Ausrichtung")]
	[Category("Darstellung")]
	[Description("Geben Sie hier an, wie das Feld ausgerichtet sein soll. \"gestreckt\" ist der Standard.")]
	[PropertyEditor("AllowedToolValuesEnumTemplate")]
	[DefaultValue(HorizontalAlignment.Stretch)]
	public HorizontalAlignment HorizontalAlignment
	{
		get
		{
			return _horizontalAlignment;
		}
		set
		{
			_horizontalAlignment = value;
			Changed(nameof(HorizontalAlignment));
		}
	}

	public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
	{
		// For example, CreateInstance("Trenner1", p) yields a tool whose FieldName and Caption are
		// both "Trenner1". The initializer runs in the order written, so Parent is still unset
		// while the Caption setter calls ProcessCaption. Colors, sizes and styles are not copied
		// from this instance; they start at their defaults.
		return new SeparatorTool() { FieldName = FieldName, Caption = FieldName, Parent = Parent };
	}

	/// <summary>
	/// This reports true, separate from SupportsDisplayInTable above, which this tool fixes to
	/// false.
	/// </summary>
	[Browsable(false)]
	public override bool SupportsUseInTable { get; } = true;
}
