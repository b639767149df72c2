/*
 * Exposes the underlying stream that a wrapping stream forwards to.
 */
using System.IO;

namespace Xceed.Utils.Streams
{
  internal interface IPassThroughStream
  {
    Stream InnerStream { get; }
  }
}
