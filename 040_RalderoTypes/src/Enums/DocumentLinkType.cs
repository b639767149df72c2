namespace Raldero.Types.Enums
{
    /// <summary>
    /// Link type for document navigation links.
    /// </summary>
    public enum DocumentLinkType
    {
        /// <summary>
        /// Not set.
        /// </summary>
        Default = 0,

        /// <summary>
        /// The stored link value is a document identifier.
        /// </summary>
        Document = 1,

        /// <summary>
        /// The stored link value is a full document version URI.
        /// </summary>
        DocumentVersion = 2,
        nichts = 3,
        None = 4,
        Template = 5,
        Xxx = 6
    }
}
