/*
 * Declares the handler signature for events carrying ReplyReceivedEventArgs.
 */
using System;

namespace Xceed.Ftp
{
  public delegate void ReplyReceivedEventHandler( Object sender, ReplyReceivedEventArgs e );
}
