/*
 * Exposes the inner stream that a wrapping stream passes through.
 */
using System.IO;

namespace Xceed.Utils.Streams
{
  internal interface IPassThroughStream
  {
    Stream InnerStream
    {
      get;
    }
  }
}
