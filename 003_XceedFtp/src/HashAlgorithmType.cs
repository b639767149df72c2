/*
 * Names hash algorithms, with None as zero and Unknown as -1. The last three members are built by
 * OR-ing bit values.
 */
namespace Xceed.Ftp
{
  public enum HashAlgorithmType
  {
    None = 0x00,

    Md2 = 0x8001,

    Md4 = 0x8002,

    Md5 = 0x8003,

    Sha1 = 0x8004,

    Sha256 = 0x800C,

    Sha384 = 0x800D,
    Sha512 = 0x800E,

    ReplaceOneWay = 0x8003 | 0x0001 | 0x0008 | 0x0002,
    Mac = 0x8000 | 0x0004 | 0x0001,

    Hmac = 0x8000 | 0x0001 | 0x0008,
    Unknown = -1
  }
}
