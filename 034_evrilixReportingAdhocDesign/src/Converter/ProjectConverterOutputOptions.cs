/*
 * Output flags for conversion; CalculateIdentifier combines both flag hash codes by multiplying by
 * 23 and adding, then takes Math.Abs of the result.
 */
using System;
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.Converter;

[Browsable(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ProjectConverterOutputOptions
{
    public bool CreateReportParameters { get; set; }

    public bool UseConstValueForTotalPages { get; set; }

    public int CalculateIdentifier()
        => Math.Abs(((((unchecked((-2128831035 * 23) + this.CreateReportParameters.GetHashCode()) * 23)) + this.UseConstValueForTotalPages.GetHashCode())));
}
