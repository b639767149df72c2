/*
 * Abstract base for form field tools that combine a text box with a choice; each subclass supplies
 * its ContentMode and its descriptive metadata. It holds the settings offered in the property
 * grid, grouped as Allgemein, Daten and Darstellung, and each setter shown passes the property's
 * name to Changed. By default the stored value is a string in one NVarChar column named Value.
 * Colour properties keep the brush the user picked, while the *Resolved properties run it through
 * ThemedColorConverter and fall back to a theme brush when that yields null.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Xml.Serialization;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.Types;

namespace Priletra.life.Configurator.Tools {
    [Serializable()]
    public abstract class TextboxWithChoosingTool : ToolBase, IColorable, IProvideViewConditionProperty {
        [NonSerialized]
        private string _NullText;

        /// <summary>
        /// TeilnehmerTool, TätigkeitTool and WirtschaftszweigTool each declare their own
        /// _SqlMapping and override SqlMapping. For them this field is filled by the constructor
        /// but never read through the property.
        /// </summary>
        private SqlFieldDescription[] _SqlMapping;

        [NonSerialized]
        private object _DefaultValue;

        [NonSerialized]
        private System.Windows.Media.Brush _EditorForeground;

        [NonSerialized]
        private System.Windows.Media.Brush _EditorBackground;

        [NonSerialized]
        private System.Windows.Media.Brush _EditorBorderBrush;

        [NonSerialized]
        private System.Windows.Media.Brush _LabelForeground;

        [NonSerialized]
        private System.Windows.Media.Brush _LabelBackground;

        public TextboxWithChoosingTool() {
            // A single NVarChar column named Value, matching the string ValueType below.
            _SqlMapping = new SqlFieldDescription[]{new SqlFieldDescription(System.Data.SqlDbType.NVarChar, "", "", "Value", 0)};
        }

        public override DateTime _CreationTime {
            get {
                return DateTime.Parse("2016-07-13");
            }
        }

        public override string _Description {
            get {
                return "Basisklasse";
            }
        }

        public override string _Name {
            get {
                return "TextboxWithChoosing";
            }
        }

        public override string _TypeName {
            get {
                return "TextboxWithChoosingTool";
            }
        }

        public override string ToolboxName {
            get {
                return "TextboxWithChoosingBasis";
            }
        }

        public override string ToolboxToolTip {
            get {
                return this._Description;
            }
        }

        [DisplayName("Bezeichnung")]
        [Category("Allgemein")]
        [Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
        public override string Caption {
            get {
                return _Caption;
            }
            // Assignment goes through ProcessCaption rather than writing _Caption. The getter
            // reads _Caption directly, so what reads back is whatever ProcessCaption leaves there.
            // The subclasses' CreateInstance relies on this setter when it copies FieldName into
            // Caption.
            set {
                ProcessCaption(value);
            }
        }

        [DisplayName("Wasserzeichen-Text")]
        [Category("Allgemein")]
        [Description("Wird angezeigt, wenn kein Wert angegeben wurde.")]
        public string NullText {
            get {
                return _NullText;
            }
            set {
                _NullText = value;
                Changed("NullText");
            }
        }

        public override string ToolboxGroupName {
            get {
                return "Eingabe";
            }
        }

        public override SqlFieldDescription[] SqlMapping {
            get {
                return _SqlMapping;
            }
            set {
                _SqlMapping = value;
                Changed("SqlMapping");
            }
        }

        [Browsable(false), XmlIgnore]
        public override System.Type ValueType {
            get {
                // Fixed to string here, the same type the PresentationInfo descriptor below
                // declares for Value.
                return typeof(string);
            }
        }

        [Category("Daten")]
        [DisplayName("Standardwert")]
        [Description("Enthält den Standardwert dieses Feldes. Diese Auswahl wird bei neuen Einträgen automatisch als Wert eingetragen.")]
        [PropertyEditor("TextboxWithChoosingTemplate")]
        public override object DefaultValue {
            get {
                return _DefaultValue;
            }
            set {
                // Keeps the text form only: setting the integer 5 stores the string "5", and null
                // stays null.
                _DefaultValue = value != null ? value.ToString() : null;
                Changed("DefaultValue");
            }
        }

        public override Tuple<DataTemplate, DataTemplate> Icon {
            get {
                // No icon at base level; the concrete tools return their own entry from
                // Listings.Icons.
                return null;
            }
        }

        [Browsable(false)]
        public System.Windows.Media.Brush EditorForegroundResolved {
            get {
                // Whenever ThemedColorConverter.Convert returns null, the Theme.Foreground brush
                // is used. The other editor and label brushes follow the same pattern, each with
                // its own fallback key.
                return ThemedColorConverter.Convert(EditorForeground) ?? App.GetBrush("Theme.Foreground", true);
            }
        }

        [Browsable(false)]
        public System.Windows.Media.Brush EditorBackgroundResolved {
            get {
                return ThemedColorConverter.Convert(EditorBackground) ?? App.GetBrush("Theme.Editor.Background", true);
            }
        }

        [Browsable(false)]
        public System.Windows.Media.Brush EditorBorderBrushResolved {
            get {
                return ThemedColorConverter.Convert(EditorBorderBrush) ?? App.GetBrush("Theme.Border", true);
            }
        }

        [Browsable(false)]
        public System.Windows.Media.Brush LabelForegroundResolved {
            get {
                return ThemedColorConverter.Convert(LabelForeground) ?? App.GetBrush("QlGrayDark", true);
            }
        }

        [Browsable(false)]
        public System.Windows.Media.Brush LabelBackgroundResolved {
            get {
                // Unlike the other resolved brushes, this falls back to a fixed transparent brush
                // instead of a theme lookup, so the label has no background unless one is set.
                return ThemedColorConverter.Convert(LabelBackground) ?? System.Windows.Media.Brushes.Transparent;
            }
        }

        [DisplayName("Editor-Schriftfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Textfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush EditorForeground {
            get {
                return _EditorForeground;
            }
            set {
                _EditorForeground = value;
                Changed("EditorForeground");
            }
        }

        [DisplayName("Editor-Hintergrundfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush EditorBackground {
            get {
                return _EditorBackground;
            }
            set {
                _EditorBackground = value;
                Changed("EditorBackground");
            }
        }

        [DisplayName("Editor-Rahmenfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush EditorBorderBrush {
            get {
                return _EditorBorderBrush;
            }
            set {
                _EditorBorderBrush = value;
                Changed("EditorBorderBrush");
            }
        }

        [DisplayName("Bezeichnung-Schriftfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush LabelForeground {
            get {
                return _LabelForeground;
            }
            set {
                _LabelForeground = value;
                Changed("LabelForeground");
            }
        }

        [Browsable(false)]
        [DisplayName("Bezeichnung-Hintergrundfarbe")]
        [Category("Darstellung")]
        [Description("Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
        [PropertyEditor("SelectColorTemplate")]
        public System.Windows.Media.Brush LabelBackground {
            get {
                return _LabelBackground;
            }
            set {
                _LabelBackground = value;
                Changed("LabelBackground");
            }
        }

        [DisplayName("Breite")]
        [Category("Darstellung")]
        [Description("Legt die Breite des Feldes fest. Diese hat nur Auswirkung, wenn die horizontale Ausrichtung nicht auf \"gestreckt\" eingestellt ist.")]
        [DefaultValue(double.NaN)]
        public double Width {
            get {
                return _Width;
            }
            set {
                _Width = value;
                Changed("Width");
            }
        }

        [DisplayName("Horizontale Ausrichtung")]
        [Category("Darstellung")]
        [Description("Geben Sie hier an, wie das Feld ausgerichtet sein soll. \"gestreckt\" ist der Standard.")]
        [DefaultValue(System.Windows.HorizontalAlignment.Stretch)]
        public System.Windows.HorizontalAlignment HorizontalAlignment {
            get {
                return _HorizontalAlignment;
            }
            set {
                _HorizontalAlignment = value;
                Changed("HorizontalAlignment");
            }
        }

        [Browsable(false)]
        public abstract TextboxWithChoosing.ContentModes ContentMode {
            get;
        }

        /// <summary>
        /// Field initializers run before any constructor body, so every new tool starts with NaN
        /// width and Stretch alignment even though these fields are declared after the properties
        /// that use them.
        /// </summary>
        private double _Width = double.NaN;
        private System.Windows.HorizontalAlignment _HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
        [Browsable(false), XmlIgnore]
        public ToolPresentationInfo PresentationInfo => new ToolPresentationInfo(new[] { new ToolBasePropertyDescriptor(this, "Value", () => Value, typeof(string)) });

        [Browsable(false)]
        public override bool SupportsDisplayInTable {
            get;
        } = true;

        [Browsable(false)]
        public override bool SupportsUseInTable {
            get;
        } = true;
    }
}
