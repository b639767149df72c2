/*
 * Bundles the design provider, database structure and output options that converters and jobs
 * share. The constructor stores the given references without null checks. AllowCaching and Timeout
 * stay mutable. ConvertToLlProjectJob reads Timeout only when it is constructed, so the value at
 * that moment is what counts.
 */
using System;
using System.ComponentModel;
using evrilix.Reporting.AdhocDesign.Designs;
using evrilix.Reporting.AdhocDesign.ObjectModel;

namespace evrilix.Reporting.AdhocDesign.Converter;

[Browsable(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ProjectConverterContext
{
    private readonly IAdhocDesignProvider _designProvider;
    private readonly DbStructure _dbStructure;
    private readonly ProjectConverterOutputOptions _options;

    public IAdhocDesignProvider DesignProvider => this._designProvider;

    public DbStructure DbStructure => this._dbStructure;

    public ProjectConverterOutputOptions OutputOptions => this._options;

    public bool AllowCaching { get; set; }

    public TimeSpan Timeout { get; set; }

    public ProjectConverterContext(IAdhocDesignProvider designProvider, DbStructure dbStructure, ProjectConverterOutputOptions options)
    {
        this._designProvider = designProvider;
        this._dbStructure = dbStructure;
        this._options = options;
    }
}
