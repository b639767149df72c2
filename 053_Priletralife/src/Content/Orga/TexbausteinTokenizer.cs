/*
 * Runs a tokenizer from TokenManager over text and returns the replaced result, either for HTML
 * with German letters written as entities or for plain text directly. Null, empty or whitespace
 * input yields an empty string.
 */
using System.Threading.Tasks;

namespace Priletra.life.Content.Orga {
    public class TexbausteinTokenizer {
        public static async Task<string> HtmlTextTokenizer(string HtmlTextFormated) {
            if (string.IsNullOrWhiteSpace(HtmlTextFormated))
                return string.Empty;

            // Entities become letters first, e.g. &Auml;nderung turns into Änderung, so the
            // tokenizer works on plain letters.
            var Result = HtmlTextFormated
                .Replace("&szlig;", "ß")
                .Replace("&auml;", "ä")
                .Replace("&ouml;", "ö")
                .Replace("&uuml;", "ü")
                .Replace("&Auml;", "Ä")
                .Replace("&Ouml;", "Ö")
                .Replace("&Uuml;", "Ü");

            Result = await TokenManager
                .GetNewTokenizer()
                .ReplaceTokens(Result);

            // All seven letters are turned back into entities, including ones that were literal in
            // the input or came from replacement values.
            return Result
                .Replace("ß", "&szlig;")
                .Replace("ä", "&auml;")
                .Replace("ö", "&ouml;")
                .Replace("ü", "&uuml;")
                .Replace("Ä", "&Auml;")
                .Replace("Ö", "&Ouml;")
                .Replace("Ü", "&Uuml;");
        }

        public static async Task<string> UnFormatedTextTokenizer(string Text) {
            if (string.IsNullOrWhiteSpace(Text))
                return string.Empty;

            Text = await TokenManager
                .GetNewTokenizer()
                .ReplaceTokens(Text);

            return Text;
        }
    }
}
