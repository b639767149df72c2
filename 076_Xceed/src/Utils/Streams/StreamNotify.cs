/*
 * Handler signatures for stream notifications: closing handlers get NotifyStreamArgs, while
 * reading and writing handlers get DataNotifyStreamArgs.
 */
namespace Xceed.Utils.Streams
{
  internal delegate void ClosingStreamEventHandler( object sender, NotifyStreamArgs args );
  internal delegate void ReadingFromStreamEventHandler( object sender, DataNotifyStreamArgs args );
  internal delegate void WritingToStreamEventHandler( object sender, DataNotifyStreamArgs args );
}
