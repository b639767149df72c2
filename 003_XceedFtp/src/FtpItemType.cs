/*
 * Listed item kinds, with Unknown as the zero default.
 */
namespace Xceed.Ftp
{
  public enum FtpItemType
  {
    Unknown = 0x00,
    File = 0x01,
    Folder = 0x02,
    Link = 0x03
  }
}
