using System;
using System.Windows.Data;
using Priletra.life.Configurator.Tools;

namespace Priletra.life;

/// <summary>
///     Represents the data class of generated items.
/// </summary>
public class CustomDataAttribute : Attribute
{
    /// <summary>
    ///     Initializes a new instance of CustomData
    /// </summary>
    public CustomDataAttribute()
    {
    }

    /// <summary>
    ///     Initializes a new instance of CustomData
    /// </summary>
    public CustomDataAttribute(ToolBase tool) : this()
    {
        // The tool's NormalizedCaption becomes the default title; the parameterless constructor
        // leaves Tool unset.
        Tool = tool;
        Titel = tool.NormalizedCaption;
    }

    /// <summary>
    ///     identifiziert nach welchem Bereich der code generieren soll
    /// </summary>
    public ToolBase Tool { get; set; }

    public string? Titel { get; set; }

    public string? Name { get; set; }
    public string? ToolTip { get; set; }
    public string? StringFormat { get; set; }
    public bool StandartOn { get; set; }
    public string? Kategorie { get; set; }

    /// <summary>
    ///     Width of the column.
    /// </summary>
    public double Width { get; set; } = double.NaN;

    public IValueConverter? Converter { get; set; }
    public object? ConverterParameter { get; set; }

    /// <summary>
    ///     the Field for the sql table.
    /// </summary>
    public string? SQLField { get; set; }

    /// <summary>
    ///     the Field for the sql table to filter in the treeview.
    /// </summary>
    public string? SQLFieldTV { get; set; }

    /// <summary>
    ///     the Join to the Sql Table.
    /// </summary>
    public string[]? JOIN { get; set; }

    public string[]? WHERE { get; set; }

    /// <summary>
    /// Starts as an empty array, not null, unlike JOIN and WHERE.
    /// </summary>
    public string[]? Combine { get; set; } = Array.Empty<string>();

    ///<summary>
    /// the Property Type for the sql table.
    /// </summary>
    public Type? ColumnValueType { get; set; }

    public string? UniqueSelectName { get; set; }

    /// <summary>
    ///     Represents the sort index of the column.
    /// </summary>
    public int SortOrder { get; set; }

    /// <summary>
    ///     Is the chosen stichtag to displayed
    /// </summary>
    public bool UseStichtag { get; set; }

    /// <summary>
    ///     welche Zuständigkeitsart für diese Spalte zu laden ist
    /// </summary>
    public int ZuständigkeitsArt { get; set; }

    /// <summary>
    /// -1 marks no alignment chosen.
    /// </summary>
    public int ALIGNMENT { get; set; } = -1;
}
