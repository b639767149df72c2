/*
 * Holds one lexed token: its kind, value text, the source buffer it came from, and its start and
 * inclusive end positions. ToString supplies the token text quoted in parse error messages.
 */
#pragma warning disable 1591
#pragma warning disable 0109

using System;
using System.Text;

namespace Z.Internal.CodeAnalysis.CSharp
{
    public class TokenInfo
    {
        internal TokenInfo(SyntaxKind kind, String valueText, StringBuilder parserText, Int32 startPosition, Int32 endIndex)
        {
            this.EndIndex = endIndex;
            ParserText = parserText;
            Kind = kind;
            Value = valueText;
            StartPosition = startPosition;
        }

        public SyntaxKind      Kind;
        public StringBuilder   ParserText;
        internal Int32         EndIndex;
        /// <summary>
        /// RawText and ExpectedKind are not set by the constructor, so they keep their default
        /// values until assigned.
        /// </summary>
        internal String        RawText;
        internal Int32         StartPosition;
        internal SyntaxKind    ExpectedKind;
        public String          Value;

        public override string ToString()
        {
            return Value ?? Kind.ToString();
        }
    }
}
