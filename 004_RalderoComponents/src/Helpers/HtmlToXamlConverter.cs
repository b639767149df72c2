using System.Collections.Generic;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

namespace Raldero.Components.Helpers
{
    /// <summary>
    /// Written from its callers (Msg.HtmlText, HtmlHelper): turns the small HTML of message texts
    /// into flow-document XAML, a Section (or FlowDocument) holding one Paragraph. br becomes a
    /// LineBreak, b/strong, i/em and u become Bold, Italic and Underline, li starts a new line with
    /// a bullet; other tags are dropped and their text kept.
    /// </summary>
    public static class HtmlToXamlConverter
    {
        private static readonly Regex Token = new Regex(@"<(?<close>/)?(?<name>[a-zA-Z0-9]+)[^>]*?>|(?<text>[^<]+)|<", RegexOptions.Compiled);

        private static readonly Dictionary<string, string> Spans = new Dictionary<string, string>
        {
            { "b", "Bold" }, { "strong", "Bold" }, { "i", "Italic" }, { "em", "Italic" }, { "u", "Underline" },
        };

        public static string ConvertHtmlToXaml(string htmlString, bool asFlowDocument)
        {
            var root = asFlowDocument ? "FlowDocument" : "Section";
            var xaml = new StringBuilder($"<{root} xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"><Paragraph>");
            var open = new Stack<string>();
            bool lineStarted = false;
            foreach (Match m in Token.Matches(htmlString ?? ""))
            {
                if (m.Groups["text"].Success || m.Value == "<")
                {
                    xaml.Append(SecurityElement.Escape(WebUtility.HtmlDecode(m.Value)));
                    lineStarted = true;
                    continue;
                }
                var name = m.Groups["name"].Value.ToLowerInvariant();
                var closing = m.Groups["close"].Success;
                if (Spans.TryGetValue(name, out var span))
                {
                    if (!closing)
                    {
                        xaml.Append('<').Append(span).Append('>');
                        open.Push(span);
                    }
                    else if (open.Count > 0 && open.Peek() == span)
                    {
                        xaml.Append("</").Append(open.Pop()).Append('>');
                    }
                }
                else if (name == "br" || (closing && (name == "p" || name == "div")))
                {
                    xaml.Append("<LineBreak/>");
                    lineStarted = false;
                }
                else if (name == "li" && !closing)
                {
                    if (lineStarted)
                    {
                        xaml.Append("<LineBreak/>");
                    }
                    xaml.Append("• ");
                    lineStarted = true;
                }
            }
            while (open.Count > 0)
            {
                xaml.Append("</").Append(open.Pop()).Append('>');
            }
            return xaml.Append($"</Paragraph></{root}>").ToString();
        }
    }
}
