// Stand-in for the rest of Aspose.Pdf.Document: pages, form, embedded files, named destinations, saving options,
// validation and optimisation. Optimising (a rendering job) only lets PDFsharp compress the streams when saving.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Aspose.Pdf
{
    public partial class Document
    {
        public PageCollection Pages => new(this);

        public Forms.Form Form => new(this);

        public EmbeddedFileCollection EmbeddedFiles => new(this);

        public Annotations.NamedDestinationCollection NamedDestinations => new(this);

        public bool OptimizeSize { get; set; }


        /// <summary>A page of any document as a page of an import-mode copy of it, which PDFsharp can add to this one.</summary>
        internal PdfPage ImportPage(Page page)
        {
            var number = page.Number;
            var source = PdfReader.Open(new MemoryStream(page.Owner.Snapshot()), PdfDocumentOpenMode.Import);
            return source.Pages[number - 1];
        }

        internal PdfPage CopyPage(PdfPage page) => ImportPage(new Page(this, page));

        /// <summary>
        /// Only turns on content stream compression for the next save, unlike Aspose.Pdf, whose
        /// Optimize linearizes the document so that its first page opens quickly in a browser.
        /// </summary>
        public void Optimize() => Pdf.Options.CompressContentStreams = true;

        public void OptimizeResources() => Optimize();

        /// <summary>
        /// The options are ignored here, unlike Aspose.Pdf, which carries out the chosen steps,
        /// such as removing unused objects, linking duplicate streams and compressing images.
        /// </summary>
        public void OptimizeResources(Optimization.OptimizationOptions options) => Optimize();

        public bool Convert(string outputLogFileName, PdfFormat format, ConvertErrorAction action)
            => Convert(new PdfFormatConversionOptions(outputLogFileName, format, action));

        public bool Convert(Stream outputLog, PdfFormat format, ConvertErrorAction action)
            => Convert(new PdfFormatConversionOptions(format, action) { LogStream = outputLog });

        /// <summary>True when the document declares the format (see PdfFormat); writes a one-line log when a log file is named.</summary>
        public bool Validate(string outputLogFileName, PdfFormat format)
        {
            // Only the declared format is compared here, unlike Aspose.Pdf, which checks the
            // document's content against the standard and logs each breach it finds.
            var valid = PdfFormat == format;
            if (!string.IsNullOrEmpty(outputLogFileName))
                File.WriteAllText(outputLogFileName, $"<Document Format=\"{PdfFormat}\" Checked=\"{format}\" Compliant=\"{valid}\" />");
            return valid;
        }

        public bool Validate(Stream outputLogStream, PdfFormat format)
        {
            var valid = PdfFormat == format;
            var log = System.Text.Encoding.UTF8.GetBytes($"<Document Format=\"{PdfFormat}\" Checked=\"{format}\" Compliant=\"{valid}\" />");
            outputLogStream?.Write(log, 0, log.Length);
            return valid;
        }

        public bool Validate(PdfFormatConversionOptions options) => Validate(options.LogStream ?? Stream.Null, options.Format);

        public void Save(Stream output, SaveOptions options) => Save(output, options.SaveFormat);

        public void Save(string filename, SaveOptions options) => Save(filename, options.SaveFormat);

        public Task SaveAsync(string filename, CancellationToken cancellationToken) => Task.Run(() => Save(filename), cancellationToken);

        public Task SaveAsync(Stream output, CancellationToken cancellationToken) => Task.Run(() => Save(output), cancellationToken);
    }

    public abstract class SaveOptions
    {
        public SaveFormat SaveFormat { get; protected set; }
    }

    public class PdfSaveOptions : SaveOptions
    {
        public PdfSaveOptions() { SaveFormat = SaveFormat.Pdf; }
    }

    public class XpsSaveOptions : SaveOptions
    {
        public XpsSaveOptions() { SaveFormat = SaveFormat.Xps; }
    }

    public partial class PdfFormatConversionOptions
    {
        public Stream LogStream { get; set; }

        public bool OptimizeFileSize { get; set; }

        public bool IsLowMemoryMode { get; set; }
    }

    public class InvalidPasswordException : Exception
    {
        public InvalidPasswordException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class IncorrectPasswordException : InvalidPasswordException
    {
        public IncorrectPasswordException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class InvalidFileFormatException : Exception
    {
        public InvalidFileFormatException(string message, Exception inner = null) : base(message, inner) { }
    }
}

namespace Aspose.Pdf.Optimization
{
    public class OptimizationOptions
    {
        public static OptimizationOptions All() => new() { RemoveUnusedObjects = true, RemoveUnusedStreams = true, LinkDuplicateStreams = true, AllowReusePageContent = true };

        public bool RemoveUnusedObjects { get; set; }
        public bool RemoveUnusedStreams { get; set; }
        public bool LinkDuplicateStreams { get; set; }
        public bool AllowReusePageContent { get; set; }
        public bool UnembedFonts { get; set; }
        public bool SubsetFonts { get; set; }
        public bool RemovePrivateInfo { get; set; }
        public ImageEncoding ImageEncoding { get; set; }
        public ImageCompressionOptions ImageCompressionOptions { get; } = new();
    }

    public enum ImageEncoding { Unchanged, Jpeg, Flate, Jpeg2000 }

    public class ImageCompressionOptions
    {
        public ImageEncoding Encoding { get; set; }
        public bool CompressImages { get; set; }
        public int ImageQuality { get; set; } = 100;
        public int MaxResolution { get; set; }
        public bool ResizeImages { get; set; }
    }
}
