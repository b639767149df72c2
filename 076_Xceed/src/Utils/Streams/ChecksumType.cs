/*
 * Selects the checksum algorithm, either Adler-32 or CRC-32.
 */
namespace Xceed.Utils.Streams
{
  internal enum ChecksumType
  {
    Adler32,
    CRC32
  }
}
