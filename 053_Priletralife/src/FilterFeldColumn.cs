/*
 * Describes one dynamic filter-field column for a grid and turns it into a configured GridColumn.
 * A numeric DatenType code drives the derived properties: unbound value type, grouping, width,
 * fixed width, filter mode, editor settings and style. DatenTypeIsLink short-circuits most of
 * these properties, and AlignmentOverride and WidthOverride win wherever they are checked.
 * CreateGridColumn reads all of these properties in one pass. Convert and GetValue turn stored
 * string entries into cell values, falling back to the default value.
 * LoadKontaktMerkmalLinkDisplayText wraps address-book entries so that display texts resolved for
 * link attributes are written back to each entry.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using DevExpress.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.XtraGrid;
using Raldero.Components.Editors;
using Priletra.life.Components;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Attributes;

namespace Priletra.life;

/// <summary>
/// The caller sets the public fields before any derived property is read. An unknown DatenType
/// makes most getters throw NotSupportedException.
/// </summary>
public class FilterFeldColumn
{
    /// <summary>
    /// ID appears in both generated field names, so two columns with the same ID and ColumnType map
    /// to the same grid field.
    /// </summary>
    public int ID;
    /// <summary>
    /// Raw default value. For Ja/Nein a null here makes the check editor three-state and selects
    /// the nullable bool style. GetValue converts it as the last fallback.
    /// </summary>
    public string StandardWert;
    /// <summary>
    /// In GetValue this is preferred over the converted StandardWert when the entry itself converts
    /// to null.
    /// </summary>
    public string StandardWertDisplayText;
    /// <summary>
    /// Supported codes are 1 to 13 and 100; any other code throws in most getters, while Style
    /// falls back to the default style.
    /// </summary>
    public int DatenType;
    /// <summary>
    /// When true, most getters treat the column as left-aligned text of width 200 whatever
    /// DatenType is; Style does not check it.
    /// </summary>
    public bool DatenTypeIsLink;

    /// <summary>
    /// Selects the field-name pattern in FieldName; any value other than Property yields the RefNr_
    /// name.
    /// </summary>
    public DynamicGridColumnTypes ColumnType = DynamicGridColumnTypes.Property;

    /// <summary>
    /// Checked before DatenTypeIsLink in DefaultHeaderAlignment and EditSettings, so it takes
    /// precedence over both.
    /// </summary>
    internal HorizontalAlignment? AlignmentOverride;
    /// <summary>
    /// Replaces every computed width, including link columns and auto-sized columns.
    /// </summary>
    internal int? WidthOverride;
    /// <summary>
    /// Style cache fields filled by the Style getter. Each one is looked up again on later reads
    /// while it is still null.
    /// </summary>
    private Style _defaultColumnStyle;
    private Style _boolColumnStyle;
    private Style _boolNullableColumnStyle;
    private Style _dateColumnStyle;
    private Style _dateTimeColumnStyle;
    private Style _timeColumnStyle;
    private Style _numericColumnStyle;
    private Style _textCenterColumnStyle;
    /// <summary>
    /// Starts true, so a column is shown unless a caller hides it.
    /// </summary>
    private bool _visible = true;

    public string Header { get; set; }
    public string ColumnChooserHeaderCaption { get; set; }
    public string HeaderToolTip { get; set; }

    /// <summary>
    /// Maps the type code to the value type of the unbound grid column. Range types, multi-select
    /// and enum are carried as strings, which matches what Convert produces for them.
    /// </summary>
    public UnboundColumnType UnBoundType
    {
        get
        {
            if (DatenTypeIsLink) return UnboundColumnType.String;
            switch (DatenType)
            {
                case 1://Text
                case 8://dayRange
                case 9://timeRange
                case 10://dateTimeRange
                case 11://dateRange
                case 13://Multi-Select
                    return UnboundColumnType.String;
                case 2://Ja/Nein
                case 12://Boolean
                    return UnboundColumnType.Boolean;
                case 3://Ganzzahl
                    return UnboundColumnType.Integer;
                case 4://Zahl
                    return UnboundColumnType.Decimal;
                case 5://Datum
                case 6://Zeit
                case 7://Datum/Zeit
                    return UnboundColumnType.DateTime;
                case 100: //Enum
                    return UnboundColumnType.String;
                default:
                    throw new NotSupportedException();
            }
        }
    }

    /// <summary>
    /// Only the date and time codes 5, 6 and 7 group by date range; every other code and any link
    /// column uses default grouping.
    /// </summary>
    public ColumnGroupInterval GroupInterval
    {
        get
        {
            if (DatenTypeIsLink) return ColumnGroupInterval.Default;
            switch (DatenType)
            {
                case 1://Text
                case 2://Ja/Nein
                case 3://Ganzzahl
                case 4://Zahl
                case 8://dayRange
                case 9://timeRange
                case 10://dateTimeRange
                case 11://dateRange
                case 12://Boolean
                case 13://Multi-Select
                    return ColumnGroupInterval.Default;
                case 5://Datum
                case 6://Zeit
                case 7://Datum/Zeit
                    return ColumnGroupInterval.DateRange;
                case 100: //Enum
                    return ColumnGroupInterval.Default;
                default:
                    throw new NotSupportedException();
            }
        }
    }

    /// <summary>
    /// CreateGridColumn consults this only when the editor reports Default content alignment.
    /// Numbers are right-aligned; checkboxes, dates and ranges are centered; text, multi-select and
    /// enum are left-aligned.
    /// </summary>
    public HorizontalAlignment DefaultHeaderAlignment
    {
        get
        {
            if(AlignmentOverride.HasValue) return AlignmentOverride.Value;
            if (DatenTypeIsLink) return HorizontalAlignment.Left;
            switch (DatenType)
            {
                case 1://Text
                case 13://Multi-Select
                    return HorizontalAlignment.Left;
                case 2://Ja/Nein
                case 5://Datum
                case 6://Zeit
                case 7://Datum/Zeit
                case 8://dayRange
                case 9://timeRange
                case 10://dateTimeRange
                case 11://dateRange
                case 12://Boolean
                    return HorizontalAlignment.Center;
                case 3://Ganzzahl
                case 4://Zahl
                    return HorizontalAlignment.Right;
                case 100: //Enum
                    return HorizontalAlignment.Left;
                default:
                    throw new NotSupportedException();
            }
        }
    }

    /// <summary>
    /// Example: code 1 gives a 200-pixel column, code 5 gives an auto-sized column (width 0 with
    /// Auto unit), and a WidthOverride of 80 gives 80 whatever the code.
    /// </summary>
    public GridColumnWidth Width
    {
        get
        {
            if (WidthOverride.HasValue) return new GridColumnWidth(WidthOverride.Value);
            if (DatenTypeIsLink) return new GridColumnWidth(200);
            switch (DatenType)
            {
                case 1://Text
                case 8://dayRange
                case 9://timeRange
                case 10://dateTimeRange
                case 11://dateRange
                case 13://Multi-Select
                    return new GridColumnWidth(200);
                case 2://Ja/Nein
                case 3://Ganzzahl
                case 4://Zahl
                case 5://Datum
                case 6://Zeit
                case 7://Datum/Zeit
                case 12://Boolean
                    return new GridColumnWidth(0, GridColumnUnitType.Auto);
                case 100: //Enum
                    return new GridColumnWidth(200);
                default:
                    throw new NotSupportedException();
            }
        }
    }

    /// <summary>
    /// Ja/Nein (2) and Boolean (12) filter by display text; every other code and every link column
    /// filters by value. Unlike most getters, this one does not throw for unknown codes.
    /// </summary>
    public ColumnFilterMode ColumnFilterMode
    {
        get
        {
            if (DatenTypeIsLink || (DatenType != 2 && DatenType != 12)) return ColumnFilterMode.Value;
            return ColumnFilterMode.DisplayText;
        }
    }

    public bool ShowCriteriaInAutoFilterRow
    {
        get
        {
            // && binds tighter than ||, so this reads as link OR (not 2 AND not 12). The two
            // boolean codes therefore hide their criteria in the auto-filter row.
            return DatenTypeIsLink ||
                   DatenType != 2 && //Ja/Nein 
                   DatenType != 12;
        }
    }

    /// <summary>
    /// Checkbox and date/time columns are fixed width, which pairs with their Auto width from
    /// Width; text, numeric, range and enum columns stay resizable.
    /// </summary>
    public bool FixedWidth
    {
        get
        {
            if (DatenTypeIsLink) return false;
            switch (DatenType)
            {
                case 1://Text
                case 3://Ganzzahl
                case 4://Zahl
                case 8://dayRange
                case 9://timeRange
                case 10://dateTimeRange
                case 11://dateRange
                case 13://Multi-Select
                    return false;
                case 2://Ja/Nein
                case 5://Datum
                case 6://Zeit
                case 7://Datum/Zeit
                case 12://Boolean
                    return true;
                case 100: //Enum
                    return false;
                default:
                    throw new NotSupportedException();
            }
        }
    }

    /// <summary>
    /// Builds a new settings object on every read. Precedence is AlignmentOverride, then
    /// DatenTypeIsLink, then the type code, so an override yields a plain text editor for any type.
    /// </summary>
    public BaseEditSettings EditSettings
    {
        get
        {
            if (AlignmentOverride.HasValue)
            {
                var editSettings = new TextEditSettings();
                // Any alignment other than the three listed, Stretch included, maps to Stretch.
                editSettings.HorizontalContentAlignment = AlignmentOverride.Value switch
                {
                    HorizontalAlignment.Left => EditSettingsHorizontalAlignment.Left,
                    HorizontalAlignment.Center => EditSettingsHorizontalAlignment.Center,
                    HorizontalAlignment.Right => EditSettingsHorizontalAlignment.Right,
                    _ => EditSettingsHorizontalAlignment.Stretch
                };
                editSettings.AllowNullInput = true;
                return editSettings;
            }

            if (DatenTypeIsLink)
            {
                var editSettings = new TextEditSettings();
                editSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Left;
                editSettings.AllowNullInput = true;
                return editSettings;
            }

            switch (DatenType)
            {
                case 1://Text
                case 13://Multi-Select
                {
                    var editSettings = new TextEditSettings();
                    editSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Left;
                    editSettings.AllowNullInput = true;
                    return editSettings;
                }

                // The four range codes share the range editor and differ only in StyleSettings;
                // dateRange gets the same full date/time style settings as dateTimeRange.
                case 8://dayRange
                {
                    var editSettings = new DateRangeEditSettings();
                    editSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                    editSettings.AllowNullInput = true;
                    editSettings.StyleSettings = new DateRangeEditDefaultStyleSettings();
                    return editSettings;
                }

                case 9://timeRange
                {
                    var editSettings = new DateRangeEditSettings();
                    editSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                    editSettings.AllowNullInput = true;
                    editSettings.StyleSettings = new DateRangeEditTimeOnlyStyleSettings();
                    return editSettings;
                }

                case 10://dateTimeRange
                {
                    var editSettings = new DateRangeEditSettings();
                    editSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                    editSettings.AllowNullInput = true;
                    editSettings.StyleSettings = new DateRangeEditFullDateTimeStyleSettings();
                    return editSettings;
                }

                case 11://dateRange
                {
                    var editSettings = new DateRangeEditSettings();
                    editSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                    editSettings.AllowNullInput = true;
                    editSettings.StyleSettings = new DateRangeEditFullDateTimeStyleSettings();
                    return editSettings;
                }

                case 2://Ja/Nein
                {   
                    var editSettings = new CheckEditSettings();
                    editSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                    // Without a default, Ja/Nein allows the null third state, so an unset entry
                    // shows as indeterminate. With a default, only true and false can be entered.
                    editSettings.IsThreeState = StandardWert == null;
                    editSettings.AllowNullInput = StandardWert == null;
                    return editSettings;
                }

                case 12://Boolean
                {
                    var editSettings = new CheckEditSettings();
                    editSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                    // Boolean always accepts null input but is not made three-state.
                    editSettings.AllowNullInput = true;
                    return editSettings;
                }

                case 5://Datum
                {
                    var editSettings = new DateEditSettings();
                    editSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                    editSettings.AllowNullInput = true;
                    // Standard .NET format strings in the current culture: d is the short date, t
                    // the short time, and g the short date plus short time.
                    editSettings.DisplayFormat = "{0:d}";
                    editSettings.StyleSettings = new DateEditCalendarStyleSettings();
                    return editSettings;
                }

                case 6://Zeit
                {
                    var editSettings = new DateEditSettings();
                    editSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                    editSettings.AllowNullInput = true;
                    editSettings.DisplayFormat = "{0:t}";
                    editSettings.StyleSettings = new DateEditNavigatorStyleSettings();
                    return editSettings;
                }

                case 7://Datum/Zeit
                {
                    var editSettings = new DateEditSettings();
                    editSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                    editSettings.AllowNullInput = true;
                    editSettings.DisplayFormat = "{0:g}";
                    editSettings.StyleSettings = new DateEditNavigatorWithTimePickerStyleSettings();
                    return editSettings;
                }

                case 3://Ganzzahl
                {
                    var editSettings = new SpinEditSettings();
                    editSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                    editSettings.AllowNullInput = true;
                    // N0 shows grouped integers with no decimals, and N2 uses two decimals. For
                    // example, 1234.5 appears as 1,234.50 under en-US settings.
                    editSettings.DisplayFormat = "{0:N0}";
                    return editSettings;
                }

                case 4://Zahl
                {
                    var editSettings = new SpinEditSettings();
                    editSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                    editSettings.AllowNullInput = true;
                    editSettings.DisplayFormat = "{0:N2}";
                    return editSettings;
                }

                case 100: //Enum
                {
                    var editSettings = new TextEditSettings();
                    editSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Left;
                    editSettings.AllowNullInput = true;
                    return editSettings;
                }

                default:
                    throw new NotSupportedException();
            }
        }
    }

    public Style Style
    {
        get
        {
            // The first lookup is keyed by the GridColumn type, the others by resource name. ??=
            // assigns only while the field is null, so a lookup that yields null or a non-Style
            // result is repeated on the next read.
            _defaultColumnStyle ??= App.FindResource(typeof(GridColumn)) as Style;
            _boolColumnStyle ??= App.FindResource("BoolColumnStyle") as Style;
            _boolNullableColumnStyle ??= App.FindResource("BoolNullableColumnStyle") as Style;
            _dateColumnStyle ??= App.FindResource("DateColumnStyle") as Style;
            _dateTimeColumnStyle ??= App.FindResource("DateTimeColumnStyle") as Style;
            _timeColumnStyle ??= App.FindResource("TimeColumnStyle") as Style;
            _numericColumnStyle ??= App.FindResource("NumericColumnStyle") as Style;
            _textCenterColumnStyle ??= App.FindResource("TextCenterColumnStyle") as Style;


            // This switch ignores DatenTypeIsLink and returns the default style for unknown codes
            // instead of throwing.
            switch (DatenType)
            {
                case 1://Text
                case 13://Multi-Select
                    return _defaultColumnStyle;
                case 8://dayRange
                case 9://timeRange
                case 10://dateTimeRange
                case 11://dateRange
                    return _textCenterColumnStyle;
                case 2://Ja/Nein
                case 12://Boolean
                    // Applies the same null-default rule as the Ja/Nein editor, here to Boolean as
                    // well.
                    return StandardWert == null ? _boolNullableColumnStyle : _boolColumnStyle;
                case 5://Datum
                    return _dateColumnStyle;
                case 6://Zeit
                    return _timeColumnStyle;
                case 7://Datum/Zeit
                    return _dateTimeColumnStyle;
                case 3://Ganzzahl
                    return _numericColumnStyle;
                case 4://Zahl
                    return _numericColumnStyle;
                case 100: //Enum
                    return _defaultColumnStyle;
                default:
                    return _defaultColumnStyle;
            }
        }
    }

    public bool Visible
    {
        get => _visible;
        set => _visible = value;
    }

    /// <summary>
    /// Turns a stored string entry into the cell value for this column's type. Link columns skip
    /// parsing: they return the string unchanged, or false for code 12. This happens before the
    /// null check, so a null link entry stays null unless the code is 12.
    /// </summary>
    public object Convert(string value)
    {
        if (DatenTypeIsLink)
        {
            if (DatenType == 12) return false;
            return value;
        }

        // From here on, every path receives a non-null string. Failed parses return null instead
        // of throwing, which lets GetValue fall back to defaults.
        if (value == null) return null;

        switch (DatenType)
        {
            case 1://Text
                return value;
            case 13://Multi-Select
                // Stored items are separated by semicolons; for example, "a;b;c" becomes "a, b,
                // c".
                return value?.Replace(";", ", ");
            case 8://dayRange
                // The range codes 8, 10 and 11 parse through ZeitraumType and pass false
                // (dayRange) or true (dateTimeRange, dateRange) to its ToString.
                return ZeitraumType.ParseString(value).ToString(false);
            case 9://timeRange
            {
                // The text is built from the Von and Bis bounds in the current short time format.
                // Both missing gives the no-range text; only Bis gives "bis 17:00"; only Von gives
                // "ab 08:00"; both give "08:00 - 17:00".
                var zeitraum = ZeitraumType.ParseString(value);
                if (!zeitraum.Von.HasValue && !zeitraum.Bis.HasValue) return "keine Zeitraumangabe";
                if (!zeitraum.Von.HasValue) return $"bis {zeitraum.Bis!.Value.ToShortTimeString()}";
                if (!zeitraum.Bis.HasValue) return $"ab {zeitraum.Von!.Value.ToShortTimeString()}";
                return $"{zeitraum.Von!.Value.ToShortTimeString()} - {zeitraum.Bis!.Value.ToShortTimeString()}";
            }
            case 10://dateTimeRange
                return ZeitraumType.ParseString(value).ToString(true);
            case 11://dateRange
                return ZeitraumType.ParseString(value).ToString(true);
            case 2://Ja/Nein
                // bool.TryParse accepts only "true" or "false", ignoring case and surrounding
                // whitespace. Anything else becomes null, so GetValue falls back.
                return bool.TryParse(value, out var boolValue) ? boolValue : null;
            case 12://Boolean
                // Any non-blank text counts as true, including "0" or "false"; blank text gives
                // false. This branch never returns null.
                return !string.IsNullOrWhiteSpace(value);
            case 3://Ganzzahl
                return int.TryParse(value, out var intValue) ? intValue : null;
            case 4://Zahl
                // Parsed with en-US rules whatever the user's culture. "1,234.5" gives 1234.5,
                // while "1.234,5" fails and returns null.
                var currencyCulture = CultureInfo.CreateSpecificCulture("en-US");
                return double.TryParse(value, NumberStyles.Number, currencyCulture, out var dbValue) ? dbValue : null;
            case 5://Datum
            case 6://Zeit
            case 7://Datum/Zeit
                // Unlike the number case, DateTime.TryParse here uses the current culture.
                return DateTime.TryParse(value, out var dateValue) ? dateValue : null;
            case 100: //Enum
                return value;
            default:
                throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Example: ID 17 gives FilterFeld_17 for a Property column and RefNr_17 for any other column
    /// type.
    /// </summary>
    public string FieldName
    {
        get
        {
            if (ColumnType != DynamicGridColumnTypes.Property)
                return ReferenceNumberFieldName;
            return PropertyFieldName;
        }
    }

    private string PropertyFieldName => $"FilterFeld_{ID}";
    private string ReferenceNumberFieldName => $"RefNr_{ID}";


    /// <summary>
    /// Adapts an address-book entry to the display-value base type so the attribute loader can fill
    /// it. The attribute id and raw value are copied in once at construction.
    /// </summary>
    private class AdressbuchFilterFeldDataModelWrapper : AttributeDisplayValueBase
    {
        private readonly IAdressbuchFilterFeldDataModel _base;

        public AdressbuchFilterFeldDataModelWrapper(IAdressbuchFilterFeldDataModel base1)
        {
            _base = base1;
            AttributeId = base1.FilterFeldID;
            Value = base1.Eintrag;
        }

        internal override void OnDisplayTextChanged(string value)
        {
            // The base handler runs first; then the text is pushed to the wrapped entry, so it
            // reaches the caller's Werte array and not only this temporary wrapper.
            base.OnDisplayTextChanged(value);
            _base.SetEintragDisplayText(value);
        }
    }

    /// <summary>
    /// Each Werte entry gets its own wrapper, passed with the columns to
    /// MerkmaleManager.LoadAttributeDisplayValues. The wrappers are then dropped, so resolved texts
    /// persist only through SetEintragDisplayText.
    /// </summary>
    internal static void LoadKontaktMerkmalLinkDisplayText(QlDataContext db, FilterFeldColumn[] Merkmale,
        IAdressbuchFilterFeldDataModel[] Werte)
    {
        MerkmaleManager.LoadAttributeDisplayValues(db, Merkmale,
            Werte.Select(x => new AdressbuchFilterFeldDataModelWrapper(x)).ToArray());
    }

    /// <summary>
    /// Fallback chain: the converted entry, else StandardWertDisplayText, else the converted
    /// StandardWert. Example for Ganzzahl: "42" gives 42. If the entry is "abc" and no default
    /// display text is set, a StandardWert of "7" gives 7.
    /// </summary>
    internal object GetValue(string attributeEntryValue)
    {
        return Convert(attributeEntryValue) ?? StandardWertDisplayText ?? Convert(StandardWert);
    }

    /// <summary>
    /// Reads each derived property to build the column, so an unknown type code that throws in a
    /// getter makes this throw too. AutoFilterCriteria starts empty.
    /// </summary>
    internal GridColumn CreateGridColumn()
    {
        var result = new GridColumn
        {
            DataContext = this,
            FieldName = FieldName,
            Header = Header,
            HeaderToolTip = HeaderToolTip,
            ColumnChooserHeaderCaption = ColumnChooserHeaderCaption,
            UnboundType = UnBoundType,
            EditSettings = EditSettings,
            Style = Style,
            FixedWidth = FixedWidth,
            Width = Width,
            ShowCriteriaInAutoFilterRow = ShowCriteriaInAutoFilterRow,
            ColumnFilterMode = ColumnFilterMode,
            GroupInterval = GroupInterval,
            AutoFilterCriteria = null,
            Visible = Visible
        };
        // Header alignment follows the editor's content alignment, and DefaultHeaderAlignment
        // decides only when that alignment is Default. EditSettings is rebuilt for this read, with
        // the same alignment as the instance assigned above.
        result.HorizontalHeaderContentAlignment = EditSettings.HorizontalContentAlignment switch
        {
            EditSettingsHorizontalAlignment.Left => HorizontalAlignment.Left,
            EditSettingsHorizontalAlignment.Center => HorizontalAlignment.Center,
            EditSettingsHorizontalAlignment.Right => HorizontalAlignment.Right,
            EditSettingsHorizontalAlignment.Stretch => HorizontalAlignment.Stretch,
            EditSettingsHorizontalAlignment.Default => DefaultHeaderAlignment,
            _ => throw new ArgumentOutOfRangeException()
        };
        return result;
    }
}
