/*
 * Turns the characters at a given position of a StringBuilder into TokenInfo values. ReadToken
 * skips whitespace, inspects the first character and hands off to one of the Read methods. Each
 * reader returns null when its opening pattern does not match. Otherwise it returns a token whose
 * end index is the last character it consumed, so a caller resumes at end + 1. Keywords, operators
 * and literal suffixes are resolved through Tokenizer.KeywordKinds. Interpolated literals are read
 * whole, then SplitInterpolatedTokens re-tokenizes their holes with ReadToken and rewrites them as
 * a string.Format call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Z.Internal.CodeAnalysis;
using Z.Internal.CodeAnalysis.CSharp;

internal static class TokenReaderExtensions
{
    internal static TokenInfo ReadMultiLineComment(this StringBuilder text, int position)
    {
        StringBuilder builder = null;
        var token = (TokenInfo)null;
        var length = text.Length;

        if (text[position] == '/' && position + 1 < length && text[position + 1] == '*')
        {
            builder = new StringBuilder();
            var index = position + 2;

            while (index < length)
            {
                var c = text[index];

                if (c == '*' && index + 1 < length && text[index + 1] == '/')
                {
                    index++;
                    break;
                }

                builder.Append(c);
                index++;
            }

            index = Math.Min(length - 1, index);
            token = new TokenInfo(SyntaxKind.MultiLineCommentTrivia, builder.ToString(), text, position, index);
        }

        return token;
    }

    /// <summary>
    /// Reads from "//" to the end of the line; the value excludes the slashes and the line break.
    /// Both a lone '\n' and a "\r\n" pair end the token on the '\n', so the next read starts on the
    /// following line. For "// hi\r\n" at 0 the value is " hi" and the end index is 6. A '\r' not
    /// followed by '\n' is kept in the value.
    /// </summary>
    internal static TokenInfo ReadSingleLineComment(this StringBuilder text, int position)
    {
        StringBuilder builder = null;
        var token = (TokenInfo)null;
        var length = text.Length;

        if (position + 1 < length && text[position] == '/' && text[position + 1] == '/')
        {
            builder = new StringBuilder();
            var index = position + 2;

            while (index < length)
            {
                char c = text[index];
                // Index is advanced before the checks, so on "\r\n" it already points at the '\n'
                // when the loop breaks.
                index++;

                if (c == '\r' && index < length && text[index] == '\n')
                    break;

                if (c == '\n')
                {
                    // A lone '\n' was stepped past by the increment above; stepping back makes it
                    // the token's last character, matching the "\r\n" case.
                    index--;
                    break;
                }

                builder.Append(c);
            }

            index = Math.Min(length - 1, index);
            token = new TokenInfo(SyntaxKind.SingleLineCommentTrivia, builder.ToString(), text, position, index);
        }

        return token;
    }

    /// <summary>
    /// Matches '#' followed by a digit and collects everything up to the next '#', which becomes
    /// the end index; neither '#' is in the value. For "#12#" at 0 the value is "12" and the token
    /// spans 0 to 3. The token is only built inside the loop, so text with no closing '#' yields
    /// null rather than an error.
    /// </summary>
    internal static TokenInfo ReadDateTimeLiteral(this StringBuilder text, int position)
    {
        StringBuilder builder = null;
        var token = (TokenInfo)null;
        var length = text.Length;

        if (text[position] == '#' && position + 1 < length && text[position + 1] >= '0' && text[position + 1] <= '9')
        {
            builder = new StringBuilder();
            builder.Append(text[position + 1]);

            var index = position + 2;

            if (index < length)
            {
                do
                {
                    char c = text[index];

                    if (c == '#')
                    {
                        // it is a date
                        token = new TokenInfo(SyntaxKind.DateTimeExpression, builder.ToString(), text, position, index);
                        break;
                    }
                    else
                        builder.Append(c);

                    index++;
                }
                while (index < length);
            }
        }

        return token;
    }

    /// <summary>
    /// Recognises "#region" and "#endregion" and captures the rest of the line as the value, using
    /// the same line-break handling as ReadSingleLineComment. Both produce HashToken, so the kind
    /// alone does not tell the two apart. For "#region A\n" the value is " A", leading space
    /// included, and the end index is the '\n'.
    /// </summary>
    internal static TokenInfo ReadRegionDirective(this StringBuilder text, int position)
    {
        var builder = new StringBuilder();
        var token = (TokenInfo)null;
        var length = text.Length;

        // The bounds check guarantees all seven characters exist; the else branch below needs ten
        // for "#endregion".
        if (position + 6 < length && text[position] == '#' && text[position + 1] == 'r' && text[position + 2] == 'e' && text[position + 3] == 'g' && text[position + 4] == 'i' && text[position + 5] == 'o' && text[position + 6] == 'n')
        {
            var index = position + 7;

            // && binds tighter than ||, so the keyword must be followed by "\r\n", '\n' or a
            // space; any other character, a lone '\r' or a tab included, throws. A keyword at the
            // very end of the text skips the loop and gives an empty value.
            if (index < length && (text[index] == '\r' && index + 1 < length && text[index + 1] == '\n' || text[index] == '\n' || text[index] == ' '))
            {
                while (index < length)
                {
                    char c = text[index];
                    index++;

                    if (c == '\r' && index < length && text[index] == '\n')
                        break;

                    if (c == '\n')
                    {
                        index--;
                        break;
                    }

                    builder.Append(c);
                }
            }
            else if (index < length)
                throw ParseErrors.CreatePositionException("Unexpected text after '#region' or '#endregion' at position {1} near \"{2}\".", text, position);

            // When the keyword or its line runs to the end of the text, index equals length and is
            // clamped to the last character.
            index = Math.Min(length - 1, index);
            token = new TokenInfo(SyntaxKind.HashToken, builder.ToString(), text, position, index);
        }
        else
            if (position + 9 < length && text[position] == '#' && text[position + 1] == 'e' && text[position + 2] == 'n' && text[position + 3] == 'd' && text[position + 4] == 'r' && text[position + 5] == 'e' && text[position + 6] == 'g' && text[position + 7] == 'i' && text[position + 8] == 'o' && text[position + 9] == 'n')
        {
            // Index now sits just past "#endregion"; the rest repeats the #region branch.
            var index = position + 10;

            if (index < length && (text[index] == '\r' && index + 1 < length && text[index + 1] == '\n' || text[index] == '\n' || text[index] == ' '))
            {
                while (index < length)
                {
                    char c = text[index];
                    index++;

                    if (c == '\r' && index < length && text[index] == '\n')
                        break;

                    if (c == '\n')
                    {
                        index--;
                        break;
                    }

                    builder.Append(c);
                }
            }
            else if (index < length)
                throw ParseErrors.CreatePositionException("Unexpected text after '#region' or '#endregion' at position {1} near \"{2}\".", text, position);

            index = Math.Min(length - 1, index);
            token = new TokenInfo(SyntaxKind.HashToken, builder.ToString(), text, position, index);
        }

        return token;
    }

    /// <summary>
    /// Reads "0x" or "0X" followed by hex digits; the value holds only the digits and RawText keeps
    /// the two-character prefix. Letters that are not hex digits start a suffix, and once it has
    /// started every later letter, hex or not, joins it. For "0x1Fu;" at 0 the value is "1F", the
    /// suffix "u", and the token ends on the 'u' at 4. "0x" with no digits yields null.
    /// </summary>
    internal static TokenInfo ReadHexadecimal(this StringBuilder text, int position)
    {
        var builder = new StringBuilder();
        StringBuilder suffix = null;
        var token = (TokenInfo)null;

        if (position + 1 < text.Length && text[position] == '0' && (text[position + 1] == 'x' || text[position + 1] == 'X'))
        {
            var prefix = string.Concat(text[position], text[position + 1]);
            var index = position + 2;
            bool hasDigits = false, hasSuffix = false;

            for (; index < text.Length; index++)
            {
                char c = text[index];

                if (!hasSuffix && (c >= '0' && c <= '9' || c >= 'a' && c <= 'f' || c >= 'A' && c <= 'F'))
                {
                    hasDigits = true;
                    builder.Append(c);
                }
                else if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z')
                {
                    if (!hasSuffix)
                    {
                        suffix = new StringBuilder();
                        hasSuffix = true;
                    }

                    suffix.Append(c);
                }
                else
                {
                    // Step back so the end index is the last digit or suffix letter; if the loop
                    // runs off the end, index equals length and the clamp below does the same job.
                    index--;
                    break;
                }
            }

            index = Math.Min(text.Length - 1, index);

            // The suffix is looked up with the indexer under a "{#suffix}" key, so it must be a
            // key of Tokenizer.KeywordKinds; without a suffix ExpectedKind is None.
            if (hasDigits)
                token = new TokenInfo(SyntaxKind.Hexadecimal, builder.ToString(), text, position, index) { RawText = prefix, ExpectedKind = suffix != null ? Tokenizer.KeywordKinds["{#" + suffix.ToString() + "}"] : SyntaxKind.None };
        }

        return token;
    }

    internal static TokenInfo ReadIdentifier(this StringBuilder text, int position)
    {
        var builder = new StringBuilder();
        bool isVerbatim = false, hasLetter = false;
        int index = position;
        char c = '\0';
        TokenInfo token = null;

        for (; index < text.Length; index++)
        {
            c = text[index];

            if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z' || c == '_' || char.IsLetter(c))
            {
                hasLetter = true;
                builder.Append(c);
            }
            else if (c == '\\' && index + 5 < text.Length && text[index + 1] == 'u')
            {
                // A name containing an escape is marked with a single leading '@'. It is inserted
                // at most once, even if the name already began with '@'.
                if (!isVerbatim)
                {
                    isVerbatim = true;
                    builder.Insert(0, '@');
                }

                hasLetter = true;
                // Regex.Unescape turns the six-character escape text into its character; index +=
                // 5 plus the loop's increment moves past all six.
                builder.Append(Regex.Unescape(text.ToString(index, 6)));
                index += 5;
            }
            else if (c >= '0' && c <= '9' && hasLetter)
                builder.Append(c);
            else if (c == '@' && builder.Length == 0)
            {
                isVerbatim = true;
                builder.Append(c);
            }
            else
            {
                // Step back so index points at the last character belonging to the name.
                index--;
                break;
            }
        }

        index = Math.Min(text.Length - 1, index);

        if (hasLetter)
        {
            var name = builder.ToString();
            var kind = (SyntaxKind)default;

            token = Tokenizer.KeywordKinds.TryGetValue(name, out kind)
                ? new TokenInfo(kind, name, text, position, index)
                : new TokenInfo(SyntaxKind.Literal, name, text, position, index);
        }

        return token;
    }

    /// <summary>
    /// Reads a decimal number with at most one '.', at most one exponent and an optional trailing
    /// letter suffix, which goes to ExpectedKind rather than the value. For "1.5e-3f;" the value is
    /// "1.5e-3", the suffix "f", the kind DecimalNumberExponent and the end index the 'f'. A '.'
    /// must be followed by a digit, so in "1.ToString" the number stops at "1" and the dot is left
    /// for the next token. Returns null when no digit was read.
    /// </summary>
    internal static TokenInfo ReadNumber(this StringBuilder text, int position)
    {
        var builder = new StringBuilder();
        StringBuilder suffix = null;
        var length = text.Length;
        int index = position;
        bool hasDigits = false, hasDot = false, hasExponent = false, hasSuffix = false;
        char c = '\0';
        TokenInfo token = null;

        for (; index < length; index++)
        {
            c = text[index];

            // Once a suffix has started, a digit matches none of the branches and ends the number.
            if (c >= '0' && c <= '9' && !hasSuffix)
            {
                hasDigits = true;
                builder.Append(c);
            }
            else if (c == '.' && !hasDot && !hasExponent && !hasSuffix && index + 1 < length && text[index + 1] >= '0' && text[index + 1] <= '9')
            {
                hasDot = true;
                builder.Append(c);
            }
            else if ((c == 'e' || c == 'E') && !hasExponent && !hasSuffix && index + 1 < length && (text[index + 1] == '+' || text[index + 1] == '-' || text[index + 1] >= '0' && text[index + 1] <= '9'))
            {
                hasExponent = true;
                builder.Append(c);
                index++;
                builder.Append(text[index]);
            }
            else if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z')
            {
                if (!hasSuffix)
                {
                    suffix = new StringBuilder();
                    hasSuffix = true;
                }

                suffix.Append(c);
            }
            else
            {
                --index;
                break;
            }
        }

        index = Math.Min(text.Length - 1, index);

        // As in ReadHexadecimal, the suffix must be a "{#suffix}" key of KeywordKinds.
        if (hasDigits)
            token = new TokenInfo(hasDot || hasExponent ? SyntaxKind.DecimalNumberExponent : SyntaxKind.DecimalNumber, builder.ToString(), text, position, index) { ExpectedKind = suffix != null ? Tokenizer.KeywordKinds["{#" + suffix.ToString() + "}"] : SyntaxKind.None };

        return token;
    }

    /// <summary>
    /// Reads the longest punctuation operator at position. It first gathers a run of ASCII
    /// punctuation. It then looks the run up in Tokenizer.KeywordKinds, and on each miss drops the
    /// last character and moves the end index back one. This repeats until an entry matches, or the
    /// run is empty and null is returned. If ")." has no entry, ")" is tried next and the '.' is
    /// left for the following read.
    /// </summary>
    internal static TokenInfo ReadOperator(this StringBuilder text, int position)
    {
        TokenInfo token = null;
        var builder = new StringBuilder();
        var length = text.Length;
        var index = position;

        while (index < length)
        {
            var c = text[index];

            // A quote is taken as the last character of the run and not stepped past, so the token
            // ends on the quote itself and the caller can read the literal from there.
            if (c == '\'' || c == '"')
            {
                builder.Append(c);
                break;
            }

            if (c == '/' && index + 1 < length && (text[index + 1] == '/' || text[index + 1] == '*'))
            {
                if (builder.Length == 0)
                {
                    builder.Append(c);
                    index++;
                    builder.Append(text[index]);
                }
                else
                    --index;

                break;
            }

            // These four ranges cover every printable ASCII character that is not a letter or
            // digit, '_', '@', '#' and '$' included.
            if (c >= '!' && c <= '/' || (c >= ':' && c <= '@') || (c >= '[' && c <= '`') || (c >= '{' && c <= '~'))
            {
                builder.Append(c);
                index++;
            }
            else
            {
                // Step back onto the last punctuation character; if the first character was not
                // punctuation, the builder is empty and null is returned.
                --index;
                break;
            }
        }

        // When the run reaches the end of the text, index equals length and is clamped to the last
        // character.
        index = Math.Min(text.Length - 1, index);

        while (token == null && builder.Length > 0)
        {
            var value = builder.ToString();
            var kind = (SyntaxKind)default;

            if (Tokenizer.KeywordKinds.TryGetValue(builder.ToString(), out kind))
                token = new TokenInfo(kind, value, text, position, index);
            else
            {
                builder.Remove(builder.Length - 1, 1);
                index--;
            }
        }

        return token;
    }

    /// <summary>
    /// Reads a verbatim string: '@', then '"' at position + 1 + offset, then content until a lone
    /// '"'. Each doubled "" is kept as one quote and backslashes are kept literally. An offset of 1
    /// lets an "@$" prefix be read from its '@'. For @"a""b" the value is a"b and the end index is
    /// the closing quote. A matching prefix with no closing quote throws; a non-matching prefix
    /// returns null.
    /// </summary>
    internal static TokenInfo ReadVerbatimString(this StringBuilder text, int position, int offset = 0)
    {
        var builder = new StringBuilder();
        int index = position;
        TokenInfo token = null;

        if (position + 1 + offset < text.Length && text[position] == '@' && text[position + 1 + offset] == '"')
        {
            index = position + 2 + offset;

            for (; index < text.Length; index++)
            {
                char c = text[index];

                if (c == '"' && index + 1 < text.Length && text[index + 1] == '"')
                {
                    builder.Append(c);
                    // Skips the second quote of a "" pair so it is not taken as the closing quote.
                    index++;
                }
                else if (c == '"')
                {
                    token = new TokenInfo(SyntaxKind.String, builder.ToString(), text, position, index);
                    break;
                }
                else
                    builder.Append(c);
            }

            if (token == null)
                throw ParseErrors.CreatePositionException("Unexpected end of string with unclosed string at position {1} near \"{2}\".", text, position);
        }

        return token;
    }

    /// <summary>
    /// Same scan as ReadVerbatimString with single quotes: '' becomes one quote, and the token kind
    /// is String whatever the value's length.
    /// </summary>
    internal static TokenInfo ReadVerbatimCharacter(this StringBuilder text, int position, int offset = 0)
    {
        var builder = new StringBuilder();
        int index = position;
        TokenInfo token = null;

        if (position + 1 + offset < text.Length && text[position] == '@' && text[position + 1 + offset] == '\'')
        {
            index = position + 2 + offset;

            for (; index < text.Length; index++)
            {
                char c = text[index];

                if (c == '\'' && index + 1 < text.Length && text[index + 1] == '\'')
                {
                    builder.Append(c);
                    index++;
                }
                else if (c == '\'')
                {
                    token = new TokenInfo(SyntaxKind.String, builder.ToString(), text, position, index);
                    break;
                }
                else
                    builder.Append(c);
            }

            if (token == null)
                throw ParseErrors.CreatePositionException("Unexpected end of string with unclosed string at position {1} near \"{2}\".", text, position);
        }

        return token;
    }

    /// <summary>
    /// Recognises the $", $@ and @$ prefixes, reads the whole literal with the matching string
    /// reader and returns SplitInterpolatedTokens' rewritten token list. It returns null when fewer
    /// than two characters remain or no prefix matches. For $@ the reader starts at the '@', so the
    /// token's start position excludes the '$'.
    /// </summary>
    internal static List<TokenInfo> TokenizeStringInterpolation(this StringBuilder text, int position)
    {
        char first = '\0', second = '\0';
        var token = (TokenInfo)null;
        var tokens = (List<TokenInfo>)null;

        if (position + 1 < text.Length)
        {
            first = text[position];
            second = text[position + 1];

            if (first == '$' && second == '"')
                token = ReadRegularString(text, position + 1, true);
            else if (first == '$' && second == '@')
                token = ReadVerbatimString(text, position + 1, 0);
            else if (first == '@' && second == '$')
                token = ReadVerbatimString(text, position, 1);

            if (token != null)
                tokens = token.SplitInterpolatedTokens();
        }

        return tokens;
    }

    /// <summary>
    /// Single-quote counterpart of TokenizeStringInterpolation, using the $', $@ and @$ prefixes.
    /// ReadCharacterLiteral tracks no braces, so the $' form ends at the first unescaped single
    /// quote, even inside a hole.
    /// </summary>
    internal static List<TokenInfo> TokenizeCharacterInterpolation(this StringBuilder text, int position)
    {
        char first = '\0', second = '\0';
        var token = (TokenInfo)null;
        var tokens = (List<TokenInfo>)null;

        if (position + 1 < text.Length)
        {
            first = text[position];
            second = text[position + 1];

            if (first == '$' && second == '\'')
                token = ReadCharacterLiteral(text, position + 1);
            else if (first == '$' && second == '@')
                token = ReadVerbatimCharacter(text, position + 1, 0);
            else if (first == '@' && second == '$')
                token = ReadVerbatimCharacter(text, position, 1);

            if (token != null)
                tokens = token.SplitInterpolatedTokens();
        }

        return tokens;
    }

    internal static TokenInfo ReadRegularString(this StringBuilder text, int position, bool isInterpolated = false)
    {
        var builder = (StringBuilder)null;
        int braceDepth = 0;
        bool inNestedString = false;
        int index = position + 1;
        var token = (TokenInfo)null;

        if (position < text.Length && text[position] == '"')
        {
            builder = new StringBuilder();

            for (; index < text.Length; index++)
            {
                char c = text[index];

                if (c == '\\' && index + 1 < text.Length && (text[index + 1] == '\\' || text[index + 1] == '"' || text[index + 1] == '0' || text[index + 1] == 'a' || text[index + 1] == 'b' || text[index + 1] == 'f' || text[index + 1] == 'n' || text[index + 1] == 'r' || text[index + 1] == 't' || text[index + 1] == 'v'))
                {
                    // Inside a string nested in a hole, the backslash is kept ahead of the decoded
                    // character. An escaped quote therefore stays \", and the later re-read in
                    // SplitInterpolatedTokens does not end the nested string early.
                    if (isInterpolated && inNestedString)
                    {
                        builder.Append(c);
                        builder.Append(EscapeSequences[new string(new[] { '\\', text[index + 1] })]);
                    }
                    else
                        builder.Append(EscapeSequences[new string(new[] { c, text[index + 1] })]);

                    index++;
                    continue;
                }

                if (c == '\\' && index + 1 < text.Length && text[index + 1] == 'u')
                {
                    // If fewer than six characters remain for the escape, this throws with the
                    // remaining text as the offending sequence.
                    if (index + 5 >= text.Length)
                        throw ParseErrors.CreateException("Unrecognized escape sequence \"{0}\" at position {1} near \"{2}\".", text, text.ToString(index, text.Length - index), index, null);

                    var escape = text.ToString(index, 6);
                    builder.Append(Regex.Unescape(escape));
                    index += 5;
                    continue;
                }

                if (c == '"')
                {
                    // While a hole is open, a quote opens or closes a nested string and is kept in
                    // the value instead of ending the literal.
                    if (isInterpolated && braceDepth != 0)
                    {
                        builder.Append(EscapeSequences[new string(new[] { '\\', c })]);
                        inNestedString = !inNestedString;
                        continue;
                    }

                    var value = builder.ToString();
                    token = new TokenInfo(SyntaxKind.String, value, text, position, index);
                    break;
                }

                if (isInterpolated && c == '{')
                {
                    builder.Append(c);

                    // A doubled "{{" is an escaped brace: both characters are kept for
                    // string.Format and the depth is unchanged. Braces inside a nested string also
                    // leave the depth alone.
                    if (index + 1 < text.Length && text[index + 1] == '{')
                    {
                        builder.Append(text[index + 1]);
                        index++;
                    }
                    else if (!inNestedString)
                        braceDepth++;
                }
                else if (isInterpolated && c == '}')
                {
                    builder.Append(c);

                    // A '}' with no open hole, or a doubled "}}", is kept as literal text.
                    if (index + 1 < text.Length && text[index + 1] == '}')
                    {
                        builder.Append(text[index + 1]);
                        index++;
                    }
                    else if (braceDepth > 0)
                    {
                        if (!inNestedString)
                            braceDepth--;
                    }
                }
                else
                    builder.Append(c);
            }

            if (token == null)
                throw ParseErrors.CreatePositionException("Unexpected end of string with unclosed string at position {1} near \"{2}\".", text, position);
        }

        return token;
    }

    /// <summary>
    /// Reads a single-quoted literal with the same escapes as ReadRegularString, \' included and \"
    /// not. A value of exactly one character becomes CharacterLiteralToken; any other length, empty
    /// included, becomes String, so 'ab' is read as a string. The end index is the closing quote;
    /// unclosed text throws.
    /// </summary>
    internal static TokenInfo ReadCharacterLiteral(this StringBuilder text, int position)
    {
        var builder = (StringBuilder)null;
        var index = position + 1;
        var token = (TokenInfo)null;

        if (position < text.Length && text[position] == '\'')
        {
            builder = new StringBuilder();

            for (; index < text.Length; index++)
            {
                char c = text[index];

                if (c == '\\' && index + 1 < text.Length && (text[index + 1] == '\\' || text[index + 1] == '\'' || text[index + 1] == '0' || text[index + 1] == 'a' || text[index + 1] == 'b' || text[index + 1] == 'f' || text[index + 1] == 'n' || text[index + 1] == 'r' || text[index + 1] == 't' || text[index + 1] == 'v'))
                {
                    builder.Append(EscapeSequences[new string(new char[] { c, text[index + 1] })]);
                    index++;
                    continue;
                }

                if (c == '\\' && index + 1 < text.Length && text[index + 1] == 'u')
                {
                    if (index + 5 >= text.Length)
                        throw ParseErrors.CreateException("Unrecognized escape sequence \"{0}\" at position {1} near \"{2}\".", text, text.ToString(index, text.Length - index), index, null);

                    var escape = text.ToString(index, 6);
                    builder.Append(Regex.Unescape(escape));
                    index += 5;
                    continue;
                }

                if (c == '\'')
                {
                    var value = builder.ToString();
                    token = new TokenInfo(value.Length == 1 ? SyntaxKind.CharacterLiteralToken : SyntaxKind.String, value, text, position, index);
                    break;
                }

                builder.Append(c);
            }

            if (token == null)
                throw ParseErrors.CreatePositionException("Unexpected end of string with unclosed string at position {1} near \"{2}\".", text, position);
        }

        return token;
    }

    /// <summary>
    /// Rewrites an interpolated literal's value as the tokens of string.Format(format, {arg0},
    /// {arg1}, ...). Literal text is copied into the format. Each hole is re-tokenized with
    /// ReadToken and replaced by a numbered item. Its tokens become one argument wrapped in an
    /// AnonymousBodyContainer "{" and a CloseBraceToken "}". "Hi {name}!" becomes string.Format("Hi
    /// {0}!", {name}). Every generated token carries the original literal's start and end, so
    /// positions point at the whole literal.
    /// </summary>
    internal static List<TokenInfo> SplitInterpolatedTokens(this TokenInfo token)
    {
        var expressions = new List<List<TokenInfo>>();
        var format = new StringBuilder();
        var tokens = new List<TokenInfo>();
        var text = new StringBuilder(token.Value);
        int index = 0;
        var start = token.StartPosition;
        var end = token.EndIndex;
        bool isFormatting = false;

        while (index < text.Length)
        {
            var c = text[index];

            // "{{" is copied to the format unchanged, so string.Format prints a single brace; a
            // lone '}' falls to the else branch and is copied as text too.
            if (c == '{' && index + 1 < text.Length && text[index + 1] == '{')
            {
                format.Append(c);
                index++;
                format.Append(c);
            }
            else if (c == '{')
            {
                // Skip the '{' and read the hole's tokens until its closing brace; braceDepth
                // starts at 1 for the brace just skipped.
                index++;

                var expression = new List<TokenInfo>();
                var formatTokens = new List<TokenInfo>();
                var parenDepth = 0;
                int braceDepth = 1, lastIndex = -1;

                while (true)
                {
                    // we have to check this, because code may be wrong to get in an infinite loop!!
                    if (index == lastIndex)
                        throw new Exception("Unexpected general error occured with token \"{0}\" at position {1} near \"{2}\". See inner exception: {3}");

                    lastIndex = index;

                    // Spaces are stepped over one at a time here; ReadToken would skip them itself
                    // as well.
                    if (index < text.Length && text[index] == ' ')
                        index++;
                    else
                    {
                        // The reader runs on the copied value, so next's positions index into this
                        // value text, not the source.
                        var next = text.ReadToken(index);

                        if (next == null)
                            break;

                        // ReadToken reads a quote through ReadOperator, which stops on the quote,
                        // so quoted text inside a hole is re-read here as a full character or
                        // string literal.
                        if (next.Kind == SyntaxKind.RegularStringSingleQuote)
                            next = text.ReadCharacterLiteral(next.StartPosition);
                        else if (next.Kind == SyntaxKind.RegularStringDoubleQuote)
                            next = text.ReadRegularString(next.StartPosition, false);

                        if (next.Kind == SyntaxKind.OpenBraceToken)
                            braceDepth++;
                        else
                        {
                            if (next.Kind == SyntaxKind.CloseBraceToken)
                            {
                                braceDepth--;

                                if (braceDepth != 0)
                                    continue;

                                // The hole closes. Its argument number is the count of holes
                                // already collected, so the first becomes "{0}".
                                format.Append("{");
                                format.Append(expressions.Count);

                                // A trailing comma or colon pair in the expression, for example
                                // the ", 5" from {a,5}, is moved out of the argument and into the
                                // format item.
                                if (expression.Count > 2)
                                    if (expression[expression.Count - 2].Kind == SyntaxKind.CommaToken || expression[expression.Count - 2].Kind == SyntaxKind.ColonToken)
                                    {
                                        format.Append(expression[expression.Count - 2]);
                                        format.Append(expression[expression.Count - 1]);
                                        expression.RemoveRange(expression.Count - 2, 2);
                                    }

                                format.Append("}");

                                // A top-level ':' started a format section. The argument is
                                // rewritten as (expression).ToString("fmt"), with the format
                                // tokens' values joined, and the format item stays plain: {v:F2}
                                // becomes {0} with argument (v).ToString("F2").
                                if (isFormatting)
                                {
                                    isFormatting = false;

                                    if (formatTokens.Count == 0)
                                        throw new Exception("Oops! no format token has been from in the 'TokenizeStringTokenInterpolation' method.");

                                    var wrapped = new List<TokenInfo>() { new TokenInfo(SyntaxKind.OpenParenToken, "(", text, start, end) };
                                    wrapped.AddRange(expression.ToList());
                                    wrapped.Add(new TokenInfo(SyntaxKind.CloseParenToken, ")", format, start, end));
                                    wrapped.Add(new TokenInfo(SyntaxKind.DotToken, ".", text, start, end));
                                    wrapped.Add(new TokenInfo(SyntaxKind.Literal, "ToString", text, start, end));
                                    wrapped.Add(new TokenInfo(SyntaxKind.OpenParenToken, "(", text, start, end));
                                    wrapped.Add(new TokenInfo(SyntaxKind.String, string.Join("", formatTokens.Select(x => x.Value)), text, start, end));
                                    wrapped.Add(new TokenInfo(SyntaxKind.CloseParenToken, ")", format, start, end));
                                    expression = wrapped;
                                }

                                expressions.Add(expression);
                                break;
                            }

                            // A colon starts the format section only outside parentheses, so
                            // {f(a:1)} keeps its colon in the argument, and a conditional
                            // expression needs parentheses for the same reason.
                            if (next.Kind == SyntaxKind.ColonToken && parenDepth == 0)
                                isFormatting = true;
                            else if (isFormatting)
                                formatTokens.Add(next);
                            else
                            {
                                if (next.Kind == SyntaxKind.OpenParenToken)
                                    parenDepth++;

                                if (next.Kind == SyntaxKind.CloseParenToken && parenDepth > 0)
                                    parenDepth--;

                                expression.Add(next);
                            }

                            // Resume just past the token, since ReadToken may have skipped
                            // whitespace and a token can span several characters.
                            index = next.EndIndex + 1;
                        }
                    }
                }
            }
            else
                format.Append(c);

            // Moves past the character just handled. After a hole, index is where the
            // closing-brace read began, which is the '}' itself unless ReadToken skipped tabs or
            // line breaks first.
            index++;
        }

        // Assemble the call: string, '.', Format, '(', the format string, then one comma and
        // braced argument per hole, then ')'.
        tokens.Add(new TokenInfo(SyntaxKind.StringKeyword, "string", text, start, end));
        tokens.Add(new TokenInfo(SyntaxKind.DotToken, ".", text, start, end));
        tokens.Add(new TokenInfo(SyntaxKind.Literal, "Format", text, start, end));
        tokens.Add(new TokenInfo(SyntaxKind.OpenParenToken, "(", text, start, end));
        tokens.Add(new TokenInfo(SyntaxKind.String, format.ToString(), text, start, end));

        foreach (var expression in expressions)
        {
            tokens.Add(new TokenInfo(SyntaxKind.CommaToken, ",", text, start, end));
            tokens.Add(new TokenInfo(SyntaxKind.AnonymousBodyContainer, "{", text, start, end));
            tokens.AddRange(expression);
            tokens.Add(new TokenInfo(SyntaxKind.CloseBraceToken, "}", text, start, end));
        }

        tokens.Add(new TokenInfo(SyntaxKind.CloseParenToken, ")", format, start, end));
        return tokens;
    }

    /// <summary>
    /// Matches "##" followed by a digit and collects up to the next "##". The end index is the
    /// second '#' of the closing pair, and neither pair is in the value. A single '#' inside is
    /// kept. For "##5##" at 0 the value is "5" and the token spans 0 to 4. Without a closing pair
    /// the result is null.
    /// </summary>
    internal static TokenInfo ReadTimeExpression(this StringBuilder text, int position)
    {
        StringBuilder builder = null;
        int length = text.Length;
        var token = (TokenInfo)null;

        if (position + 2 < length && text[position] == '#' && text[position + 1] == '#' && text[position + 2] >= '0' && text[position + 2] <= '9')
        {
            builder = new StringBuilder();
            builder.Append(text[position + 2]);
            var index = position + 3;

            while (index < length)
            {
                char c = text[index];

                if (c == '#' && index + 1 < text.Length && text[index + 1] == '#')
                {
                    index++;
                    token = new TokenInfo(SyntaxKind.TimeExpression, builder.ToString(), text, position, index);
                    break;
                }
                else
                    builder.Append(c);

                index++;
            }
        }

        return token;
    }

    /// <summary>
    /// Returns null at or past the end. Leading spaces, tabs and line breaks are skipped, so the
    /// chosen reader starts on the first other character and the token's start excludes them. If
    /// only whitespace remains, a Trivia token with a null value at text.Length is returned. '#',
    /// quotes and other punctuation go to ReadOperator. Any other character, such as a control
    /// character or a non-letter outside ASCII, throws.
    /// </summary>
    internal static TokenInfo ReadToken(this StringBuilder text, int position)
    {
        if (position >= text.Length)
            return null;

        int index = position;
        char c = text[position];

        while (c == ' ' || c == '\r' || c == '\n' || c == '\t')
        {
            index++;

            if (index >= text.Length)
                return new TokenInfo(SyntaxKind.Trivia, null, text, index, index);

            c = text[index];
        }

        var token = (TokenInfo)null;

        // ### Numbers

        // e.g. .1
        if (c == '.')
        {
            // A dot starts a number only when a digit follows, so ".5" is a number and ".x" goes
            // to ReadOperator.
            if (index + 1 < text.Length && text[index + 1] >= '0' && text[index + 1] <= '9')
                token = text.ReadNumber(index);
            else
                token = text.ReadOperator(index);
        }

        // e.g. 0x123
        else if (c == '0')
        {
            // A leading "0x" or "0X" is hexadecimal; any other zero starts an ordinary decimal.
            if (index + 1 < text.Length && (text[index + 1] == 'x' || text[index + 1] == 'X'))
                token = text.ReadHexadecimal(index);
            else
                token = text.ReadNumber(index);
        }
        // e.g. 0.123
        else if (c >= '0' && c <= '9')
            token = text.ReadNumber(index);
        // ### e.g. asdas or @var
        // Letter
        else if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z' || char.IsLetter(c))
            token = text.ReadIdentifier(index);
        // At
        else if (c == '@')
        {
            // ReadIdentifier keeps the '@' in its value. It is stripped here so @var yields the
            // name var, while the start index still points at the '@'.
            if (index + 1 < text.Length && (text[index + 1] == '_' || text[index + 1] >= 'a' && text[index + 1] <= 'z' || text[index + 1] >= 'A' && text[index + 1] <= 'Z'))
            {
                var identifier = text.ReadIdentifier(index);

                if (identifier != null)
                    identifier.Value = identifier.Value.Substring(1);

                token = identifier ?? text.ReadOperator(index);
            }
            else
                token = text.ReadOperator(index);
        }
        // Underscore
        else if (c == '_')
        {
            // '_' followed by a space, '_', letter or digit is read as a name, so "_ " gives the
            // name "_". Otherwise, for example before '(' or at the end, ReadOperator handles it,
            // since '_' lies in its punctuation range.
            if (index + 1 < text.Length && (text[index + 1] == ' ' || text[index + 1] == '_' || text[index + 1] >= 'a' && text[index + 1] <= 'z' || text[index + 1] >= 'A' && text[index + 1] <= 'Z' || text[index + 1] >= '0' && text[index + 1] <= '9'))
            {
                var identifier = text.ReadIdentifier(index);

                if (identifier == null)
                    identifier = text.ReadOperator(index);

                token = identifier;
            }
            else
                token = text.ReadOperator(index);
        }

        // Operators and punctuation
        else if (c >= '!' && c <= '/' || c >= ':' && c <= '@' || c >= '[' && c <= '`' || c >= '{' && c <= '~')
            token = text.ReadOperator(index);
        // Errors
        else
            throw ParseErrors.CreateException("Unsupported character '{0}' at position {1} near \"{2}\".", text, c.ToString(), index, null);

        return token;
    }

    /// <summary>
    /// Maps two-character escape text, a backslash plus a letter or symbol, to the character it
    /// stands for. ReadRegularString and ReadCharacterLiteral check the second character against
    /// their own lists before indexing, and every listed character has a key here, so those lookups
    /// always find one.
    /// </summary>
    internal static readonly Dictionary<string, string> EscapeSequences = new Dictionary<string, string> { { "\\\\", "\\" }, { "\\0", "\0" }, { "\\a", "\a" }, { "\\b", "\b" }, { "\\f", "\f" }, { "\\n", "\n" }, { "\\r", "\r" }, { "\\t", "\t" }, { "\\v", "\v" }, { "\\\"", "\"" }, { "\\\'", "\'" }, };
}
