/*
 * Turns source text held in a StringBuilder into TokenInfo values for a C#-like expression
 * language. Each Tokenize method reads from a start index and returns null when the text there
 * does not begin its kind of token. Otherwise it returns a token holding the decoded text and, for
 * most kinds, an end position equal to the index of the token's last character, so the caller
 * resumes at EndPosition + 1. TokenizeToken skips whitespace and picks the number, hexadecimal,
 * literal or operator reader by the first character, using Tokenizer.Tokens to turn text into
 * SyntaxKind values. The string readers decode escapes through the shared EscapedCharacters table.
 * Interpolated strings are read whole and then rewritten by TokenizeStringTokenInterpolation into
 * the tokens of a string.Format call, which tokenizes each hole by calling TokenizeToken again.
 */
namespace Z.Internal.CodeAnalysis.CSharp
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Holds no state of its own: every method works only on its arguments plus read-only lookups
    /// in Tokenizer.Tokens and EscapedCharacters, and every position is an index into the
    /// StringBuilder passed as the extension target.
    /// </summary>
    internal static class Extensions
    {
        #region Methods

        internal static TokenInfo TokenizeCommentMultiLine(this StringBuilder @this, int startIndex)
        {
            TokenInfo tokenInfo = null;
            var sb = new StringBuilder();

            // Check startPosition of token
            if (startIndex + 1 < @this.Length && @this[startIndex] == '/' && @this[startIndex + 1] == '*')
            {
                // Comment content begins right after the two opening characters.
                var endPosition = startIndex + 2;

                while (endPosition < @this.Length)
                {
                    var ch = @this[endPosition];
                    endPosition++;

                    if (ch == '*' && endPosition < @this.Length && @this[endPosition] == '/') break;

                    sb.Append(ch);
                }

                // When the loop runs off an unclosed comment, endPosition equals Length, so it is
                // clamped to the last valid index.
                endPosition = Math.Min(@this.Length - 1, endPosition);

                tokenInfo = new TokenInfo(SyntaxKind.MultiLineCommentTrivia, sb.ToString(), @this, startIndex, endPosition);
            }

            return tokenInfo;
        }

        /// <summary>
        /// Reads a "//" comment up to the line break. The value excludes the slashes and the break,
        /// and the end is the index of the '\n' for both CRLF and a bare LF, so the next token
        /// starts on the following line. For "//x\r\ny" the value is "x" and the end is 4.
        /// </summary>
        internal static TokenInfo TokenizeCommentSingleLine(this StringBuilder @this, int startIndex)
        {
            TokenInfo tokenInfo = null;
            var sb = new StringBuilder();

            // Check startPosition of token
            if (startIndex + 1 < @this.Length && @this[startIndex] == '/' && @this[startIndex + 1] == '/')
            {
                var endPosition = startIndex + 2;

                while (endPosition < @this.Length)
                {
                    var ch = @this[endPosition];
                    endPosition++;

                    // On CRLF, endPosition was already advanced onto the '\n', so breaking leaves
                    // the end there and the '\r' is not appended; a '\r' with no '\n' after it
                    // becomes part of the value.
                    var escapeCharacter = ch == '\r' && endPosition < @this.Length && @this[endPosition] == '\n';

                    if (escapeCharacter) break;

                    if (ch == '\n')
                    {
                        // A bare '\n' was already stepped over, so stepping back makes the end
                        // land on the '\n', matching the CRLF case.
                        endPosition--;
                        break;
                    }

                    sb.Append(ch);
                }

                // A comment that reaches the end of text ends at Length - 1.
                endPosition = Math.Min(@this.Length - 1, endPosition);

                tokenInfo = new TokenInfo(SyntaxKind.SingleLineCommentTrivia, sb.ToString(), @this, startIndex, endPosition);
            }

            return tokenInfo;
        }

        /// <summary>
        /// Reads a date literal written between two '#' characters whose first content character
        /// must be a digit. For "#12#" the value is "12" and the end is 3, the closing '#'. The
        /// content is not checked further, and a missing closing '#' gives null rather than an
        /// exception.
        /// </summary>
        internal static TokenInfo TokenizeDateTime(this StringBuilder @this, int startIndex)
        {
            TokenInfo tokenInfo = null;
            var sb = new StringBuilder();

            // Check startPosition of token
            if (startIndex + 1 < @this.Length && @this[startIndex] == '#' && @this[startIndex + 1] >= '0' && @this[startIndex + 1] <= '9')
            {
                // The first digit was already checked by the guard, so it is taken here and the
                // scan starts one character later.
                sb.Append(@this[startIndex + 1]);

                for (var endPosition = startIndex + 2; endPosition < @this.Length; endPosition++)
                {
                    var ch = @this[endPosition];

                    if (ch == '#')
                    {
                        tokenInfo = new TokenInfo(SyntaxKind.DateTimeExpression, sb.ToString(), @this, startIndex, endPosition);
                        break;
                    }

                    sb.Append(ch);
                }
            }

            return tokenInfo;
        }

        /// <summary>
        /// Reads a "#region" or "#endregion" line. Both yield HashToken, and the value is only the
        /// text after the keyword up to the line break, including the separating space: "#region
        /// Foo\n" gives " Foo" with the end on the '\n' at index 11. A keyword at the very end of
        /// the text gives an empty value.
        /// </summary>
        internal static TokenInfo TokenizeHashTokenRegion(this StringBuilder @this, int startIndex)
        {
            TokenInfo tokenInfo = null;
            var sb = new StringBuilder();

            // Check startPosition of token
            if (startIndex + 6 < @this.Length && @this[startIndex] == '#'
                && @this[startIndex + 1] == 'r' && @this[startIndex + 2] == 'e' && @this[startIndex + 3] == 'g'
                && @this[startIndex + 4] == 'i' && @this[startIndex + 5] == 'o' && @this[startIndex + 6] == 'n')
            {
                // The character right after "#region" must be a space, a line break, or past the
                // end of the text.
                var endPosition = startIndex + 7;

                if (endPosition < @this.Length)
                {
                    var isEol = @this[endPosition] == '\r' && endPosition + 1 < @this.Length && @this[endPosition + 1] == '\n' || @this[endPosition] == '\n';
                    // The scan starts on the separator itself, so a separating space ends up in
                    // the value, and a line break right after the keyword gives an empty value
                    // ending on its '\n'.
                    if (isEol || @this[endPosition] == ' ')
                    {
                        while (endPosition < @this.Length)
                        {
                            var ch = @this[endPosition];

                            endPosition++;


                            var escapeCharacter = ch == '\r' && endPosition < @this.Length && @this[endPosition] == '\n';

                            if (escapeCharacter) break;

                            if (ch == '\n')
                            {
                                endPosition--;
                                break;
                            }

                            sb.Append(ch);
                        }
                    }
                    else
                    {
                        // The outer check already proved this index is in range, so reaching here
                        // means something other than a space or line break follows the keyword, as
                        // in "#regionX", and the method throws.
                        if (endPosition < @this.Length)
                        {
                            throw CommonExceptionMessage.FormatException("Unexpected text after '#region' or '#endregion' at position {1} near \"{2}\".", @this, startIndex);
                        }
                    }
                }

                // Clamps the end when the line ran to the end of the text.
                endPosition = Math.Min(@this.Length - 1, endPosition);

                tokenInfo = new TokenInfo(SyntaxKind.HashToken, sb.ToString(), @this, startIndex, endPosition);
            }
            else
                if (startIndex + 9 < @this.Length && @this[startIndex] == '#'
                    && @this[startIndex + 1] == 'e' && @this[startIndex + 2] == 'n' && @this[startIndex + 3] == 'd'
                    && @this[startIndex + 4] == 'r' && @this[startIndex + 5] == 'e' && @this[startIndex + 6] == 'g'
                    && @this[startIndex + 7] == 'i' && @this[startIndex + 8] == 'o' && @this[startIndex + 9] == 'n')
                {
                    // Same handling as the "#region" branch with a ten-character keyword; it is
                    // only tried when the "#region" test fails.
                    var endPosition = startIndex + 10;

                    if (endPosition < @this.Length)
                    {
                        var isEol = @this[endPosition] == '\r' && endPosition + 1 < @this.Length && @this[endPosition + 1] == '\n' || @this[endPosition] == '\n';
                        if (isEol || @this[endPosition] == ' ')
                        {
                            while (endPosition < @this.Length)
                            {
                                var ch = @this[endPosition];
                                endPosition++;

                                var escapeCharacter = ch == '\r' && endPosition < @this.Length && @this[endPosition] == '\n';

                                if (escapeCharacter) break;

                                if (ch == '\n')
                                {
                                    endPosition--;
                                    break;
                                }

                                sb.Append(ch);
                            }
                        }
                        else
                        {
                            if (endPosition < @this.Length)
                            {
                                throw CommonExceptionMessage.FormatException("Unexpected text after '#region' or '#endregion' at position {1} near \"{2}\".", @this, startIndex);
                            }
                        }
                    }

                    endPosition = Math.Min(@this.Length - 1, endPosition);

                    tokenInfo = new TokenInfo(SyntaxKind.HashToken, sb.ToString(), @this, startIndex, endPosition);
                }

            return tokenInfo;
        }

        /// <summary>
        /// Reads a "0x" or "0X" literal. For "0x1Fu)" the prefix is "0x", the value "1F", the
        /// suffix text "u" and the end 4. Without at least one hex digit, as in "0x" or "0xG", it
        /// returns null.
        /// </summary>
        internal static TokenInfo TokenizeHexadecimal(this StringBuilder @this, int startIndex)
        {
            TokenInfo tokenInfo = null;
            var sb = new StringBuilder();
            StringBuilder suffix = null;

            // Check startPosition of token
            if (startIndex + 1 < @this.Length && @this[startIndex] == '0')
            {
                if (@this[startIndex + 1] == 'x' || @this[startIndex + 1] == 'X')
                {
                    // Keeps the prefix exactly as written, so the case of the 'x' is preserved.
                    var prefix = @this[startIndex] + "" + @this[startIndex + 1];

                    var chIndex = startIndex + 2;
                    var hasContentLetterAndDigit = false;
                    var suffixStarted = false;
                    for (; chIndex < @this.Length; chIndex++)
                    {
                        var ch = @this[chIndex];

                        if ((ch >= '0' && ch <= '9')
                            || (ch >= 'a' && ch <= 'f')
                            || (ch >= 'A' && ch <= 'F')
                            )
                        {
                            // Once a suffix has begun, hex letters fall through to the suffix
                            // branch. A later digit matches neither letter range, so it ends the
                            // token instead of joining the value.
                            if (!suffixStarted)
                            {
                                hasContentLetterAndDigit = true;
                                sb.Append(ch);
                                continue;
                            }
                        }

                        if ((ch >= 'a' && ch <= 'z')
                            || (ch >= 'A' && ch <= 'Z')
                            )
                        {
                            if (!suffixStarted)
                            {
                                suffix = new StringBuilder();
                                suffixStarted = true;
                            }
                            suffix.Append(ch);
                        }
                        else
                        {
                            // Steps back so chIndex is the last consumed character; if the loop
                            // ends at the end of text instead, chIndex equals Length and the clamp
                            // below fixes it.
                            chIndex--;
                            break;
                        }
                    }

                    chIndex = Math.Min(@this.Length - 1, chIndex);

                    if (hasContentLetterAndDigit)
                    {
                        // The suffix text is wrapped as "{#...}" to find its kind in
                        // Tokenizer.Tokens, so "u" is looked up as "{#u}"; no suffix gives
                        // SyntaxKind.None.
                        tokenInfo = new TokenInfo(SyntaxKind.Hexadecimal, sb.ToString(), @this, startIndex, chIndex)
                        {
                            Prefix = prefix,
                            Suffix = suffix != null ? Tokenizer.Tokens["{#" + suffix.ToString() + "}"] : SyntaxKind.None,
                        };
                    }
                }
            }

            return tokenInfo;
        }

        internal static TokenInfo TokenizeLiteral(this StringBuilder @this, int startIndex)
        {
            TokenInfo tokenInfo = null;
            var sb = new StringBuilder();

            var chIndex = startIndex;

            var isString = false;
            var hasLetter = false;

            for (; chIndex < @this.Length; chIndex++)
            {
                var ch = @this[chIndex];

                // '_' counts as a letter, so "_" alone forms a valid literal.
                if ((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') || ch == '_' || char.IsLetter(ch))
                {
                    hasLetter = true;
                    sb.Append(ch);
                }
                else
                if (ch == '\\' && @this[chIndex + 1] == 'u')
                {
                    if (!isString)
                    {
                        isString = true;
                        sb.Insert(0, '@');
                    }

                    hasLetter = true;
                    sb.Append(Regex.Unescape(@this.ToString(chIndex, 5)));
                }
                else if ((ch >= '0' && ch <= '9') && hasLetter)
                {
                    // Digits are taken only after a letter, so text starting with a digit ends at
                    // once and gives null.
                    sb.Append(ch);
                }
                else
                {
                    // '@' is accepted only as the very first character and is kept in the value,
                    // so the table lookup sees text such as "@class"; TokenizeToken strips it
                    // afterwards.
                    if (ch == '@' && sb.Length == 0)
                    {
                        isString = true;
                        sb.Append(ch);
                    }
                    else
                    {
                        // Steps back so chIndex is the last character that belongs to the literal.
                        chIndex--;
                        break;
                    }
                }
            }

            // Clamps the end when the literal runs to the end of the text.
            chIndex = Math.Min(@this.Length - 1, chIndex);

            if (hasLetter)
            {
                var value = sb.ToString();
                // A hit in Tokenizer.Tokens gives that kind, such as a keyword; any other text
                // becomes a plain Literal.
                tokenInfo = Tokenizer.Tokens.TryGetValue(value, out var kind)
                    ? new TokenInfo(kind, value, @this, startIndex, chIndex)
                    : new TokenInfo(SyntaxKind.Literal, value, @this, startIndex, chIndex);
            }

            return tokenInfo;
        }

        /// <summary>
        /// Reads a decimal number with an optional fraction, exponent and letter suffix. For
        /// "3.14e-2f;" the value is "3.14e-2", the kind Double, the suffix text "f" and the end 7.
        /// "42" gives Integer, and ".5" gives Double when the caller starts on the dot.
        /// </summary>
        internal static TokenInfo TokenizeNumber(this StringBuilder @this, int startIndex)
        {
            TokenInfo tokenInfo = null;
            var sb = new StringBuilder();
            StringBuilder suffix = null;

            var chIndex = startIndex;

            // These flags stop a second decimal point or exponent and decide the result kind;
            // hasContentNumber makes sure at least one digit was read.
            var hasDecimalNumber = false;
            var hasExponentNumber = false;
            var hasContentNumber = false;
            var suffixStarted = false;

            for (; chIndex < @this.Length; chIndex++)
            {
                var ch = @this[chIndex];

                if ((ch >= '0' && ch <= '9') && !suffixStarted)
                {
                    hasContentNumber = true;
                    sb.Append(ch);
                }
                else
                if (ch == '.' && !hasDecimalNumber && !hasExponentNumber && !suffixStarted && chIndex + 1 < @this.Length && @this[chIndex + 1] >= '0' && @this[chIndex + 1] <= '9')
                {
                    // A dot becomes the decimal point only once, before any exponent or suffix,
                    // and only when a digit follows, so "1.ToString" stops after "1" and leaves
                    // the dot for the operator reader.
                    hasDecimalNumber = true;
                    sb.Append(ch);
                }
                else
                if ((ch == 'e' || ch == 'E') && !hasExponentNumber && !suffixStarted && chIndex + 1 < @this.Length && (@this[chIndex + 1] == '+' || @this[chIndex + 1] == '-' || @this[chIndex + 1] >= '0' && @this[chIndex + 1] <= '9'))
                {
                    // 'e' counts as an exponent only when a sign or digit follows. Both characters
                    // are appended and chIndex skips the second, so "1e+5" reads as "1e+5"; a
                    // second 'e' after that becomes a suffix letter.
                    hasExponentNumber = true;
                    sb.Append(ch);
                    chIndex++;
                    sb.Append(@this[chIndex]);
                }
                else
                if ((ch >= 'a' && ch <= 'z')
                    || (ch >= 'A' && ch <= 'Z')
                    )
                {
                    // After the suffix starts, digits and dots no longer match the earlier
                    // branches and end the token, while further letters extend the suffix, as in
                    // "10ul" with suffix "ul".
                    if (!suffixStarted)
                    {
                        suffix = new StringBuilder();
                        suffixStarted = true;
                    }
                    suffix.Append(ch);
                }
                else
                {
                    // Steps back so chIndex is the last consumed character.
                    chIndex--;
                    break;
                }
            }

            chIndex = Math.Min(@this.Length - 1, chIndex);
            if (hasContentNumber)
            {
                // Any decimal point or exponent makes the number a Double; otherwise it is an
                // Integer. The suffix kind is found the same way as for hexadecimal literals.
                tokenInfo = new TokenInfo(hasDecimalNumber || hasExponentNumber ? SyntaxKind.Double : SyntaxKind.Integer, sb.ToString(), @this, startIndex, chIndex)
                {
                    Suffix = suffix != null ? Tokenizer.Tokens["{#" + suffix.ToString() + "}"] : SyntaxKind.None,
                };
            }

            return tokenInfo;
        }

        /// <summary>
        /// Reads an operator or punctuation token. It first collects a run of ASCII punctuation,
        /// then trims characters from the end until the text is a key in Tokenizer.Tokens. For
        /// "+=)x" the run is "+=)", which misses, so it drops ')' and returns "+=" ending at index
        /// 1. It returns null when the first character is not punctuation or no prefix matches.
        /// </summary>
        internal static TokenInfo TokenizeOperator(this StringBuilder @this, int startIndex)
        {
            TokenInfo tokenInfo = null;
            var sb = new StringBuilder();

            var chIndex = startIndex;

            while (chIndex < @this.Length)
            {
                var ch = @this[chIndex];

                // A quote is appended and ends the run, so a lone quote can match its own table
                // entry, which TokenizeStringTokenInterpolation treats as RegularStringSingleQuote
                // or RegularStringDoubleQuote; after other punctuation the back-off removes it
                // unless the combined text is itself a key.
                if (ch == '\'' || ch == '"')
                {
                    sb.Append(ch);
                    break;
                }

                if (ch == '/' && chIndex + 1 < @this.Length)
                {
                    if (@this[chIndex + 1] == '/' || @this[chIndex + 1] == '*')
                    {
                        if (sb.Length == 0)
                        {
                            sb.Append(ch);
                            chIndex++;
                            sb.Append(@this[chIndex]);
                        }
                        else
                        {
                            chIndex--;
                        }

                        break;
                    }
                }

                // These four ranges are exactly the printable ASCII punctuation, so a space,
                // letter, digit or control character ends the run.
                if ((ch >= '!' && ch <= '/') || (ch >= ':' && ch <= '@') || (ch >= '[' && ch <= '`') || (ch >= '{' && ch <= '~'))
                {
                    sb.Append(ch);
                }
                else
                {
                    chIndex--;
                    break;
                }

                chIndex++;
            }

            // check if eof
            {
                // Clamps the end when the run reached the end of the text.
                chIndex = Math.Min(@this.Length - 1, chIndex);
            }

            // Each miss removes the last character and moves the end back by one, so the end
            // always matches the value's length; an emptied buffer ends the loop with null.
            while (tokenInfo == null && sb.Length > 0)
            {
                var value = sb.ToString();
                if (Tokenizer.Tokens.TryGetValue(sb.ToString(), out var kind))
                {
                    tokenInfo = new TokenInfo(kind, value, @this, startIndex, chIndex);
                    continue;
                }

                sb.Remove(sb.Length - 1, 1);
                chIndex--;
            }

            return tokenInfo;
        }

        /// <summary>
        /// Reads a verbatim string from '@' to the closing double quote, where a doubled quote
        /// stands for one quote and backslashes are literal. For @"a""b" the value is a"b and the
        /// end is 6. skipTokenChar lets one character sit between '@' and the quote, as in "@$". An
        /// unclosed string throws.
        /// </summary>
        internal static TokenInfo TokenizeStringArobasDoubleQuote(this StringBuilder @this, int startIndex, int skipTokenChar = 0)
        {
            TokenInfo tokenInfo = null;
            var sb = new StringBuilder();

            // Check startPosition of token
            if (startIndex + 1 + skipTokenChar < @this.Length && @this[startIndex] == '@' && @this[startIndex + 1 + skipTokenChar] == '\"')
            {
                // Content begins right after the opening quote, shifted by skipTokenChar.
                for (var endPosition = startIndex + 2 + skipTokenChar; endPosition < @this.Length; endPosition++)
                {
                    var ch = @this[endPosition];

                    // "
                    if (ch == '\"' && endPosition + 1 < @this.Length && @this[endPosition + 1] == '\"')
                    {
                        // A doubled quote adds one quote and skips its partner, so only a single
                        // quote can close the string.
                        sb.Append(ch);
                        endPosition++;
                        continue;
                    }

                    if (ch == '\"')
                    {
                        tokenInfo = new TokenInfo(SyntaxKind.String, sb.ToString(), @this, startIndex, endPosition);
                        break;
                    }

                    sb.Append(ch);
                }

                // Reaching the end of text without a closing quote throws instead of returning
                // null.
                if (tokenInfo == null)
                {
                    throw CommonExceptionMessage.FormatException("Unexpected end of string with unclosed string at position {1} near \"{2}\".", @this, startIndex);
                }
            }

            return tokenInfo;
        }

        /// <summary>
        /// Single-quote twin of TokenizeStringArobasDoubleQuote: a verbatim string from '@' to the
        /// closing single quote, where a doubled single quote stands for one. An unclosed string
        /// throws.
        /// </summary>
        internal static TokenInfo TokenizeStringArobasSingleQuote(this StringBuilder @this, int startIndex, int skipTokenChar = 0)
        {
            TokenInfo tokenInfo = null;
            var sb = new StringBuilder();

            // Check startPosition of token
            if (startIndex + 1 + skipTokenChar < @this.Length && @this[startIndex] == '@' && @this[startIndex + 1 + skipTokenChar] == '\'')
            {
                for (var endPosition = startIndex + 2 + skipTokenChar; endPosition < @this.Length; endPosition++)
                {
                    var ch = @this[endPosition];

                    // A doubled single quote adds one quote and skips its partner.
                    if (ch == '\'' && endPosition + 1 < @this.Length && @this[endPosition + 1] == '\'')
                    {
                        sb.Append(ch);
                        endPosition++;
                        continue;
                    }

                    if (ch == '\'')
                    {
                        tokenInfo = new TokenInfo(SyntaxKind.String, sb.ToString(), @this, startIndex, endPosition);
                        break;
                    }

                    sb.Append(ch);
                }

                if (tokenInfo == null)
                {
                    throw CommonExceptionMessage.FormatException("Unexpected end of string with unclosed string at position {1} near \"{2}\".", @this, startIndex);
                }
            }

            return tokenInfo;
        }

        /// <summary>
        /// Reads an interpolated double-quoted string written as $", $@" or @$" and returns the
        /// token list built by TokenizeStringTokenInterpolation, or null for any other start. For
        /// $@ the verbatim reader starts on the '@'; for @$ it starts on the '@' and skipTokenChar
        /// steps over the '$'.
        /// </summary>
        internal static List<TokenInfo> TokenizeStringDollarDoubleQuote(this StringBuilder @this, int startIndex)
        {
            List<TokenInfo> tokens = null;

            // Check startPosition of token
            if (startIndex + 1 < @this.Length)
            {
                var ch1 = @this[startIndex];
                var ch2 = @this[startIndex + 1];

                TokenInfo token = null;

                if (ch1 == '$' && ch2 == '\"')
                {
                    // Only this form reads with interpolation tracking, which lets quotes and
                    // braces inside holes be handled.
                    token = TokenizeStringDoubleQuote(@this, startIndex + 1, true);
                }
                else if (ch1 == '$' && ch2 == '@')
                {
                    token = TokenizeStringArobasDoubleQuote(@this, startIndex + 1);
                }
                else if (ch1 == '@' && ch2 == '$')
                {
                    token = TokenizeStringArobasDoubleQuote(@this, startIndex, 1);
                }

                if (token != null)
                {
                    tokens = TokenizeStringTokenInterpolation(token);
                }
            }

            return tokens;
        }

        /// <summary>
        /// Single-quote variant of TokenizeStringDollarDoubleQuote for $', $@' and @$'; none of its
        /// forms turns on interpolation tracking in the string reader.
        /// </summary>
        internal static List<TokenInfo> TokenizeStringDollarSingleQuote(this StringBuilder @this, int startIndex)
        {
            List<TokenInfo> tokens = null;


            // Check startPosition of token
            if (startIndex + 1 < @this.Length)
            {
                var ch1 = @this[startIndex];
                var ch2 = @this[startIndex + 1];

                TokenInfo token = null;

                if (ch1 == '$' && ch2 == '\'')
                {
                    token = TokenizeStringSingleQuote(@this, startIndex + 1);
                }
                else if (ch1 == '$' && ch2 == '@')
                {
                    token = TokenizeStringArobasSingleQuote(@this, startIndex + 1);
                }
                else if (ch1 == '@' && ch2 == '$')
                {
                    token = TokenizeStringArobasSingleQuote(@this, startIndex, 1);
                }

                if (token != null)
                {
                    tokens = TokenizeStringTokenInterpolation(token);
                }
            }

            return tokens;
        }

        internal static TokenInfo TokenizeStringDoubleQuote(this StringBuilder @this, int startIndex, bool isTokenizeStringTokenInterpolation = false)
        {
            TokenInfo tokenInfo = null;
            var sb = new StringBuilder();

            var braceCount = 0;
            var isInsideString = false;

            // Check startPosition of token
            if (startIndex < @this.Length && @this[startIndex] == '\"')
            {
                for (var endPosition = startIndex + 1; endPosition < @this.Length; endPosition++)
                {
                    var ch = @this[endPosition];

                    // Check escape characters
                    if (ch == '\\' && endPosition + 1 < @this.Length)
                    {
                        // Check escaped characters
                        if (@this[endPosition + 1] == '\\'
                            || @this[endPosition + 1] == '\"'
                            || @this[endPosition + 1] == '0'
                            || @this[endPosition + 1] == 'a'
                            || @this[endPosition + 1] == 'b'
                            || @this[endPosition + 1] == 'f'
                            || @this[endPosition + 1] == 'n'
                            || @this[endPosition + 1] == 'r'
                            || @this[endPosition + 1] == 't'
                            || @this[endPosition + 1] == 'v'
                            )
                        {
                            // Inside a nested string within a hole, the backslash is kept before
                            // the decoded character, so an escaped quote is still escaped when
                            // TokenizeStringTokenInterpolation reads the hole again.
                            if (isTokenizeStringTokenInterpolation && isInsideString)
                            {
                                sb.Append(ch);
                                sb.Append(EscapedCharacters["\\" + @this[endPosition + 1]]);
                                endPosition++;
                                continue;
                            }

                            // The key is the backslash plus the escape letter, for example "\\n",
                            // which maps to a newline.
                            sb.Append(EscapedCharacters[ch + "" + @this[endPosition + 1]]);
                            endPosition++;
                            continue;
                        }
                    }

                    if (ch == '\\' && endPosition + 1 < @this.Length && @this[endPosition + 1] == 'u')
                    {
                        if (endPosition + 5 >= @this.Length)
                        {
                            throw CommonExceptionMessage.FormatException("Unrecognized escape sequence \"{0}\" at position {1} near \"{2}\".", @this, @this.ToString(endPosition, @this.Length - endPosition), endPosition);
                        }

                        var value = @this.ToString(endPosition, 6);
                        sb.Append(Regex.Unescape(value));

                        // Adding 5 here plus the loop's own increment moves past all six
                        // characters of the escape.
                        endPosition += 5;
                    }
                    else
                    {
                        if (ch == '"')
                        {
                            if (isTokenizeStringTokenInterpolation)
                            {
                                // While a hole is open, a quote starts or ends a nested string and
                                // is kept in the value. For $"{s + "}"}" the brace inside the
                                // nested string is ignored and the value is {s + "}"}.
                                if (braceCount != 0)
                                {
                                    sb.Append(EscapedCharacters["\\" + ch]);
                                    isInsideString = !isInsideString;
                                    continue;
                                }
                            }

                            var value = sb.ToString();
                            tokenInfo = new TokenInfo(SyntaxKind.String, value, @this, startIndex, endPosition);
                            break;
                        }

                        if (isTokenizeStringTokenInterpolation && ch == '{')
                        {
                            // The brace is always kept. "{{" is kept as a pair and is not counted,
                            // and a single '{' outside a nested string opens a hole.
                            sb.Append(ch);
                            if (endPosition + 1 < @this.Length && @this[endPosition + 1] == '{')
                            {
                                sb.Append(@this[endPosition + 1]);
                                endPosition++;
                            }
                            else
                                if (!isInsideString)
                            {
                                braceCount++;
                            }
                        }
                        else if (isTokenizeStringTokenInterpolation && ch == '}')
                        {
                            // "}}" is kept as a pair, and a single '}' outside a nested string
                            // closes a hole; the count never drops below zero.
                            sb.Append(ch);
                            if (endPosition + 1 < @this.Length && @this[endPosition + 1] == '}')
                            {
                                sb.Append(@this[endPosition + 1]);
                                endPosition++;
                            }
                            else if (braceCount > 0 && !isInsideString)
                            {
                                braceCount--;
                            }
                        }
                        else
                        {
                            sb.Append(ch);
                        }
                    }
                }

                // Reaching the end of text without a closing quote throws.
                if (tokenInfo == null)
                {
                    throw CommonExceptionMessage.FormatException("Unexpected end of string with unclosed string at position {1} near \"{2}\".", @this, startIndex);
                }
            }

            return tokenInfo;
        }

        /// <summary>
        /// Reads a single-quoted string with the same escapes, \' in place of \". A decoded value
        /// of exactly one character gives Character, so 'a' and '\n' are characters while '' and
        /// 'ab' are strings. An unclosed string throws.
        /// </summary>
        internal static TokenInfo TokenizeStringSingleQuote(this StringBuilder @this, int startIndex)
        {
            TokenInfo tokenInfo = null;
            var sb = new StringBuilder();

            // Check startPosition of token
            if (startIndex < @this.Length && @this[startIndex] == '\'')
            {
                for (var endPosition = startIndex + 1; endPosition < @this.Length; endPosition++)
                {
                    var ch = @this[endPosition];

                    // Check escape characters
                    if (ch == '\\' && endPosition + 1 < @this.Length)
                    {
                        // Check escaped characters
                        if (@this[endPosition + 1] == '\\'
                            || @this[endPosition + 1] == '\''
                            || @this[endPosition + 1] == '0'
                            || @this[endPosition + 1] == 'a'
                            || @this[endPosition + 1] == 'b'
                            || @this[endPosition + 1] == 'f'
                            || @this[endPosition + 1] == 'n'
                            || @this[endPosition + 1] == 'r'
                            || @this[endPosition + 1] == 't'
                            || @this[endPosition + 1] == 'v'
                            )
                        {
                            // The two-character escape is replaced by its decoded character and
                            // the loop skips the escape letter.
                            sb.Append(EscapedCharacters[ch + "" + @this[endPosition + 1]]);
                            endPosition++;
                            continue;
                        }
                    }

                    if (ch == '\\' && endPosition + 1 < @this.Length && @this[endPosition + 1] == 'u')
                    {
                        if (endPosition + 5 >= @this.Length)
                        {
                            throw CommonExceptionMessage.FormatException("Unrecognized escape sequence \"{0}\" at position {1} near \"{2}\".", @this, @this.ToString(endPosition, @this.Length - endPosition), endPosition);
                        }

                        var value = @this.ToString(endPosition, 6);
                        sb.Append(Regex.Unescape(value));

                        endPosition += 5;
                    }
                    else
                    {
                        if (ch == '\'')
                        {
                            var value = sb.ToString();
                            // The Character or String choice uses the decoded length, not the
                            // number of source characters.
                            tokenInfo = new TokenInfo(value.Length == 1 ? SyntaxKind.Character : SyntaxKind.String, value, @this, startIndex, endPosition);
                            break;
                        }

                        sb.Append(ch);
                    }
                }

                if (tokenInfo == null)
                {
                    throw CommonExceptionMessage.FormatException("Unexpected end of string with unclosed string at position {1} near \"{2}\".", @this, startIndex);
                }
            }

            return tokenInfo;
        }

        /// <summary>
        /// Rewrites an interpolated string token as the tokens of a string.Format call. $"a{x}b"
        /// becomes string . Format ( "a{0}b" , { x } ), with holes numbered in order of appearance.
        /// Every added token carries the start and end of the original string token.
        /// </summary>
        internal static List<TokenInfo> TokenizeStringTokenInterpolation(this TokenInfo stringToken)
        {
            var arguments = new List<List<TokenInfo>>();
            var stringBuilder = new StringBuilder();
            var tokens = new List<TokenInfo>();

            // The value is copied into a StringBuilder so TokenizeToken can read hole text by
            // index; positions of hole tokens are indices into this value, not into the source.
            var chars = new StringBuilder(stringToken.Value);

            for (var i = 0; i < chars.Length; i++)
            {
                var ch = chars[i];
                // "{{" is copied unchanged so string.Format still reads a literal brace; "}}"
                // reaches the last branch one character at a time and also stays doubled.
                if (ch == '{' && i + 1 < chars.Length && chars[i + 1] == '{')
                {
                    stringBuilder.Append(ch);
                    i++;
                    stringBuilder.Append(ch);
                }
                else if (ch == '{')
                {
                    // Skips the hole's opening brace; the inner loop then reads tokens until the
                    // matching close brace.
                    i++;

                    var preTokens = new List<TokenInfo>();
                    var formatTokens = new List<TokenInfo>();

                    // parenthesisCount tells a format colon from a colon inside parentheses.
                    // bracketCount starts at 1 for the hole's own brace and rises with nested
                    // braces.
                    var parenthesisCount = 0;
                    var bracketCount = 1;
                    var lastI = -1;
                    var isFormatString = false;

                    while (true)
                    {
                        // If an iteration fails to move i forward, the method throws instead of
                        // looping forever.
                        if (i == lastI)
                        {
                            throw new System.Exception("Unexpected general error occured with token \"{0}\" at position {1} near \"{2}\". See inner exception: {3}");
                        }

                        lastI = i;

                        if (i < chars.Length && chars[i] == ' ')
                        {
                            i++;
                            continue;
                        }

                        var token = TokenizeToken(chars, i);

                        // Null means i is past the end of the value, so the hole never closed; the
                        // loop ends and no argument is added for it.
                        if (token == null)
                        {
                            break;
                        }

                        // Quotes come back from the operator reader as one-character tokens, so
                        // the string is read again from the same start as a whole string token.
                        if (token.Kind == SyntaxKind.RegularStringSingleQuote)
                        {
                            token = TokenizeStringSingleQuote(chars, token.StartPosition);
                        }
                        else if (token.Kind == SyntaxKind.RegularStringDoubleQuote)
                        {
                            token = TokenizeStringDoubleQuote(chars, token.StartPosition);
                        }

                        // A nested '{', such as an initializer inside the hole, raises the count
                        // and stays part of the expression.
                        if (token.Kind == SyntaxKind.OpenBraceToken)
                        {
                            bracketCount++;
                            preTokens.Add(token);
                            i = token.EndPosition + 1;
                        }
                        else
                         {
                            if (token.Kind == SyntaxKind.CloseBraceToken)
                            {
                                bracketCount--;

                                // A close brace that does not bring the count to zero belongs to
                                // the expression, not to the hole.
                                if (bracketCount != 0)
                                {
                                    preTokens.Add(token);
                                    i = token.EndPosition + 1;
                                    continue;
                                }

                                // The placeholder index is the number of holes already closed, so
                                // the first hole becomes {0}.
                                stringBuilder.Append("{");
                                stringBuilder.Append(arguments.Count);

                                // When the next-to-last token is a comma or colon, it and the last
                                // token move into the placeholder after the index, as for the
                                // alignment in {x,5}; needing more than two tokens leaves at least
                                // one for the expression.
                                if (preTokens.Count > 2)
                                {
                                    if (preTokens[preTokens.Count - 2].Kind == SyntaxKind.CommaToken || preTokens[preTokens.Count - 2].Kind == SyntaxKind.ColonToken)
                                    {
                                        stringBuilder.Append(preTokens[preTokens.Count - 2]);
                                        stringBuilder.Append(preTokens[preTokens.Count - 1]);
                                        preTokens.RemoveRange(preTokens.Count - 2, 2);
                                    }
                                }

                                stringBuilder.Append("}");

                                // With a format, {x:N2} becomes the argument ( x ) . ToString (
                                // "N2" ), with the format token values joined into one string, and
                                // the placeholder stays a plain {0}.
                                if (isFormatString)
                                {
                                    isFormatString = false;

                                    // A colon with nothing after it before the closing brace
                                    // throws.
                                    if (formatTokens.Count == 0)
                                    {
                                        throw new System.Exception("Oops! no format token has been from in the 'TokenizeStringTokenInterpolation' method.");
                                    }

                                    var newTokens = new List<TokenInfo>
                                    {
                                        new TokenInfo(SyntaxKind.OpenParenToken, "(", chars, stringToken.StartPosition, stringToken.EndPosition)
                                    };

                                    newTokens.AddRange(preTokens.ToList());

                                    newTokens.Add(new TokenInfo(SyntaxKind.CloseParenToken, ")", stringBuilder, stringToken.StartPosition, stringToken.EndPosition));
                                    newTokens.Add(new TokenInfo(SyntaxKind.DotToken, ".", chars, stringToken.StartPosition, stringToken.EndPosition));
                                    newTokens.Add(new TokenInfo(SyntaxKind.Literal, "ToString", chars, stringToken.StartPosition, stringToken.EndPosition));
                                    newTokens.Add(new TokenInfo(SyntaxKind.OpenParenToken, "(", chars, stringToken.StartPosition, stringToken.EndPosition));
                                    newTokens.Add(new TokenInfo(SyntaxKind.String, string.Join("", formatTokens.Select(x => x.Value)), chars, stringToken.StartPosition, stringToken.EndPosition));
                                    newTokens.Add(new TokenInfo(SyntaxKind.CloseParenToken, ")", stringBuilder, stringToken.StartPosition, stringToken.EndPosition));

                                    preTokens = newTokens;
                                }

                                arguments.Add(preTokens);

                                break;

                            }

                            // Only a colon outside parentheses starts the format part, so (a ? b :
                            // c) stays in the expression; every token after that colon goes to
                            // formatTokens.
                            if (token.Kind == SyntaxKind.ColonToken && parenthesisCount == 0)
                            {
                                isFormatString = true;
                            }
                            else
                                if (isFormatString)
                                {
                                    formatTokens.Add(token);
                                }
                                    else
                                    {
                                        if (token.Kind == SyntaxKind.OpenParenToken)
                                        {
                                            parenthesisCount++;
                                        }

                                        if (token.Kind == SyntaxKind.CloseParenToken && parenthesisCount > 0)
                                        {
                                            parenthesisCount--;
                                        }

                                        preTokens.Add(token);
                                    }

                            // Moves past the token just handled; close brace tokens are handled
                            // above without advancing, so i stays on the brace and the outer
                            // loop's increment steps past it.
                            i = token.EndPosition + 1;
                        }
                    }
                }
                else
                {
                    // Text outside holes goes straight into the format string.
                    stringBuilder.Append(ch);
                }
            }

            // Builds string . Format ( followed by the rewritten format string as its first
            // argument.
            tokens.Add(new TokenInfo(SyntaxKind.StringKeyword, "string", chars, stringToken.StartPosition, stringToken.EndPosition));
            tokens.Add(new TokenInfo(SyntaxKind.DotToken, ".", chars, stringToken.StartPosition, stringToken.EndPosition));
            tokens.Add(new TokenInfo(SyntaxKind.Literal, "Format", chars, stringToken.StartPosition, stringToken.EndPosition));
            tokens.Add(new TokenInfo(SyntaxKind.OpenParenToken, "(", chars, stringToken.StartPosition, stringToken.EndPosition));
            tokens.Add(new TokenInfo(SyntaxKind.String, stringBuilder.ToString(), chars, stringToken.StartPosition, stringToken.EndPosition));

            // Each hole's tokens are preceded by a comma and wrapped in an AnonymousBodyContainer
            // "{" and a CloseBraceToken "}", keeping them grouped as one argument.
            foreach (var arg in arguments)
            {
                tokens.Add(new TokenInfo(SyntaxKind.CommaToken, ",", chars, stringToken.StartPosition, stringToken.EndPosition));
                tokens.Add(new TokenInfo(SyntaxKind.AnonymousBodyContainer, "{", chars, stringToken.StartPosition, stringToken.EndPosition));
                tokens.AddRange(arg);
                tokens.Add(new TokenInfo(SyntaxKind.CloseBraceToken, "}", chars, stringToken.StartPosition, stringToken.EndPosition));
            }

            tokens.Add(new TokenInfo(SyntaxKind.CloseParenToken, ")", stringBuilder, stringToken.StartPosition, stringToken.EndPosition));

            return tokens;
        }

        /// <summary>
        /// Reads a time literal between "##" pairs whose first content character must be a digit.
        /// For "##12##" the value is "12" and the end is 5. A single '#' inside the content is
        /// kept, and a missing closing pair gives null.
        /// </summary>
        internal static TokenInfo TokenizeTime(this StringBuilder @this, int startIndex)
        {
            TokenInfo tokenInfo = null;
            var sb = new StringBuilder();

            // Check startPosition of token
            if (startIndex + 2 < @this.Length && @this[startIndex] == '#' && @this[startIndex + 1] == '#' && @this[startIndex + 2] >= '0' && @this[startIndex + 2] <= '9')
            {
                sb.Append(@this[startIndex + 2]);

                for (var endPosition = startIndex + 3; endPosition < @this.Length; endPosition++)
                {
                    var ch = @this[endPosition];

                    if (ch == '#' && endPosition + 1 < @this.Length && @this[endPosition + 1] == '#')
                    {
                        // Moves onto the second closing '#' so it becomes the inclusive end.
                        endPosition++;
                        tokenInfo = new TokenInfo(SyntaxKind.TimeExpression, sb.ToString(), @this, startIndex, endPosition);
                        break;
                    }

                    sb.Append(ch);
                }
            }

            return tokenInfo;
        }

        /// <summary>
        /// Reads the next token at startIndex and returns null only when startIndex is past the
        /// end. Spaces, tabs, CR and LF are skipped first. This dispatcher never calls the comment,
        /// string, region, date or time readers, so a quote or '#' reaches TokenizeOperator.
        /// </summary>
        internal static TokenInfo TokenizeToken(this StringBuilder @this, int startIndex)
        {
            if (startIndex >= @this.Length)
            {
                return null;
            }

            var chIndex = startIndex;
            var ch = @this[chIndex];

            while (ch == ' ' || ch == '\r' || ch == '\n' || ch == '\t')
            {
                chIndex++;
                if (chIndex >= @this.Length)
                {
                    // When only whitespace remains, a Trivia token with a null value is returned,
                    // with start and end both equal to Length.
                    return new TokenInfo(SyntaxKind.Trivia, null, @this, chIndex, chIndex);
                }

                ch = @this[chIndex];
            }

            TokenInfo tokenInfo;

            if (ch == '.')
            {
                // A dot followed by a digit starts a number such as ".5"; any other dot goes to
                // the operator reader, as for member access.
                if (chIndex + 1 < @this.Length && @this[chIndex + 1] >= '0' && @this[chIndex + 1] <= '9')
                {
                    tokenInfo = TokenizeNumber(@this, chIndex);
                }
                else
                {
                    tokenInfo = TokenizeOperator(@this, chIndex);
                }
            }
            else if (ch == '0')
            {
                // "0x" or "0X" selects the hexadecimal reader; any other leading zero is read as a
                // decimal number.
                if (chIndex + 1 < @this.Length && (@this[chIndex + 1] == 'x' || @this[chIndex + 1] == 'X'))
                {
                    tokenInfo = TokenizeHexadecimal(@this, chIndex);
                }
                else
                {
                    tokenInfo = TokenizeNumber(@this, chIndex);
                }
            }
            else if (ch >= '0' && ch <= '9')
            {
                tokenInfo = TokenizeNumber(@this, chIndex);
            }
            else if ((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') || char.IsLetter(ch))
            {
                // Starting with an ASCII or Unicode letter selects the identifier or keyword
                // reader.
                tokenInfo = TokenizeLiteral(@this, chIndex);
            }
            else if (ch == '@')
            {
                // '@' followed by '_' or an ASCII letter is read as a literal. The lookup sees the
                // '@', and the returned value drops it, so "@class" gives "class" with the Literal
                // kind unless "@class" is itself a key. Any other '@', such as before a quote,
                // goes to the operator reader.
                if (chIndex + 1 < @this.Length && (@this[chIndex + 1] == '_' || (@this[chIndex + 1] >= 'a' && @this[chIndex + 1] <= 'z') || (@this[chIndex + 1] >= 'A' && @this[chIndex + 1] <= 'Z')))
                {
                    var tokenLit = TokenizeLiteral(@this, chIndex);
                    if (tokenLit != null)
                    {
                        tokenLit.Value = tokenLit.Value.Substring(1);
                    }

                    tokenInfo = tokenLit ?? TokenizeOperator(@this, chIndex);
                }
                else
                {
                    tokenInfo = TokenizeOperator(@this, chIndex);
                }
            }
            else if (ch == '_')
            {
                if (chIndex + 1 < @this.Length && (@this[chIndex + 1] == ' ' || @this[chIndex + 1] == '_' || (@this[chIndex + 1] >= 'a' && @this[chIndex + 1] <= 'z') || (@this[chIndex + 1] >= 'A' && @this[chIndex + 1] <= 'Z') || (@this[chIndex + 1] >= '0' && @this[chIndex + 1] <= '9')))
                {
                    // '_' followed by a space or an identifier character is read as a literal, so
                    // a lone "_" before a space gives "_"; the operator reader is tried if that
                    // yields null.
                    tokenInfo = TokenizeLiteral(@this, chIndex) ?? TokenizeOperator(@this, chIndex);
                }
                else
                {
                    tokenInfo = TokenizeOperator(@this, chIndex);
                }
            }
            else if ((ch >= '!' && ch <= '/') || (ch >= ':' && ch <= '@') || (ch >= '[' && ch <= '`') || (ch >= '{' && ch <= '~'))
            {
                // Any remaining ASCII punctuation goes to the operator reader.
                tokenInfo = TokenizeOperator(@this, chIndex);
            }
            else
            {
                // Any other character, such as a control character or a Unicode symbol that is not
                // a letter, throws with its position.
                throw CommonExceptionMessage.FormatException("Unsupported character '{0}' at position {1} near \"{2}\".", @this, ch.ToString(), chIndex);
            }

            return tokenInfo;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Maps each two-character escape accepted by the quoted-string readers to its character.
        /// It is keyed by backslash plus letter and holds both the \" and \' entries.
        /// TokenizeStringDoubleQuote also uses the \" entry to emit a plain quote for nested
        /// strings inside holes.
        /// </summary>
        internal static readonly Dictionary<string, string> EscapedCharacters = new Dictionary<string, string>
        {
            { "\\\\", "\\" }, { "\\0", "\0" }, { "\\a", "\a" }, { "\\b", "\b" }, { "\\f", "\f" }, { "\\n", "\n" }, { "\\r", "\r" }, { "\\t", "\t" }, { "\\v", "\v" }, { "\\\"", "\"" }, { "\\\'", "\'" }
        };

        #endregion
    }
}
