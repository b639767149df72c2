/*
 * Signature for handlers given DataNotifyStreamArgs on reads from a stream.
 */
using System;

namespace Xceed.Utils.Streams
{
  internal delegate void ReadingFromStreamEventHandler( Object sender, DataNotifyStreamArgs args );
}
