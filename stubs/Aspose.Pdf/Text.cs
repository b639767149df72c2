// Stand-in for Aspose.Pdf.Text: finding text on the pages of a PDF, read with PdfPig. Changing the text of a found
// fragment would mean rewriting the page's content stream with its fonts (a layout job): it is not rebuilt, the
// new text is kept on the fragment only.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Aspose.Pdf.Text
{
    public class TextSearchOptions
    {
        public TextSearchOptions(bool isRegularExpressionUsed) { IsRegularExpressionUsed = isRegularExpressionUsed; }

        public bool IsRegularExpressionUsed { get; set; }
    }

    public class TextFragment
    {
        internal TextFragment(string text, Page page)
        {
            Text = text;
            Page = page;
        }

        public string Text { get; set; }

        public Page Page { get; }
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
                var data = new MemoryStream();
                page.Owner.Pdf.Save(data, false);
                _read = UglyToad.PdfPig.PdfDocument.Open(data.ToArray());
                _readFor = page.Owner;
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
