/*
 * Flush modes, ordered from no flush (0) up to finish (4).
 */
namespace Xceed.Compression.CompressionEngine.Managed
{
  internal enum FlushValue
  {
    Z_NO_FLUSH = 0,
    Z_PARTIAL_FLUSH = 1,
    Z_SYNC_FLUSH = 2,
    Z_FULL_FLUSH = 3,
    Z_FINISH = 4,
  }
}
