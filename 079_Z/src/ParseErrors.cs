/*
 * Turns parser failures into EvalException objects that carry the error position, the offending
 * token text and a short excerpt of the source near that position. Every Create helper passes its
 * arguments to CreateException, which fills the message placeholders in a fixed order: {0} token,
 * {1} position, {2} nearby text, {3} inner exception message. Messages that leave out {0} or {3}
 * still work, because string.Format ignores extra arguments.
 */
using System;
using System.Text;
using Z.Internal.CodeAnalysis.CSharp;
using Z.Internal.Compiler.Shared;

internal static class ParseErrors
{
    #region Constants

    // Parser error message
    internal const string MissingBinaryLeftMessage = "Missing left expression for binary keyword or operator \"{0}\" at position {1} near \"{2}\".";
    internal const string MissingBinaryRightMessage = "Missing right expression for binary keyword or operator \"{0}\" at position {1} near \"{2}\".";
    internal const string MissingSwitchColonMessage = "Missing colon operator ':' for switch case expression at position {1} near \"{2}\".";
    internal const string MissingTernaryColonMessage = "Missing colon operator ':' for ternary expression at position {1} near \"{2}\".";
    internal const string MissingGenericCloseMessage = "Missing operator '>' for generic type at position {1} near \"{2}\".";
    internal const string MissingUnaryLeftMessage = "Missing left expression for unary keyword or operator \"{0}\" at position {1} near \"{2}\".";
    internal const string MissingUnaryRightMessage = "Missing right expression for unary keyword or operator \"{0}\" at position {1} near \"{2}\".";
    internal const string MissingWhileKeywordMessage = "Missing while keyword in \"do\" statement. Found instead keyword \"{0}\" at position {1} near \"{2}\".";
    internal const string UnexpectedGeneralErrorMessage = "Unexpected general error occured with token \"{0}\" at position {1} near \"{2}\". See inner exception: {3}";
    internal const string UnexpectedSwitchExpressionMessage = "Unexpected many \"{0}\" expression in switch statement at position {1} near \"{2}\".";
    internal const string UnexpectedParserEndMessage = "Unexpected parser end  with unresolved token left \"{0}\" at position {1} near \"{2}\".";
    internal const string UnclosedStringMessage = "Unexpected end of string with unclosed string at position {1} near \"{2}\".";
    internal const string UnexpectedRegionTextMessage = "Unexpected text after '#region' or '#endregion' at position {1} near \"{2}\".";
    internal const string UnhandledExpressionMessage = "Unexpected unhandled expression \"{0}\" at position {1} near \"{2}\".";
    internal const string UnexpectedPreUnaryLeftMessage = "Unexpected left expression for pre unary keyword or operator \"{0}\" at position {1} near \"{2}\".";
    internal const string UnrecognizedEscapeMessage = "Unrecognized escape sequence \"{0}\" at position {1} near \"{2}\".";
    internal const string UnsupportedCharacterMessage = "Unsupported character '{0}' at position {1} near \"{2}\".";
    internal const string UnsupportedKeywordMessage = "Unsupported keyword \"{0}\" at position {1} near \"{2}\".";
    internal const string UnsupportedOperatorMessage = "Unsupported operator \"{0}\" at position {1} near \"{2}\".";
    internal const string UnsupportedTokenMessage = "Unsupported token \"{0}\" at position {1} near \"{2}\".";
    internal const string UnsupportedParameterListMessage = "Unsupported parameter list at position {1} near \"{2}\".";
    internal const string MissingTokenMessage = "A token is missing \"{0}\" at position {1} near \"{2}\".";

    #endregion

    #region Internal Methods

    /// <summary>
    /// Inserts the caller's text as the token unchanged, while the other token helpers escape
    /// double quotes first.
    /// </summary>
    internal static EvalException CreateTokenExceptionWithText(String message, String text, TokenInfo token)
    {
        return CreateException(message, token.ParserText, text, token.StartPosition);
    }

    /// <summary>
    /// The token's ToString gives its Value, or its kind name when Value is null, with double
    /// quotes escaped so they do not close the quoted token in the message.
    /// </summary>
    internal static EvalException CreateTokenException(String message, TokenInfo token)
    {
        return CreateException(message, token.ParserText, token.ToString().Replace("\"", "\\\""), token.StartPosition);
    }

    internal static EvalException CreateTokenExceptionWithValue(String message, TokenInfo token, String text)
    {
        return CreateException(message, token.ParserText, text.Replace("\"", "\\\""), token.StartPosition);
    }

    /// <summary>
    /// Only this helper supplies an inner exception, whose Message becomes the {3} text that
    /// UnexpectedGeneralErrorMessage expects.
    /// </summary>
    internal static EvalException CreateInnerTokenException(String message, Exception innerException, TokenInfo token)
    {
        return CreateException(message, token.ParserText, token.ToString().Replace("\"", "\\\""), token.StartPosition, innerException);
    }

    /// <summary>
    /// Used when no token exists yet, so {0} and the Token property are both empty strings.
    /// </summary>
    internal static EvalException CreatePositionException(String message, StringBuilder text, Int32 startPosition)
    {
        return CreateException(message, text, "", startPosition);
    }

    /// <summary>
    /// startPosition must lie between 0 and text.Length, or the substring call below fails.
    /// </summary>
    internal static EvalException CreateException(String message, StringBuilder text, String token, Int32 startPosition, Exception innerException = null)
    {
        // Takes up to 25 characters of nearby text. For example, length 30 and start 10 give 20
        // characters, length 100 and start 10 give 25, and a start equal to the length gives an
        // empty excerpt.
        var difference = Math.Min(25, text.Length - startPosition);
        var nearText = text.ToString(startPosition, difference);

        // An absent inner exception turns {3} into an empty string.
        return new EvalException(string.Format(message, token, startPosition, nearText.Replace("\"", "\\\""), innerException != null ? innerException.Message : ""))
        {
            // The stored NearText is escaped the same way as the formatted {2}, so the property
            // matches the message.
            NearText = nearText.Replace("\"", "\\\""),
            StartPosition = startPosition,
            Token = token,
        };
    }

    #endregion
}
