// Stand-in for Aspose.Pdf.Text: finding text on the pages of a PDF, read with PdfPig. Changing the text of a found
// fragment rewrites the string that shows it in the page's content stream (PDFsharp), where the text stands whole in
// one string drawn with a simple font; elsewhere it would mean laying the page out anew with its fonts, which is not
// rebuilt (NotSupportedException).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;

namespace Aspose.Pdf.Text
{
    public class TextSearchOptions
    {
        public TextSearchOptions(bool isRegularExpressionUsed) { IsRegularExpressionUsed = isRegularExpressionUsed; }

        public bool IsRegularExpressionUsed { get; set; }
    }

    public class TextFragment
    {
        private string _text;

        internal TextFragment(string text, Page page)
        {
            _text = text;
            Page = page;
        }

        /// <summary>Setting it replaces the fragment's text on its page.</summary>
        public string Text
        {
            get => _text;
            set
            {
                Replace(Page, _text, value);
                _text = value;
            }
        }

        public Page Page { get; }

        private static readonly Encoding WinAnsi = CodePagesEncodingProvider.Instance.GetEncoding(1252, EncoderFallback.ExceptionFallback, DecoderFallback.ReplacementFallback);

        /// <summary>
        /// Replaces the first string of a text operator (Tj, ', ", or an element of TJ) on the page that holds the old
        /// text, drawn with a simple font (one byte a character: WinAnsi, or ASCII in the other encodings).
        /// </summary>
        private static void Replace(Page page, string oldText, string newText)
        {
            var content = ContentReader.ReadContent(page.Inner);
            PdfDictionary font = null;
            foreach (var op in content.OfType<COperator>())
            {
                if (op.Name == "Tf" && op.Operands.Count > 0 && op.Operands[0] is CName name)
                    font = Dictionary(Dictionary(page.Inner.Resources.Elements["/Font"])?.Elements[name.Name]);
                var strings = op.Name is "Tj" or "'" or "\""
                    ? op.Operands.OfType<CString>()
                    : op.Name == "TJ" ? op.Operands.OfType<CArray>().SelectMany(a => a.OfType<CString>()) : Enumerable.Empty<CString>();
                foreach (var text in strings)
                {
                    // one byte a character: the place in the shown text is the place in the string
                    var encoding = SimpleEncoding(font);
                    var at = encoding?.GetString(text.Value.Select(c => (byte)c).ToArray()).IndexOf(oldText, StringComparison.Ordinal) ?? -1;
                    if (at < 0)
                        continue;
                    byte[] bytes;
                    try
                    {
                        bytes = encoding.GetBytes(newText);
                    }
                    catch (EncoderFallbackException)
                    {
                        throw new NotSupportedException($"\"{newText}\" has characters that the page's font does not encode; embedding another font is not rebuilt by the stand-in.");
                    }
                    text.Value = text.Value.Remove(at, oldText.Length).Insert(at, new string(bytes.Select(b => (char)b).ToArray()));
                    page.Inner.Contents.ReplaceContent(content);
                    return;
                }
            }
            throw new NotSupportedException($"\"{oldText}\" is not shown whole in one string of a simple font on page {page.Number}; "
                + "rewriting text split over several operators or drawn with a composite (CID) font is not rebuilt by the stand-in.");
        }

        private static PdfDictionary Dictionary(PdfItem item) => (item is PdfReference r ? r.Value : item) as PdfDictionary;

        /// <summary>WinAnsi for a simple font that names it, ASCII for the other simple fonts, null for a composite font.</summary>
        private static Encoding SimpleEncoding(PdfDictionary font)
        {
            if (font?.Elements.GetName("/Subtype") == "/Type0")
                return null;
            var encoding = font?.Elements["/Encoding"] is PdfItem item && Dictionary(item) is { } differences ? differences.Elements["/BaseEncoding"] : font?.Elements["/Encoding"];
            return (encoding as PdfName)?.Value == "/WinAnsiEncoding" ? WinAnsi : Encoding.GetEncoding("us-ascii", EncoderFallback.ExceptionFallback, DecoderFallback.ReplacementFallback);
        }
    }

    /// <summary>1-based, as the callers count.</summary>
    public class TextFragmentCollection : IEnumerable<TextFragment>
    {
        internal readonly List<TextFragment> Items = new();

        public int Count => Items.Count;

        public TextFragment this[int index] => Items[index - 1];

        public IEnumerator<TextFragment> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TextFragmentAbsorber
    {
        private readonly string _phrase;
        private Document _readFor;
        private UglyToad.PdfPig.PdfDocument _read;

        public TextFragmentAbsorber() { }

        public TextFragmentAbsorber(string phrase) { _phrase = phrase; }

        public TextSearchOptions TextSearchOptions { get; set; } = new(false);

        public TextFragmentCollection TextFragments { get; } = new();

        internal void Visit(Page page)
        {
            if (!ReferenceEquals(_readFor, page.Owner))
            {
                var number = page.Number;
                _read = UglyToad.PdfPig.PdfDocument.Open(page.Owner.Snapshot());
                _readFor = page.Owner;
                page = new Page(page.Owner, page.Owner.Pdf.Pages[number - 1]);
            }
            var text = string.Join(" ", _read.GetPage(page.Number).GetWords().Select(w => w.Text));
            if (string.IsNullOrEmpty(_phrase))
            {
                TextFragments.Items.AddRange(_read.GetPage(page.Number).GetWords().Select(w => new TextFragment(w.Text, page)));
                return;
            }
            var pattern = TextSearchOptions?.IsRegularExpressionUsed == true ? _phrase : Regex.Escape(_phrase);
            foreach (Match match in Regex.Matches(text, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
                TextFragments.Items.Add(new TextFragment(match.Value, page));
        }
    }
}
