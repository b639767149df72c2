/*
 * Colors a DevExpress rich-edit document by token kind. The constructor builds keyword regexes
 * once from the tokenizer's display tokens. Each Execute runs every pattern over the whole
 * document, keeps matches that do not overlap an accepted one, sorts them, fills the gaps with
 * plain tokens in the theme foreground, and hands the complete list to ApplySyntaxHighlight.
 */
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;

using Raldero.Components.Media;
using Raldero.Images.Theming;
using Raldero.Tokens;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;

namespace Raldero.Components.RichEdit
{
    public class TokenizerSyntaxHighlightService : ISyntaxHighlightService
    {
        /// <summary>
        /// Orders tokens by start offset; offsets are non-negative, so the subtraction cannot
        /// overflow.
        /// </summary>
        public class SyntaxHighlightTokenComparer : IComparer<SyntaxHighlightToken>
        {
            public int Compare(SyntaxHighlightToken x, SyntaxHighlightToken y) {
                return x.Start - y.Start;
            }
        }

        private readonly DevExpress.XtraRichEdit.API.Native.Document document;
        private readonly Tokenizer Tokenizer;

        private Regex _rootTokens;
        private Regex _functionTokens;
        private Regex _otherTokens;
        /// <summary>
        /// Matches a parenthesized argument list whose values may be wrapped in quote characters,
        /// with optional semicolons between them.
        /// </summary>
        private readonly Regex _quotedString = new Regex(@"\((?:\s*(?<QS>(\p{Pi}|""|')?)(?<Value>([^)]*))(?(QS)(\p{Pf}|""){1}|)\s*[;]?\s*)+\)", RegexOptions.Compiled);
        /// <summary>
        /// Matches "##" followed by at least two word characters.
        /// </summary>
        private readonly Regex _shortTokens = new Regex(@"##\w+[^\W]", RegexOptions.Compiled);

        /// <summary>
        /// Fixed function names: always matched by _functionTokens and kept out of the root token
        /// list.
        /// </summary>
        private static readonly string[] phFunctions = [ "#Adresse", "#Eingabe", "#Datum", "#Geschlecht", "#Seite" ];

        public TokenizerSyntaxHighlightService(Document document, Tokenizer tokenizer)
        {
            this.document = document;
            Tokenizer = tokenizer;
            DeclareKeywords();
        }

        void DeclareKeywords() {
            // Without a tokenizer a default one is built, so the patterns are still created.
            Tokenizer tokenizer = Tokenizer ?? new();
            Dictionary<string, Tokens.TokenModel.TokenDisplayModel> tokenModels = tokenizer.DetermineAvailableDisplayTokens(true, true, false);
            Tokens.TokenModel.TokenDisplayModel[] alltokens = tokenModels.Select(x => x.Value).ToArray();
            // Root tokens are parentless display tokens, matched by full name.
            string[] roottokens = alltokens.Where(x => !phFunctions.Contains(x.FullTokenname) && x.ParentTokenname == null).Select(x => x.FullTokenname).Distinct().ToArray();
            string[] functiontokens = phFunctions.ToArray();
            // Child tokens are matched by their short name; the pattern below prefixes each with a
            // dot.
            string[] othertokens = alltokens.Where(x => x.ParentTokenname != null).Select(x => x.Tokenname).Distinct().ToArray();

            // With an empty name list the pattern never matches, so FindAll returns no ranges.
            _rootTokens = new Regex(roottokens.Length == 0 ? @"(?!)" : @"(" + string.Join("|", roottokens.Select(Regex.Escape)) + @")\b", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            // The function list always has five entries, so no empty-list fallback is needed here.
            _functionTokens = new Regex(@"(" + string.Join("|", functiontokens.Select(Regex.Escape)) + @")\b", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            _otherTokens = new Regex(othertokens.Length == 0 ? @"(?!)" : @"(" + string.Join("|", othertokens.Select(w => Regex.Escape(@"." + w))) + @")\b", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        }

        #region implementation of ISyntaxHighlightService

        public void ForceExecute()
        {
            Execute();
        }

        /// <summary>
        /// Rebuilds the whole token list on every call; the regexes stay as built in the
        /// constructor.
        /// </summary>
        public void Execute()
        {
            var tokens = ParseTokens();
            document.ApplySyntaxHighlight(tokens);
        }
        #endregion

        /// <summary>
        /// Reads a brush from the application resources; a missing key or a non-SolidColorBrush
        /// resource makes this throw. Each property below looks the color up on every access, so a
        /// theme switch affects the next parse.
        /// </summary>
        private static Color GetColor(string keyName)
        {
            return ((SolidColorBrush)System.Windows.Application.Current.FindResource(new LWKeyExtension(keyName))).Color;
        }

        static Color QlYellowDark => GetColor("QlYellowDark");

        static Color QlGreenDark => GetColor("QlGreenDark");

        static Color QlBlueDark => GetColor("QlBlueDark");

        static Color QlPlumDark => GetColor("QlPurpleDark");

        static Color QlRedAlert => GetColor("QlRedAlert");

        static Color ThemeForeground => GetColor("Theme.Foreground");

        private List<SyntaxHighlightToken> ParseTokens()
        {
            var result = new List<SyntaxHighlightToken>();

            // Patterns are tried in the order the dictionary enumerates them; a match overlapping
            // a token accepted earlier is dropped, so the first pattern to claim a span keeps it.
            Dictionary<Regex, Color> dir = new() {
                { _quotedString, QlYellowDark },
                { _rootTokens, QlGreenDark },
                { _functionTokens, QlPlumDark },
                { _otherTokens, QlBlueDark },
                { _shortTokens, QlRedAlert },
            };

            foreach (var item in dir)
            {
                // Frozen ranges keep fixed offsets while the results are read.
                DocumentRange[] ranges = document.FindAll(item.Key).GetAsFrozen();
                foreach (DocumentRange range in ranges)
				{
                    if (!IsRangeInTokens(range, result))
					{
                        result.Add(CreateToken(range.Start.ToInt(), range.End.ToInt(), item.Value));
                    }
                }
            }
            // Sorting is needed because each pattern adds its matches separately, out of document
            // order.
            result.Sort(new SyntaxHighlightTokenComparer());
            result = CombineWithPlainTextTokens(result);
            return result;
        }

        /// <summary>
        /// Covers the whole document without gaps. Example: document 0..20 with tokens [3,8) and
        /// [10,12) yields plain [0,3), [3,8), plain [8,10), [10,12), plain [12,20). Tokens never
        /// overlap, so at most 2n+1 entries result.
        /// </summary>
        private List<SyntaxHighlightToken> CombineWithPlainTextTokens(List<SyntaxHighlightToken> tokens)
        {
            var result = new List<SyntaxHighlightToken>(tokens.Count * 2 + 1);
            int start = document.Range.Start.ToInt();
            int end = document.Range.End.ToInt();
            if (tokens.Count == 0) {
                result.Add(CreateToken(start, end, ThemeForeground));
            } else {
                SyntaxHighlightToken current = tokens[0];
                if (start < current.Start)
				{
                    result.Add(CreateToken(start, current.Start, ThemeForeground));
                }
                result.Add(current);

				for (int i = 1; i < tokens.Count; i++)
				{
                    var next = tokens[i];
                    var prev =  tokens[i - 1];

					// A plain token fills only a real gap; adjacent tokens follow each other
					// directly.
					if (prev.End != next.Start)
					{
						result.Add(CreateToken(prev.End, next.Start, ThemeForeground));
					}

					result.Add(next);
                }

                var last = tokens[tokens.Count - 1];
                if (end > last.End)
                {
                    result.Add(CreateToken(last.End, end, ThemeForeground));
                }
            }
                
            return result;
        }

        private bool IsRangeInTokens(DocumentRange range, List<SyntaxHighlightToken> tokens)
        {
            return tokens.Any(t => IsIntersect(range, t));
        }

        /// <summary>
        /// Treats the range as half-open and tests its last character (End - 1). Overlap is found
        /// if its first or last character lies inside the token, or if it encloses the token
        /// entirely.
        /// </summary>
        private bool IsIntersect(DocumentRange range, SyntaxHighlightToken token)
        {
            int rangeStart = range.Start.ToInt();
            if (rangeStart >= token.Start && rangeStart < token.End)
                return true;

            int rangeEnd = range.End.ToInt() - 1;
            if (rangeEnd >= token.Start && rangeEnd < token.End)
                return true;

            if (rangeStart < token.Start && rangeEnd >= token.End)
                return true;

            return false;
        }

        /// <summary>
        /// Tokens store start and length, so length is end minus start.
        /// </summary>
        private SyntaxHighlightToken CreateToken(int start, int end, Color foreColor)
        {
            var properties = new SyntaxHighlightProperties();
            properties.ForeColor = foreColor.ToDrawingColor();
            return new SyntaxHighlightToken(start, end - start, properties);
        }
    }
}
