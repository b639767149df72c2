/*
 * Describes one selectable grid/report column that is bound by reflection to a property of the row
 * data, merging the property's CustomDataAttribute with user settings such as checked state,
 * title, width, sort and position. Derived values like width, column type, alignment, edit mask
 * and lookup items fall back from attribute settings to defaults chosen by PropertyType. SortIndex
 * carries both sort direction (its sign) and sort position (its magnitude minus one), and zero
 * means unsorted. Checking a column calls back into the owning page to reload data or rebuild
 * fields, while IsSet, GetValue and SetValue reach row values through TeilnehmerListen's static
 * PropertyGet and PropertySet with the stored Parameter array.
 */
using DevExpress.Data;
using DevExpress.Export.Xl;
using DevExpress.Xpf.Grid;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.Resources;
using Raldero.Components.UI;
using Raldero.Types;
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace Priletra.life;

public class TeilnehmerListenPropertyCheck : ViewModelBase, ITnListeProperty
{
    /// <summary>
    ///     Mit welchem Property der TnListDaten-Klasse ist dieses Objekt verbunden.
    /// </summary>
    private readonly PropertyInfo Propertyinfo;

    /// <summary>
    /// Owning page, used only by IsCheckedChanged; a null page simply disables the reload callback.
    /// </summary>
    private readonly TeilnehmerListen Page;

    /// <summary>
    /// Backing store shared by Pos and Position: Pos exposes the raw nullable value, while Position
    /// reads an unset value as 1000.
    /// </summary>
    private int? _pos;

    /// <summary>
    /// Encodes sorting: 0 means unsorted, +n ascending and -n descending, with sort position n-1;
    /// e.g. -3 reads as Descending with SortValue 2.
    /// </summary>
    public int SortIndex;

    /// <summary>
    /// Extra arguments passed to PropertyGet and PropertySet and joined into FullPropertyName when
    /// ParameterIndex is null.
    /// </summary>
    public object[]? Parameter;

    /// <summary>
    /// When set, it takes precedence over Parameter in FullPropertyName and
    /// UniqueSelectedNameWithIndex.
    /// </summary>
    public int? ParameterIndex;

    /// <summary>Position, in der die Spalte angezeigt wird.</summary>
    internal int? Pos
    {
        get => _pos;
        set
        {
            _pos = value;
            // Raises "Position" rather than "Pos", so bindings on the public Position property
            // refresh either way.
            Changed("Position");
        }
    }

    /// <summary>
    /// Looks for the attribute on the property itself without inherited ones; if none exists,
    /// FirstOrDefault yields null and Attribute stays null.
    /// </summary>
    public TeilnehmerListenPropertyCheck(TeilnehmerListen Page, PropertyInfo Propertyinfo)
        : this(Page, Propertyinfo, (CustomDataAttribute)Propertyinfo.GetCustomAttributes(typeof(CustomDataAttribute), false).FirstOrDefault())
    {
    }

    /// <summary>
    /// When false, changing IsChecked only stores the value and does not call RefreshData or
    /// BuildFields on the page.
    /// </summary>
    public bool IsCheckedReload = true;

    /// <summary>
    ///     TeilnehmerListenPropertyCheck
    /// </summary>
    /// <param name="Page">Welche Page besitzt diese Teilnehmerliste?</param>
    /// <param name="Propertyinfo">Welches Property ist gemeint?</param>
    /// <param name="at">Welches Attribut besitzt dieses Property.</param>
    public TeilnehmerListenPropertyCheck(TeilnehmerListen Page, PropertyInfo Propertyinfo, CustomDataAttribute at)
    {
        this.Page = Page;
        this.Propertyinfo = Propertyinfo;
        Attribute = at;
    }

    /// <summary>
    ///     Speicher einen Feldnamen einer Abfrage.
    /// </summary>
    public string? CustomPageFieldName { get; set; }

    /// <summary>Position, in der die Spalte angezeigt wird.</summary>
    public Int32 Position
    {
        get => _pos ?? 1000;
        set
        {
            _pos = value;
            Changed("Position");
        }
    }

    /// <summary>
    /// Style, der für diese Spalte gesetzt wird. Default ist "ColumnHeader". <br />
    /// </summary>
    public System.Windows.Style? Style { get; set; }

    /// <summary>Spaltenindex</summary>
    public int SortValue
    {
        // Drops the sign to get the zero-based position; e.g. SortIndex 3 or -3 gives 2, and
        // unsorted (0) gives -1.
        get => Math.Abs(SortIndex) - 1;
        set
        {
            // Keeps the current direction; because None is not Ascending, setting SortValue on an
            // unsorted column takes the else branch, so value 2 yields SortIndex -3 and the column
            // becomes descending.
            if (SortOrder == ColumnSortOrder.Ascending)
            {
                SortIndex = value + 1;
            }
            else
            {
                SortIndex = -value - 1;
            }

            Changed("SortValue");
        }
    }

    /// <summary>Sortierreihenfolge. </summary>
    public ColumnSortOrder SortOrder
    {
        get
        {
            if (SortIndex < 0)
            {
                return ColumnSortOrder.Descending;
            }

            if (SortIndex == 0)
            {
                return ColumnSortOrder.None;
            }

            return ColumnSortOrder.Ascending;
        }
        set
        {
            switch (value)
            {
                case ColumnSortOrder.Descending:
                    // Math.Max keeps the magnitude at least 1 so that leaving None actually sorts:
                    // SortIndex 0 becomes -1 (position 0), while SortIndex 4 becomes -4 and keeps
                    // position 3.
                    SortIndex = -Math.Max(1, Math.Abs(SortIndex));
                    break;
                case ColumnSortOrder.None:
                    SortIndex = 0;
                    break;
                case ColumnSortOrder.Ascending:
                    SortIndex = Math.Max(1, Math.Abs(SortIndex));
                    break;
            }
            Changed("SortOrder");
        }
    }

    /// <summary>
    /// Null, NaN or infinity mean "not resolved yet"; Breite then fills in a default and caches it
    /// here.
    /// </summary>
    internal double? Width;

    /// <summary>Breite der Spalte. Standardwert abhängig von Datentyp.</summary>
    public Double Breite
    {
        get
        {
            // The default is resolved once on first read and stored in Width, so later reads
            // return the cached value instead of re-evaluating the attribute.
            if (Width is null || double.IsNaN(Width.Value) || double.IsInfinity(Width.Value))
            {
                // An explicit attribute width wins; otherwise bool columns get 50, dates 100, the
                // row-number column 50, and every other type 150.
                if (Attribute.Width is not double.NaN
                    && !double.IsNaN(Attribute.Width))
                {
                    Width = Attribute.Width;
                }
                else if (PropertyType == typeof(Boolean) || PropertyType == typeof(bool?))
                {
                    Width = 50;
                }
                else if (PropertyType == typeof(DateTime) || PropertyType == typeof(DateTime?))
                {
                    Width = 100;
                }
                else if (PropertyType == typeof(TnListDaten))
                {
                    Width = 50;
                }
                else
                {
                    Width = 150;
                }
            }
            return Width.Value;
        }
        set
        {
            // Clamps to at least 30 (e.g. 12 becomes 30) and notifies ColumnWidth as well, because
            // that value is rebuilt from Breite.
            Width = Math.Max(value, 30);
            Changed(nameof(Breite));
            Changed(nameof(ColumnWidth));
        }
    }

    private GridColumnWidth? _ColumnWidth;

    public GridColumnWidth? ColumnWidth
    {
        get
        {
            // Rebuilds the cached GridColumnWidth whenever it no longer matches Breite, so the
            // grid width follows width changes, including clamping.
            if (_ColumnWidth is null || _ColumnWidth.Value != (GridColumnWidth)Breite)
            {
                _ColumnWidth = new GridColumnWidth(Breite);
            }

            return _ColumnWidth;
        }
        set
        {
            _ColumnWidth = value;
            if (_ColumnWidth is not null)
            {
                // Routing through Breite applies the 30 minimum and raises both notifications;
                // assigning null leaves Breite as it is, and the next read rebuilds the value from
                // Breite.
                Breite = _ColumnWidth.Value.Value;
            }
        }
    }

    /// <summary>Name der Spalte. Meist ist es der Titel des Attributes.</summary>
    public string Name => ((Attribute?.Tool is not null) ? Attribute?.Titel : Attribute?.Name) ?? Propertyinfo.Name;

    /// <summary>Titel der Spalte.</summary>
    public string Titel
    {
        // A user-set title counts only if it is non-empty; after that comes the attribute title,
        // and finally Name.
        get => NullIfEmpty(GetValue<string>()) ?? Attribute?.Titel ?? Name;
        set => SetValue(value);
    }

    /// <summary>
    /// Only null and "" become null; a title consisting of whitespace is kept as-is.
    /// </summary>
    private string NullIfEmpty(string Text)
    {
        if (!string.IsNullOrEmpty(Text))
        {
            return Text;
        }

        return null;
    }

    /// <summary>Tooltip zur Anzeige im Export-Modus.</summary>
    public string Tooltip
    {
        // Unlike Titel, an empty user tooltip is returned as-is and does not fall back to the
        // attribute tooltip.
        get => GetValue<string>() ?? Attribute?.ToolTip;
        set => SetValue(value);
    }

    /// <summary>Name der C#-Property.</summary>
    public string PropertyName => Propertyinfo.Name;

    /// <summary>Der Name der Property, wie er im dem ListLabel-Journal verwendet wird.</summary>
    public string FullPropertyName
    {
        get
        {
            // The checks run in order: the row-number column is always "RowNumber", tool columns
            // use CustomToolFieldName, then ParameterIndex, then Parameter; e.g. property Note
            // with ParameterIndex 5 gives "Note_5", and with Parameter {2, "A"} gives "Note_2_A".
            if (PropertyType == typeof(TnListDaten))
            {
                return "RowNumber";
            }

            if (Attribute.Tool is not null)
            {
                return CustomToolFieldName;
            }

            if (ParameterIndex is not null)
            {
                return Propertyinfo.Name + "_" + ParameterIndex;
            }

            if (Parameter is not null && Parameter.Any())
            {
                return Propertyinfo.Name + "_" + string.Join("_", Parameter);
            }

            return Propertyinfo.Name;
        }
    }

    /// <summary>
    /// With neither ParameterIndex nor Parameter set, the name ends with the separator alone.
    /// </summary>
    public string UniqueSelectedNameWithIndex => Propertyinfo.Name + "_" + (ParameterIndex is not null ? (object)ParameterIndex : string.Join("_", Parameter ?? Array.Empty<object>()))?.ToString();

    /// <summary>
    /// Read by IsCheckedChanged to choose between reloading data and only rebuilding fields.
    /// </summary>
    private bool _IsLoaded;

    public bool IsLoaded
    {
        get => _IsLoaded;
        set => _IsLoaded = value;
    }

    /// <summary>Ist die Spalte für den Report vorgesehen?</summary>
    public bool IsChecked
    {
        get => GetValue<bool>();
        set => SetValue(value, IsCheckedChanged);
    }

    /// <summary>
    /// Runs as the SetValue callback after IsChecked changes. Checking a column that is not loaded
    /// yet calls RefreshData(1000, true); unchecking, or checking an already loaded column, only
    /// calls BuildFields on Page.Teilnehmer.
    /// </summary>
    private void IsCheckedChanged()
    {
        if ((Page is not null) && IsCheckedReload)
        {
            if (IsChecked && !IsLoaded)
            {
                Page.RefreshData(1000, true);
            }
            else
            {
                Page.Teilnehmer.BuildFields();
            }
        }
    }

    /// <summary>Soll beim Laden von Daten der Stichtag verwendet werden?</summary>
    public bool UseStichtag
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>Kategorie der Spalte.</summary>
    public string Kategorie => Attribute.Kategorie;

    /// <summary>Spalte zu Kategorie aufgeklappt?.</summary>
    public bool IsExpanded
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    /// Converts Alignment into the integer value of the matching export alignment, with Stretch
    /// mapped to Justify and anything else to General.
    /// </summary>
    public int AlignmentInt => Alignment switch
    {
        HorizontalAlignment.Left => (int)XlHorizontalAlignment.Left,
        HorizontalAlignment.Center => (int)XlHorizontalAlignment.Center,
        HorizontalAlignment.Right => (int)XlHorizontalAlignment.Right,
        HorizontalAlignment.Stretch => (int)XlHorizontalAlignment.Justify,
        _ => (int)XlHorizontalAlignment.General
    };

    public bool IsIndexProperty => TeilnehmerListen.GetIsIndexProperty(Propertyinfo);


    /// <summary>
    /// Null when the two-argument constructor finds no CustomDataAttribute on the property.
    /// </summary>
    public CustomDataAttribute Attribute { get; }

    /// <summary>
    /// The attribute's ColumnValueType overrides the declared property type, and every type-based
    /// default in this class uses this result.
    /// </summary>
    public Type PropertyType => Attribute?.ColumnValueType ?? Propertyinfo.PropertyType;

    public UnboundColumnType ColumnType
    {
        get
        {
            // Checks run from top to bottom: strings, booleans, integers, floating and decimal
            // types, dates, then the row-number type; enum types map to Object, and any other type
            // falls back to String.
            if (PropertyType == typeof(String))
            {
                return UnboundColumnType.String;
            }

            if (PropertyType == typeof(bool) || PropertyType == typeof(bool?))
            {
                return UnboundColumnType.Boolean;
            }

            if (PropertyType == typeof(short) || PropertyType == typeof(short?)
                || PropertyType == typeof(int) || PropertyType == typeof(int?)
                || PropertyType == typeof(long) || PropertyType == typeof(long?))
            {
                if (Attribute.ColumnValueType?.IsEnum is true)
                {
                    return UnboundColumnType.Object;
                }

                return UnboundColumnType.Integer;
            }

            if (PropertyType == typeof(float) || PropertyType == typeof(float?)
                || PropertyType == typeof(double) || PropertyType == typeof(double?)
                || PropertyType == typeof(decimal) || PropertyType == typeof(decimal?))
            {
                return UnboundColumnType.Decimal;
            }

            if (PropertyType == typeof(DateTime) || PropertyType == typeof(DateTime?))
            {
                return UnboundColumnType.DateTime;
            }

            if (PropertyType == typeof(TnListDaten))
            {
                return UnboundColumnType.Integer;
            }

            if (Attribute.ColumnValueType?.IsEnum == true
                || PropertyType?.IsEnum == true)
            {
                return UnboundColumnType.Object;
            }

            return UnboundColumnType.String;
        }
    }

    /// <summary>
    /// Uses "d" when the attribute has no StringFormat.
    /// </summary>
    public string Mask => ConvertStringFormatToMask(Attribute.StringFormat, "d");

    private string ConvertStringFormatToMask(string stringFormat, string defaultValue)
    {
        // Expects the form "{0:...}" and removes the first three characters and the last one, so
        // "{0:dd.MM.yyyy}" becomes "dd.MM.yyyy".
        return stringFormat?[3..(stringFormat.Length - 1)] ?? defaultValue;
    }

    private object? _ItemsSource;

    /// <summary>
    /// Built once from the attribute's ColumnValueType on first read and then returned from the
    /// cache.
    /// </summary>
    public object? ItemsSource => _ItemsSource ??= EnumFunctions.GetIntDict(Attribute.ColumnValueType);

    public HorizontalAlignment Alignment
    {
        get
        {
            // -1 means no explicit alignment; any other value is cast directly to
            // HorizontalAlignment.
            if (Attribute.ALIGNMENT != -1)
            {
                return (HorizontalAlignment)Attribute.ALIGNMENT;
            }

            // Enum columns are centred before the type lists are consulted; after that strings go
            // left, the centre-list types go centre, numbers go right, and everything else goes
            // left.
            if (Attribute.ColumnValueType?.IsEnum == true
                || PropertyType?.IsEnum == true)
            {
                return HorizontalAlignment.Center;
            }

            if (HorizontalLeftTypes.Contains(PropertyType))
            {
                return HorizontalAlignment.Left;
            }

            if (HorizontalCenterTypes.Contains(PropertyType))
            {
                return HorizontalAlignment.Center;
            }

            if (HorizontalRightTypes.Contains(PropertyType))
            {
                return HorizontalAlignment.Right;
            }

            return HorizontalAlignment.Left;
        }
    }

    /// <summary>
    /// A property without a setter makes the column read-only.
    /// </summary>
    public bool IsReadOnly => !Propertyinfo.CanWrite;

    private static readonly Type[] HorizontalCenterTypes = { // Gilt auch für Enum-Typen
        typeof(Boolean),
        typeof(Boolean?),
        typeof(DateTime),
        typeof(DateTime?),
        typeof(DateOnly),
        typeof(DateOnly?),
        typeof(TimeOnly),
        typeof(TimeOnly?),
        typeof(ZeitraumType)
    };

    private static readonly Type[] HorizontalRightTypes = {
        typeof(Int16),
        typeof(Int16?),
        typeof(int),
        typeof(int?),
        typeof(Int64),
        typeof(Int64?),
        typeof(Single),
        typeof(Single?),
        typeof(Double),
        typeof(Double?),
        typeof(decimal),
        typeof(decimal?)
    };

    private static readonly Type[] HorizontalLeftTypes = {
        typeof(string)
    };

    public string? CustomToolFieldName { get; set; }

    /// <summary>
    ///     Gibt an, ob der gegebene Wert für diese Eigenschaft gesetzt ist.
    /// </summary>
    public bool IsSet(object PartialLoadedData)
    {
        // A value counts as set when PropertyGet, called with this column's Parameter, returns
        // non-null.
        return TeilnehmerListen.PropertyGet(PartialLoadedData, Propertyinfo, Parameter) is not null;
    }

    /// <summary>
    ///     Liefert den gewünschten Daten-Wert aus.
    /// </summary>
    public object? GetValue(TnListDaten t)
    {
        return TeilnehmerListen.PropertyGet(t, Propertyinfo, Parameter);
    }

    /// <summary>
    ///     Setzt den Wert eines Parameters.
    /// </summary>
    public void SetValue(ITnListDaten Tn, object value, params object[] AdditionalParameters)
    {
        // If the attribute's Converter implements IValueConverter, the value is converted to the
        // declared property type (not PropertyType) using ConverterParameter and the current
        // culture before it is written.
        var ValueConverter = Attribute.Converter as IValueConverter;
        if (ValueConverter is not null)
        {
            // Parameter comes first and AdditionalParameters are appended; e.g. Parameter {2} with
            // additional "x" passes {2, "x"}.
            TeilnehmerListen.PropertySet(Tn, Propertyinfo, (Parameter ?? Array.Empty<object>()).Concat(AdditionalParameters), ValueConverter.Convert(value, Propertyinfo.PropertyType, Attribute.ConverterParameter, System.Globalization.CultureInfo.CurrentCulture), null);
        }
        else
        {
            TeilnehmerListen.PropertySet(Tn, Propertyinfo, (Parameter ?? Array.Empty<object>()).Concat(AdditionalParameters), value, null);
        }
    }

    public override string ToString()
    {
        // Produces text such as "Name (System.String)", using PropertyType and therefore any
        // attribute override.
        return $"{PropertyName} ({PropertyType})";
    }

    protected override bool ChangeTrackingEnabled => false;
}
