namespace Xceed.Ftp
{
  /// <summary>
  ///  Defines the form in which a document is to be transferred.
  /// </summary>
  public enum RepresentationType
  {
    /// <summary>
    ///  The document is transferred in 7-bit ASCII format.
    /// </summary>
    Ascii = 0,

    /// <summary>
    ///  The document is transferred in its raw format. A binary document must use this form,
    ///  because ASCII transfers would corrupt the document data.
    /// </summary>
    Binary
  }

  /// <summary>
  ///  Defines the additional options of the RepresentationType enumeration.
  /// </summary>
  internal enum RepresentationTypeOption
  {
    /// <summary>
    /// These options follow the FTP TYPE format codes: non-print, Telnet, and carriage control.
    /// </summary>
    Default = 0,
    NonPrint,
    TelnetFormatEffectors,
    CarriageControl
  }
}
