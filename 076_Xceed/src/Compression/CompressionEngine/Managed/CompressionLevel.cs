/*
 * Named compression levels from 0 (none) through 9 (best), with -1 meaning default.
 */
namespace Xceed.Compression.CompressionEngine.Managed
{
  internal enum CompressionLevel
  {
    Z_NO_COMPRESSION = 0,
    Z_BEST_SPEED = 1,
    Z_BEST_COMPRESSION = 9,
    Z_DEFAULT_COMPRESSION = -1,
  }
}
