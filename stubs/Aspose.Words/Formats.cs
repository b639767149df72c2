// Stand-in for Aspose.Words' format names and format detection (SaveFormat, LoadFormat, FileFormatUtil), the load
// and save options and the loading warnings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Aspose.Words
{
    public enum SaveFormat
    {
        Unknown, Doc, Dot, Docx, Docm, Dotx, Dotm, FlatOpc, FlatOpcMacroEnabled, FlatOpcTemplate, FlatOpcTemplateMacroEnabled,
        Rtf, WordML, Pdf, Xps, XamlFixed, Svg, HtmlFixed, OpenXps, Ps, Pcl, Html, Mhtml, Epub, Azw3, Mobi, Odt, Ott, Text,
        XamlFlow, XamlFlowPack, Markdown, Xlsx, Tiff, Png, Bmp, Emf, Jpeg, Gif, Eps, WebP, Docling, Azw,
    }

    public enum LoadFormat
    {
        Auto, Doc, Dot, Docx, Docm, Dotx, Dotm, FlatOpc, FlatOpcMacroEnabled, FlatOpcTemplate, FlatOpcTemplateMacroEnabled,
        Rtf, WordML, Html, Mhtml, Mobi, Chm, Azw3, Epub, Odt, Ott, Text, Markdown, Pdf, Xml, Unknown,
    }

    public class FileFormatInfo
    {
        internal FileFormatInfo(LoadFormat loadFormat) { LoadFormat = loadFormat; }

        public LoadFormat LoadFormat { get; }

        /// <summary>
        /// Always false in this stub; Aspose.Words reports true for a password-protected document.
        /// </summary>
        public bool IsEncrypted => false;

        /// <summary>
        /// This stub judges macros by the format alone, so a .doc that holds macros gives false,
        /// while Aspose.Words looks for the VBA project itself.
        /// </summary>
        public bool HasMacros => LoadFormat is LoadFormat.Docm or LoadFormat.Dotm;
    }

    public static class FileFormatUtil
    {
        private static readonly Dictionary<SaveFormat, string> Extensions = new()
        {
            [SaveFormat.Doc] = ".doc", [SaveFormat.Dot] = ".dot", [SaveFormat.Docx] = ".docx", [SaveFormat.Docm] = ".docm",
            [SaveFormat.Dotx] = ".dotx", [SaveFormat.Dotm] = ".dotm", [SaveFormat.FlatOpc] = ".fopc", [SaveFormat.Rtf] = ".rtf",
            [SaveFormat.WordML] = ".xml", [SaveFormat.Pdf] = ".pdf", [SaveFormat.Xps] = ".xps", [SaveFormat.Svg] = ".svg",
            [SaveFormat.OpenXps] = ".oxps", [SaveFormat.Ps] = ".ps", [SaveFormat.Pcl] = ".pcl", [SaveFormat.Html] = ".html",
            [SaveFormat.Mhtml] = ".mht", [SaveFormat.Epub] = ".epub", [SaveFormat.Azw3] = ".azw3", [SaveFormat.Mobi] = ".mobi",
            [SaveFormat.Odt] = ".odt", [SaveFormat.Ott] = ".ott", [SaveFormat.Text] = ".txt", [SaveFormat.Markdown] = ".md",
            [SaveFormat.Xlsx] = ".xlsx", [SaveFormat.Tiff] = ".tiff", [SaveFormat.Png] = ".png", [SaveFormat.Bmp] = ".bmp",
            [SaveFormat.Emf] = ".emf", [SaveFormat.Jpeg] = ".jpeg", [SaveFormat.Gif] = ".gif", [SaveFormat.Eps] = ".eps",
            [SaveFormat.WebP] = ".webp",
        };

        public static string SaveFormatToExtension(SaveFormat format) => Extensions.TryGetValue(format, out var ext) ? ext : "";

        public static SaveFormat ExtensionToSaveFormat(string extension)
        {
            var ext = extension.StartsWith('.') ? extension : "." + extension;
            if (ext.Equals(".jpg", StringComparison.OrdinalIgnoreCase)) return SaveFormat.Jpeg;
            if (ext.Equals(".htm", StringComparison.OrdinalIgnoreCase)) return SaveFormat.Html;
            return Extensions.FirstOrDefault(x => string.Equals(x.Value, ext, StringComparison.OrdinalIgnoreCase)).Key;
        }

        public static SaveFormat LoadFormatToSaveFormat(LoadFormat format)
            => Enum.TryParse<SaveFormat>(format.ToString(), out var save) ? save : SaveFormat.Unknown;

        public static FileFormatInfo DetectFileFormat(string fileName)
        {
            using var stream = File.OpenRead(fileName);
            return DetectFileFormat(stream);
        }

        /// <summary>Reads the leading bytes and rewinds the stream: a zip is an Office Open XML or OpenDocument package.</summary>
        public static FileFormatInfo DetectFileFormat(Stream stream)
        {
            var start = stream.Position;
            var head = new byte[8];
            var read = stream.Read(head, 0, head.Length);
            stream.Position = start;
            var text = System.Text.Encoding.ASCII.GetString(head, 0, read);
            if (read >= 2 && head[0] == 0x50 && head[1] == 0x4B)
            {
                var copy = new MemoryStream();
                stream.CopyTo(copy);
                stream.Position = start;
                copy.Position = 0;
                try
                {
                    using var package = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(copy, false);
                    return new FileFormatInfo(package.DocumentType switch
                    {
                        DocumentFormat.OpenXml.WordprocessingDocumentType.MacroEnabledDocument => LoadFormat.Docm,
                        DocumentFormat.OpenXml.WordprocessingDocumentType.Template => LoadFormat.Dotx,
                        DocumentFormat.OpenXml.WordprocessingDocumentType.MacroEnabledTemplate => LoadFormat.Dotm,
                        _ => LoadFormat.Docx,
                    });
                }
                catch (Exception)
                {
                    var zip = new System.IO.Compression.ZipArchive(copy);
                    var mime = zip.GetEntry("mimetype");
                    if (mime != null)
                    {
                        using var reader = new StreamReader(mime.Open());
                        var type = reader.ReadToEnd();
                        if (type.EndsWith("text-template")) return new FileFormatInfo(LoadFormat.Ott);
                        if (type.EndsWith("text")) return new FileFormatInfo(LoadFormat.Odt);
                        if (type.Contains("epub")) return new FileFormatInfo(LoadFormat.Epub);
                    }
                    return new FileFormatInfo(LoadFormat.Unknown);
                }
            }
            // This stub takes every OLE compound file as Doc. Aspose.Words tells a .dot, and an
            // encrypted Office Open XML file kept in the same kind of container, apart from a
            // .doc.
            if (read >= 2 && head[0] == 0xD0 && head[1] == 0xCF)
                return new FileFormatInfo(LoadFormat.Doc);
            if (text.StartsWith("{\\rtf")) return new FileFormatInfo(LoadFormat.Rtf);
            if (text.StartsWith("%PDF")) return new FileFormatInfo(LoadFormat.Pdf);
            // This stub takes any content that starts with "<" as HTML, while Aspose.Words tells
            // WordML, Flat OPC and other XML apart from HTML.
            if (text.StartsWith("<")) return new FileFormatInfo(LoadFormat.Html);
            return new FileFormatInfo(LoadFormat.Unknown);
        }
    }

    public enum WarningType { DataLoss, DataLossCategory, MajorFormattingLoss, MinorFormattingLoss, FontSubstitution, UnexpectedContent, Hint }

    public enum WarningSource { Unknown, Docx, Doc, Rtf, Html, Odt, Pdf }

    public class WarningInfo
    {
        internal WarningInfo(WarningType type, WarningSource source, string description)
        {
            WarningType = type;
            Source = source;
            Description = description;
        }

        public WarningType WarningType { get; }

        public WarningSource Source { get; }

        public string Description { get; }
    }

    public interface IWarningCallback
    {
        void Warning(WarningInfo info);
    }

    public class IncorrectPasswordException : Exception
    {
        public IncorrectPasswordException(string message) : base(message) { }
    }

    public class UnsupportedFileFormatException : Exception
    {
        public UnsupportedFileFormatException(string message) : base(message) { }
    }

    public static class ControlChar
    {
        public const string LineBreak = "\v";
        public const string ParagraphBreak = "\r";
        public const string Tab = "\t";
        public const string PageBreak = "\f";
        public const string Cr = "\r";
        public const string CrLf = "\r\n";
        public const string Lf = "\n";
        public const string Cell = "\a";
    }

    public enum ImportFormatMode { UseDestinationStyles, KeepSourceFormatting, KeepDifferentStyles }
}

namespace Aspose.Words.Loading
{
    public class LoadOptions
    {
        public LoadOptions() { }

        /// <summary>
        /// This stub ignores baseUri, while Aspose.Words keeps it as the base for resolving
        /// relative links in the loaded document.
        /// </summary>
        public LoadOptions(LoadFormat loadFormat, string password, string baseUri)
        {
            LoadFormat = loadFormat;
            Password = password;
        }

        public IWarningCallback WarningCallback { get; set; }

        public LoadFormat LoadFormat { get; set; }

        public string Password { get; set; }
    }
}

namespace Aspose.Words.Saving
{
    public class SaveOptions
    {
        public virtual SaveFormat SaveFormat { get; set; }

        /// <summary>
        /// This stub always returns a plain SaveOptions, whereas Aspose.Words returns the format's
        /// own subclass, such as PdfSaveOptions for SaveFormat.Pdf.
        /// </summary>
        public static SaveOptions CreateSaveOptions(SaveFormat saveFormat) => new() { SaveFormat = saveFormat };
    }

    public class OoxmlSaveOptions : SaveOptions
    {
        public OoxmlSaveOptions() { SaveFormat = SaveFormat.Docx; }

        public OoxmlSaveOptions(SaveFormat saveFormat) { SaveFormat = saveFormat; }
    }

    public class PdfSaveOptions : SaveOptions
    {
        public PdfSaveOptions() { SaveFormat = SaveFormat.Pdf; }

        public bool PreserveFormFields { get; set; }

        public PdfCompliance Compliance { get; set; }

        public bool EmbedFullFonts { get; set; }

        public bool UpdateFields { get; set; } = true;

        public bool ExportGeneratorName { get; set; } = true;

        public PdfCustomPropertiesExport CustomPropertiesExport { get; set; }

        public PdfZoomBehavior ZoomBehavior { get; set; }

        public bool AdditionalTextPositioning { get; set; }
    }

    public enum PdfCustomPropertiesExport { None, Standard, Metadata }

    public enum PdfZoomBehavior { None, ZoomFactor, FitPage, FitWidth, FitHeight, FitBox }

    public enum PdfCompliance { Pdf17, Pdf20, PdfA1a, PdfA1b, PdfA2a, PdfA2u, PdfA4, PdfUa1 }

    public class XpsSaveOptions : SaveOptions
    {
        public XpsSaveOptions() { SaveFormat = SaveFormat.Xps; }
    }
}
