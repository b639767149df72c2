/*
 * Licensed feature identifiers; every QuickGZip operation verifies the QuickGZip entry before
 * doing any work.
 */
namespace Xceed.GZip
{
  internal enum FeatureID
  {
    QuickGZip,
  }
}
