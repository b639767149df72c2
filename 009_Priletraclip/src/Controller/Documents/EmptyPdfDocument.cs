/*
 * Creates a new, empty Aspose PDF document in memory rather than loading a file, and takes its
 * temp file path and its PDF format from that empty document.
 */
using Aspose.Pdf;

using Priletra.clip.Common;

using System.IO;
using System.Threading.Tasks;

namespace Priletra.clip.Controller.Documents;

public class EmptyPdfDocument : DocumentProcessorBase
{
    public EmptyPdfDocument()
    {

    }

    protected override Task InternalInitAsync()
    {
        TempFilepath ??= Path.Combine(TempDirectoryPath, TempFileName);
        InternalDocument = new();

        Format = InternalDocument.PdfFormat;

        return Task.CompletedTask;
    }
}
