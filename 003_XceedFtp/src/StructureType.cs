namespace Xceed.Ftp
{
  /// <summary>
  ///  Defines the structure in which a document is to be transferred.
  /// </summary>
  internal enum StructureType
  {
    /// <summary>
    /// The document is transferred as one continuous sequence of bytes.
    /// </summary>
    File = 0,

    /// <summary>
    ///  The document is transferred as a sequence of records.
    /// </summary>
    Record,

    /// <summary>
    ///  The document is transferred as a sequence of independent indexed pages.
    /// </summary>
    Page
  }
}
