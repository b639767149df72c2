/*
 * Bit flags that mark which optional gzip header fields are present.
 */
using System;

namespace Xceed.GZip
{
  [Flags]
  internal enum GZipFlags : byte
  {
    None = 0,
    IsTextFile = 0x01,
    HasHeaderChecksum = 0x02,
    HasExtraHeader = 0x04,
    HasFilename = 0x08,
    HasComment = 0x10
  }
}
