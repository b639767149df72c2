/*
 * Defines a hyperlink field for the form configurator as a ToolBase subclass. Its caption, link
 * address, link text and five colour brushes are exposed to a property grid through German
 * display, category and description attributes. Most setters store into a private backing field
 * and then call Changed with the property name. Each colour property has a read-only Resolved twin
 * that passes the chosen brush through ThemedColorConverter and falls back to an app brush or
 * Transparent. LinkUrl and Text are tagged SupportsToken with a companion Original property,
 * ResolveTokens saves Text once, and CreateToken wraps LinkUrl in a TextToken.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;

namespace Priletra.life.Configurator.Tools
{
	public class LinkTool : ToolBase, IColorable, ISupportsToken, ISupportsTokenTool
	{
		/// <summary>
		/// Holds the current value only as text: the Value setter turns any object into its string
		/// form, so this field is either null or a string.
		/// </summary>
		private string _Value;

		private string _DefaultValue;

		private string _LinkUrl;

		private string _OriginalLinkUrl;

		private string _Text;

		private string _OriginalText;

		private Brush _EditorForeground;

		private Brush _EditorBackground;

		private Brush _EditorBorderBrush;

		private Brush _LabelForeground;

		private Brush _LabelBackground;

		public override DateTime _CreationTime => DateTime.Parse("2019-03-01");

		public override string _Description => "Ein Hyperlink, der es gestattet innerhalb von Priletra.life und zu externen Websites zu navigieren.";

		public override string _Name => "Hyperlink";

		public override string _TypeName => "LinkTool";

		public override string ToolboxName => "Hyperlink";

		public override string ToolboxToolTip => _Description;

		[System.ComponentModel.DisplayName("Bezeichnung")]
		[System.ComponentModel.Category("Allgemein")]
		[System.ComponentModel.Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
		public override string Caption
		{
			get
			{
				// The setter does not write _Caption itself but hands the text to ProcessCaption,
				// so whatever the getter returns is what ProcessCaption left in the base field.
				return _Caption!;
			}
			set
			{
				ProcessCaption(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.Category("Daten")]
		[System.ComponentModel.DisplayName("Aktueller Wert")]
		[System.ComponentModel.Description("Enthält den aktuellen Text in diesem Feld.")]
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.TypeConverter(typeof(string))]
		[System.ComponentModel.MergableProperty(false)]
		public override object Value
		{
			get
			{
				return _Value;
			}
			set
			{
				// Non-null input is stored through ToString, so setting the int 42 keeps "42", and
				// reading Value back yields a string, never the original object; null stays null
				// rather than becoming an empty string.
				_Value = ((value is null) ? null : value.ToString());
				Changed("Value");
			}
		}

		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.Category("Daten")]
		[System.ComponentModel.DisplayName("Standardwert")]
		[System.ComponentModel.Description("Enthält den Standardtext dieses Feldes. Dieser Text wird bei neuen Einträgen automatisch als Wert eingetragen.")]
		[System.ComponentModel.TypeConverter(typeof(string))]
		public override object DefaultValue
		{
			get
			{
				return _DefaultValue;
			}
			set
			{
				// Same conversion as Value: any object becomes its ToString text and null stays
				// null, so a numeric default of 7 is stored as "7".
				_DefaultValue = ((value is null) ? null : value.ToString());
				Changed("DefaultValue");
			}
		}

		/// <summary>
		/// Starts true and is cleared by the first ResolveTokens call, so only that call copies
		/// Text into OriginalText and every later call leaves OriginalText unchanged.
		/// </summary>
		private bool IsFirstTokenResolving { get; set; } = true;


		[System.ComponentModel.DisplayName("Link-Adresse")]
		[System.ComponentModel.Category("Daten")]
		[System.ComponentModel.Description("Die Adresse, zu der navigiert werden soll. Der Einsatz von Platzhaltern ist möglich.")]
		[SupportsToken("OriginalLinkUrl")]
		public string LinkUrl
		{
			get
			{
				return _LinkUrl;
			}
			set
			{
				_LinkUrl = value;
				Changed("LinkUrl");
			}
		}

		/// <summary>
		/// XmlIgnore keeps this property out of XML serialization, so it is not saved with the
		/// tool, and Browsable(false) hides it from the property grid.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DisplayName("Originale Link-Adresse")]
		[System.ComponentModel.Category("Daten")]
		[System.ComponentModel.Description("Der Originalwert der LinkUrl, wenn Platzhalter ersetzt wurden.")]
		public string OriginalLinkUrl
		{
			get
			{
				return _OriginalLinkUrl;
			}
			set
			{
				_OriginalLinkUrl = value;
				Changed("OriginalLinkUrl");
			}
		}

		[System.ComponentModel.DisplayName("Text")]
		[System.ComponentModel.Category("Daten")]
		[System.ComponentModel.Description("Der enthaltene Text, auf den geklickt werden kann. Der Einsatz von Platzhaltern ist möglich.")]
		[SupportsToken("OriginalText")]
		[PropertyEditor("MemoTemplate")]
		public string Text
		{
			get
			{
				return _Text!;
			}
			set
			{
				_Text = value;
				Changed("Text");
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DisplayName("Originaltext")]
		[System.ComponentModel.Category("Daten")]
		[System.ComponentModel.Description("Der Originaltext, wenn Platzhalter ersetzt wurden.")]
		public string OriginalText
		{
			get
			{
				return _OriginalText;
			}
			set
			{
				_OriginalText = value;
				Changed("OriginalText");
			}
		}

		/// <summary>
		/// Writes the backing field directly instead of the OriginalText property, so this path
		/// does not call Changed for OriginalText. Because of the flag, a second call after Text
		/// has been edited keeps the text captured on the first call.
		/// </summary>
		public void ResolveTokens()
		{
			if (IsFirstTokenResolving)
			{
				_OriginalText =  Text;
				IsFirstTokenResolving = false;
			}
		}

		public override string ToolboxGroupName => "Eingabe";

		[System.ComponentModel.Browsable(false)]
		public override bool SupportsDisplayInTable { get; } = false;


		[System.ComponentModel.Browsable(false)]
		public override bool SupportsUseInTable { get; } = true;


		/// <summary>
		/// Starts as an empty array rather than null, so readers of SqlMapping get zero entries for
		/// a new link tool instead of a null reference. NumericInputTool, by contrast, starts with
		/// one Float entry.
		/// </summary>
		private SqlFieldDescription[] _SqlMapping = Array.Empty<SqlFieldDescription>();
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

		public override Tuple<DataTemplate, DataTemplate> Icon => Priletra.life.Enumerations.Listings.Icons["LinkTool"];

		[System.ComponentModel.Browsable(false)]
		public Brush EditorForegroundResolved => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorForeground) ?? App.GetBrush("Theme.Foreground", true);

		[System.ComponentModel.Browsable(false)]
		public Brush EditorBackgroundResolved => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorBackground) ?? Brushes.Transparent;

		[System.ComponentModel.Browsable(false)]
		public Brush EditorBorderBrushResolved => Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorBorderBrush) ?? Brushes.Transparent;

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

		[System.ComponentModel.Browsable(false)]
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

		[System.ComponentModel.Browsable(false)]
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
		/// Builds a new LinkTool rather than copying this one. Only FieldName, Caption (initialised
		/// to the field name and passed through ProcessCaption) and Parent are set, and every other
		/// property keeps its initial value.
		/// </summary>
		public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
		{
			return new LinkTool
			{
				FieldName = FieldName,
				Caption = FieldName,
				Parent = Parent
			};
		}

		/// <summary>
		/// Wraps LinkUrl as it stands at the moment of the call in a new TextToken and passes that
		/// to createToken, whose DynamicPropertyToken result is returned.
		/// </summary>
		public Raldero.Tokens.TokenModel.DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
		{
			return this.createToken<Raldero.Tokens.TokenModel.TextToken>(new TextToken(LinkUrl));
		}
	}
}
