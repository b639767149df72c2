/*
 * Compression strategy choices: default is 0, filtered is 1, Huffman-only is 2.
 */
namespace Xceed.Compression.CompressionEngine.Managed
{
  internal enum CompressionStrategy
  {
    Z_FILTERED = 1,
    Z_HUFFMAN_ONLY = 2,
    Z_DEFAULT_STRATEGY = 0,
  }
}
