namespace Xceed.Ftp
{
  /// <summary>
  ///  Defines the mode in which a document is to be transferred.
  /// </summary>
  public enum TransferMode
  {
    /// <summary>
    ///  The document is transferred as a stream of octets.
    /// </summary>
    Stream = 0,

    /// <summary>
    ///  Same as stream but with zlib compression.
    /// </summary>
    ZLibCompressed = 3
  }
}
