/*
 * Internal feature identifiers numbered 0 to 6, with NoFeatureSpecified as zero.
 */
namespace Xceed.Ftp
{
  internal enum FeatureID
  {
    NoFeatureSpecified = 0,
    Async = 1,
    FileSystem = 2,
    SSL = 3,
    Proxies = 4,
    QuickFtp = 5,
    ModeZ = 6
  }
}
