// Stand-in for Aspose.Pdf.Document: a PDF opened, edited and saved with PDFsharp. Convert changes the PDF version;
// conversion to PDF/A, PDF/UA, PDF/X or ZUGFeRD (a layout job) is not rebuilt and throws NotSupportedException.
// IsPdfaCompliant reads the PDF/A identification the file itself declares in its metadata.
using System;
using System.IO;
using System.Text.RegularExpressions;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Aspose.Pdf
{
    public enum SaveFormat { Pdf, Doc, Xps, Html, Xml, TeX, Svg, MobiXml, Excel, Epub, Plugin, Pptx, DocX, Xlsx }

    public enum ConvertErrorAction { Delete, None }

    public enum LoadFormat { CGM, HTML, EPUB, XML, XSLFO, PCL, XPS, TEX, SVG, MHT, PS, MD, TXT, APS, PDFXML, OFD, DJVU, CDR, PDF }

    public enum ReturnAction { Continue, Abort }

    public class WarningInfo
    {
        public WarningInfo(string message) { WarningMessage = message; }

        public string WarningMessage { get; }
    }

    public interface IWarningCallback
    {
        ReturnAction Warning(WarningInfo warning);
    }

    public enum ConvertSoftMaskAction { Default, ConvertToStencilMask }

    public enum PdfFormat
    {
        PDF_A_1A, PDF_A_1B, PDF_A_2A, PDF_A_3A, PDF_A_2B, PDF_A_2U, PDF_A_3B, PDF_A_3U,
        v_1_0, v_1_1, v_1_2, v_1_3, v_1_4, v_1_5, v_1_6, v_1_7, v_2_0,
        PDF_UA_1, PDF_X_1A_2001, PDF_X_1A, PDF_X_3, ZUGFeRD, PDF_A_4, PDF_A_4E, PDF_A_4F,
    }

    public partial class PdfFormatConversionOptions
    {
        public PdfFormatConversionOptions(PdfFormat format) : this(format, ConvertErrorAction.Delete) { }

        public PdfFormatConversionOptions(PdfFormat format, ConvertErrorAction action)
        {
            Format = format;
            ErrorAction = action;
        }

        public PdfFormatConversionOptions(string outputLogFileName, PdfFormat format, ConvertErrorAction action) : this(format, action)
        {
            LogFileName = outputLogFileName;
        }

        public PdfFormatConversionOptions(System.IO.Stream outputLog, PdfFormat format, ConvertErrorAction action) : this(format, action)
        {
            LogStream = outputLog;
        }

        public PdfFormat Format { get; set; }

        public ConvertErrorAction ErrorAction { get; set; }

        public string LogFileName { get; set; }

        public ConvertSoftMaskAction ConvertSoftMaskAction { get; set; }
    }

    public class DocumentInfo
    {
        private readonly PdfDocumentInformation _info;

        internal DocumentInfo(PdfDocumentInformation info) { _info = info; }

        public DocumentInfo(Document document) : this(document.Pdf.Info) { }

        public string Title { get => _info.Title; set => _info.Title = value; }
        public string Author { get => _info.Author; set => _info.Author = value; }
        public string Subject { get => _info.Subject; set => _info.Subject = value; }
        public string Keywords { get => _info.Keywords; set => _info.Keywords = value; }
        public string Creator { get => _info.Creator; set => _info.Creator = value; }
        /// <summary>PDFsharp writes its own producer; the value is kept for reading back.</summary>
        public string Producer { get; set; }
        public DateTime CreationDate { get => _info.CreationDate; set => _info.CreationDate = value; }
        public DateTime ModDate { get => _info.ModificationDate; set => _info.ModificationDate = value; }
    }

    public partial class Document : IDisposable
    {
        internal PdfSharp.Pdf.PdfDocument Pdf;

        public Document()
        {
            Pdf = new PdfSharp.Pdf.PdfDocument();
        }

        public Document(Stream input) : this(input, null) { }

        public Document(Stream input, string password)
        {
            var copy = new MemoryStream();
            input.CopyTo(copy);
            copy.Position = 0;
            Pdf = Open(copy, password);
            _source = input;
            _password = password;
        }

        public Document(string filename) : this(filename, null) { }

        public Document(string filename, string password)
        {
            using var file = File.OpenRead(filename);
            var copy = new MemoryStream();
            file.CopyTo(copy);
            copy.Position = 0;
            Pdf = Open(copy, password);
            FileName = filename;
            _password = password;
        }

        /// <summary>The file the document was read from, if any.</summary>
        public string FileName { get; }

        private readonly Stream _source;

        private readonly string _password;

        /// <summary>
        /// The document as it stands, written out for reading (PdfPig) or importing. PDFsharp writes a document only
        /// once, so the document goes on as read back from what was written: page objects taken before belong to
        /// the old copy.
        /// </summary>
        internal byte[] Snapshot()
        {
            var data = new MemoryStream();
            Pdf.Save(data, false);
            Pdf = Open(new MemoryStream(data.ToArray()), _password);
            return data.ToArray();
        }

        /// <summary>Writes the document back where it was read from (its file or a writable stream).</summary>
        public void Save()
        {
            if (FileName != null)
                Save(FileName);
            else if (_source is { CanWrite: true, CanSeek: true })
            {
                _source.Position = 0;
                _source.SetLength(0);
                Save(_source);
            }
            else
                throw new InvalidOperationException("The document was not read from a file or a writable stream.");
        }

        public System.Threading.Tasks.Task SaveAsync() => System.Threading.Tasks.Task.Run(Save);

        private static PdfSharp.Pdf.PdfDocument Open(Stream stream, string password)
        {
            try
            {
                return password == null
                    ? PdfReader.Open(stream, PdfDocumentOpenMode.Modify)
                    : PdfReader.Open(stream, password, PdfDocumentOpenMode.Modify);
            }
            catch (PdfReaderException ex) when (password != null || ex.Message.Contains("password", StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidPasswordException(ex.Message, ex);
            }
            catch (Exception ex) when (ex is PdfReaderException or InvalidOperationException or FormatException)
            {
                throw new InvalidPdfFileFormatException(ex.Message, ex);
            }
        }

        public DocumentInfo Info => new(Pdf.Info);

        /// <summary>The format the document declares: its PDF/A part and conformance from the XMP metadata, else its version.</summary>
        public PdfFormat PdfFormat
        {
            get
            {
                var metadata = Pdf.Internals.Catalog.Elements.GetDictionary("/Metadata") is PdfDictionary m && m.Stream != null
                    ? System.Text.Encoding.UTF8.GetString(m.Stream.UnfilteredValue) : "";
                var part = Regex.Match(metadata, @"pdfaid:part(?:>|=""|='|\s*=\s*"")\s*(\d)");
                var conformance = Regex.Match(metadata, @"pdfaid:conformance(?:>|=""|='|\s*=\s*"")\s*([ABUabu])");
                if (part.Success && conformance.Success && Enum.TryParse<PdfFormat>($"PDF_A_{part.Groups[1].Value}{conformance.Groups[1].Value.ToUpperInvariant()}", out var pdfa))
                    return pdfa;
                return Pdf.Version switch
                {
                    10 => PdfFormat.v_1_0, 11 => PdfFormat.v_1_1, 12 => PdfFormat.v_1_2, 13 => PdfFormat.v_1_3,
                    14 => PdfFormat.v_1_4, 15 => PdfFormat.v_1_5, 16 => PdfFormat.v_1_6, 20 => PdfFormat.v_2_0,
                    _ => PdfFormat.v_1_7,
                };
            }
        }

        public bool IsPdfaCompliant => PdfFormat.ToString().StartsWith("PDF_A_", StringComparison.Ordinal);

        /// <summary>
        /// A PDF version is set with PDFsharp. Making the document PDF/A, PDF/UA, PDF/X or ZUGFeRD (embedding fonts,
        /// colour profiles, dropping what the standard forbids, declaring it) is a layout job that is not rebuilt: it
        /// throws. (PDFsharp writes its own XMP metadata on saving, so not even a declaration read in is kept.)
        /// </summary>
        public bool Convert(PdfFormatConversionOptions options)
        {
            Pdf.Version = options.Format switch
            {
                PdfFormat.v_1_0 => 10, PdfFormat.v_1_1 => 11, PdfFormat.v_1_2 => 12, PdfFormat.v_1_3 => 13, PdfFormat.v_1_4 => 14,
                PdfFormat.v_1_5 => 15, PdfFormat.v_1_6 => 16, PdfFormat.v_1_7 => 17, PdfFormat.v_2_0 => 20,
                _ => throw new NotSupportedException($"Converting a PDF to {options.Format} is not rebuilt by the stand-in."),
            };
            return true;
        }

        public void Save(Stream output) => Save(output, SaveFormat.Pdf);

        public void Save(Stream output, SaveFormat format)
        {
            if (format != SaveFormat.Pdf)
                throw new NotSupportedException($"Saving as {format} is not rebuilt by the stand-in.");
            Pdf.Save(output, false);
        }

        public void Save(string filename) => Save(filename, SaveFormat.Pdf);

        public void Save(string filename, SaveFormat format)
        {
            using var output = File.Create(filename);
            Save(output, format);
        }

        public void Dispose() => Pdf?.Dispose();
    }

    public class InvalidPdfFileFormatException : InvalidFileFormatException
    {
        public InvalidPdfFileFormatException(string message, Exception inner) : base(message, inner) { }
    }
}

namespace Aspose.Pdf.Facades
{
    public partial class PdfFileSignature : IDisposable
    {
        private readonly Document _document;

        public PdfFileSignature(Document document) { _document = document; }

        /// <summary>True when the form holds a signature field with a value.</summary>
        public bool ContainsSignature()
        {
            var fields = _document.Pdf.AcroForm?.Fields;
            if (fields == null)
                return false;
            for (int i = 0; i < fields.Count; i++)
                if (fields[i].Elements.GetName("/FT") == "/Sig" && fields[i].Elements["/V"] != null)
                    return true;
            return false;
        }

        public void Dispose() { }
    }
}
