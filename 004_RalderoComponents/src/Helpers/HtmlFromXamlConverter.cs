using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Raldero.Components.Helpers
{
    /// <summary>
    /// Written from its caller (053's internal mail, which hands the text on as HTML): turns
    /// flow-document XAML back into HTML, the reverse of HtmlToXamlConverter. Paragraph becomes p,
    /// Run its text, LineBreak br, Bold/Italic/Underline b/i/u, Hyperlink an a with NavigateUri as
    /// href, List/ListItem ul (ol for numbered markers)/li, Table rows and cells tr/td, Section and
    /// FlowDocument div; other elements keep only their content, property elements are skipped. A
    /// full document is wrapped in html and body.
    /// </summary>
    public static class HtmlFromXamlConverter
    {
        public static string ConvertXamlToHtml(string xamlString, bool asFullDocument)
        {
            var html = new StringBuilder();
            Write(XElement.Parse(xamlString), html);
            return asFullDocument ? $"<html><body>{html}</body></html>" : html.ToString();
        }

        private static void Write(XElement element, StringBuilder html)
        {
            if (element.Name.LocalName == "LineBreak")
            {
                html.Append("<br />");
                return;
            }

            string tag = element.Name.LocalName switch
            {
                "Paragraph" => "p",
                "Bold" => "b",
                "Italic" => "i",
                "Underline" => "u",
                "Hyperlink" => "a",
                "List" => (string)element.Attribute("MarkerStyle") is "Decimal" or "LowerLatin" or "UpperLatin" or "LowerRoman" or "UpperRoman" ? "ol" : "ul",
                "ListItem" => "li",
                "Table" => "table",
                "TableRow" => "tr",
                "TableCell" => "td",
                "Section" or "FlowDocument" => "div",
                _ => null
            };
            if (tag != null)
            {
                html.Append('<').Append(tag);
                if (tag == "a" && element.Attribute("NavigateUri") is XAttribute uri)
                    html.Append(" href=\"").Append(WebUtility.HtmlEncode(uri.Value)).Append('"');
                html.Append('>');
            }

            if (element.Attribute("Text") is XAttribute text)
                html.Append(WebUtility.HtmlEncode(text.Value));
            foreach (var node in element.Nodes())
            {
                if (node is XText content)
                    html.Append(WebUtility.HtmlEncode(content.Value));
                else if (node is XElement child && !child.Name.LocalName.Contains('.'))
                    Write(child, html);
            }

            if (tag != null)
                html.Append("</").Append(tag).Append('>');
        }
    }
}
