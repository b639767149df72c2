// Stand-in for Aspose.Words.Replacing: find and replace over the text of each paragraph. A match may run across
// several runs; the replacement takes the place of the matched text in the first of them.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words.Replacing
{
    public enum ReplaceAction { Replace, Skip, Stop }

    public class ReplacingArgs
    {
        internal ReplacingArgs(Match match, Node matchNode, int matchOffset, string replacement)
        {
            Match = match;
            MatchNode = matchNode;
            MatchOffset = matchOffset;
            Replacement = replacement;
        }

        public Match Match { get; }

        public Node MatchNode { get; }

        public int MatchOffset { get; }

        public string Replacement { get; set; }
    }

    public interface IReplacingCallback
    {
        ReplaceAction Replacing(ReplacingArgs args);
    }

    public class FindReplaceOptions
    {
        public FindReplaceOptions() { }

        public FindReplaceOptions(IReplacingCallback replacingCallback) { ReplacingCallback = replacingCallback; }

        public IReplacingCallback ReplacingCallback { get; set; }
        public bool MatchCase { get; set; }
        public bool FindWholeWordsOnly { get; set; }
        public bool LegacyMode { get; set; }
        public bool IgnoreDeleted { get; set; }
        public bool IgnoreFields { get; set; }
        public bool IgnoreInserted { get; set; }
        public bool SmartParagraphBreakReplacement { get; set; }
        public bool UseLegacyOrder { get; set; }
        public bool UseSubstitutions { get; set; }
    }

    internal static class ParagraphText
    {
        /// <summary>Replaces the matches in the paragraph's own text (not in nested paragraphs); returns the number replaced.</summary>
        public static int Replace(Document doc, W.Paragraph paragraph, Regex pattern, string replacement, FindReplaceOptions options, bool substitutions)
        {
            var texts = paragraph.Descendants<W.Text>()
                .Where(t => t.Ancestors<W.Paragraph>().FirstOrDefault() == paragraph)
                .Where(t => options?.IgnoreDeleted != true || !t.Ancestors<W.DeletedRun>().Any())
                .Where(t => options?.IgnoreInserted != true || !t.Ancestors<W.InsertedRun>().Any())
                .ToList();
            if (texts.Count == 0)
                return 0;
            var starts = new List<int>();
            var full = new System.Text.StringBuilder();
            foreach (var t in texts)
            {
                starts.Add(full.Length);
                full.Append(t.Text);
            }
            var matches = pattern.Matches(full.ToString()).Cast<Match>().Where(m => m.Length > 0).ToList();
            var accepted = new List<(Match Match, string Replacement)>();
            foreach (var match in matches)
            {
                var first = starts.FindLastIndex(s => s <= match.Index);
                var run = texts[first].Ancestors<W.Run>().FirstOrDefault();
                var value = substitutions ? match.Result(replacement) : replacement;
                if (options?.ReplacingCallback != null)
                {
                    var args = new ReplacingArgs(match, run != null ? new Run(doc, run) : new Paragraph(doc, paragraph), match.Index - starts[first], value);
                    var action = options.ReplacingCallback.Replacing(args);
                    if (action == ReplaceAction.Stop)
                        break;
                    if (action == ReplaceAction.Skip)
                        continue;
                    value = args.Replacement;
                }
                accepted.Add((match, value));
            }
            // From the end, so the offsets of earlier matches stay valid.
            foreach (var (match, value) in Enumerable.Reverse(accepted))
            {
                int end = match.Index + match.Length;
                bool placed = false;
                for (int i = 0; i < texts.Count; i++)
                {
                    int s = starts[i], e = s + texts[i].Text.Length;
                    if (e <= match.Index || s >= end)
                        continue;
                    var text = texts[i].Text;
                    int from = System.Math.Max(match.Index, s) - s, to = System.Math.Min(end, e) - s;
                    texts[i].Text = text.Substring(0, from) + (placed ? "" : value) + text.Substring(to);
                    texts[i].Space = SpaceProcessingModeValues.Preserve;
                    placed = true;
                }
                // Later matches in the same text element moved by the change in length.
                var full2 = new System.Text.StringBuilder();
                starts.Clear();
                foreach (var t in texts)
                {
                    starts.Add(full2.Length);
                    full2.Append(t.Text);
                }
            }
            return accepted.Count;
        }
    }
}
