/*
 * Implements a configurable selection field whose entries live in the editable Items list and
 * whose current and default values are kept as strings. Every settable property stores its backing
 * field and then calls Changed with its own name, so the designer is told of each edit. The five
 * colour properties hold user brushes, and each matching Resolved property passes that brush
 * through ThemedColorConverter, falling back to an application brush when the converter yields
 * null. CreateInstance builds fresh tools for the toolbox, and CopyFrom leaves a copy with its own
 * Items collection. CreateToken and PresentationInfo expose the current Value to tokens and
 * presentation.
 */
using Priletra.life.Classes.ValueConverter;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using Priletra.life.Enumerations;
using static Priletra.life.Enumerations.Listings;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;

namespace Priletra.life.Configurator.Tools
{
    public class ComboBoxTool : ToolBase, IColorable, IProvideViewConditionProperty, ISupportsTokenTool
    {
        /// <summary>
        /// Virtual so derived selection fields can override the getter, hiding and not serializing
        /// a list they fill themselves. The private setter means only this class can replace the
        /// collection, as CopyFrom does.
        /// </summary>
        [DisplayName("Auswahlliste")]
        [System.ComponentModel.DataAnnotations.DisplayFormat(NullDisplayText = "Einträge")]
        [Category("Daten")]
        [Description("Legt die zur Auswahl stehenden Einträge fest.")]
        [Browsable(true)]
        public virtual SimpleStringCollection Items { get; private set; } = new SimpleStringCollection();

        [Browsable(false)]
        public override bool SupportsDisplayInTable { get; } = true;

        [Browsable(false)]
        public override bool SupportsUseInTable { get; } = true;

        private string _NullText;
        private bool _IsEditable;
        /// <summary>
        /// Holds one NVarChar description for the value column, built in the constructor. Derived
        /// tools keep their own array and override SqlMapping, so this field is reached only
        /// through this class's SqlMapping accessors.
        /// </summary>
        private SqlFieldDescription[] _SqlMapping;

        private Brush _EditorForeground;
        private Brush _EditorBackground;
        private Brush _EditorBorderBrush;

        private Brush _LabelForeground;
        private Brush _LabelBackground;

        private object _Value;
        private object _DefaultValue;
        /// <summary>
        /// NaN is the starting width. In WPF a NaN Width lets the element size itself. The
        /// DefaultValue attribute on Width uses the same NaN, so a property grid treats it as
        /// unchanged.
        /// </summary>
        private double _Width = Double.NaN;
        private HorizontalAlignment _HorizontalAlignment = HorizontalAlignment.Stretch;

        #region Interface

        /// <summary>
        /// Runs before any derived constructor, and the Items initializer has already run by then,
        /// so subclasses can add their entries straight away.
        /// </summary>
        public ComboBoxTool()
        {
            _SqlMapping = new[] {new SqlFieldDescription(SqlDbType.NVarChar,
                        "",
                        "",
                        "Value")};
        }

        /// <summary>
        /// Parsed from a constant string with the current culture each time it is read.
        /// </summary>
        public override DateTime _CreationTime
        {
            get
            {
                return DateTime.Parse("2016-07-13");
            }
        }

        public override string _Description
        {
            get
            {
                return "Ein Auswahlfeld, das eigene Vorgaben zur Auswahl anbietet.";
            }
        }

        public override string _Name
        {
            get
            {
                return "Auswahlfeld";
            }
        }

        public override string _TypeName
        {
            get
            {
                return "ComboBoxTool";
            }
        }

        public override string ToolboxName
        {
            get
            {
                return "Einfaches Auswahlfeld";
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
        [Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. " +
                           "Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
        public override string Caption
        {
            get
            {
                return _Caption;
            }

            set
            {
                // The setter hands the text to ProcessCaption while the getter reads _Caption, so
                // the caption read back is whatever ProcessCaption leaves there.
                ProcessCaption(value);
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

        [DisplayName("Bearbeitbar")]
        [Category("Allgemein")]
        [Description("Gibt an, ob das Feld mit eigenem Inhalt, der nicht in der Auswahl " +
                           "vorkommt, gefüllt werden darf.")]
        public bool IsEditable
        {
            get
            {
                return _IsEditable;
            }

            set
            {
                _IsEditable = value;

                Changed(nameof(IsEditable));
            }
        }

        public override string ToolboxGroupName
        {
            get
            {
                return "Eingabe";
            }
        }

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

        public override Tuple<DataTemplate, DataTemplate> Icon
        {
            get
            {
                // Looked up by a fixed key on every read; each derived tool overrides this with
                // its own key.
                return Listings.Icons["ComboBoxTool"];
            }
        }

        [Browsable(false)]
        public Brush EditorForegroundResolved
        {
            // Whenever ThemedColorConverter.Convert returns null, the theme brush named here is
            // used instead. The other Resolved properties follow the same pattern with their own
            // fallbacks.
            get => ThemedColorConverter.Convert(EditorForeground)
                   ?? App.GetBrush("Theme.Foreground");
        }

        [Browsable(false)]
        public Brush EditorBackgroundResolved
        {
            get => ThemedColorConverter.Convert(EditorBackground)
                   ?? App.GetBrush("Theme.Editor.Background");
        }

        [Browsable(false)]
        public Brush EditorBorderBrushResolved
        {
            get => ThemedColorConverter.Convert(EditorBorderBrush)
                   ?? App.GetBrush("Theme.Border");
        }

        [Browsable(false)]
        public Brush LabelForegroundResolved
        {
            get => ThemedColorConverter.Convert(LabelForeground)
                   ?? App.GetBrush("QlGrayDark");
        }

        [Browsable(false)]
        public Brush LabelBackgroundResolved
        {
            // Unlike the other Resolved properties, the fallback here is the fixed transparent
            // brush rather than a theme lookup.
            get => ThemedColorConverter.Convert(LabelBackground)
                   ?? Brushes.Transparent;
        }

        [DisplayName("Editor-Schriftfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Textfarbe des Eingabefeldes fest. Farbangaben müssen immer für " +
                     "das helle Design ausgelegt sein.")]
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
        [Description("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen " +
                     "immer für das helle Design ausgelegt sein.")]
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
        [Description("Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen " +
                     "immer für das helle Design ausgelegt sein.")]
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
        [Description("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen " +
                     "immer für das helle Design ausgelegt sein.")]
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
        /// Not offered in the property grid, yet it keeps a public setter with change notification,
        /// and LabelBackgroundResolved still uses it when set.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Bezeichnung-Hintergrundfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen " +
                     "immer für das helle Design ausgelegt sein.")]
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

        [Category("Daten")]
        [DisplayName("Aktueller Wert")]
        [Description("Enthält die aktuelle Auswahl in diesem Feld.")]
        [XmlIgnore]
        [MergableProperty(false)]
        public override object Value
        {
            get
            {
                return _Value;
            }

            set
            {
                // A non-null value is stored as its ToString() text, so assigning the integer 5
                // stores "5"; this keeps the stored value in line with ValueType. Null stays null.
                _Value = value == null ? null : value.ToString();

                Changed(nameof(Value));

            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public override Type ValueType
        {
            get
            {
                return typeof(string);
            }
        }

        [Category("Daten")]
        [DisplayName("Standardwert")]
        [Description("Enthält den Standardwert dieses Feldes. Diese Auswahl wird bei neuen Einträgen " +
                     "automatisch als Wert eingetragen.")]
        [PropertyEditor("ComboBoxTemplate")]
        public override object DefaultValue
        {
            get
            {
                return _DefaultValue;
            }

            set
            {
                // Converted to text exactly like Value, so the default has the same string type
                // that ValueType reports.
                _DefaultValue = value == null ? null : value.ToString();
                Changed(nameof(DefaultValue));
            }
        }

        [DisplayName("Breite")]
        [Category("Darstellung")]
        [Description("Legt die Breite des Feldes fest. Diese hat nur Auswirkung, wenn die horizontale " +
                           "Ausrichtung nicht auf \"gestreckt\" eingestellt ist.")]
        [DefaultValue(double.NaN)]
        public double Width
        {
            get { return _Width; }
            set
            {
                // Only takes visible effect when HorizontalAlignment is not Stretch, because a
                // stretched element fills its slot regardless of width.
                _Width = value;
                Changed(nameof(Width));
            }
        }

        [DisplayName("Horizontale Ausrichtung")]
        [Category("Darstellung")]
        [Description("Geben Sie hier an, wie das Feld ausgerichtet sein soll. \"gestreckt\" ist der Standard.")]
        [DefaultValue(HorizontalAlignment.Stretch)]
        public HorizontalAlignment HorizontalAlignment
        {
            get { return _HorizontalAlignment; }
            set
            {
                _HorizontalAlignment = value;
                Changed(nameof(HorizontalAlignment));
            }
        }

        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            // Builds a new tool rather than cloning this one, so colours, Items and values set on
            // this instance are not carried over. The field name doubles as the first caption and
            // passes through the Caption setter.
            return new ComboBoxTool
            {
                FieldName = FieldName,
                Caption = FieldName,
                Parent = Parent
            };
        }

        public Raldero.Tokens.TokenModel.DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        {
            // Because of Value?.ToString(), a null Value reaches TextToken as null rather than as
            // an empty string.
            return createToken(new TextToken(Value?.ToString()));
        }

        internal override void CopyFrom(ToolBase SourceTool, bool IgnoreNonCopyableProperties = false)
        {
            // Base copying runs first. Items is then replaced by a new collection built from the
            // current entries, so later edits to this list do not reach anything still holding the
            // previous collection.
            base.CopyFrom(SourceTool, IgnoreNonCopyableProperties);

            Items = new SimpleStringCollection(Items.Select(x => (string)x.Clone()));
        }

        [XmlIgnore]
        [Browsable(false)]
        public ToolPresentationInfo PresentationInfo
        {
            get
            {
                // A new ToolPresentationInfo is built on every read. The descriptor reads Value
                // through a lambda, so it reports the value current at that moment, typed as
                // string to match ValueType.
                return new ToolPresentationInfo(
                    new ToolBasePropertyDescriptor(this, "Value", () => Value, typeof(string)));
            }
        }

        #endregion Interface
    }

}
