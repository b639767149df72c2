/*
 * Signature for handlers given DataNotifyStreamArgs on writes to a stream.
 */
using System;

namespace Xceed.Utils.Streams
{
  internal delegate void WritingToStreamEventHandler( Object sender, DataNotifyStreamArgs args );
}
