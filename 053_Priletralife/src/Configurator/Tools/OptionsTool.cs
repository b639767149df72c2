/*
 * Defines a form field tool that offers a list of options, where the user picks one (RadioList) or
 * several (CheckBoxList). The selection is held as one JSON text in _Value. RealValue parses that
 * text into a string or a string[] according to Style, and serializes on write. Value exposes the
 * raw text, which is what the single NVarChar SQL column maps. The options live in an
 * OptionsToolValueList of OptionsToolValue items, which numbers any item added with a blank Id.
 * GetValueList turns the options into Id/Text pairs for CreateToken, and each colour property has
 * a Resolved counterpart that falls back to a theme or transparent brush.
 */
using System;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Serialization;
using DevExpress.Mvvm.DataAnnotations;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.Enumerations;
using Priletra.life.Infrastructure;
using Priletra.Life.Richtext;
using Priletra.Life.Types;
using Priletra.Resources;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Ql.Life.Customization;
using Ql.Logging;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using static Priletra.common.MainClass;

namespace Priletra.life.Configurator.Tools
{
    public class OptionsTool : ToolBase, IColorable, IProvideViewConditionProperty, ISupportsTokenTool
    {
        /// <summary>
        /// The tool maps to exactly one NVarChar column, which stores the serialized selection text
        /// as it is kept in _Value.
        /// </summary>
        public OptionsTool()
        {
            _SqlMapping = new SqlFieldDescription[] { new SqlFieldDescription(SqlDbType.NVarChar, "", "", "Value", 0) };
        }

        [Browsable(false)]
        public override bool SupportsDisplayInTable => true;

        [Browsable(false)]
        public override bool SupportsUseInTable => true;

        public override DateTime _CreationTime
        {
            get { return DateTime.Parse("2021-07-22"); }
        }

        public override string _Description
        {
            get { return "Eine Liste von Optionen, bei der wahlweise ein oder mehrere Werte ausgewählt werden können."; }
        }

        public override string _Name
        {
            get { return "Optionsliste"; }
        }

        public override string _TypeName
        {
            get { return "OptionsTool"; }
        }

        public override string ToolboxName
        {
            get { return "Optionsliste"; }
        }

        public override string ToolboxToolTip
        {
            get { return _Description; }
        }

        [DisplayName("Bezeichnung")]
        [Category("Allgemein")]
        [Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
        public override string Caption { get { return _Caption; } set { ProcessCaption(value); } }

        /// <summary>
        /// Backing store shared by Value and RealValue. It holds JSON text: a quoted string for
        /// RadioList, an array of strings for CheckBoxList, or any other text assigned through
        /// Value.
        /// </summary>
        private string _Value;

        [Category("Daten")]
        [DisplayName("Aktueller Wert")]
        [XmlIgnore, TypeConverter(typeof(string))]
        [Description("Enthält den/die aktuelle ausgewählten Wert(e) in diesem Feld.")]
        public object RealValue
        {
            // Null or whitespace text is handed back unchanged, so an empty field reads as null or
            // the blank string rather than an empty array.
            get
            {
                if (string.IsNullOrWhiteSpace(_Value)) return _Value;
                // The stored text is interpreted by the current Style, not by the Style in force
                // when it was written. For example, "[\"1\",\"3\"]" reads as string[] {"1","3"}
                // under CheckBoxList, while "\"2\"" reads as "2" under RadioList.
                try
                {
                    if (Style == OptionsToolStyles.CheckBoxList) return System.Text.Json.JsonSerializer.Deserialize<string[]>(_Value);
                    else return System.Text.Json.JsonSerializer.Deserialize<string>(_Value);
                }
                catch (Exception)
                {
                    // Text that does not parse as the expected JSON shape comes back as the raw
                    // string. For example, a bare 2 under RadioList fails, because a JSON number
                    // cannot be read as a string, so the result is the string "2".
                    return _Value;
                }
            }
            set
            {
                // Writing goes through Value, so the serialized text is stored and change
                // notifications are raised there; RealValue is then notified once more here. A
                // string[] becomes a JSON array and a string becomes a quoted string.
                Value = System.Text.Json.JsonSerializer.Serialize(value);
                Changed(nameof(RealValue));
            }
        }

        [XmlIgnore, TypeConverter(typeof(string)), Browsable(false), MergableProperty(false), Category("Daten"), DisplayName("Aktueller Rohwert"), Description("Enthält den/die aktuelle ausgewählten Wert(e) in diesem Feld.")]
        public override object Value
        {
            get
            {
                return _Value;
            }

            set
            {
                // Any object is stored through ToString without any JSON encoding, so text
                // assigned here is only readable through RealValue if it is already valid JSON for
                // the current Style.
                _Value = value == null ? null : value.ToString();
                Changed(nameof(Value));
                // RealValue is derived from the same field, so bindings to it must be told to
                // refresh as well.
                Changed(nameof(RealValue));
            }
        }

        [XmlIgnore, Browsable(false)]
        public override Type ValueType => typeof(string);

        private string _DefaultValue;

        [Category("Daten")]
        [DisplayName("Standardwert")]
        [Description("Enthält den Standardwert dieses Feldes. Dieser Wert wird bei neuen Einträgen automatisch als Wert eingetragen.")]
        [TypeConverter(typeof(string))]
        public override object DefaultValue
        {
            get { return _DefaultValue; }
            set
            {
                // The default is kept as plain text via ToString and is not passed through JSON
                // serialization, unlike values written through RealValue.
                _DefaultValue = value == null ? null : value.ToString();
                Changed(nameof(DefaultValue));
            }
        }

        /// <summary>
        /// Initialized to an empty list, so Values is non-null on a new instance until a caller
        /// assigns null.
        /// </summary>
        private OptionsToolValueList _Values = new OptionsToolValueList();

        [Category("Daten")]
        [DisplayName("Optionen")]
        [OptionsValueInstanceInitializer]
        [Description("Enthält eine Liste der verfügbaren Optionen.")]
        public OptionsToolValueList Values
        {
            get
            {
                return _Values;
            }
            set
            {
                _Values = value;
                Changed(nameof(Values));
            }
        }

        /// <summary>
        /// Changing Style does not convert the stored _Value; RealValue and CreateToken re-read the
        /// existing text under the new Style.
        /// </summary>
        private OptionsToolStyles _Style;

        [Category("Daten")]
        [DisplayName("Modus")]
        [DefaultValue(OptionsToolStyles.RadioList)]
        [Description("Legt fest, ob es nur eine Antwortmöglichkeit oder mehrere gibt.")]
        public OptionsToolStyles Style
        {
            get
            {
                return _Style;
            }
            set
            {
                _Style = value;
                Changed(nameof(Style));
            }
        }

        // Der Wert Double.NaN zeigt an, dass kein Wert vom Benutzer festgelegt wurde.
        private double _Height = double.NaN;

        [Category("Darstellung")]
        [DefaultValue(double.NaN)]
        [DisplayName("Höhe")]
        [Description("Legt die Höhe der Liste fest. Wenn die Höhe erreicht ist, wird eine Bildlaufleiste angezeigt.")]
        public double Height
        {
            get { return _Height; }
            set
            {
                _Height = value;
                Changed(nameof(Height));
            }
        }

        private double _Width = double.NaN;

        [Category("Darstellung")]
        [DefaultValue(double.NaN)]
        [DisplayName("Breite")]
        [Description("Legt die Breite des Feldes fest. Diese hat nur Auswirkung, wenn die horizontale Ausrichtung nicht auf \"gestreckt\" eingestellt ist.")]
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
        /// Width only takes effect when this is not Stretch, per the Width description.
        /// </summary>
        private HorizontalAlignment _HorizontalAlignment = HorizontalAlignment.Stretch;

        [Category("Darstellung")]
        [DefaultValue(HorizontalAlignment.Stretch)]
        [PropertyEditor("AllowedToolValuesEnumTemplate")]
        [DisplayName("Horizontale Ausrichtung")]
        [Description("Geben Sie hier an, wie das Feld ausgerichtet sein soll. \"gestreckt\" ist der Standard.")]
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

        /// <summary>
        /// Label for the "no answer" entry; the German default text is used until set.
        /// </summary>
        private string _NullText = "(keine Angabe)";

        [Category("Allgemein")]
        [DisplayName("Keine Angabe-Text")]
        [Description("Der Text für die Option 'Keine Angabe', soweit zulässig.")]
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

        public override string ToolboxGroupName
        {
            get { return "Eingabe"; }
        }

        private SqlFieldDescription[] _SqlMapping;

        public override SqlFieldDescription[] SqlMapping
        {
            get { return _SqlMapping; }
            set
            {
                _SqlMapping = value;
                Changed(nameof(SqlMapping));
            }
        }

        public override Tuple<DataTemplate, DataTemplate> Icon => life.Enumerations.Listings.Icons["OptionsTool"];

        /// <summary>
        /// Each Resolved brush uses the user-chosen brush after conversion, and falls back to a
        /// theme brush or Transparent when conversion yields null.
        /// </summary>
        [Browsable(false)]
        public System.Windows.Media.Brush EditorForegroundResolved => ThemedColorConverter.Convert(EditorForeground) ?? App.GetBrush("Theme.Foreground", true);
        [Browsable(false)]
        public System.Windows.Media.Brush EditorBackgroundResolved => ThemedColorConverter.Convert(EditorBackground) ?? System.Windows.Media.Brushes.Transparent;

        [Browsable(false)]
        public System.Windows.Media.Brush EditorBorderBrushResolved => ThemedColorConverter.Convert(EditorBorderBrush) ?? System.Windows.Media.Brushes.Transparent;
        [Browsable(false)]
        public System.Windows.Media.Brush LabelForegroundResolved => ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark", true);
        [Browsable(false)]
        public System.Windows.Media.Brush LabelBackgroundResolved => ThemedColorConverter.Convert(LabelBackground) ?? System.Windows.Media.Brushes.Transparent;

        /// <summary>
        /// Brush fields default to null, which makes the matching Resolved property use its
        /// fallback.
        /// </summary>
        System.Windows.Media.Brush _EditorForeground;

        [DisplayName("Editor-Schriftfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Textfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush EditorForeground
        {
            get { return _EditorForeground; }
            set
            {
                _EditorForeground = value;
                Changed(nameof(EditorForeground));
            }
        }

        System.Windows.Media.Brush _EditorBackground;
        [Browsable(false)]

        [DisplayName("Editor-Hintergrundfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush EditorBackground
        {
            get { return _EditorBackground; }
            set
            {
                _EditorBackground = value;
                Changed(nameof(EditorBackground));
            }
        }

        System.Windows.Media.Brush _EditorBorderBrush;

        [Browsable(false)]
        [DisplayName("Editor-Rahmenfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush EditorBorderBrush
        {
            get { return _EditorBorderBrush; }
            set
            {
                _EditorBorderBrush = value;
                Changed(nameof(EditorBorderBrush));
            }
        }

        System.Windows.Media.Brush _LabelForeground;

        [DisplayName("Bezeichnung-Schriftfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush LabelForeground
        {
            get { return _LabelForeground; }
            set
            {
                _LabelForeground = value;
                Changed(nameof(LabelForeground));
            }
        }

        System.Windows.Media.Brush _LabelBackground;

        [Browsable(false)]
        [DisplayName("Bezeichnung-Hintergrundfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush LabelBackground
        {
            get { return _LabelBackground; }
            set
            {
                _LabelBackground = value;
                Changed(nameof(LabelBackground));
            }
        }

        /// <summary>
        /// Created on first access and then reused for this tool's lifetime.
        /// </summary>
        OptionsToolValueConverter _Converter;

        [XmlIgnore, Browsable(false)]
        public OptionsToolValueConverter Converter
        {
            get
            {
                if (_Converter == null) _Converter = new OptionsToolValueConverter(this);
                return _Converter;
            }
        }

        /// <summary>
        /// Builds the query metadata for this field. The select name joins table and field with
        /// "#", and the SQL column reference joins them with ".". For example, table T and field F
        /// give "T#F" and "T.F". A fresh converter is created here rather than reusing Converter.
        /// </summary>
        internal override CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string field, string[] Joins, string Kategorie)
        {
            return new CustomDataAttribute(this)
            {
                Name = toolname,
                Titel = this.NormalizedCaption,
                Kategorie = Kategorie,
                UniqueSelectName = string.Concat(tablename, "#", field),
                JOIN = Joins,
                SQLField = string.Concat(tablename, ".", field),
                Converter = new OptionsToolValueConverter(this),
            };
        }

        /// <summary>
        /// The new tool uses the field name as its initial caption; all other settings keep their
        /// defaults.
        /// </summary>
        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            return new OptionsTool { FieldName = FieldName, Caption = FieldName, Parent = Parent };
        }

        /// <summary>
        /// Builds a token carrying the caption, the Id/Text option pairs and the current selection.
        /// The selection is a single string for RadioList and a string[] for CheckBoxList.
        /// </summary>
        public DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        {
            var vals = GetValueList();
            OptionsToolToken tk;
            switch (Style)
            {
                case OptionsToolStyles.RadioList:
                    // The parsed value is converted with ToString. If the text was an unparsable
                    // array, the raw JSON text is passed instead.
                    tk = new OptionsToolToken(Tokenizer, Caption, vals, RealValue?.ToString());
                    break;

                case OptionsToolStyles.CheckBoxList:
                    // Only a parsed string[] is passed on. If the stored text was returned
                    // unparsed, it is a string and null is passed instead.
                    tk = new OptionsToolToken(Tokenizer, Caption, vals, RealValue as string[]);
                    break;

                default:
                    // Only the two list styles have a token form; any other Style value aborts
                    // token creation.
                    throw new NotSupportedException();
            }
            return createToken(tk);
        }

        /// <summary>
        /// Pairs keep the list order and are returned as an array, so duplicate Ids are all kept.
        /// </summary>
        internal KeyValuePair<string, string>[] GetValueList()
        {
            return Values.Select(x => new KeyValuePair<string, string>(x.Id, x.Text)).ToArray();
        }

        /// <summary>
        /// After the base copy, the option list is rebuilt from clones of whatever Values then
        /// holds. The items in this tool's list are therefore new instances rather than the objects
        /// the list held before.
        /// </summary>
        internal override void CopyFrom(ToolBase SourceTool, bool IgnoreNonCopyableProperties = false)
        {
            base.CopyFrom(SourceTool, IgnoreNonCopyableProperties);
            // Passing the clones to the list constructor fills the list through the base
            // collection, without the Add path that renumbers blank Ids.
            this.Values = new OptionsToolValueList(Values.Select(x => x.Clone()));
        }

        /// <summary>
        /// A new presentation object is built on each read. It exposes a single descriptor named
        /// "Value" that returns the raw stored text.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public ToolPresentationInfo PresentationInfo
        {
            get
            {
                return new ToolPresentationInfo(new ToolBasePropertyDescriptor[] { new ToolBasePropertyDescriptor(this, "Value", () => Value, typeof(string)) });
            }
        }
    }

    /// <summary>
    /// One selectable option. Id is what gets stored in the selection, and Text is what is shown to
    /// the user.
    /// </summary>
    [Serializable, TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class OptionsToolValue : ViewModelBase
    {
        public OptionsToolValue()
        {
        }

        public OptionsToolValue(string Id, string Text)
        {
            this.Id = Id;
            this.Text = Text;
        }

        public OptionsToolValue(string Id, string Text, string Properties)
        {
            this.Id = Id;
            this.Text = Text;
            this.Properties = Properties;
        }

        string _Id;

        /// <summary>
        /// The Id is what RealValue stores and CreateToken receives, so changing it breaks the link
        /// with selections already saved under the old Id.
        /// </summary>
        [DisplayName("Interne Id"), Description("Eine Identifikationsnummer für die ausgewählte Option. Dieser Wert sollte nach Veröffentlichung der Seite nicht mehr geändert werden.")]
        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
                Changed(nameof(Id));
            }
        }

        string _Text;

        [DisplayName("Optionstext"), PropertyEditor("MemoTemplate"), Description("Der Text, der angezeigt wird.")]
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
                Changed(nameof(Text));
            }
        }

        /// <summary>
        /// Free-form extra settings. It raises no change notification and is copied by Clone.
        /// </summary>
        [Browsable(false), DisplayName("Erweiterte Eigenschaften"), Description("Weitere Eigenschaften dieser Option.")]
        public string Properties { get; set; }

        /// <summary>
        /// Id wrapped in double quotes, with no other escaping applied.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public string IdString => '"' + Id + '"';

        public override string ToString()
        {
            return Id + ": " + Text;
        }

        /// <summary>
        /// Change tracking is switched off for option items.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// A single shared static instance; any change to it is seen by every user of
        /// FirstOptionValue.
        /// </summary>
        [XmlIgnore]
        public static OptionsToolValue FirstOptionValue = new OptionsToolValue("1", "Option 1");

        /// <summary>
        /// Clone copies Id, Text and Properties into a new instance, so the copy has its own
        /// notification state.
        /// </summary>
        public OptionsToolValue Clone()
        {
            return new OptionsToolValue(this.Id, this.Text, this.Properties);
        }
    }

    /// <summary>
    /// Observable option list. Items added with a blank Id get one at notification time.
    /// </summary>
    [Serializable]
    public class OptionsToolValueList : System.Collections.ObjectModel.ObservableCollection<OptionsToolValue>
    {
        public OptionsToolValueList()
        {
        }

        public OptionsToolValueList(IEnumerable<OptionsToolValue> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// ObservableCollection raises this after the item is inserted, so Count already includes
        /// it. For example, adding a blank-Id item to a list of two sets Id "3" and overwrites Text
        /// with "Option 3". Items with a non-blank Id are left untouched.
        /// </summary>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems.OfType<OptionsToolValue>().Where(x => string.IsNullOrWhiteSpace(x.Id)))
                {
                    item.Id = this.Count.ToString();
                    item.Text = "Option " + item.Id;
                }
            }
            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// OrderNo is accepted but not used; the item is appended at the end.
        /// </summary>
        public void Add(int OrderNo, string Id, string Text)
        {
            Add(new OptionsToolValue(Id, Text));
        }

        public void Add(string Id, string Text)
        {
            Add(new OptionsToolValue(Id, Text));
        }

        /// <summary>
        /// The Id is computed from Count before the add, so a list of two gets Id "3". This is not
        /// checked against existing Ids.
        /// </summary>
        public void Add(string Text)
        {
            int nextNr = this.Count + 1;
            Add(new OptionsToolValue(nextNr.ToString(), Text));
        }

        public override string ToString()
        {
            // The summary text depends on the number of options, chosen from the three German
            // forms given.
            return Count.SelectCase(new string[] { "keine Option", "eine Option", "{} Optionen" });
        }
    }

    /// <summary>
    /// Placed on OptionsTool.Values, this attribute names OptionsToolValue to the base initializer
    /// attribute as the item type.
    /// </summary>
    public class OptionsValueInstanceInitializerAttribute : NewItemInstanceInitializerAttribute
    {
        public OptionsValueInstanceInitializerAttribute() : base(typeof(OptionsToolValue))
        {
        }
    }
}
