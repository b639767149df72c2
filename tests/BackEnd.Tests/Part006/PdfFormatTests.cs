/*
 * Maps each SupportedPdfFormat to whether it is a PDF/A variant, and to the lower-case name the
 * report engine expects.
 */
using Raldero.Reporting.Pdf;

namespace BackEnd.Tests.Part006;

public class PdfFormatTests
{
    // The print job asks IsPdfA whether to convert, then hands the report engine its format name.
    [Theory]
    [InlineData(SupportedPdfFormat.PdfA1a, true, "pdfa1a")]
    [InlineData(SupportedPdfFormat.PdfA3u, true, "pdfa3u")]
    [InlineData(SupportedPdfFormat.Pdf17, false, "pdf17")]
    [InlineData(SupportedPdfFormat.Pdf20, false, "pdf20")]
    public void PrintFormat_IsPdfA_AndReportEngineName(SupportedPdfFormat format, bool pdfA, string engineName)
    {
        Assert.Equal(pdfA, PdfUtilities.IsPdfA(format));
        Assert.Equal(engineName, PdfUtilities.ToListLabelPdfFormat(format));
    }

    [Fact]
    public void PdfUa1_IsNoPdfA_AndHasNoReportEngineName()
    {
        Assert.False(PdfUtilities.IsPdfA(SupportedPdfFormat.PdfUa1));
        // PdfUa1 has no engine name, so the mapping throws ArgumentOutOfRangeException rather than
        // returning a value.
        Assert.Throws<ArgumentOutOfRangeException>(() => PdfUtilities.ToListLabelPdfFormat(SupportedPdfFormat.PdfUa1));
    }
}
