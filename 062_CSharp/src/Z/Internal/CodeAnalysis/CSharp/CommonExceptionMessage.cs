using System;
using System.Text;

namespace Z.Internal.CodeAnalysis.CSharp
{
    /// <summary>
    /// Message templates for parse errors. Each is filled by string.Format with {0} token text, {1}
    /// start position, {2} nearby source text and {3} inner exception message; a template may leave
    /// out any of them.
    /// </summary>
    internal static class CommonExceptionMessage
    {
        internal const string MissingBinaryLeftExpression = "Missing left expression for binary keyword or operator \"{0}\" at position {1} near \"{2}\".";

        internal const string MissingBinaryRightExpression = "Missing right expression for binary keyword or operator \"{0}\" at position {1} near \"{2}\".";

        /// <summary>
        /// Omits {0}, so the token text is passed to Format but never shown.
        /// </summary>
        internal const string MissingColonForSwitchCaseExpression = "Missing colon operator ':' for switch case expression at position {1} near \"{2}\".";
        
        internal const string MissingColonForTernaryExpression = "Missing colon operator ':' for ternary expression at position {1} near \"{2}\".";

        internal const string MissingGreaterThanForEndGenericType = "Missing operator '>' for generic type at position {1} near \"{2}\".";

        internal const string MissingUnaryLeftExpression = "Missing left expression for unary keyword or operator \"{0}\" at position {1} near \"{2}\".";

        internal const string MissingUnaryRightExpression = "Missing right expression for unary keyword or operator \"{0}\" at position {1} near \"{2}\".";

        internal const string MissingWhileKeywordInDoExpression = "Missing while keyword in \"do\" statement. Found instead keyword \"{0}\" at position {1} near \"{2}\".";

        /// <summary>
        /// Only this template uses {3}; the others ignore the inner exception message even when one
        /// is given.
        /// </summary>
        internal const string UnexpectedGeneralParseException = "Unexpected general error occured with token \"{0}\" at position {1} near \"{2}\". See inner exception: {3}";

        internal const string UnexpectedManySwitchDefaultExpression = "Unexpected many \"{0}\" expression in switch statement at position {1} near \"{2}\".";

        internal const string UnexpectedParseTextEnd = "Unexpected parser end  with unresolved token left \"{0}\" at position {1} near \"{2}\".";

        /// <summary>
        /// No {0}: an unclosed string has no finished token text to report.
        /// </summary>
        internal const string UnexpectedUnclosedString = "Unexpected end of string with unclosed string at position {1} near \"{2}\".";

        internal const string UnexpectedRegionString = "Unexpected text after '#region' or '#endregion' at position {1} near \"{2}\".";

        internal const string UnexpectedUnhandledExpression = "Unexpected unhandled expression \"{0}\" at position {1} near \"{2}\".";

        internal const string UnexpectedUnaryLeftExpression = "Unexpected left expression for pre unary keyword or operator \"{0}\" at position {1} near \"{2}\".";

        internal const string UnexpectedUnrecognizedEscapeSequence = "Unrecognized escape sequence \"{0}\" at position {1} near \"{2}\".";

        internal const string UnsupporterCharacter = "Unsupported character '{0}' at position {1} near \"{2}\".";

        internal const string UnsupportedKeyword = "Unsupported keyword \"{0}\" at position {1} near \"{2}\".";

        internal const string UnsupportedOperator = "Unsupported operator \"{0}\" at position {1} near \"{2}\".";

        internal const string UnsupportedToken = "Unsupported token \"{0}\" at position {1} near \"{2}\".";

        internal const string UnsupportedParameterList = "Unsupported parameter list at position {1} near \"{2}\".";

        internal const string MissingEatTokenForced = "A token is missing \"{0}\" at position {1} near \"{2}\".";

        #region Format

        /// <summary>
        /// Format to exception message.
        /// </summary>
        /// <param name="message">Error message before formating.</param>
        /// <param name="tokenText">Token text <see cref="TokenInfo"/>.</param>
        /// <param name="token">Data with <see cref="TokenInfo"/>.</param>
        /// <returns>Exception formatted.</returns>
        internal static Z.Internal.Compiler.Shared.EvalException FormatException(string message, string tokenText, TokenInfo token)
        {
            // Passes tokenText as given, without escaping double quotes, unlike the other
            // overloads.
            return FormatException(message, token.ParserText, tokenText, token.StartPosition);
        }

        /// <summary>
        /// Format to exception message.
        /// </summary>
        /// <param name="message">Error message before formating.</param>
        /// <param name="token">Data with <see cref="TokenInfo"/>.</param>
        /// <returns>Exception formatted.</returns>
        internal static Z.Internal.Compiler.Shared.EvalException FormatException(string message, TokenInfo token)
        {
            // Double quotes are escaped because every template wraps {0} in double quotes, so a
            // quote inside the token would otherwise end the quoted text early.
            return FormatException(message, token.ParserText, token.ToString().Replace("\"", "\\\""), token.StartPosition);
        }

        /// <summary>
        /// Format to exception message.
        /// </summary>
        /// <param name="message">Error message before formating.</param>
        /// <param name="token">Data with <see cref="TokenInfo"/>.</param>
        /// <param name="value">Data string from <see cref="TokenInfo"/>.</param>
        /// <returns>Exception formatted.</returns>
        internal static Z.Internal.Compiler.Shared.EvalException FormatException(string message, TokenInfo token, string value)
        {
            // Throws if value is null, since Replace is called on it.
            return FormatException(message, token.ParserText, value.Replace("\"", "\\\""), token.StartPosition);
        }

        /// <summary>
        /// Format to exception message.
        /// </summary>
        /// <param name="message">Error message before formating.</param>
        /// <param name="token">Data with <see cref="TokenInfo"/>.</param>
        /// <param name="exception">Inner exception to be shown in message.</param>
        /// <returns>Exception formatted.</returns>
        internal static Z.Internal.Compiler.Shared.EvalException FormatException(string message, Exception exception, TokenInfo token)
        {
            return FormatException(message, token.ParserText, token.ToString().Replace("\"", "\\\""), token.StartPosition, exception);
        }

        /// <summary>
        /// Format to exception message.
        /// </summary>
        /// <param name="message">Error message before formating.</param>
        /// <param name="text">Text parsing to <see cref="StringBuilder"/>.</param>
        /// <param name="startPosition">Initial position at <see cref="StringBuilder"/>.</param>
        /// <returns>Exception formatted.</returns>
        internal static Z.Internal.Compiler.Shared.EvalException FormatException(string message, StringBuilder text, int startPosition)
        {
            // Empty token text, so a template using {0} shows "" there.
            return FormatException(message, text, "", startPosition);
        }

        /// <summary>
        /// Format to exception message.
        /// </summary>
        /// <param name="message">Error message before formating.</param>
        /// <param name="text">Text parsing to <see cref="StringBuilder"/>.</param>
        /// <param name="value">Data string from <see cref="TokenInfo"/>.</param>
        /// <param name="startPosition">Initial position at <see cref="StringBuilder"/>.</param>
        /// <param name="exception">Inner exception to be shown in message.</param>
        /// <returns>Exception formatted.</returns>
        internal static Z.Internal.Compiler.Shared.EvalException FormatException(string message, StringBuilder text, string value, int startPosition, Exception exception = null)
        {
            // Near text is at most 25 characters and is cut at the end of the source; e.g. length
            // 30 and start 20 give 10 characters. A start past the end gives a negative length,
            // and ToString then throws.
            int maxLength = Math.Min(25, text.Length - startPosition);
            var nearText = text.ToString(startPosition, maxLength);
            // The nearby text is escaped for the message the same way as the token text, and the
            // escaped form is also stored on the exception.
            var result = new Z.Internal.Compiler.Shared.EvalException(string.Format(message, value, startPosition, nearText.Replace("\"", "\\\""), exception != null ? exception.Message : ""));

            result.NearText = nearText.Replace("\"", "\\\"");
            result.StartPosition = startPosition;
            // Holds the value as passed in, so it is already escaped by the overloads that escape
            // it.
            result.Token = value;

            return result;
        }

        #endregion
    }
}
