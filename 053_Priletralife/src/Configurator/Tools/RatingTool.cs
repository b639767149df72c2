/*
 * Defines a rating field tool for the configurator: editable settings shown in a property grid
 * through their category, display name and description attributes, each setter storing into a
 * private backing field and reporting the change through Changed. Values given to Value or
 * DefaultValue are parsed from their text form and rounded according to Precision, while Precision
 * and PrecisionDecimals keep each other consistent through OnPrecisionChanged. Configured brushes
 * are resolved against the theme with fallbacks. The tool can also create new instances of itself,
 * a number token of its current value and presentation info for display.
 */
using DevExpress.Xpf.Editors;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Media;
using System;
using DevExpress.Utils;
using DevExpress.Xpf.Core.ConditionalFormatting;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Scheduling.Drawing;
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.RichEdit;
using Priletra.life.Classes;
using Priletra.life.Classes.Editor;
using Priletra.life.Classes.Editor.Conditions;
using Priletra.life.Classes.Editor.DynamicLabel;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.Enumerations;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Components.Behaviors;
using Raldero.Components.Editors;
using Priletra.life.Properties;
using Priletra.life.EvaluationEngine;
using System.Windows.Controls;
using System.Windows;
using Priletra.life.Configurator.Model;
using Priletra.life.Configurator.Tools.DynamicLabel;
using Media = System.Windows.Media;

namespace Priletra.life.Configurator.Tools
{
    public class RatingTool : ToolBase, IColorable, ISupportsImportTool, IProvideViewConditionProperty, ISupportsTokenTool
    {
        #region Properties

        /// <summary>
        /// Nullable so that an empty field stays distinct from zero; both are filled only through
        /// the rounding setters of Value and DefaultValue.
        /// </summary>
        double? _Value;
        double? _DefaultValue;

        Raldero.Components.Editors.Rating.ItemGlyphType twh;
        Raldero.Components.Editors.Rating.ItemSize twi;

        [Browsable(false)] public override bool SupportsDisplayInTable { get; } = true;
        [Browsable(false)] public override bool SupportsUseInTable { get; } = true;

        /// <summary>
        /// Backing field for ItemsCount; the initial 5 matches its DefaultValue attribute.
        /// </summary>
        int twg = 5;
        double twk;
        /// <summary>
        /// Backing field for Maximum, starting at NaN like its DefaultValue attribute; Minimum
        /// (twk) starts at 0 to match 0d.
        /// </summary>
        double twj = double.NaN;

        RatingPrecision twl;

        /// <summary>
        /// Backing field for PrecisionDecimals; its initial 2 matches the attribute and the minimum
        /// that OnPrecisionChanged enforces for Exact.
        /// </summary>
        int twm = 2;
        string twn;

        SqlFieldDescription[] _SqlMapping;

        /// <summary>
        /// Default symbol brushes, created per instance, for the empty, filled, hover and border
        /// states in that order, followed by the border thickness.
        /// </summary>
        Media.Brush two = new Media.SolidColorBrush(Media.Colors.White);
        Media.Brush twp = new Media.SolidColorBrush(Raldero.Components.Media.ColorHelper.ColorFromHex("#FFF7DA8E"));
        Media.Brush twq = new Media.SolidColorBrush(Raldero.Components.Media.ColorHelper.ColorFromHex("#99E42D2C"));
        Media.Brush twr = new Media.SolidColorBrush(Raldero.Components.Media.ColorHelper.ColorFromHex("#FFE57428"));
        double tws = 1d;

        Media.Brush twt;
        Media.Brush twu;
        Media.Brush twv = Media.Brushes.Gray;
        Media.Brush tww;
        Media.Brush twx;
        /// <summary>
        /// Width starts at NaN, which WPF layout treats as automatic size, matching the
        /// DefaultValue attribute.
        /// </summary>
        double twy = double.NaN;
        HorizontalAlignment twz = HorizontalAlignment.Stretch;

        public RatingTool()
        {
            // Gives the tool a single SQL column description of type Float tied to the Value
            // property name, so storage maps one float per entry.
            _SqlMapping = [new(System.Data.SqlDbType.Float, string.Empty, string.Empty, nameof(Value), 0)];
        }

        /// <summary>
        /// Parsed from a fixed string on every read, so each call returns the same value.
        /// </summary>
        public override DateTime _CreationTime { get { return DateTime.Parse("2021-07-20"); } }
        public override string _Description { get { return "Ein Bewertungsfeld, das Zahlenwerte bildlich (z.B. Sterne) darstellt."; } }
        public override string _Name { get { return "Bewertungsfeld"; } }
        public override string _TypeName { get { return nameof(RatingTool); } }

        public override string ToolboxName
        {
            get { return "Bewertungsfeld"; }
        }

        public override string ToolboxToolTip
        {
            get { return _Description; }
        }


        [DisplayName("Bezeichnung")]
        [Category("Allgemein")]
        [Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
        public override string Caption
        {
            get { return _Caption; }
            // The raw text is not stored here; it goes through the base class ProcessCaption,
            // which decides what ends up in _Caption.
            set { ProcessCaption(value); }
        }

        [Category("Daten")]
        [DisplayName("Aktueller Wert")]
        [Description("Enthält den aktuellen Zahlenwert in diesem Feld.")]
        [XmlIgnore]
        [TypeConverter(typeof(Nullable<double>))]
        [MergableProperty(false)]
        public override object Value
        {
            get { return _Value; }
            set
            {
                // Null and any value whose text form is empty both clear the field.
                if (value == null || string.IsNullOrEmpty(value.ToString()))
                {
                    _Value = null;
                }
                else 
                { 
                    // Accepts any object by going through its text: double.Parse reads it with the
                    // current culture and throws FormatException for non-numeric text. The result
                    // is rounded using the Precision in effect now, and a later change of
                    // Precision does not re-round it.
                    _Value = RoundValue(double.Parse(value.ToString()));
                }
                Changed(nameof(Value));
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public override Type ValueType { get { return typeof(double?); } }

        [Category("Daten")]
        [DisplayName("Standardwert")]
        [Description("Enthält den Standardwert dieses Feldes. Der Standardwert wird bei neuen Einträgen automatisch als Wert eingetragen.")]
        [PropertyEditor("NumericTemplate")]
        public override object DefaultValue
        {
            get { return _DefaultValue; }
            set 
            {
                // Same null, empty and parse handling as Value, so a default is rounded the same
                // way a typed value would be.
                if (value == null  || string.IsNullOrEmpty(value.ToString()))
                {
                    _DefaultValue = null;
                }
                else
                {
                    _DefaultValue = RoundValue(double.Parse(value.ToString()));
                }
                Changed(nameof(DefaultValue)); 
            }
        }
        /// <summary>
        /// Rounds by the current Precision, with midpoints always away from zero rather than to
        /// even. Full turns 2.5 into 3 and 3.5 into 4; Exact with PrecisionDecimals 2 turns 2.256
        /// into 2.26; Half and any other value return the input unchanged, so 2.3 stays 2.3.
        /// </summary>
        private double RoundValue(double Value)
        {
            var ret = Precision switch
            {
                RatingPrecision.Exact => Math.Round(Value, PrecisionDecimals, MidpointRounding.AwayFromZero),
                RatingPrecision.Full => Math.Round(Value, 0, MidpointRounding.AwayFromZero),
                RatingPrecision.Half => Value,
                _ => Value
            };
            return ret;
        }

        [DisplayName("Anzahl Symbole")]
        [Category("Allgemein")]
        [Description("Legt die Anzahl an Wertungsmöglichkeiten fest.")]
        [DefaultValue(5)]
        [PropertyEditor("IntegerTemplate")]
        public int ItemsCount
        {
            get { return twg; }
            set { twg = value; Changed("ItemsCount"); }
        }

        [DisplayName("Symbol")]
        [Category("Darstellung")]
        [Description("Legt fest, welches Symbol angezeigt wird. In Tabellen nicht relevant. Hier wird ausschließlich der Stern angezeigt.")]
        [DefaultValue(Raldero.Components.Editors.Rating.ItemGlyphType.Star)]
        public Raldero.Components.Editors.Rating.ItemGlyphType ItemGlyph
        {
            get { return twh; }
            set { twh = value; Changed("ItemGlyph"); }
        }

        [DisplayName("Symbolgröße")]
        [Category("Darstellung")]
        [Description("Legt fest, wie groß das Symbol ist. In Tabellen nicht relevant. Hier wird ausschließlich die größe 'Klein' verwendet.")]
        [DefaultValue(Raldero.Components.Editors.Rating.ItemSize.Small)]
        public Raldero.Components.Editors.Rating.ItemSize ItemSize
        {
            get { return twi; }
            // Raises Changed only on a real change, unlike most setters here, which notify on
            // every assignment.
            set { if (twi != value) { twi = value; Changed("ItemSize"); } }
        }

        [DisplayName("Maximaler Wert")]
        [Category("Allgemein")]
        [Description("Legt den höchsten Zahlenwert fest.")]
        [DefaultValue(double.NaN)]
        [PropertyEditor("DoubleTemplate")]
        public double Maximum
        {
            get { return twj; }
            set { twj = value; Changed("Maximum"); }
        }

        [DisplayName("Minimaler Wert")]
        [Category("Allgemein")]
        [Description("Legt den niedrigsten Zahlenwert fest.")]
        [DefaultValue(0d)]
        [PropertyEditor("DoubleTemplate")]
        public double Minimum
        {
            get { return twk; }
            set { twk = value; Changed("Minimum"); }
        }

        [DisplayName("Genauigkeit")]
        [Category("Allgemein")]
        [Description("Gibt an, wie präzise der Wert mit der Maus ausgewählt werden kann. Voll = nur Ganzzahlen (z.B. 2), Halb = ganze und halbe Werte (z.B. 2; 2,5; 3), Exakt = Dezimalzahlen (z.B. 2,256).")]
        [DefaultValue(RatingPrecision.Full)]
        [PropertyEditor("AllowedToolValuesEnumTemplate")]
        public RatingPrecision Precision
        {
            get { return twl; }
            set
            {
                // The equality check keeps reassigning the same precision from resetting
                // PrecisionDecimals or raising notifications.
                if (twl != value)
                {
                    twl = value;
                    Changed("Precision");
                    OnPrecisionChanged();
                }
            }
        }

        /// <summary>
        /// Brings PrecisionDecimals in line with Precision, and runs after each change of either
        /// one. Because it assigns PrecisionDecimals, whose setter calls it again, the loop ends
        /// only because that setter ignores equal values.
        /// </summary>
        private void OnPrecisionChanged()
        {
            switch (Precision)
            {
                case RatingPrecision.Half:
                    // Half fixes the decimals at 1 and Full at 0, whatever was set before.
                    PrecisionDecimals = 1;
                    break;
                case RatingPrecision.Full:
                    PrecisionDecimals = 0;
                    break;
                case RatingPrecision.Exact:
                default:
                    // Exact keeps any count of 2 or more and raises lower counts to 2, so 4 stays
                    // 4 but 1 becomes 2.
                    if (PrecisionDecimals < 2)
                    {
                        PrecisionDecimals = 2;
                    }
                    break;
            }
        }

        [DisplayName("Dezimalstellen")]
        [Category("Allgemein")]
        [Description("Gibt die Anzahl an Dezimalstellen an. Der Wert ist nur relevant, wenn die Genauigkeit auf 'Exact' eingestellt ist.")]
        [DefaultValue(2)]
        [PropertyEditor("IntegerTemplate")]
        public int PrecisionDecimals
        {
            get { return twm; }
            // Calling OnPrecisionChanged here snaps a value back when it conflicts with Precision.
            // Example with Precision Full: setting 3 stores 3 and notifies, OnPrecisionChanged
            // then sets 0, which stores 0 and notifies again, and the nested call sets 0 once
            // more, which the equality check stops.
            set { if (twm != value) { twm = value; Changed("PrecisionDecimals"); OnPrecisionChanged(); } }
        }

        [Browsable(false)]
        [DisplayName("Wasserzeichen-Text")]
        [Category("Allgemein")]
        [Description("Wird angezeigt, wenn kein Wert angegeben wurde.")]
        public string NullText
        {
            get { return twn; }
            set { twn = value; Changed("NullText"); }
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
            get { return _SqlMapping; }
            set { _SqlMapping = value; Changed("SqlMapping"); }
        }

        public override Tuple<DataTemplate, DataTemplate> Icon
        {
            get
            {
                // Looks up the shared icon pair by this tool's key on every read instead of
                // caching it.
                return Enumerations.Listings.Icons["RatingTool"];
            }
        }

        [DisplayName("Symbolfarbe, leer")]
        [Category("Darstellung")]
        [Description("Legt die Hintergrundfarbe des Symbols fest, die angewandt wird, wenn der Wert nicht ausgewählt wurde. In Tabellen nicht relevant.")]
        [PropertyEditor("SelectColorTemplate")]
        public Media.Brush ItemBackground
        {
            get { return two; }
            set { two = value; Changed("ItemBackground"); }
        }

        [DisplayName("Symbolfarbe, gefüllt")]
        [Category("Darstellung")]
        [Description("Legt die Farbe des Symbolhintergrunds fest, die angewandt wird, wenn der Wert ausgewählt wurde. In Tabellen nicht relevant.")]
        [PropertyEditor("SelectColorTemplate")]
        public Media.Brush ItemSelectedBackground
        {
            get { return twp; }
            set { twp = value; Changed("ItemSelectedBackground"); }
        }

        [DisplayName("Symbolfarbe, Maus")]
        [Category("Darstellung")]
        [Description("Legt die Farbe des Symbolhintergrunds fest, die angewandt wird, wenn die Maus über einen Wert bewegt wird. In Tabellen nicht relevant.")]
        [PropertyEditor("SelectColorTemplate")]
        public Media.Brush ItemHoverBackground
        {
            get { return twq; }
            set { twq = value; Changed("ItemHoverBackground"); }
        }

        [DisplayName("Symbol-Rahmenfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Farbe des Symbolrahmens fest. In Tabellen nicht relevant.")]
        [PropertyEditor("SelectColorTemplate")]
        public Media.Brush ItemBorderBrush
        {
            get { return twr; }
            set { twr = value; Changed("ItemBorderBrush"); }
        }

        [DisplayName("Symbol-Rahmenstärke")]
        [Category("Darstellung")]
        [Description("Legt die Breite des Symbolrahmens in Pixeln fest. In Tabellen nicht relevant.")]
        [DefaultValue(1d)]
        [PropertyEditor("DoubleTemplate")]
        public double ItemStrokeThickness
        {
            get { return tws; }
            set { tws = value; Changed("ItemStrokeThickness"); }
        }

        [Browsable(false)]
        public Media.Brush EditorForegroundResolved
        {
            // Passes the configured brush through the themed converter; when that yields null, the
            // foreground falls back to the application's theme foreground brush.
            get { return ThemedColorConverter.Convert(EditorForeground) ?? App.GetBrush("Theme.Foreground", true); }
        }

        [Browsable(false)]
        public Media.Brush EditorBackgroundResolved
        {
            // Background and border fall back to Transparent rather than a theme brush, so an
            // unset value draws nothing.
            get { return ThemedColorConverter.Convert(EditorBackground) ?? Media.Brushes.Transparent; }
        }

        [Browsable(false)]
        public Media.Brush EditorBorderBrushResolved
        {
            get { return ThemedColorConverter.Convert(EditorBorderBrush) ?? Media.Brushes.Transparent; }
        }

        [Browsable(false)]
        public Media.Brush LabelForegroundResolved
        {
            // Label text falls back to a named application brush when the converter yields null.
            get { return ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark", true); }
        }

        [Browsable(false)]
        public Media.Brush LabelBackgroundResolved
        {
            get { return ThemedColorConverter.Convert(LabelBackground) ?? Media.Brushes.Transparent; }
        }

        [Browsable(false)]
        [DisplayName("Editor-Schriftfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Farbe der Wertedarstellung fest.")]
        [PropertyEditor("SelectColorTemplate")]
        public Media.Brush EditorForeground
        {
            get { return twt; }
            set { twt = value; Changed(nameof(EditorForeground)); }
        }

        [Browsable(false)]
        [DisplayName("Editor-Hintergrundfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Media.Brush EditorBackground
        {
            get { return twu; }
            set { twu = value; Changed(nameof(EditorBackground)); }
        }

        [Browsable(false)]
        [DisplayName("Editor-Rahmenfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Rahmenfarbe der Wertedarstellung fest.")]
        [PropertyEditor("SelectColorTemplate")]
        public Media.Brush EditorBorderBrush
        {
            get { return twv; }
            set { twv = value; Changed(nameof(EditorBorderBrush)); }
        }

        [DisplayName("Bezeichnung-Schriftfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Media.Brush LabelForeground
        {
            get { return tww; }
            set { tww = value; Changed("LabelForeground"); }
        }

        [Browsable(false)]
        [DisplayName("Bezeichnung-Hintergrundfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public Media.Brush LabelBackground
        {
            get { return twx; }
            set { twx = value; Changed("LabelBackground"); }
        }

        [DisplayName("Breite")]
        [Category("Darstellung")]
        [Description("Legt die Breite des Feldes fest. Diese hat nur Auswirkung, wenn die horizontale Ausrichtung nicht auf \"gestreckt\" eingestellt ist.")]
        [DefaultValue(double.NaN)]
        public double Width
        {
            get { return twy; }
            set { twy = value; Changed("Width"); }
        }

        [DisplayName("Horizontale Ausrichtung")]
        [Category("Darstellung")]
        [Description("Geben Sie hier an, wie das Feld ausgerichtet sein soll. \"gestreckt\" ist der Standard.")]
        [DefaultValue(HorizontalAlignment.Stretch)]
        [PropertyEditor("AllowedToolValuesEnumTemplate")]
        public HorizontalAlignment HorizontalAlignment
        {
            get { return twz; }
            set { twz = value; Changed("HorizontalAlignment"); }
        }

        #endregion

        public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
        {
            // Creates a fresh tool for a new field, using the field name as the initial caption,
            // so that caption also passes through ProcessCaption. Other settings keep their
            // initial values and are not copied from this instance.
            return new RatingTool { FieldName = FieldName, Caption = FieldName, Parent = Parent };
        }

        public DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        {
            // Value holds a boxed double or null, so the cast yields a nullable double and an
            // empty field becomes a token with no number.
            return createToken(new ZahlToken<double>((double?)Value));
        }

        [Browsable(false)]
        [XmlIgnore]
        public ToolPresentationInfo PresentationInfo
        {
            get
            {
                // Builds a new info object on each read; the lambda reads Value at call time, so
                // the descriptor shows the current value, exposed as type string, rather than a
                // snapshot.
                return new ToolPresentationInfo(new ToolBasePropertyDescriptor(this, nameof(Value), () => Value, typeof(string)));
            }
        }
    }
}
