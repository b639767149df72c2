/*
 * Signature for handlers given NotifyStreamArgs when a stream is closing.
 */
using System;

namespace Xceed.Utils.Streams
{
  internal delegate void ClosingStreamEventHandler( Object sender, NotifyStreamArgs args );
}
