/*
 * Defines a numeric entry field as a ToolBase subclass. Its value and default are nullable
 * decimals, and bounds, input mask, step size, step buttons, width, alignment and five colour
 * brushes are exposed to a property grid through German attributes. Value and DefaultValue accept
 * null, strings or numbers and normalise them to decimal? before calling Changed. The constructor
 * gives each instance a one-entry SQL mapping of type Float. CreateToken turns the value into a
 * ZahlToken, and DisplayReference with the two duplicate texts render it for the custom page
 * reference.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using Raldero.Tokens;
using Raldero.Tokens.Expressions.Attributes;
using Raldero.Tokens.TokenModel;
using Priletra.life.Enumerations;

namespace Priletra.life.Configurator.Tools
{
	public class NumericInputTool : ToolBase, IColorable, ISupportsImportTool, IProvideViewConditionProperty, ISupportsTokenTool, ISupportsCustomPageReference
	{
		/// <summary>
		/// Null stands for an empty field and is distinct from 0, and the setter keeps this field
		/// either null or a decimal.
		/// </summary>
		private decimal? _Value;

		private decimal? _DefaultValue;

		private decimal? _MaxValue;

		private decimal? _MinValue;

		private string _NullText;

		private bool _AllowFormatting;

		/// <summary>
		/// The field initialiser matches the DefaultValue("n2") attribute below, which lets the
		/// property grid treat "n2" as the unchanged setting.
		/// </summary>
		private string _InputMask = "n2";

		private decimal _Increment = decimal.One;

		private bool _ShowEditorButtons = true;

		private double _Width = 140.0;

		private HorizontalAlignment _HorizontalAlignment;

		private SqlFieldDescription[] _SqlMapping;

		private Brush _EditorForeground;

		private Brush _EditorBackground;

		private Brush _EditorBorderBrush;

		private Brush _LabelForeground;

		private Brush _LabelBackground;

		[System.ComponentModel.Browsable(false)]
		public override bool SupportsDisplayInTable { get; } = true;


		[System.ComponentModel.Browsable(false)]
		public override bool SupportsUseInTable { get; } = true;


		/// <summary>
		/// Every new instance, including those from CreateInstance, starts with exactly one
		/// SqlFieldDescription of type SqlDbType.Float whose last argument is "Value". Assigning
		/// SqlMapping later replaces the whole array.
		/// </summary>
		public NumericInputTool()
		{
			_SqlMapping = new SqlFieldDescription[1]
			{
			new SqlFieldDescription(SqlDbType.Float, string.Empty, string.Empty, "Value")
			};
		}

		public override DateTime _CreationTime => DateTime.Parse("2016-07-13");

		public override string _Description => "Ein Zahlenfeld, in das nur Ziffern eingegeben werden können.";

		public override string _Name => "Zahlenfeld";

		public override string _TypeName => "NumericInputTool";

		public override string ToolboxName => "Einfaches Zahlenfeld";

		public override string ToolboxToolTip => _Description;

		[System.ComponentModel.DisplayName("Bezeichnung")]
		[System.ComponentModel.Category("Allgemein")]
		[System.ComponentModel.Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
		public override string Caption
		{
			get
			{
				return _Caption!;
			}
			set
			{
				ProcessCaption(value);
			}
		}

		[System.ComponentModel.Category("Daten")]
		[System.ComponentModel.DisplayName("Aktueller Wert")]
		[System.ComponentModel.Description("Enthält den aktuellen Zahlenwert in diesem Feld.")]
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.MergableProperty(false)]
		[System.ComponentModel.TypeConverter(typeof(decimal?))]
		public override object Value
		{
			get
			{
				return _Value;
			}
			set
			{
				decimal dummy;
				// Cases are tried in order. Null and blank strings such as "  " give null rather
				// than 0, and a string that decimal.TryParse accepts under the current culture is
				// used as parsed. A decimal is kept as is, and anything else goes through
				// Convert.ToDecimal, so the int 5 becomes 5m. A string TryParse rejects, such as
				// "abc", also reaches Convert.ToDecimal, which throws FormatException, so Changed
				// is not called and _Value keeps its old content.
				switch (value)
				{
				case null:
					_Value = null;
					break;
				case string text when string.IsNullOrWhiteSpace(text):
					_Value = null;
					break;
				case string text when decimal.TryParse(text, out dummy):
					_Value = dummy;
					break;
				case decimal input:
					_Value = input;
					break;
				default:
					_Value = Convert.ToDecimal(value);
					break;
				}
				Changed("Value");
			}
		}

		[System.ComponentModel.Browsable(false)]
		[System.Xml.Serialization.XmlIgnore]
		public override Type ValueType => typeof(decimal?);

		[System.ComponentModel.Category("Daten")]
		[System.ComponentModel.DisplayName("Standardwert")]
		[System.ComponentModel.Description("Enthält den Standardwert dieses Feldes. Der Standardwert wird bei neuen Einträgen automatisch als Wert eingetragen.")]
		[PropertyEditor("NumericTemplate")]
		public override object DefaultValue
		{
			get
			{
				return _DefaultValue;
			}
			set
			{
				// Follows exactly the same case order and conversions as the Value setter,
				// including the exception when a string cannot be parsed.
				decimal dummy;
				switch (value)
				{
				case null:
					_DefaultValue = null;
					break;
				case string text when string.IsNullOrWhiteSpace(text):
					_DefaultValue = null;
					break;
				case string text when decimal.TryParse(text, out dummy):
					_DefaultValue = dummy;
					break;
				case decimal input:
					_DefaultValue = input;
					break;
				default:
					_DefaultValue = Convert.ToDecimal(value);
					break;
				}
				Changed("DefaultValue");
			}
		}

		/// <summary>
		/// Both bounds are only stored and announced; nothing in this class compares MinValue with
		/// MaxValue or clamps Value to them.
		/// </summary>
		[System.ComponentModel.DisplayName("Maximaler Wert")]
		[System.ComponentModel.Category("Allgemein")]
		[System.ComponentModel.Description("Legt die Obergrenze des Werts fest.")]
		public decimal? MaxValue
		{
			get
			{
				return _MaxValue;
			}
			set
			{
				_MaxValue = value;
				Changed("MaxValue");
			}
		}

		[System.ComponentModel.DisplayName("Minimaler Wert")]
		[System.ComponentModel.Category("Allgemein")]
		[System.ComponentModel.Description("Legt die Untergrenze des Werts fest.")]
		public decimal? MinValue
		{
			get
			{
				return _MinValue;
			}
			set
			{
				_MinValue = value;
				Changed("MinValue");
			}
		}

		[System.ComponentModel.DisplayName("Wasserzeichen-Text")]
		[System.ComponentModel.Category("Allgemein")]
		[System.ComponentModel.Description("Wird angezeigt, wenn kein Wert angegeben wurde.")]
		public string NullText
		{
			get
			{
				return _NullText!;
			}
			set
			{
				_NullText = value;
				Changed("NullText");
			}
		}

		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DisplayName("Formatieren erlaubt")]
		public bool AllowFormatting
		{
			get
			{
				return _AllowFormatting;
			}
			set
			{
				_AllowFormatting = value;
			}
		}

		[System.ComponentModel.DefaultValue("n2")]
		[System.ComponentModel.DisplayName("Eingabemaske")]
		[System.ComponentModel.Category("Allgemein")]
		[System.ComponentModel.Description("Legt das Eingabeformat fest. z.B. n2 für Zahlen mit 2 Dezimalstellen (bsw. 32,15), d3 für dreistellige Ganzzahlen (bsw. 015), c für Standard-Währung (bsw. 15,30 €), p1 oder P1 für Prozente (p=>15,0% als 15 gespeichert; P=>15,0% als 0,15 gespeichert).")]
		public string InputMask
		{
			get
			{
				return _InputMask;
			}
			set
			{
				_InputMask = value;
				Changed("InputMask");
			}
		}

		[System.ComponentModel.DefaultValue(1)]
		[System.ComponentModel.DisplayName("Schrittweite")]
		[System.ComponentModel.Category("Allgemein")]
		[System.ComponentModel.Description("Geben Sie an, um wie viel der Wert verändert wird, wenn der Benutzer die Hoch/Runter-Pfeile oder das Mausrad benutzt.")]
		public decimal Increment
		{
			get
			{
				return _Increment;
			}
			set
			{
				_Increment = value;
				Changed("Increment");
			}
		}

		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.DisplayName("Schritt-Schaltflächen")]
		[System.ComponentModel.Category("Allgemein")]
		[System.ComponentModel.Description("Gibt an, ob die Schaltflächen Wert erhöhen/verringern (Pfeile) sichtbar sind..")]
		public bool ShowEditorButtons
		{
			get
			{
				return _ShowEditorButtons;
			}
			set
			{
				_ShowEditorButtons = value;
				Changed("ShowEditorButtons");
			}
		}

		[System.ComponentModel.DefaultValue(double.NaN)]
		[System.ComponentModel.DisplayName("Breite")]
		[System.ComponentModel.Category("Darstellung")]
		[System.ComponentModel.Description("Legt die Breite des Feldes fest. Diese hat nur Auswirkung, wenn die horizontale Ausrichtung nicht auf \"gestreckt\" eingestellt ist.")]
		public double Width
		{
			get
			{
				return _Width;
			}
			set
			{
				_Width = value;
				Changed("Width");
			}
		}

		/// <summary>
		/// The field's initial value is the enum's zero member, HorizontalAlignment.Left, which
		/// agrees with this attribute.
		/// </summary>
		[System.ComponentModel.DefaultValue(HorizontalAlignment.Left)]
		[System.ComponentModel.DisplayName("Horizontale Ausrichtung")]
		[System.ComponentModel.Category("Darstellung")]
		[System.ComponentModel.Description("Geben Sie hier an, wie das Feld ausgerichtet sein soll. \"Left\" ist der Standard.")]
		public HorizontalAlignment HorizontalAlignment
		{
			get
			{
				return _HorizontalAlignment;
			}
			set
			{
				_HorizontalAlignment = value;
				Changed("HorizontalAlignment");
			}
		}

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
				Changed("SqlMapping");
			}
		}

		public override Tuple<DataTemplate, DataTemplate> Icon => Priletra.life.Enumerations.Listings.Icons["NumericTool"];

		[System.ComponentModel.Browsable(false)]
		public Brush EditorForegroundResolved => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorForeground) ?? App.GetBrush("Theme.Foreground", true);

		[System.ComponentModel.Browsable(false)]
		public Brush EditorBackgroundResolved => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorBackground) ?? App.GetBrush("Theme.Editor.Background", true);

		[System.ComponentModel.Browsable(false)]
		public Brush EditorBorderBrushResolved => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorBorderBrush) ?? App.GetBrush("Theme.Border", true);

		[System.ComponentModel.Browsable(false)]
		public Brush LabelForegroundResolved => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark", true);

		[System.ComponentModel.Browsable(false)]
		public Brush LabelBackgroundResolved => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(LabelBackground) ?? Brushes.Transparent;

		[System.ComponentModel.DisplayName("Editor-Schriftfarbe")]
		[System.ComponentModel.Category("Darstellung")]
		[System.ComponentModel.Description("Legt die Textfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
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
				Changed("EditorForeground");
			}
		}

		[System.ComponentModel.DisplayName("Editor-Hintergrundfarbe")]
		[System.ComponentModel.Category("Darstellung")]
		[System.ComponentModel.Description("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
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
				Changed("EditorBackground");
			}
		}

		[System.ComponentModel.DisplayName("Editor-Rahmenfarbe")]
		[System.ComponentModel.Category("Darstellung")]
		[System.ComponentModel.Description("Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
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
				Changed("EditorBorderBrush");
			}
		}

		[System.ComponentModel.DisplayName("Bezeichnung-Schriftfarbe")]
		[System.ComponentModel.Category("Darstellung")]
		[System.ComponentModel.Description("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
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
				Changed("LabelForeground");
			}
		}

		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DisplayName("Bezeichnung-Hintergrundfarbe")]
		[System.ComponentModel.Category("Darstellung")]
		[System.ComponentModel.Description("Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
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
				Changed("LabelBackground");
			}
		}

		/// <summary>
		/// Returns a new instance with only FieldName, Caption (set to the field name via
		/// ProcessCaption) and Parent assigned. Its SQL mapping comes from the constructor, and all
		/// other settings keep their initial values.
		/// </summary>
		public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
		{
			return new NumericInputTool
			{
				FieldName = FieldName,
				Caption = FieldName,
				Parent = Parent
			};
		}

		public Raldero.Tokens.TokenModel.DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
		{
			// The cast to decimal? works for both states of Value, because the boxed field is
			// either null or a decimal. An empty field therefore produces a ZahlToken built from
			// null.
			return this.createToken<ZahlToken<decimal>>(new ZahlToken<decimal>((decimal?)Value));
		}

		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public ToolPresentationInfo PresentationInfo => new ToolPresentationInfo(new ToolBasePropertyDescriptor[1]
		{
		new ToolBasePropertyDescriptor(this, "Value",() => Value, typeof(double))
		});

		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public string? DisplayReference => Value?.ToString();

		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public string DisplayDuplicateWarning => "Es existiert bereits eine Version mit der Id " + DisplayReference + ".<br/>Für jede Id kann nur eine Version angelegt werden.<br/><br/>Der Vorgang wird abgebrochen.";

		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public string DisplayDuplicateException => "Es existiert bereits eine Version mit der Id " + DisplayReference + ".\nFür jede Id kann nur eine Version angelegt werden.\nDer Vorgang wird abgebrochen. Ändern Sie die Referenz so, dass sie eindeutig ist.";
	}
}
