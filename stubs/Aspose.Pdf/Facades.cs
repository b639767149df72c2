// Stand-in for the rest of Aspose.Pdf.Facades (PdfFileSignature signing, PdfXmpMetadata, PdfFileEditor) and
// Aspose.Pdf.XmpValue. The XMP packet of the document is read and written as XML with PDFsharp holding the
// metadata stream; splitting is done with PDFsharp. Digital signing (PKCS #7 in the PDF byte range) is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Aspose.Pdf
{
    public class XmpValue
    {
        private readonly string _value;

        public XmpValue(string value) { _value = value; }

        public XmpValue(DateTime value) { _value = value.ToString("yyyy-MM-ddTHH:mm:sszzz"); }

        public static explicit operator XmpValue(string value) => new(value);

        public static explicit operator XmpValue(DateTime value) => new(value);

        public string ToStringValue() => _value;

        public override string ToString() => _value;
    }
}

namespace Aspose.Pdf.Facades
{
    public enum DefaultMetadataProperties { Advisory, BaseURL, CreateDate, CreatorTool, Identifier, MetadataDate, ModifyDate, Nickname, Thumbnails }

    public partial class PdfFileSignature
    {
        public Document Document => _document;

        public Stream SignatureAppearanceStream { get; set; }

        /// <summary>Digital signing is not rebuilt by the stand-in.</summary>
        public void Sign(int page, string sigReason, string sigContact, string sigLocation, bool visible, System.Drawing.Rectangle annotRect, Forms.Signature sig)
            => throw new NotSupportedException("Signing PDF documents is not rebuilt by the stand-in.");

        /// <summary>
        /// Always throws, as Sign does, unlike Aspose.Pdf, which applies a certifying signature
        /// whose DocMDP permissions limit the changes allowed to the document afterwards.
        /// </summary>
        public void Certify(int page, string sigReason, string sigContact, string sigLocation, bool visible, System.Drawing.Rectangle annotRect, Forms.DocMDPSignature docMdpSignature)
            => throw new NotSupportedException("Certifying PDF documents is not rebuilt by the stand-in.");

        public void Save(Stream output) => _document.Save(output);

        public void Save(string outputFile) => _document.Save(outputFile);
    }

    /// <summary>The XMP properties of a document, by "prefix:name" or by their default name in the xmp namespace.</summary>
    public class PdfXmpMetadata
    {
        private static readonly XNamespace Rdf = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
        private const string XmpNs = "http://ns.adobe.com/xap/1.0/";
        private readonly XDocument _xml;
        private readonly XElement _description;

        public PdfXmpMetadata(Document document)
        {
            Document = document;
            var metadata = document.Pdf.Internals.Catalog.Elements.GetDictionary("/Metadata");
            if (metadata?.Stream != null)
            {
                var text = System.Text.Encoding.UTF8.GetString(metadata.Stream.UnfilteredValue);
                var start = text.IndexOf("<x:xmpmeta", StringComparison.Ordinal);
                var end = text.LastIndexOf("</x:xmpmeta>", StringComparison.Ordinal);
                if (start >= 0 && end > start)
                    _xml = XDocument.Parse(text.Substring(start, end - start + "</x:xmpmeta>".Length));
            }
            _xml ??= new XDocument(new XElement(XName.Get("xmpmeta", "adobe:ns:meta/"), new XAttribute(XNamespace.Xmlns + "x", "adobe:ns:meta/"),
                new XElement(Rdf + "RDF", new XAttribute(XNamespace.Xmlns + "rdf", Rdf.NamespaceName))));
            var rdf = _xml.Root.Element(Rdf + "RDF") ?? _xml.Root;
            _description = rdf.Element(Rdf + "Description");
            if (_description == null)
            {
                _description = new XElement(Rdf + "Description", new XAttribute(Rdf + "about", ""));
                rdf.Add(_description);
            }
        }

        public Document Document { get; }

        public string GetNamespaceURIByPrefix(string prefix)
            => _xml.Root.DescendantsAndSelf().Attributes().FirstOrDefault(a => a.IsNamespaceDeclaration && a.Name.LocalName == prefix)?.Value;

        public void RegisterNamespaceURI(string prefix, string namespaceURI)
        {
            _description.SetAttributeValue(XNamespace.Xmlns + prefix, namespaceURI);
            Write();
        }

        private XName NameOf(string key)
        {
            var parts = key.Split(':', 2);
            if (parts.Length == 1) return XName.Get(key, XmpNs);
            return XName.Get(parts[1], GetNamespaceURIByPrefix(parts[0]) ?? throw new ArgumentException($"The prefix '{parts[0]}' is not registered."));
        }

        public XmpValue this[string key]
        {
            get
            {
                var name = NameOf(key);
                var element = _description.Element(name);
                var attribute = _description.Attribute(name);
                return element != null ? new XmpValue(element.Value) : attribute != null ? new XmpValue(attribute.Value) : null;
            }
            set => Add(key, value);
        }

        public XmpValue this[DefaultMetadataProperties key]
        {
            get => this["xmp:" + key];
            set => Add(key, value);
        }

        public void Add(string key, XmpValue value)
        {
            var name = NameOf(key);
            _description.Attribute(name)?.Remove();
            _description.Element(name)?.Remove();
            _description.Add(new XElement(name, value?.ToStringValue()));
            Write();
        }

        public void Add(DefaultMetadataProperties key, XmpValue value)
        {
            if (GetNamespaceURIByPrefix("xmp") == null)
                RegisterNamespaceURI("xmp", XmpNs);
            Add("xmp:" + key, value);
        }

        private void Write()
        {
            var pdf = Document.Pdf;
            var packet = "<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>" + _xml.Root.ToString(System.Xml.Linq.SaveOptions.DisableFormatting) + "<?xpacket end=\"w\"?>";
            var metadata = pdf.Internals.Catalog.Elements.GetDictionary("/Metadata");
            if (metadata == null)
            {
                metadata = new PdfDictionary(pdf);
                metadata.Elements["/Type"] = new PdfName("/Metadata");
                metadata.Elements["/Subtype"] = new PdfName("/XML");
                metadata.CreateStream(System.Text.Encoding.UTF8.GetBytes(packet));
                pdf.Internals.AddObject(metadata);
                pdf.Internals.Catalog.Elements["/Metadata"] = metadata.Reference;
            }
            else
            {
                metadata.Stream.Value = System.Text.Encoding.UTF8.GetBytes(packet);
                metadata.Elements.Remove("/Filter");
                metadata.Elements.Remove("/DecodeParms");
            }
        }
    }

    public class PdfFileEditor
    {
        /// <summary>One PDF per page.</summary>
        public MemoryStream[] SplitToPages(string inputFile)
        {
            using var source = PdfReader.Open(inputFile, PdfDocumentOpenMode.Import);
            return Enumerable.Range(1, source.PageCount).Select(n => Write(source, new[] { n })).ToArray();
        }

        /// <summary>One PDF per bulk of 1-based page numbers.</summary>
        public MemoryStream[] SplitToBulks(string inputFile, int[][] numberOfPage)
        {
            using var source = PdfReader.Open(inputFile, PdfDocumentOpenMode.Import);
            return numberOfPage.Select(bulk => Write(source, bulk)).ToArray();
        }

        private static MemoryStream Write(PdfDocument source, IEnumerable<int> pages)
        {
            using var target = new PdfDocument();
            foreach (var n in pages)
                target.AddPage(source.Pages[n - 1]);
            var result = new MemoryStream();
            target.Save(result, false);
            result.Position = 0;
            return result;
        }
    }
}
