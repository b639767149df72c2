/*
 * Runs PdfUtilities against a one-page PDF made in memory with PdfSharp, and against bytes that
 * are no PDF.
 */
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Raldero.Reporting.Pdf;

namespace BackEnd.Tests.Part006;

public class PdfUtilitiesTests
{
    /// <summary>
    /// Saving with false leaves the stream open, and it is rewound so readers start at the header.
    /// </summary>
    private static MemoryStream PlainPdf()
    {
        using var doc = new PdfDocument();
        doc.AddPage();
        var stream = new MemoryStream();
        doc.Save(stream, false);
        stream.Position = 0;
        return stream;
    }

    // The archive step hands on a PDF only as PDF/A: the conversion (a layout job) is refused, not passed off as done.
    [Fact]
    public void ConvertToPdfA_IsRefused_AndWritesNothing()
    {
        using var source = PlainPdf();
        using var target = new MemoryStream();

        // The message names the requested format, and the target stream stays empty.
        var refused = Assert.Throws<NotSupportedException>(() => PdfUtilities.ConvertToPdfA(source, target, SupportedPdfFormat.Pdf17, SupportedPdfFormat.PdfA2b, "Priletra.life", "Priletra.life 2026"));

        Assert.Contains("PDF_A_2B", refused.Message);
        Assert.Equal(0, target.Length);
    }

    [Fact]
    public void CheckPdfA_PlainPdfOrNoPdf_IsFalse()
    {
        using var plain = PlainPdf();
        Assert.False(PdfUtilities.CheckPdfA(plain));
        // Three stray bytes give false, not an exception.
        Assert.False(PdfUtilities.CheckPdfA(new MemoryStream(new byte[] { 1, 2, 3 })));
    }

    [Fact]
    public void CheckSignature_UnsignedPdf_IsFalse_AndTheCallersStreamIsRewound()
    {
        using var plain = PlainPdf();

        Assert.False(PdfUtilities.CheckSignature(plain));
        // Checking leaves the caller's stream at position 0 again.
        Assert.Equal(0, plain.Position);
    }
}
