/*
 * Licensing error codes, numbered one after another from 0x80040300; the uint base type lets these
 * high-bit values be stored.
 */
namespace Xceed.Utils.Licensing
{
  internal enum LicenseErrorCode : uint
  {
    // Private error code
    InvalidProductCode = 0x80040300,
    InvalidOriginCode = 0x80040301,
    InvalidVersion = 0x80040302,
    BufferTooSmall = 0x80040303,
    UnsupportedKey = 0x80040304,
    InvalidKeyLength = 0x80040305,
    ChecksumFailed = 0x80040306,
    ProductMismatch = 0x80040307,
    VersionMismatch = 0x80040308,
    WriteRegistry = 0x80040309,
    ReadRegistry = 0x8004030A,
  }
}
