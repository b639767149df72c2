namespace Raldero.Reporting.Pdf;

public static partial class PdfUtilities
{
    /// <summary>
    /// Must list the same levels as AllowedPdfaFormats, in the local enum; IsPdfA depends on it.
    /// </summary>
    private static readonly SupportedPdfFormat[] pdfAModes =
    [
        SupportedPdfFormat.PdfA1a, SupportedPdfFormat.PdfA1b, SupportedPdfFormat.PdfA2a, SupportedPdfFormat.PdfA2b,
        SupportedPdfFormat.PdfA2u, SupportedPdfFormat.PdfA3a, SupportedPdfFormat.PdfA3b, SupportedPdfFormat.PdfA3u
    ];

    /// <summary>
    /// Linear search over eight entries.
    /// </summary>
    public static bool IsPdfA(SupportedPdfFormat format) => pdfAModes.Contains(format);

    /// <summary>
    /// PdfUa1 has no report-engine identifier and therefore throws here, though the Aspose mapping
    /// accepts it.
    /// </summary>
    public static string ToListLabelPdfFormat(SupportedPdfFormat format) => format switch
    {
        SupportedPdfFormat.Pdf14 => "pdf14",
        SupportedPdfFormat.Pdf15 => "pdf15",
        SupportedPdfFormat.Pdf16 => "pdf16",
        SupportedPdfFormat.Pdf17 => "pdf17",
        SupportedPdfFormat.Pdf20 => "pdf20",
        SupportedPdfFormat.PdfA1a => "pdfa1a",
        SupportedPdfFormat.PdfA1b => "pdfa1b",
        SupportedPdfFormat.PdfA2a => "pdfa2a",
        SupportedPdfFormat.PdfA2b => "pdfa2b",
        SupportedPdfFormat.PdfA2u => "pdfa2u",
        SupportedPdfFormat.PdfA3a => "pdfa3a",
        SupportedPdfFormat.PdfA3b => "pdfa3b",
        SupportedPdfFormat.PdfA3u => "pdfa3u",
        _ => throw new ArgumentOutOfRangeException(nameof(format), format, @"Diese PDF-Version wird zurzeit vom Auswertungssystem nicht unterstützt.")
    };
}
