/*
 * Carries a conversion's outcome; HasCreatedReportParameters is set internally once the project
 * has been written.
 */
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.Converter;

[Browsable(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public class AdhocConverterResult
{
    public bool HasCreatedReportParameters { get; internal set; }
}
