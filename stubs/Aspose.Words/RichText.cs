// Stand-in for Aspose.Words' HTML and RTF import and export. HTML is read with HtmlAgilityPack into paragraphs (block
// elements) and runs (text with bold, italic and underline; <br> a line break); RTF is turned into HTML by RtfPipe
// and read the same way. The document's paragraphs and runs are written as HTML or RTF with the same formatting.
// Tables, lists, pictures, fonts and styles are not carried over.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using HtmlAgilityPack;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public partial class Document
    {
        private static readonly string[] BlockElements =
            ["p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "li", "tr", "blockquote", "pre", "ul", "ol", "table", "dt", "dd", "address"];

        /// <summary>Reads HTML (or RTF, through RtfPipe's HTML) from the loaded data into a new .docx body.</summary>
        private void LoadRichText(LoadFormat format)
        {
            string html;
            if (format == LoadFormat.Rtf)
            {
                // RTF names its code page (\ansicpg1252); .NET has the Windows code pages only through this provider.
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                using var rtf = new StreamReader(_data, Encoding.ASCII);
                html = RtfPipe.Rtf.ToHtml(rtf.ReadToEnd());
            }
            else
            {
                using var reader = new StreamReader(_data, Encoding.UTF8);
                html = reader.ReadToEnd();
            }
            _data = new MemoryStream();
            Package = WordprocessingDocument.Create(_data, WordprocessingDocumentType.Document);
            Package.AddMainDocumentPart().Document = new W.Document(new W.Body());
            Init();

            var source = new HtmlDocument();
            source.LoadHtml(html);
            W.Paragraph paragraph = null;
            void Add(W.Run run)
            {
                if (paragraph == null)
                    paragraph = El.AppendChild(new W.Paragraph());
                paragraph.AppendChild(run);
            }
            void Walk(HtmlNode node, bool bold, bool italic, bool underline)
            {
                if (node is HtmlTextNode textNode)
                {
                    var text = Regex.Replace(HtmlEntity.DeEntitize(textNode.Text), @"\s+", " ");
                    // Spaces at a paragraph's start are dropped, as a browser drops them.
                    if (paragraph == null || !paragraph.Elements<W.Run>().Any())
                        text = text.TrimStart();
                    if (text.Length > 0)
                        Add(FormattedRun(text, bold, italic, underline));
                    return;
                }
                var name = node.Name.ToLowerInvariant();
                if (name is "head" or "script" or "style" or "title" || node.NodeType == HtmlNodeType.Comment)
                    return;
                if (name == "br")
                {
                    Add(new W.Run(new W.Break()));
                    return;
                }
                var style = node.GetAttributeValue("style", "").Replace(" ", "").ToLowerInvariant();
                // Formatting here can only be switched on. The tags and the exact declarations
                // font-weight:bold, font-style:italic and text-decoration:underline (spaces
                // removed) are the only ones read, so a numeric weight such as 700, a CSS class or
                // an inner font-weight:normal has no effect. Aspose.Words applies such CSS when it
                // loads HTML.
                bold |= name is "b" or "strong" || style.Contains("font-weight:bold");
                italic |= name is "i" or "em" || style.Contains("font-style:italic");
                underline |= name == "u" || style.Contains("text-decoration:underline");
                var block = BlockElements.Contains(name);
                if (block)
                    EndParagraph();
                foreach (var child in node.ChildNodes)
                    Walk(child, bold, italic, underline);
                if (block)
                    EndParagraph();
            }
            void EndParagraph()
            {
                // Spaces at a paragraph's end are dropped too.
                if (paragraph?.Elements<W.Run>().LastOrDefault()?.GetFirstChild<W.Text>() is { } last)
                    last.Text = last.Text.TrimEnd();
                paragraph = null;
            }
            Walk(source.DocumentNode, false, false, false);
            EndParagraph();
        }

        private static W.Run FormattedRun(string text, bool bold, bool italic, bool underline)
        {
            var run = new W.Run();
            if (bold || italic || underline)
            {
                var properties = run.AppendChild(new W.RunProperties());
                if (bold) properties.AppendChild(new W.Bold());
                if (italic) properties.AppendChild(new W.Italic());
                if (underline) properties.AppendChild(new W.Underline { Val = W.UnderlineValues.Single });
            }
            run.AppendChild(new W.Text(text) { Space = SpaceProcessingModeValues.Preserve });
            return run;
        }

        private static bool IsOn(W.OnOffType value) => value != null && (value.Val == null || value.Val.Value);

        /// <summary>The body's paragraphs (also those in tables) with their runs' text and formatting.</summary>
        private (string Text, bool Bold, bool Italic, bool Underline)[][] ParagraphRuns()
            => El.Descendants<W.Paragraph>().Select(p => p.Descendants<W.Run>().Select(r => (TextOf(r), IsOn(r.RunProperties?.Bold), IsOn(r.RunProperties?.Italic),
                r.RunProperties?.Underline?.Val != null && r.RunProperties.Underline.Val.Value != W.UnderlineValues.None)).ToArray()).ToArray();

        private void WriteHtml(Stream stream)
        {
            var html = new StringBuilder("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /></head><body>");
            foreach (var paragraph in ParagraphRuns())
            {
                html.Append("<p>");
                if (paragraph.All(r => r.Text.Length == 0))
                    html.Append("&#xa0;");
                foreach (var (text, bold, italic, underline) in paragraph)
                {
                    var encoded = WebUtility.HtmlEncode(text).Replace(ControlChar.LineBreak, "<br />");
                    if (underline) encoded = "<u>" + encoded + "</u>";
                    if (italic) encoded = "<i>" + encoded + "</i>";
                    if (bold) encoded = "<b>" + encoded + "</b>";
                    html.Append(encoded);
                }
                html.Append("</p>");
            }
            html.Append("</body></html>");
            var bytes = Encoding.UTF8.GetBytes(html.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        private void WriteRtf(Stream stream)
        {
            // Every run is written in Calibri at 11 points (\fs22 counts half-points), whatever
            // its font and size in the document, whereas Aspose.Words writes each run's own font
            // and size into the RTF.
            var rtf = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0 Calibri;}}\f0\fs22");
            foreach (var paragraph in ParagraphRuns())
            {
                rtf.Append(@"{\pard ");
                foreach (var (text, bold, italic, underline) in paragraph)
                {
                    rtf.Append('{');
                    if (bold) rtf.Append(@"\b");
                    if (italic) rtf.Append(@"\i");
                    if (underline) rtf.Append(@"\ul");
                    if (bold || italic || underline) rtf.Append(' ');
                    foreach (var c in text)
                        rtf.Append(c switch
                        {
                            '\\' or '{' or '}' => "\\" + c,
                            '\v' => @"\line ",
                            '\t' => @"\tab ",
                            '\f' => @"\page ",
                            < (char)128 => c.ToString(),
                            _ => $@"\u{(short)c}?",
                        });
                    rtf.Append('}');
                }
                rtf.Append(@"\par}");
            }
            rtf.Append('}');
            var bytes = Encoding.ASCII.GetBytes(rtf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
