/*
 * Holds one token produced by the tokenizer: its syntax kind, its text, and the character span it
 * covers inside the source builder, which later error messages read from.
 */
using System.Text;

namespace Z.Internal.CodeAnalysis.CSharp
{
    public class TokenInfo
    {
        internal int EndPosition;

        public SyntaxKind Kind;

        public StringBuilder ParserText;

        internal string Prefix;

        internal int StartPosition;

        internal SyntaxKind Suffix;

        public string Value;

        /// <param name="kind">Token type.</param>
        /// <param name="token">Token string.</param>
        /// <param name="startPosition">Initial position for token.</param>
        /// <param name="endPosition">Final position for token.</param>
        internal TokenInfo(SyntaxKind kind, string token, StringBuilder parserText, int startPosition, int endPosition)
        {
            EndPosition = endPosition;
            Kind = kind;
            ParserText = parserText;
            StartPosition = startPosition;
            Value = token;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Falls back to the kind's enum name when Value is null, so tokens without text still
            // print something readable.
            return Value ?? Kind.ToString();
        }
    }
}
