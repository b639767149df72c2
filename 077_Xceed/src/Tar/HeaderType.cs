/*
 * Each value is the ASCII code of a tar header type character, cast to a byte, so a header's type
 * byte maps directly onto this enum.
 */
namespace Xceed.Tar
{
  public enum HeaderType : byte
  {
    File                        = ( byte )'0',
    LinkFile                    = ( byte )'1',
    SymbolicLink                = ( byte )'2',
    CharacterSpecialDevice      = ( byte )'3',
    BlockSpecialDevice          = ( byte )'4',
    Directory                   = ( byte )'5',
    FIFOSpecialFile             = ( byte )'6',
    ContiguousFile              = ( byte )'7',
    /// <summary>
    /// The letter codes mark headers that carry an overlong name for the entry that follows.
    /// </summary>
    LongFileName                = ( byte )'L',
    LongSymbolicLinkName        = ( byte )'K'
  }
}
