/*
 * Aspose.Pdf helpers that convert a PDF stream to PDF/A, test streams for PDF/A compliance or a
 * signature, and map between SupportedPdfFormat and Aspose's PdfFormat. Conversion picks a PDF/A
 * target, stamps creator, producer and dates, and writes to a rewound output stream. The check
 * methods report any failure as false.
 */
using Aspose.Pdf;

namespace Raldero.Reporting.Pdf;

public static partial class PdfUtilities
{
    /// <summary>
    /// Only PDF/A-1, -2 and -3 levels are listed; PDF/UA and plain PDF versions fail CheckPdfA even
    /// when Aspose reports compliance.
    /// </summary>
    private static readonly PdfFormat[] AllowedPdfaFormats =
        [ PdfFormat.PDF_A_1A, PdfFormat.PDF_A_1B, PdfFormat.PDF_A_2A, PdfFormat.PDF_A_2B, 
            PdfFormat.PDF_A_2U, PdfFormat.PDF_A_3A, PdfFormat.PDF_A_3B, PdfFormat.PDF_A_3U ];

    public static void ConvertToPdfA(Stream PdfStream, Stream PdfaStream, SupportedPdfFormat targetPdfFormat, SupportedPdfFormat FallbackPdfAformat, string DocumentCreator, string DocumentProducer)
    {
        // The target is used if IsPdfA accepts it, else the fallback, else PDF/A-1a; e.g. target
        // Pdf17 with fallback PdfA2b converts to PDF_A_2B.
        PdfFormat aspPdfFormat = ToAsposePdfFormat(IsPdfA(targetPdfFormat) ? targetPdfFormat :
                                             IsPdfA(FallbackPdfAformat) ? FallbackPdfAformat : SupportedPdfFormat.PdfA1a);
        var doc = new Document(PdfStream);
        var now = DateTime.Now;
        doc.Info.Creator = DocumentCreator;
        doc.Info.Producer = DocumentProducer;
        doc.Info.CreationDate = now;
        // Creation and modification dates get the same local time.
        doc.Info.ModDate = now;

        PdfFormatConversionOptions pdfFormatConversionOptions =
            new PdfFormatConversionOptions(aspPdfFormat, ConvertErrorAction.Delete);
        doc.Convert(pdfFormatConversionOptions);

        doc.Save(PdfaStream, SaveFormat.Pdf);
        // The output is rewound so the caller can read it at once, which requires a seekable
        // PdfaStream.
        PdfaStream.Seek(0, SeekOrigin.Begin);

    }

    public static bool CheckPdfA(this Stream PdfStream)
    {
        try
        {
            using var doc = new Document(PdfStream);
            return doc.IsPdfaCompliant && AllowedPdfaFormats.Contains(doc.PdfFormat);

        }
        catch (Exception)
        {
            // Any exception, such as one from a stream that is not a PDF, is reported as
            // non-compliant.
            return false;
        }
    }

    public static bool CheckSignature(this Stream DocStream)
    {
        try
        {
            using var stream = new MemoryStream();
            // Reading starts at the stream's current position; the copy lets DocStream be rewound
            // for further use when it can seek.
            DocStream.CopyTo(stream);

            if (DocStream.CanSeek)
            {
                DocStream.Position = 0;
            }

            stream.Position = 0;
            var doc = new Document(stream);
            //create PdfFileSignature object
            Aspose.Pdf.Facades.PdfFileSignature signature = new Aspose.Pdf.Facades.PdfFileSignature(doc);
            //check document contains a signature or not
            return signature.ContainsSignature();
        }
        catch (Exception)
        {
            return false;
        }

    }

    /// <summary>
    /// Maps each SupportedPdfFormat member one to one onto Aspose's PdfFormat; FromAsposePdfFormat
    /// is its inverse, and unlisted values throw ArgumentOutOfRangeException.
    /// </summary>
    public static PdfFormat ToAsposePdfFormat(SupportedPdfFormat format) => format switch
    {
        SupportedPdfFormat.Pdf14 => PdfFormat.v_1_4,
        SupportedPdfFormat.Pdf15 => PdfFormat.v_1_5,
        SupportedPdfFormat.Pdf16 => PdfFormat.v_1_6,
        SupportedPdfFormat.Pdf17 => PdfFormat.v_1_7,
        SupportedPdfFormat.Pdf20 => PdfFormat.v_2_0,
        SupportedPdfFormat.PdfA1a => PdfFormat.PDF_A_1A,
        SupportedPdfFormat.PdfA1b => PdfFormat.PDF_A_1B,
        SupportedPdfFormat.PdfA2a => PdfFormat.PDF_A_2A,
        SupportedPdfFormat.PdfA2b => PdfFormat.PDF_A_2B,
        SupportedPdfFormat.PdfA2u => PdfFormat.PDF_A_2U,
        SupportedPdfFormat.PdfA3a => PdfFormat.PDF_A_3A,
        SupportedPdfFormat.PdfA3b => PdfFormat.PDF_A_3B,
        SupportedPdfFormat.PdfA3u => PdfFormat.PDF_A_3U,
        SupportedPdfFormat.PdfUa1 => PdfFormat.PDF_UA_1,
        _ => throw new ArgumentOutOfRangeException(nameof(format), format, @"Nicht unterstütztes PDF-Format.")
    };

    public static SupportedPdfFormat FromAsposePdfFormat(PdfFormat format) => format switch
    {
        PdfFormat.v_1_4 => SupportedPdfFormat.Pdf14,
        PdfFormat.v_1_5 => SupportedPdfFormat.Pdf15,
        PdfFormat.v_1_6 => SupportedPdfFormat.Pdf16,
        PdfFormat.v_1_7 => SupportedPdfFormat.Pdf17,
        PdfFormat.v_2_0 => SupportedPdfFormat.Pdf20,
        PdfFormat.PDF_A_1A => SupportedPdfFormat.PdfA1a,
        PdfFormat.PDF_A_1B => SupportedPdfFormat.PdfA1b,
        PdfFormat.PDF_A_2A => SupportedPdfFormat.PdfA2a,
        PdfFormat.PDF_A_2B => SupportedPdfFormat.PdfA2b,
        PdfFormat.PDF_A_2U => SupportedPdfFormat.PdfA2u,
        PdfFormat.PDF_A_3A => SupportedPdfFormat.PdfA3a,
        PdfFormat.PDF_A_3B => SupportedPdfFormat.PdfA3b,
        PdfFormat.PDF_A_3U => SupportedPdfFormat.PdfA3u,
        PdfFormat.PDF_UA_1 => SupportedPdfFormat.PdfUa1,
        _ => throw new ArgumentOutOfRangeException(nameof(format), format, @"Nicht unterstütztes PDF-Format.")
    };
}
