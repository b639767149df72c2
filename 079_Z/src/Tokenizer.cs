/*
 * Splits source text into a list of TokenInfo objects. EnumerateTokens walks a StringBuilder by
 * index and asks ReadToken for the token starting at the current index. When that first read only
 * marks the start of a longer construct, such as a comment, string, character literal,
 * interpolation, '#' directive or '##' expression, it re-reads the whole construct from the same
 * start with a dedicated reader. Whitespace trivia, comments and region directives are consumed
 * but left out of the result. After each token the index jumps past its EndIndex, so each reader's
 * EndIndex decides where scanning resumes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Z.Internal.CodeAnalysis;
using Z.Internal.CodeAnalysis.CSharp;

internal class Tokenizer
{
    #region Constants

    /// <summary>
    /// Maps keyword, operator and string-opener spellings to syntax kinds. Several spellings share
    /// one kind: "!=" and "&lt;&gt;" both give NotEqualsExpression, "^=" and "^|=" both give
    /// ExclusiveOrAssignmentExpression, and "{#u}" and "{#U}" both give NumberU. Keys are
    /// case-sensitive, so every letter case of a numeric suffix is listed separately.
    /// </summary>
    internal static readonly Dictionary<String, SyntaxKind> KeywordKinds = new Dictionary<string, SyntaxKind>
    {
        {"false", SyntaxKind.FalseKeyword},
        {"null", SyntaxKind.NullKeyword},
        {"true", SyntaxKind.TrueKeyword},
        {"bool", SyntaxKind.BoolKeyword},
        {"byte", SyntaxKind.ByteKeyword},
        {"char", SyntaxKind.CharKeyword},
        {"decimal", SyntaxKind.DecimalKeyword},
        {"double", SyntaxKind.DoubleKeyword},
        {"float", SyntaxKind.FloatKeyword},
        {"int", SyntaxKind.IntKeyword},
        {"long", SyntaxKind.LongKeyword},
        {"object", SyntaxKind.ObjectKeyword},
        {"sbyte", SyntaxKind.SByteKeyword},
        {"short", SyntaxKind.ShortKeyword},
        {"string", SyntaxKind.StringKeyword},
        {"uint", SyntaxKind.UIntKeyword},
        {"ulong", SyntaxKind.ULongKeyword},
        {"ushort", SyntaxKind.UShortKeyword},
        {"void", SyntaxKind.VoidKeyword},
        {"as", SyntaxKind.AsKeyword},
        {"await", SyntaxKind.AwaitKeyword},
        {"break", SyntaxKind.BreakKeyword},
        {"case", SyntaxKind.CaseKeyword},
        {"catch", SyntaxKind.CatchKeyword},
        {"checked", SyntaxKind.CheckedKeyword},
        {"const", SyntaxKind.ConstKeyword},
        {"continue", SyntaxKind.ContinueKeyword},
        {"default", SyntaxKind.DefaultKeyword},
        {"do", SyntaxKind.DoKeyword},
        {"else", SyntaxKind.ElseKeyword},
        {"finally", SyntaxKind.FinallyKeyword},
        {"for", SyntaxKind.ForKeyword},
        {"foreach", SyntaxKind.ForEachKeyword},
        {"goto", SyntaxKind.GotoKeyword},
        {"if", SyntaxKind.IfKeyword},
        {"in", SyntaxKind.InKeyword},
        {"is", SyntaxKind.IsKeyword},
        {"new", SyntaxKind.NewKeyword},
        {"out", SyntaxKind.OutKeyword},
        {"ref", SyntaxKind.RefKeyword},
        {"return", SyntaxKind.ReturnKeyword},
        {"sizeof", SyntaxKind.SizeOfKeyword},
        {"switch", SyntaxKind.SwitchKeyword},
        {"this", SyntaxKind.ThisKeyword},
        {"throw", SyntaxKind.ThrowKeyword},
        {"try", SyntaxKind.TryKeyword},
        {"typeof", SyntaxKind.TypeOfKeyword},
        {"unchecked", SyntaxKind.UncheckedKeyword},
        {"using", SyntaxKind.UsingKeyword},
        {"while", SyntaxKind.WhileKeyword},
        {"defined", SyntaxKind.DefinedKeyword},
        {"not", SyntaxKind.NotKeyword},
        {"abstract", SyntaxKind.AbstractKeyword},
        {"base", SyntaxKind.BaseKeyword},
        {"class", SyntaxKind.ClassKeyword},
        {"delegate", SyntaxKind.DelegateKeyword},
        {"enum", SyntaxKind.EnumKeyword},
        {"event", SyntaxKind.EventKeyword},
        {"explicit", SyntaxKind.ExplicitKeyword},
        {"extern", SyntaxKind.ExternKeyword},
        {"fixed", SyntaxKind.FixedKeyword},
        {"implicit", SyntaxKind.ImplicitKeyword},
        {"interface", SyntaxKind.InterfaceKeyword},
        {"internal", SyntaxKind.InternalKeyword},
        {"lock", SyntaxKind.LockKeyword},
        {"nameof", SyntaxKind.NameofKeyword},
        {"namespace", SyntaxKind.NamespaceKeyword},
        {"operator", SyntaxKind.OperatorKeyword},
        {"override", SyntaxKind.OverrideKeyword},
        {"params", SyntaxKind.ParamsKeyword},
        {"private", SyntaxKind.PrivateKeyword},
        {"protected", SyntaxKind.ProtectedKeyword},
        {"public", SyntaxKind.PublicKeyword},
        {"readonly", SyntaxKind.ReadOnlyKeyword},
        {"sealed", SyntaxKind.SealedKeyword},
        {"stackalloc", SyntaxKind.StackAllocKeyword},
        {"static", SyntaxKind.StaticKeyword},
        {"struct", SyntaxKind.StructKeyword},
        {"unsafe", SyntaxKind.UnsafeKeyword},
        {"virtual", SyntaxKind.VirtualKeyword},
        {"volatile", SyntaxKind.VolatileKeyword},
        {"async", SyntaxKind.AsyncKeyword},
        {"~", SyntaxKind.TildeToken},
        {"!", SyntaxKind.ExclamationToken},
        {"(", SyntaxKind.OpenParenToken},
        {")", SyntaxKind.CloseParenToken},
        {"-", SyntaxKind.MinusToken},
        {"+", SyntaxKind.PlusToken},
        {"=", SyntaxKind.EqualsToken},
        {"{", SyntaxKind.OpenBraceToken},
        {"}", SyntaxKind.CloseBraceToken},
        {"[", SyntaxKind.OpenBracketToken},
        {"]", SyntaxKind.CloseBracketToken},
        {":", SyntaxKind.ColonToken},
        {";", SyntaxKind.SemicolonToken},
        {"<", SyntaxKind.LessThanToken},
        {",", SyntaxKind.CommaToken},
        {">", SyntaxKind.GreaterThanToken},
        {".", SyntaxKind.DotToken},
        {"?", SyntaxKind.QuestionToken},
        {"++", SyntaxKind.PlusPlusToken},
        {"--", SyntaxKind.MinusMinusToken},
        {"+=", SyntaxKind.AddAssignmentExpression},
        {"-=", SyntaxKind.SubtractAssignmentExpression},
        {"*=", SyntaxKind.MultiplyAssignmentExpression},
        {"/=", SyntaxKind.DivideAssignmentExpression},
        {"%=", SyntaxKind.ModuloAssignmentExpression},
        {"&=", SyntaxKind.AndAssignmentExpression},
        {"^=", SyntaxKind.ExclusiveOrAssignmentExpression},
        {"|=", SyntaxKind.OrAssignmentExpression},
        {"<<=", SyntaxKind.LeftShiftAssignmentExpression},
        {">>=", SyntaxKind.RightShiftAssignmentExpression},
        {"??", SyntaxKind.CoalesceExpression},
        {"=>", SyntaxKind.SimpleLambdaExpression},
        {"||", SyntaxKind.LogicalOrExpression},
        {"&&", SyntaxKind.LogicalAndExpression},
        {"|", SyntaxKind.BitwiseOrExpression},
        {"^", SyntaxKind.ExclusiveOrExpression},
        {"&", SyntaxKind.BitwiseAndExpression},
        {"==", SyntaxKind.EqualsExpression},
        {"!=", SyntaxKind.NotEqualsExpression},
        {"<=", SyntaxKind.LessThanOrEqualExpression},
        {">=", SyntaxKind.GreaterThanOrEqualExpression},
        {"<<", SyntaxKind.LeftShiftExpression},
        {"*", SyntaxKind.MultiplyExpression},
        {"/", SyntaxKind.DivideExpression},
        {"%", SyntaxKind.ModuloExpression},
        {"?.", SyntaxKind.ConditionalMemberAccessExpression},
        {"?[", SyntaxKind.ConditionalIndexAccessExpression},
        {"'", SyntaxKind.RegularStringSingleQuote},
        {"\"", SyntaxKind.RegularStringDoubleQuote},
        {"@'", SyntaxKind.VerbatimStringSingleQuote},
        {"@\"", SyntaxKind.VerbatimStringDoubleQuote},
        {"$'", SyntaxKind.InterpolatedStringSingleQuote},
        {"$\"", SyntaxKind.InterpolatedStringDoubleQuote},
        {"//", SyntaxKind.SingleLineCommentTrivia},
        {"/*", SyntaxKind.MultiLineCommentTrivia},
        {"#", SyntaxKind.HashToken},
        {"::", SyntaxKind.ColonColonToken},
        {"->", SyntaxKind.MinusGreaterThanToken},
        // additional
        { "AddMethodKeywordDRALAVEL", SyntaxKind.AddMethodKeyword },
        // alternative
        { "^|", SyntaxKind.ExclusiveOrAlternativeExpression },
        { "^|=", SyntaxKind.ExclusiveOrAssignmentExpression },
        { "^^", SyntaxKind.ExponentExpression },
        { "^^=", SyntaxKind.ExponentAssignmentExpression },
        { "<>", SyntaxKind.NotEqualsExpression },
        { "..", SyntaxKind.RangeArrayExpression },
        { "@$'", SyntaxKind.InterpolatedStringSingleQuote },
        { "@$\"", SyntaxKind.InterpolatedStringDoubleQuote },
        { "$@'", SyntaxKind.InterpolatedStringSingleQuote },
        { "$@\"", SyntaxKind.InterpolatedStringDoubleQuote },
        { "##", SyntaxKind.HashHashToken },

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
        { "{#M}", SyntaxKind.NumberM },
    };

    #endregion

    #region Internal Methods

    internal static List<TokenInfo> Tokenize(String text)
    {
        // Passing true makes characters that produce no token get skipped rather than reach the
        // switch. ToList copies the returned list into a new one.
        return EnumerateTokens(new StringBuilder(text), true).ToList();
    }

    /// <summary>
    /// All tokens are read before returning, so the caller receives a complete list and not a
    /// lazily produced sequence.
    /// </summary>
    internal static IEnumerable<TokenInfo> EnumerateTokens(StringBuilder text, Boolean stopParsingAtStructuredTriviaToken = false)
    {
        var openList = new List<TokenInfo>();

        var i = 0;
        while (i < text.Length)
        {
            // i always points at the first unread character.
            var token = TokenReaderExtensions.ReadToken(text, i);
            var keepToken = true;

            // With the flag set, a character that yields no token is skipped one position at a
            // time until a token is read or the text ends.
            if (stopParsingAtStructuredTriviaToken && token == null)
            {
                i++;
                continue;
            }

            // Kinds not handled below are kept exactly as ReadToken returned them.
            switch (token.Kind)
            {
                case SyntaxKind.Trivia:
                {
                    // Trivia only moves the index forward and is never added.
                    keepToken = false;
                    break;
                }
                case SyntaxKind.SingleLineCommentTrivia:
                {
                    // Re-reading from the comment start makes EndIndex cover the whole comment, so
                    // the loop jumps past it instead of tokenizing its contents.
                    token = TokenReaderExtensions.ReadSingleLineComment(text, token.StartPosition);
                    keepToken = false;
                    break;
                }
                case SyntaxKind.MultiLineCommentTrivia:
                {
                    token = TokenReaderExtensions.ReadMultiLineComment(text, token.StartPosition);
                    keepToken = false;
                    break;
                }
                case SyntaxKind.RegularStringDoubleQuote:
                {
                    // A double-quoted string is read as one token that spans through its closing
                    // quote, so quotes and escapes inside it never reach ReadToken.
                    token = TokenReaderExtensions.ReadRegularString(text, token.StartPosition, false);
                    break;
                }
                case SyntaxKind.RegularStringSingleQuote:
                {
                    token = TokenReaderExtensions.ReadCharacterLiteral(text, token.StartPosition);
                    break;
                }
                case SyntaxKind.VerbatimStringDoubleQuote:
                {
                    token = TokenReaderExtensions.ReadVerbatimString(text, token.StartPosition, 0);
                    break;
                }
                case SyntaxKind.VerbatimStringSingleQuote:
                {
                    token = TokenReaderExtensions.ReadVerbatimCharacter(text, token.StartPosition, 0);
                    break;
                }
                case SyntaxKind.InterpolatedStringSingleQuote:
                {
                    // The interpolation reader returns several tokens, which are added here
                    // directly. keepToken is cleared so the first one is not added a second time.
                    // The reader must return at least one token, because tokens[0] supplies the
                    // EndIndex where scanning resumes.
                    var tokens = TokenReaderExtensions.TokenizeCharacterInterpolation(text, token.StartPosition);
                    openList.AddRange(tokens);
                    token = tokens[0];
                    keepToken = false;
                    break;
                }
                case SyntaxKind.InterpolatedStringDoubleQuote:
                {
                    var tokens = TokenReaderExtensions.TokenizeStringInterpolation(text, token.StartPosition);
                    openList.AddRange(tokens);
                    token = tokens[0];
                    keepToken = false;
                    break;
                }
                case SyntaxKind.HashToken:
                {
                    // A '#' is first tried as a date-time literal, and that token is kept if it is
                    // read.
                    var tokenClass = TokenReaderExtensions.ReadDateTimeLiteral(text, token.StartPosition);

                    if (tokenClass != null)
                    {
                        token = tokenClass;
                    }
                    else
                    {
                        // When no date-time literal is found, the '#' is read as a region
                        // directive and dropped.
                        token = TokenReaderExtensions.ReadRegionDirective(text, token.StartPosition);
                        keepToken = false;
                    }

                    break;
                }
                case SyntaxKind.HashHashToken:
                {
                    token = TokenReaderExtensions.ReadTimeExpression(text, token.StartPosition);
                    break;
                }
            }

            // EndIndex is the inclusive index of the token's last character. A two-character "=="
            // starting at 4 has EndIndex 5, so scanning resumes at 6. Every reader must return an
            // EndIndex at or after its start, or the loop would not move forward.
            i = token.EndIndex + 1;

            if (keepToken)
            {
                openList.Add(token);
            }
        }

        return openList;
    }

    #endregion
}
