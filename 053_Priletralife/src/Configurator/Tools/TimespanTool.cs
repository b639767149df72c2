/*
 * Describes a date-range input field for the configurator. It holds a current and a default range
 * as ZeitraumType objects and maps the two ends of the range to two DateTime2 SQL columns. It also
 * exposes designer properties for date limits, input mask, required flags and colors. StartDate
 * and EndDate read and write through Value, and the SQL mapping binds each column to one of them
 * by property name. GetCustomDataAttribute builds one report column per mapped field and tells the
 * "Von" column from the "Bis" column by comparing the field with the first mapping entry.
 */
using Ql;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Raldero.Infrastructure;
using Raldero.Types;
using Raldero.Tokens.TokenModel;

namespace Priletra.life.Configurator.Tools
{
	public class TimespanTool : ToolBase, IColorable, IProvideViewConditionProperty, ISupportsTokenTool, ISupportsCustomPageReference
	{
		/// <summary>
		/// Both ranges start as empty ZeitraumType instances, so Value and DefaultValue return
		/// non-null right after construction. Their setters keep it that way by replacing unusable
		/// input with a fresh empty range.
		/// </summary>
		private ZeitraumType _Value = new ZeitraumType();
		private ZeitraumType _DefaultValue = new ZeitraumType();

		[Browsable(false)]
		public override bool SupportsDisplayInTable { get; } = true;
		[Browsable(false)]
		public override bool SupportsUseInTable { get; } = true;

		public TimespanTool() : base()
		{
			// The order matters: GetCustomDataAttribute treats the first entry as the start
			// ("Von") column and any other field as the end ("Bis") column.
			_SqlMapping = new SqlFieldDescription[]
            {
				new SqlFieldDescription(SqlDbType.DateTime2, "From", "", nameof(StartDate)),
				new SqlFieldDescription(SqlDbType.DateTime2, "To", "", nameof(EndDate))
			};
		}

		public override DateTime _CreationTime
		{
			get
			{
				return DateTime.Parse("2016-07-12");
			}
		}

		public override String _Description
		{
			get
			{
				return "Ein Zeitraumfeld, das ausschließlich korrekte Datumsangaben erlaubt.";
			}
		}

		public override String _Name
		{
			get
			{
				return "Zeitraumfeld";
			}
		}

		public override String _TypeName
		{
			get
			{
				return nameof(TimespanTool);
			}
		}

		public override string ToolboxName => "Zeitraumfeld";

		public override string ToolboxToolTip => _Description;

		[DisplayName("Bezeichnung")]
		[Category("Allgemein")]
		[Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
		public override String Caption
		{
			get
			{
				return _Caption;
			}
			set
			{
				// Assignment goes through the base ProcessCaption rather than writing _Caption
				// here, so any caption processing happens there.
				ProcessCaption(value);
			}
		}

		[Category("Daten")]
		[DisplayName("Aktueller Zeitraum")]
		[Description("Enthält den aktuellen Zeitraum in diesem Feld.")]
		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[MergableProperty(false)]
		public override object Value
		{
			get
			{
				return _Value;
			}
			set
			{
				// Input of any other type, null included, is not rejected but replaced by a new
				// empty range, so Value cannot become null through this setter.
				if (value is ZeitraumType)
				{
					_Value = (ZeitraumType)value;
				}
				else
				{
					_Value = new ZeitraumType();
				}
				Changed(nameof(Value));
			}
		}

		[Browsable(false), XmlIgnore]
		public override Type ValueType => typeof(IDateRangeEditValue);

		[Category("Daten")]
		[DisplayName("Standardzeitraum")]
		[Description("Enthält den Zeitraum, der bei neuen Datenstätzen standardmäßig angenommen wird.")]
		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public override object DefaultValue
		{
			get
			{
				return _DefaultValue;
			}
			set
			{
				// Same rule as Value: anything that is not a ZeitraumType, including null, resets
				// the default to an empty range.
				if (value is ZeitraumType)
				{
					_DefaultValue = (ZeitraumType)value;
				}
				else
				{
					_DefaultValue = new ZeitraumType();
				}
				Changed(nameof(DefaultValue));
			}
		}

		[DisplayName("Maximales Von-Datum")]
		[Category("Allgemein")]
		[Description("Legt die Obergrenze des Von-Datums fest.")]
		public DateTime? MaxDateVon
		{
			get
			{
				return _MaxDateVon;
			}
			set
			{
				_MaxDateVon = value;
				Changed(nameof(MaxDateVon));
			}
		}
		[DisplayName("Minimales Von-Datum")]
		[Category("Allgemein")]
		[Description("Legt die Untergrenze des Von-Datums fest.")]
		public DateTime? MinDateVon
		{
			get
			{
				return _MinDateVon;
			}
			set
			{
				_MinDateVon = value;
				Changed(nameof(MinDateVon));
			}
		}
		[DisplayName("Maximales Bis-Datum")]
		[Category("Allgemein")]
		[Description("Legt die Obergrenze des Bis-Datums fest.")]
		public DateTime? MaxDateBis
		{
			get
			{
				return _MaxDateBis;
			}
			set
			{
				_MaxDateBis = value;
				Changed(nameof(MaxDateBis));
			}
		}
		[DisplayName("Minimales Bis-Datum")]
		[Category("Allgemein")]
		[Description("Legt die Untergrenze des Bis-Datums fest.")]
		public DateTime? MinDateBis
		{
			get
			{
				return _MinDateBis;
			}
			set
			{
				_MinDateBis = value;
				Changed(nameof(MinDateBis));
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

		[DisplayName("Beginndatum ist Pflichtfeld")]
		[Category("Allgemein")]
		[Description("Legt fest, dass das Beginndatum eingegeben werden muss. Kann nur deaktiviert werden, wenn kein Pflichtfeld.")]
		public bool NotAllowFromNullValue
		{
			get
			{
				// The getter ORs in the field-level NotAllowNullValue. For example, with
				// NotAllowNullValue true and the stored flag false, it still returns true, so
				// clearing it has no visible effect while the whole field is required.
				return NotAllowNullValue || _NotAllowFromNullValue;
			}
			set
			{
				_NotAllowFromNullValue = value;
				Changed(nameof(NotAllowFromNullValue));
				// The inverse and the field-level properties are notified as well, since bound
				// views may show values that depend on this flag.
				Changed(nameof(AllowFromNullValue));
				Changed(nameof(AllowNullValue));
				Changed(nameof(NotAllowNullValue));
			}
		}
		[DisplayName("Enddatum ist Pflichtfeld")]
		[Category("Allgemein")]
		[Description("Legt fest, dass das Enddatum eingegeben werden muss. Kann nur deaktiviert werden, wenn kein Pflichtfeld.")]
		public bool NotAllowToNullValue
		{
			get
			{
				// Same rule as the start date: a required field forces the end date to read as
				// required.
				return NotAllowNullValue || _NotAllowToNullValue;
			}
			set
			{
				_NotAllowToNullValue = value;
				Changed(nameof(NotAllowToNullValue));
				Changed(nameof(AllowToNullValue));
				Changed(nameof(AllowNullValue));
				Changed(nameof(NotAllowNullValue));
			}
		}

		[XmlIgnore, Browsable(false)]
		public bool AllowFromNullValue
		{
			get
			{
				// This reads only the stored flag and ignores NotAllowNullValue. It can therefore
				// be true while NotAllowFromNullValue is also true.
				return !_NotAllowFromNullValue;
			}
			set
			{
				_NotAllowFromNullValue = !value;
				Changed(nameof(AllowFromNullValue));
				Changed(nameof(NotAllowFromNullValue));
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool AllowToNullValue
		{
			get
			{
				// Like AllowFromNullValue, this inverts only the stored flag without the
				// field-level requirement.
				return !_NotAllowToNullValue;
			}
			set
			{
				_NotAllowToNullValue = !value;
				Changed(nameof(AllowToNullValue));
				Changed(nameof(NotAllowToNullValue));
			}
		}

		public override String ToolboxGroupName
		{
			get
			{
				return "Eingabe";
			}
		}

		private SqlFieldDescription[] _SqlMapping;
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

		[Browsable(false), XmlIgnore]
		public DateTime? StartDate
		{
			get
			{
				// Reads through Value, so a null or non-range value yields null instead of
				// throwing.
				return (Value as ZeitraumType)?.Von;
			}
			set
			{
				// The date is written into the existing ZeitraumType instance, so Value's own
				// setter does not run for it. That is why Changed("Value") is raised explicitly
				// below. SqlMapping refers to this property by name for the "From" column.
				if (Value == null) Value = new ZeitraumType();
				(Value as ZeitraumType).Von = (DateTime?)value;
				Changed("StartDate");
				Changed("Value");
			}
		}
		[Browsable(false), XmlIgnore]
		public DateTime? EndDate
		{
			get
			{
				return (Value as ZeitraumType)?.Bis;
			}
			set
			{
				// Mirrors StartDate for the "Bis" end; SqlMapping binds the "To" column to this
				// property.
				if (Value == null) Value = new ZeitraumType();
				(Value as ZeitraumType).Bis = (DateTime?)value;
				Changed("EndDate");
				Changed("Value");
			}
		}

		[Browsable(false)]
		public DateTime? DefaultStartDate
		{
			get
			{
				return (DefaultValue as ZeitraumType)?.Von;
			}
			set
			{
				// Same in-place pattern on DefaultValue. The DefaultValue setter only runs when a
				// new instance is needed.
				if (DefaultValue == null) DefaultValue = new ZeitraumType();
				(DefaultValue as ZeitraumType).Von = (DateTime?)value;
				Changed("DefaultStartDate");
				Changed("DefaultValue");
			}
		}
		[Browsable(false)]
		public DateTime? DefaultEndDate
		{
			get
			{
				return (DefaultValue as ZeitraumType)?.Bis;
			}
			set
			{
				if (DefaultValue == null) DefaultValue = new ZeitraumType();
				(DefaultValue as ZeitraumType).Bis = (DateTime?)value;
				Changed("DefaultEndDate");
				Changed("DefaultValue");
			}
		}

		public override Tuple<DataTemplate, DataTemplate> Icon
		{
			get
			{
				return Listings.Icons["ZeitraumTool"];
			}
		}

        DateTime? _MaxDateVon;
        DateTime? _MinDateVon;
        DateTime? _MaxDateBis;
        DateTime? _MinDateBis;
        /// <summary>
        /// The default mask "d" matches the format passed to ZeitraumToken in CreateToken and the
        /// "{0:d}" StringFormat of report columns. In .NET formatting, "d" is the short date
        /// pattern.
        /// </summary>
        string _InputMask = "d";
		string _NullText;
		bool _NotAllowFromNullValue;
        bool _NotAllowToNullValue;
		Brush editorForeground;
		Brush editorBackground;
		Brush editorBorderBrush;
		Brush labelForeground;
		Brush labelBackground;

		[Browsable(false)]
		public Brush EditorForegroundResolved => ThemedColorConverter.Convert(EditorForeground) ?? App.GetBrush("Theme.Foreground", true);
		[Browsable(false)]
		public Brush EditorBackgroundResolved => ThemedColorConverter.Convert(EditorBackground) ?? App.GetBrush("Theme.Editor.Background", true);
		[Browsable(false)]
		public Brush EditorBorderBrushResolved => ThemedColorConverter.Convert(EditorBorderBrush) ?? App.GetBrush("Theme.Border", true);
		[Browsable(false)]
		public Brush LabelForegroundResolved => ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark", true);
		[Browsable(false)]
		public Brush LabelBackgroundResolved => ThemedColorConverter.Convert(LabelBackground) ?? Brushes.Transparent;

		[DisplayName("Editor-Schriftfarbe")]
		[Category("Darstellung")]
		[Description("Legt die Textfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
		[PropertyEditor("SelectColorTemplate")]
		public Brush EditorForeground
		{
			get
			{
				return editorForeground;
			}
			set
			{
				editorForeground = value;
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
				return editorBackground;
			}
			set
			{
				editorBackground = value;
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
				return editorBorderBrush;
			}
			set
			{
				editorBorderBrush = value;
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
				return labelForeground;
			}
			set
			{
				labelForeground = value;
				Changed(nameof(LabelForeground));
			}
		}
		/// <summary>
		/// Hidden from the property grid, but still stored, and still read by
		/// LabelBackgroundResolved.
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
				return labelBackground;
			}
			set
			{
				labelBackground = value;
				Changed(nameof(LabelBackground));
			}
		}

		internal override CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string field, string[] Joins, string Kategorie)
		{
			// The label suffix depends on Caption. A blank or whitespace Caption gives "Von" or
			// "Bis" with no leading space; any other gives " Von" or " Bis". A field equal to the
			// first mapping entry's SqlFieldName gets "Von", any other field gets "Bis". The same
			// suffix is appended to toolname, so Name and Titel end alike.
			var subname = ((string.IsNullOrWhiteSpace(Caption) == true ? "" : " ") + (field == _SqlMapping.First().SqlFieldName ? "Von" : "Bis"));
			// UniqueSelectName joins table and field with '#', while SQLField uses '.'. For a
			// table T and field F, the results are "T#F" and "T.F".
			return new CustomDataAttribute(this)
			{
				Name = toolname + subname,
				Titel = NormalizedCaption + subname,
				Kategorie = Kategorie,
				JOIN = Joins,
				UniqueSelectName = tablename + "#" + field,
				SQLField = tablename + "." + field,
				ColumnValueType = typeof(DateTime?),
				StringFormat = "{0:d}",
				UseStichtag = true
			};
		}

		public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
		{
			// The new instance takes the field name as its initial caption as well, so it starts
			// with a non-empty label.
			return new TimespanTool() { FieldName = FieldName, Caption = FieldName, Parent = Parent };
		}

		public DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer)
		{
			// Value is cast directly. This relies on the Value setter having kept a ZeitraumType
			// in place; the "d" format matches the default input mask.
			return this.createToken<ZeitraumToken>(new ZeitraumToken((ZeitraumType)Value, "d"));
		}

		[XmlIgnore, Browsable(false)]
		public ToolPresentationInfo PresentationInfo => new ToolPresentationInfo(new ToolBasePropertyDescriptor(this, nameof(Value), () => Value, typeof(string)));

		[Browsable(false), XmlIgnore]
		public string DisplayReference => Value?.ToString();
		[Browsable(false), XmlIgnore]
		public string DisplayDuplicateWarning => $"Es existiert bereits eine Version mit dem Zeitraum {DisplayReference}.<br/>Für jeden Zeitraum kann nur eine Version angelegt werden.<br/><br/>Der Vorgang wird abgebrochen.";
		[Browsable(false), XmlIgnore]
		public string DisplayDuplicateException => $"Es existiert bereits eine Version mit dem Zeitraum {DisplayReference}.\nFür jeden Zeitraum kann nur eine Version angelegt werden.\nDer Vorgang wird abgebrochen. Ändern Sie den Referenzzeitraum so, dass er eindeutig ist.";
	}
}
