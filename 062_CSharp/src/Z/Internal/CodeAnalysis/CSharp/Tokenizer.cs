/*
 * Turns source text into a flat list of tokens by scanning from left to right. At each position a
 * generic scan yields a first token. Its kind may send the scan to a more specific scanner for
 * comments, quoted, verbatim or interpolated strings, dates, times or hash regions, and that
 * scanner's token takes its place. The scan position then jumps to one past the token's
 * EndPosition, so EndPosition is treated as inclusive. Trivia, comments and hash regions are
 * consumed but not kept. Interpolated strings add every token their scanner returns. The Tokens
 * table pairs each lexeme with its syntax kind, including the string and comment openers whose
 * kinds Tokenize branches on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Z.Internal.CodeAnalysis.CSharp
{
    internal class Tokenizer
    {
        /// <summary>
        /// Tokenizes a plain string with skipNullToken set, so any position where the generic scan
        /// returns null is stepped over one character at a time. Tokenize already returns a List,
        /// and ToList copies it into a new one.
        /// </summary>
        internal static List<TokenInfo> GetJsonLicenseToken(string text)
        {
            return Tokenize(new StringBuilder(text), true).ToList();
        }

        /// <summary>
        /// Convert C# code to list <see cref="TokenInfo"/>.
        /// </summary>
        /// <param name="text">Text to be converted.</param>
        /// <param name="skipNullToken">Avoid null tokens. Usually blanks spaces.</param>
        /// <returns><see cref="List{TokenInfo}"/>.</returns>
        internal static IEnumerable<TokenInfo> Tokenize(StringBuilder text, bool skipNullToken = false)
        {
            // Tokens are collected in source order because each one is appended when its scan
            // finishes.
            var list = new List<TokenInfo>();

            // i is the scan position; each pass either moves it forward by one for a skipped null
            // token or sets it just past the consumed token.
            int i = 0;
            while (i < text.Length)
            {
                // For the kinds handled in the switch below, this token only marks where a longer
                // construct begins; its StartPosition is passed to the matching scanner, whose
                // result replaces it.
                var token = text.TokenizeToken(i);
                // Cleared by the cases whose input must be consumed for positioning but must not
                // appear in the result.
                var add = true;
                // Only when skipNullToken is set is a null token skipped here; stepping one
                // character keeps the loop moving.
                if (skipNullToken && token == null)
                {
                    i++;
                    continue;
                }

                // Kinds not listed here are kept exactly as the generic scan returned them.
                switch (token.Kind)
                {
                    // Trivia is dropped, but its EndPosition still moves the scan past it.
                    case SyntaxKind.Trivia:
                        add = false;
                        break;

                    // Rescanning from the opener gives a token whose EndPosition reaches the end
                    // of the comment, so the whole comment is skipped instead of just the two
                    // opener characters.
                    case SyntaxKind.SingleLineCommentTrivia:
                        token = text.TokenizeCommentSingleLine(token.StartPosition);
                        add = false;
                        break;

                    // Same as the single-line case: the rescan covers the full comment body, and
                    // the comment is then discarded.
                    case SyntaxKind.MultiLineCommentTrivia:
                        token = text.TokenizeCommentMultiLine(token.StartPosition);
                        add = false;
                        break;

                    // The token for the opening quote is replaced by a token for the whole quoted
                    // string, so the string body is never scanned as code.
                    case SyntaxKind.RegularStringSingleQuote:
                        token = text.TokenizeStringSingleQuote(token.StartPosition);
                        break;

                    case SyntaxKind.RegularStringDoubleQuote:
                        token = text.TokenizeStringDoubleQuote(token.StartPosition);
                        break;

                    // Verbatim openers get their own scanners, separate from the regular string
                    // scanners above.
                    case SyntaxKind.VerbatimStringSingleQuote:
                        token = text.TokenizeStringArobasSingleQuote(token.StartPosition);
                        break;

                    case SyntaxKind.VerbatimStringDoubleQuote:
                        token = text.TokenizeStringArobasDoubleQuote(token.StartPosition);
                        break;

                    // The scanner returns a list, and all of its tokens are appended in order
                    // here. token is set to the first entry only so the scan position can be
                    // computed from it; with add false, that entry is not appended a second time.
                    // For example, if tokens[0] ends at 20, scanning resumes at 21.
                    case SyntaxKind.InterpolatedStringSingleQuote:
                        {
                            var tokens = text.TokenizeStringDollarSingleQuote(token.StartPosition);
                            list.AddRange(tokens);
                            token = tokens[0];
                            add = false;
                        }
                        break;

                    // Same handling as the single-quote form, using the double-quote interpolated
                    // scanner.
                    case SyntaxKind.InterpolatedStringDoubleQuote:
                        {
                            var tokens = text.TokenizeStringDollarDoubleQuote(token.StartPosition);
                            list.AddRange(tokens);
                            token = tokens[0];
                            add = false;
                        }
                        break;

                    // A date scan is tried first. Only when it returns null is the hash treated as
                    // a region, which is consumed and dropped. Reversing this order would send
                    // date text to the region scanner.
                    case SyntaxKind.HashToken:
                        {
                            var tokenTemp = text.TokenizeDateTime(token.StartPosition);
                            // A null result means the text after the hash was not taken as a date.
                            if (tokenTemp == null)
                            {
                                token = text.TokenizeHashTokenRegion(token.StartPosition);
                                add = false;
                            }
                            else
                                token = tokenTemp;
                        }
                        break;

                    // "##" always goes to the time scanner, and its token is kept.
                    case SyntaxKind.HashHashToken:
                        token = text.TokenizeTime(token.StartPosition);
                        break;
                }

                // EndPosition is inclusive: a token such as "==" spanning 4..5 sets i to 6, which
                // is the next character after it.
                i = token.EndPosition + 1;
                if (add)
                    list.Add(token);
            }

            // Returned as a List, which GetJsonLicenseToken copies again with ToList.
            return list;
        }

        /// <summary>
        /// Maps each lexeme to its syntax kind. The dictionary uses the default string comparer,
        /// which is ordinal and case-sensitive. That is why every casing of each number suffix form
        /// is listed, and why keywords match only in lower case. Several lexemes share one kind:
        /// "&lt;&gt;" and "!=" both give NotEqualsExpression, "^|=" and "^=" both give
        /// ExclusiveOrAssignmentExpression, and "$'", "@$'" and "$@'" all give
        /// InterpolatedStringSingleQuote. Because of this, Tokenize sends either prefix order to
        /// the same interpolated scanner.
        /// </summary>
        internal static readonly Dictionary<string, SyntaxKind> Tokens = new Dictionary<string, SyntaxKind>() {
            // Keywords
            { "false", SyntaxKind.FalseKeyword },
            { "null", SyntaxKind.NullKeyword },
            { "true", SyntaxKind.TrueKeyword },
            { "bool", SyntaxKind.BoolKeyword },
            { "byte", SyntaxKind.ByteKeyword },
            { "char", SyntaxKind.CharKeyword },
            { "decimal", SyntaxKind.DecimalKeyword },
            { "double", SyntaxKind.DoubleKeyword },
            { "float", SyntaxKind.FloatKeyword },
            { "int", SyntaxKind.IntKeyword },
            { "long", SyntaxKind.LongKeyword },
            { "object", SyntaxKind.ObjectKeyword },
            { "sbyte", SyntaxKind.SByteKeyword },
            { "short", SyntaxKind.ShortKeyword },
            { "string", SyntaxKind.StringKeyword },
            { "uint", SyntaxKind.UIntKeyword },
            { "ulong", SyntaxKind.ULongKeyword },
            { "ushort", SyntaxKind.UShortKeyword },
            { "void", SyntaxKind.VoidKeyword },
            { "as", SyntaxKind.AsKeyword },
            { "await", SyntaxKind.AwaitKeyword },
            { "break", SyntaxKind.BreakKeyword },
            { "case", SyntaxKind.CaseKeyword },
            { "catch", SyntaxKind.CatchKeyword },
            { "checked", SyntaxKind.CheckedKeyword },
            { "const", SyntaxKind.ConstKeyword },
            { "continue", SyntaxKind.ContinueKeyword },
            { "default", SyntaxKind.DefaultKeyword },
            { "do", SyntaxKind.DoKeyword },
            { "else", SyntaxKind.ElseKeyword },
            { "finally", SyntaxKind.FinallyKeyword },
            { "for", SyntaxKind.ForKeyword },
            { "foreach", SyntaxKind.ForEachKeyword },
            { "goto", SyntaxKind.GotoKeyword },
            { "if", SyntaxKind.IfKeyword },
            { "in", SyntaxKind.InKeyword },
            { "is", SyntaxKind.IsKeyword },
            { "new", SyntaxKind.NewKeyword },
            { "out", SyntaxKind.OutKeyword },
            { "ref", SyntaxKind.RefKeyword },
            { "return", SyntaxKind.ReturnKeyword },
            { "sizeof", SyntaxKind.SizeOfKeyword },
            { "switch", SyntaxKind.SwitchKeyword },
            { "this", SyntaxKind.ThisKeyword },
            { "throw", SyntaxKind.ThrowKeyword },
            { "try", SyntaxKind.TryKeyword },
            { "typeof", SyntaxKind.TypeOfKeyword },
            { "unchecked", SyntaxKind.UncheckedKeyword },
            { "using", SyntaxKind.UsingKeyword },
            { "while", SyntaxKind.WhileKeyword },
            { "defined", SyntaxKind.DefinedKeyword },
            { "not", SyntaxKind.NotKeyword },

            // Contextual Keywords
            { "abstract", SyntaxKind.AbstractKeyword },
            { "base", SyntaxKind.BaseKeyword },
            { "class", SyntaxKind.ClassKeyword },
            { "delegate", SyntaxKind.DelegateKeyword },
            { "enum", SyntaxKind.EnumKeyword },
            { "event", SyntaxKind.EventKeyword },
            { "explicit", SyntaxKind.ExplicitKeyword },
            { "extern", SyntaxKind.ExternKeyword },
            { "fixed", SyntaxKind.FixedKeyword },
            { "implicit", SyntaxKind.ImplicitKeyword },
            { "interface", SyntaxKind.InterfaceKeyword },
            { "internal", SyntaxKind.InternalKeyword },
            { "lock", SyntaxKind.LockKeyword },
            { "nameof", SyntaxKind.NameofKeyword },
            { "namespace", SyntaxKind.NamespaceKeyword },
            { "operator", SyntaxKind.OperatorKeyword },
            { "override", SyntaxKind.OverrideKeyword },
            { "params", SyntaxKind.ParamsKeyword },
            { "private", SyntaxKind.PrivateKeyword },
            { "protected", SyntaxKind.ProtectedKeyword },
            { "public", SyntaxKind.PublicKeyword },
            { "readonly", SyntaxKind.ReadOnlyKeyword },
            { "sealed", SyntaxKind.SealedKeyword },
            { "stackalloc", SyntaxKind.StackAllocKeyword },
            { "static", SyntaxKind.StaticKeyword },
            { "struct", SyntaxKind.StructKeyword },
            { "unsafe", SyntaxKind.UnsafeKeyword },
            { "virtual", SyntaxKind.VirtualKeyword },
            { "volatile", SyntaxKind.VolatileKeyword },
            { "async", SyntaxKind.AsyncKeyword },

            // Operators
            { "~", SyntaxKind.TildeToken },
            { "!", SyntaxKind.ExclamationToken },
            { "(", SyntaxKind.OpenParenToken },
            { ")", SyntaxKind.CloseParenToken },
            { "-", SyntaxKind.MinusToken },
            { "+", SyntaxKind.PlusToken },
            { "=", SyntaxKind.EqualsToken },
            { "{", SyntaxKind.OpenBraceToken },
            { "}", SyntaxKind.CloseBraceToken },
            { "[", SyntaxKind.OpenBracketToken },
            { "]", SyntaxKind.CloseBracketToken },
            { ":", SyntaxKind.ColonToken },
            { ";", SyntaxKind.SemicolonToken },
            { "<", SyntaxKind.LessThanToken },
            { ",", SyntaxKind.CommaToken },
            { ">", SyntaxKind.GreaterThanToken },
            { ".", SyntaxKind.DotToken },
            { "?", SyntaxKind.QuestionToken },
            { "++", SyntaxKind.PlusPlusToken },
            { "--", SyntaxKind.MinusMinusToken },
            { "+=", SyntaxKind.AddAssignmentExpression },
            { "-=", SyntaxKind.SubtractAssignmentExpression },
            { "*=", SyntaxKind.MultiplyAssignmentExpression },
            { "/=", SyntaxKind.DivideAssignmentExpression },
            { "%=", SyntaxKind.ModuloAssignmentExpression },
            { "&=", SyntaxKind.AndAssignmentExpression },
            { "^=", SyntaxKind.ExclusiveOrAssignmentExpression },
            { "|=", SyntaxKind.OrAssignmentExpression },
            { "<<=", SyntaxKind.LeftShiftAssignmentExpression },
            { ">>=", SyntaxKind.RightShiftAssignmentExpression },
            { "??", SyntaxKind.CoalesceExpression },
            { "=>", SyntaxKind.SimpleLambdaExpression },
            { "||", SyntaxKind.LogicalOrExpression },
            { "&&", SyntaxKind.LogicalAndExpression },
            { "|", SyntaxKind.BitwiseOrExpression },
            { "^", SyntaxKind.ExclusiveOrExpression },
            { "&", SyntaxKind.BitwiseAndExpression },
            { "==", SyntaxKind.EqualsExpression },
            { "!=", SyntaxKind.NotEqualsExpression },
            { "<=", SyntaxKind.LessThanOrEqualExpression },
            { ">=", SyntaxKind.GreaterThanOrEqualExpression },
            { "<<", SyntaxKind.LeftShiftExpression },
            { "*", SyntaxKind.MultiplyExpression },
            { "/", SyntaxKind.DivideExpression },
            { "%", SyntaxKind.ModuloExpression },
            { "?.", SyntaxKind.ConditionalMemberAccessExpression },
            { "?[", SyntaxKind.ConditionalIndexAccessExpression },
            { "'", SyntaxKind.RegularStringSingleQuote },
            { "\"", SyntaxKind.RegularStringDoubleQuote },
            { "@'", SyntaxKind.VerbatimStringSingleQuote },
            { "@\"", SyntaxKind.VerbatimStringDoubleQuote },
            { "$'", SyntaxKind.InterpolatedStringSingleQuote },
            { "$\"", SyntaxKind.InterpolatedStringDoubleQuote },
            { "//", SyntaxKind.SingleLineCommentTrivia },
            { "/*", SyntaxKind.MultiLineCommentTrivia },
            { "#", SyntaxKind.HashToken },

            { "::", SyntaxKind.ColonColonToken },
            { "->", SyntaxKind.MinusGreaterThanToken },

            // Unsupported C# Operators
            { "AddMethodKeywordDRALAVEL", SyntaxKind.AddMethodKeyword },

            // Alternative Operators
            { "^|", SyntaxKind.ExclusiveOrAlternativeExpression },
            { "^|=", SyntaxKind.ExclusiveOrAssignmentExpression },

            { "^^", SyntaxKind.ExponentExpression },
            { "^^=", SyntaxKind.ExponentAssignmentExpression },
            { "<>", SyntaxKind.NotEqualsExpression },
            { "..", SyntaxKind.RangeArrayExpression },

            // String compatibilities
            { "@$'", SyntaxKind.InterpolatedStringSingleQuote },
            { "@$\"", SyntaxKind.InterpolatedStringDoubleQuote },
            { "$@'", SyntaxKind.InterpolatedStringSingleQuote },
            { "$@\"", SyntaxKind.InterpolatedStringDoubleQuote },

            // Time formats
            { "##", SyntaxKind.HashHashToken },

            // Number type formats
            { "{#u}", SyntaxKind.NumberU },
            { "{#U}", SyntaxKind.NumberU },
            { "{#l}", SyntaxKind.NumberL },
            { "{#L}", SyntaxKind.NumberL },
            { "{#ul}", SyntaxKind.NumberUL },
            { "{#uL}", SyntaxKind.NumberUL },
            { "{#Ul}", SyntaxKind.NumberUL },
            { "{#UL}", SyntaxKind.NumberUL },
            { "{#lu}", SyntaxKind.NumberUL },
            { "{#lU}", SyntaxKind.NumberUL },
            { "{#Lu}", SyntaxKind.NumberUL },
            { "{#LU}", SyntaxKind.NumberUL },
            { "{#f}", SyntaxKind.NumberF },
            { "{#F}", SyntaxKind.NumberF },
            { "{#d}", SyntaxKind.NumberD },
            { "{#D}", SyntaxKind.NumberD },
            { "{#m}", SyntaxKind.NumberM },
            { "{#M}", SyntaxKind.NumberM }
       };
    }
}
