namespace HtmlToXamlConvert
{
    /// <summary>
    /// Token kinds produced while lexing HTML for conversion into document markup.
    /// </summary>
    internal enum HtmlTokenType
    {
        /// <summary>
        /// Opening tag character '<' was found
        /// </summary>
        OpeningTagStart,

        /// <summary>
        /// Closing tag fragment "</" was found
        /// </summary>
        ClosingTagStart,

        /// <summary>
        /// Closing tag character '>' was found
        /// </summary>
        TagEnd,

        /// <summary>
        /// Tag closing fragment "/>" was found, meaning that we are dealing with tag which does not have a closing part
        /// </summary>
        EmptyTagEnd,

        /// <summary>
        /// equal sign '=' is found
        /// </summary>
        EqualSign,

        /// <summary>
        /// name token is found
        /// </summary>
        Name,

        /// <summary>
        /// atom token is found
        /// </summary>
        Atom,

        /// <summary>
        /// text token is found
        /// </summary>
        Text,

        /// <summary>
        /// Comment.  This type is never returned by HtmlLexicalAnalyzer, but it is used by the parser,
        /// which does not supply comments to its client.
        /// </summary>
        Comment,

        /// <summary>
        /// End of file is reached
        /// </summary>
        EOF
    }
}
