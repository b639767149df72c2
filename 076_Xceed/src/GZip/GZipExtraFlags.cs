/*
 * Byte flags that record whether maximum or fastest compression was used.
 */
using System;

namespace Xceed.GZip
{
  [Flags]
  internal enum GZipExtraFlags : byte
  {
    None = 0,
    MaximumCompression = 0x2,
    FastestCompression = 0x4
  }
}
