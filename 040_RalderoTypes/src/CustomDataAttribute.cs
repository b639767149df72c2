namespace Raldero.Types;



/// <summary>
/// Gibt an, das im TSO eine Data Spallate eingeblendet wird
/// </summary>
public class CustomDataAttribute : Attribute
{

    /// <summary>
    /// NaN marks that no width was set, so any NaN check elsewhere must use double.IsNaN, because
    /// NaN never compares equal to itself.
    /// </summary>
    public double Width { get; set; } = double.NaN;

    /// <summary>
    /// Visible (2)|C,Status, Mitarbeiter, Sonstiges 
    /// </summary>
    public string[] Combine { get; set; } = Array.Empty<string>();

    /// <summary>
    /// S = left, E = right, C = Center
    /// </summary>
    public int ALIGNMENT { get; set; } = -1;

    /// <summary>
    /// With this constructor Tool, ColumnValueType and UniqueSelectName stay unset, even though
    /// they are declared non-nullable.
    /// </summary>
    public CustomDataAttribute()
    {

    }

    /// <summary>
    /// The column title is copied once from the tool's NormalizedCaption here; changing Tool
    /// afterwards leaves Titel as it was.
    /// </summary>
    public CustomDataAttribute(IPageConfigurationTool tool) : this()
    {
        Tool = tool;
        Titel = tool.NormalizedCaption;
    }

    /// <summary>
    /// Gibt des Tool an, das für diese Data Spalte eingeschaltet wird
    /// </summary>
    public IPageConfigurationTool Tool { get; set; }

    /// <summary>
    /// Gibt den Titel der Spalte an
    /// </summary>
    public string? Titel { get; set; }

    /// <summary>
    /// Gibt den Namen der dieser Spallate an, wird verwendet. wenn Property = null
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Gibt den TooTip an
    /// </summary>
    public string? ToolTip { get; set; }

    public string? StringFormat { get; set; }

    /// <summary>
    /// Default OnOff
    /// </summary>
    public bool StandartOn { get; set; }

    /// <summary>
    /// Gibt an in welche Kategorie diese Spalte gehört, Leer gehört zur Default Kategorie
    /// </summary>
    public string? Kategorie { get; set; }

    public object? Converter { get; set; }

    public object? ConverterParameter { get; set; }

    public string? SQLField { get; set; }

    public string? SQLFieldTV { get; set; }


    public string[]? JOIN { get; set; }

    public string[]? WHERE { get; set; }

    public Type ColumnValueType { get; set; }

    public string UniqueSelectName { get; set; }

    public int SortOrder { get; set; }

    /// <summary>
    /// Off by default; only columns that set it opt in.
    /// </summary>
    public bool UseStichtag { get; set; } = false;

    /// <summary>
    /// 0 = LnA und Auftragnehmer | 1 = nur LnA | 2 = nur Auftragnehmer
    /// </summary>
    public int ZuständigkeitsArt { get; set; } = 0;

}
