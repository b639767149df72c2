/*
 * Defines the checkbox form element as a ToolBase subclass: it holds a nullable boolean value,
 * toolbox metadata, property-grid attributes and optional colors, and turns itself into a data
 * attribute, a token and a presentation descriptor. Whether null is a legal value depends on two
 * interacting flags, IsThreeState and NotAllowNullValue, and that outcome feeds the Value getter
 * and setter, ValueType and PresentationInfo alike. Apart from Caption, which hands its input to
 * ProcessCaption, each setter stores the (possibly converted) value and then raises Changed with
 * the property's name. Colors left unset fall back to theme brushes or transparent through the
 * Resolved getters.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Core;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.Enumerations;
using Priletra.life.ViewModels;

namespace Priletra.life.Configurator.Tools
{
  /// <summary>
  /// Kontrollkästchenfeld
  /// </summary>
  public class BoolTool : ToolBase, IColorable, ISupportsImportTool, IProvideViewConditionProperty, ISupportsTokenTool
  {
    /// <summary>
    /// Backing store for Value; it can hold null, but the Value getter replaces null with false
    /// whenever neither three-state mode nor NotAllowNullValue is in effect.
    /// </summary>
    private bool? _Value;
    private string _DescriptionText;
    private bool _IsThreeState;
    private SqlFieldDescription[] _SqlMapping;
    private Brush _EditorForeground;

    private Brush _EditorBackground;

    private Brush _EditorBorderBrush;

    private Brush _LabelForeground;

    private Brush _LabelBackground;
    /// <summary>
    /// Holds only what bool.TryParse made of the last DefaultValue assignment, so it is true, false
    /// or null.
    /// </summary>
    private bool? _DefaultValue;

    /// <summary>
    /// Both table flags are fixed at true and kept out of the property grid by Browsable(false).
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override bool SupportsDisplayInTable { get; } = true;

    [System.ComponentModel.Browsable(false)]
    public override bool SupportsUseInTable { get; } = true;

    /// <summary>
    /// NaN is WPF's marker for automatic width and matches the DefaultValue attribute declared on
    /// Width.
    /// </summary>
    private double _Width = double.NaN;
    private HorizontalAlignment _HorizontalAlignment = HorizontalAlignment.Stretch;

    public BoolTool()
    {
      // Starts with one field description of type Bit tied to Value; the SqlMapping setter can
      // replace the whole array later.
      _SqlMapping = new[]
      {
        new SqlFieldDescription(SqlDbType.Bit, "", "", "Value")
      };
    }

    #region Properties und Methoden von Tool

    public override DateTime _CreationTime { get { return DateTime.Parse("2016-07-11"); } }

    public override string _Description { get { return "Ein Standard-Kontrollkästchen, um Ja/Nein-Werte darzustellen."; } }

    public override string _Name { get { return "JaNeinFeld"; } }

    public override string _TypeName { get { return nameof(BoolTool); } }

    public override string ToolboxName { get { return "Kontrollkästchen"; } }


    /// <summary>
    /// The tooltip reuses _Description, so changing that text changes both.
    /// </summary>
    public override string ToolboxToolTip { get { return _Description; } }

    public override string ToolboxGroupName { get { return "Eingabe"; } }

    [System.ComponentModel.DisplayName("Bezeichnung")]
    [System.ComponentModel.Category("Allgemein")]
    [System.ComponentModel.Description("Die Bezeichnung zeigt an, welche Daten in diesem Feld eingegeben werden sollen. Der Benutzer sollte daran erkennen können, welche Eingabe erwartet wird.")]
    public override string Caption
    {
      get
      {
        return _Caption;
      }
      set
      {
        // Storage goes through ProcessCaption rather than a direct assignment; the getter reads
        // _Caption back.
        ProcessCaption(value);
      }
    }

    [System.ComponentModel.Category("Daten")]
    [System.ComponentModel.DisplayName("Aktueller Wert")]
    [System.ComponentModel.Description("Enthält den aktuellen boolischen Wert in diesem Feld.")]
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.TypeConverter(typeof(bool?))]
    [PropertyEditor("BooleanTemplate")]
    [System.ComponentModel.MergableProperty(false)]
    public override object Value
    {
      get
      {
        // Resolve the Default... wird hier als DefaultValue gehandelt, sonst werden die leeren Felder immer als "Geändert" angesehen.
        if (!NotAllowNullValue && !IsThreeState)
        {
          // Example: with IsThreeState and NotAllowNullValue both false, a null _Value is stored
          // as false on the first read; with NotAllowNullValue true, or three-state on, null is
          // returned unchanged. The getter writes the field without raising Changed.
          if (!_Value.HasValue)
            _Value = false;
        }

        return _Value;
      }
      set
      {
        // In three-state mode the value must be a boxed bool or null, or the cast throws;
        // otherwise null becomes false and any non-bool fails the unboxing. Changed fires on every
        // assignment, even if the value is the same.
        _Value = IsThreeState ? (bool?)value : (bool)(value ?? false);
        Changed(nameof(Value));
      }
    }

    /// <summary>
    /// Reports bool? only while three-state is in effect, so toggling IsThreeState or
    /// NotAllowNullValue changes the type consumers see.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.Xml.Serialization.XmlIgnore]
    public override Type ValueType => IsThreeState ? typeof(bool?) : typeof(bool);

    [System.ComponentModel.DisplayName("Beschreibungstext")]
    [System.ComponentModel.Category("Allgemein")]
    [System.ComponentModel.Description("Der Text wird rechts neben dem Kontrollkästchen angezeigt.")]
    [PropertyEditor("MemoTemplate")]
    public string DescriptionText { get { return _DescriptionText; } set { _DescriptionText = value; Changed(nameof(DescriptionText)); } }

    [System.ComponentModel.DisplayName("Kann '-' anzeigen")]
    [System.ComponentModel.Category("Allgemein")]
    [System.ComponentModel.Description("Wenn aktiviert, können 3 Zustände angezeigt werden: Ja/Nein/Unbekannt. Wenn aktiviert, kann \"Pflichtfeld\" nicht aktiviert sein.")]
    public bool IsThreeState
    {
      // The stored flag is kept even while NotAllowNullValue overrides it, so clearing
      // NotAllowNullValue later brings three-state behaviour back without setting this property
      // again.
      get { return _IsThreeState && !NotAllowNullValue; }
      set
      {
        _IsThreeState = value;
        Changed(nameof(IsThreeState));

        if (_IsThreeState && !NotAllowNullValue)
          NotAllowNullValue = false;
      }
    }

    /// <summary>
    /// Ermittelt auf welches SQL-Feld dieses Formularelement im Formular verweist. Dieses Feld ist z.B. wichtig,
    /// um Daten in Tabellen zu suchen.
    /// </summary>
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

    public override Tuple<DataTemplate, DataTemplate> Icon { get { return Enumerations.Listings.Icons["BoolTool"]; } }
    #endregion

    #region Properties von IColorable
    /// <summary>
    /// Each Resolved getter passes the chosen brush through ThemedColorConverter and falls back
    /// when the result is null: foreground and border to theme brushes from App.GetBrush,
    /// backgrounds to Transparent.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public Brush EditorForegroundResolved { get { return Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorForeground) ?? (App.GetBrush("Theme.Foreground", true)); } }

    [System.ComponentModel.Browsable(false)]
    public Brush EditorBackgroundResolved { get { return Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorBackground) ?? Brushes.Transparent; } }
    
    [System.ComponentModel.Browsable(false)]
    public Brush EditorBorderBrushResolved { get { return Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(EditorBorderBrush) ?? (App.GetBrush("Theme.Border", true)); } }
    
    [System.ComponentModel.Browsable(false)]
    public Brush LabelForegroundResolved { get { return Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(LabelForeground) ?? (App.GetBrush("QlGrayDark", true)); } }
    
    [System.ComponentModel.Browsable(false)]
    public Brush LabelBackgroundResolved { get { return Priletra.life.Classes.ValueConverter.ThemedColorConverter.Convert(LabelBackground) ?? Brushes.Transparent; } }


    [System.ComponentModel.DisplayName("Editor-Schriftfarbe")]
    [System.ComponentModel.Category("Darstellung")]
    [System.ComponentModel.Description("Legt die Textfarbe des Textes neben dem Kontrollfeld fest.")]
    [PropertyEditor("SelectColorTemplate")]
    public Brush EditorForeground { get { return _EditorForeground; } set { _EditorForeground = value; Changed(nameof(EditorForeground)); } }

    [System.ComponentModel.DisplayName("Editor-Hintergrundfarbe")]
    [System.ComponentModel.Category("Darstellung")]
    [System.ComponentModel.Description("Legt die Hintergrundfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
    [PropertyEditor("SelectColorTemplate")]
    public Brush EditorBackground { get { return _EditorBackground; } set { _EditorBackground = value; Changed(nameof(EditorBackground)); } }

    [System.ComponentModel.DisplayName("Editor-Rahmenfarbe")]
    [System.ComponentModel.Category("Darstellung")]
    [System.ComponentModel.Description("Legt die Rahmenfarbe des Eingabefeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
    [PropertyEditor("SelectColorTemplate")]
    public Brush EditorBorderBrush { get { return _EditorBorderBrush; } set { _EditorBorderBrush = value; Changed(nameof(EditorBorderBrush)); } }
    
    [System.ComponentModel.DisplayName("Bezeichnung-Schriftfarbe")]
    [System.ComponentModel.Category("Darstellung")]
    [System.ComponentModel.Description("Legt die Textfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
    [PropertyEditor("SelectColorTemplate")]
    public Brush LabelForeground { get { return _LabelForeground; } set { _LabelForeground = value; Changed(nameof(LabelForeground)); } }

    /// <summary>
    /// Browsable(false) keeps this out of the property grid despite its display attributes, so it
    /// can only be set from code.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.DisplayName("Bezeichnung-Hintergrundfarbe")]
    [System.ComponentModel.Category("Darstellung")]
    [System.ComponentModel.Description("Legt die Hintergrundfarbe des Bezeichnungsfeldes fest. Farbangaben müssen immer für das helle Design ausgelegt sein.")]
    [PropertyEditor("SelectColorTemplate")]
    public Brush LabelBackground { get { return _LabelBackground; } set { _LabelBackground = value; Changed(nameof(LabelBackground)); } }

    #endregion

    /// <summary>
    /// The setter goes through ToString and bool.TryParse, which accepts true or false in any
    /// letter case: a boxed true gives "True" and stores true, while null, "ja" or "1" all store
    /// null.
    /// </summary>
    [System.ComponentModel.Category("Daten")]
    [System.ComponentModel.DisplayName("Standardwert")]
    [System.ComponentModel.Description("Enthält den Standardwert dieses Feldes. Der Standardwert wird bei neuen Einträgen automatisch als Wert eingetragen.")]
    [System.ComponentModel.TypeConverter(typeof(bool?))]
    [PropertyEditor("BooleanTemplate")]
    public override object DefaultValue { get { return _DefaultValue; } set { _DefaultValue = bool.TryParse(value?.ToString(), out bool res) ? res : null; Changed(nameof(DefaultValue)); } }

    /// <summary>
    /// Breite des Feldes
    /// </summary>
    [System.ComponentModel.DisplayName("Breite")]
    [System.ComponentModel.Category("Darstellung")]
    [System.ComponentModel.Description("Legt die Breite des Feldes fest. Diese hat nur Auswirkung, wenn die horizontale Ausrichtung nicht auf \"gestreckt\" eingestellt ist.")]
    [System.ComponentModel.DefaultValue(double.NaN)]
    public double Width { get { return _Width; } set { _Width = value; Changed(nameof(Width)); } }

    /// <summary>
    /// Defaults to Stretch; the setter does no validation and raises Changed even when the value
    /// does not change.
    /// </summary>
    [System.ComponentModel.DisplayName("Horizontale Ausrichtung")]
    [System.ComponentModel.Category("Darstellung")]
    [System.ComponentModel.Description("Geben Sie hier an, wie das Feld ausgerichtet sein soll. \"gestreckt\" ist der Standard.")]
    [System.ComponentModel.DefaultValue(HorizontalAlignment.Stretch)]
    [PropertyEditor("AllowedToolValuesEnumTemplate")]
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
    /// Builds a query attribute for this field: with tablename "Person" and field "Aktiv",
    /// UniqueSelectName becomes "Person#Aktiv" and SQLField "Person.Aktiv". ColumnValueType is
    /// always bool?, whatever IsThreeState says, UseStichtag is always true, and Joins is passed
    /// straight to JOIN.
    /// </summary>
    internal override CustomDataAttribute GetCustomDataAttribute(string toolname, string tablename, string field, string[] Joins, string Kategorie)
    {
      CustomDataAttribute dataAttribute = new(this)
      {
        Name = toolname,
        UseStichtag = true,
        Titel = NormalizedCaption,
        Kategorie = Kategorie,
        UniqueSelectName = $"{tablename}#{field}",
        SQLField = $"{tablename}.{field}",
        ColumnValueType = typeof(bool?),
        JOIN = Joins
      };

      return dataAttribute;
    }

    public override ToolBase CreateInstance(string FieldName, IContainerTool Parent)
    {
      // Caption is assigned through its property, so the field name goes through ProcessCaption
      // like any typed caption; every other setting starts at its default, including a fresh
      // SqlMapping from the constructor.
      return new BoolTool() { FieldName = FieldName, Caption = FieldName, Parent = Parent };
    }

    /// <summary>
    /// Reads Value through its getter, so in two-state mode without NotAllowNullValue a null
    /// reaches the token as false rather than null.
    /// </summary>
    public DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer) => this.createToken<BoolToken>(new BoolToken((bool?)Value));

    /// <summary>
    /// A new descriptor is built on each read; its lambda reads Value live, while the declared type
    /// is fixed from IsThreeState at that moment.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
    public ToolPresentationInfo PresentationInfo => new(new ToolBasePropertyDescriptor(this, nameof(Value), () => this.Value, IsThreeState ? typeof(bool?) : typeof(bool)));
  }
}
