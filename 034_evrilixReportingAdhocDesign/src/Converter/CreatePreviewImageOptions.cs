/*
 * Preview export settings: EMF by default, a zero Timeout unless set, and a null record limit that
 * CreatePreviewImageJob passes on as -1.
 */
using System;
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.Converter;

[Browsable(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public class CreatePreviewImageOptions
{
    public LlExportTarget FileFormat { get; set; } = LlExportTarget.Emf;

    public TimeSpan Timeout { get; set; }

    public int? MaximumRecordCount { get; set; }
}
