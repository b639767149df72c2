/*
 * Declares the handler signature for events carrying CommandSentEventArgs.
 */
using System;

namespace Xceed.Ftp
{
  public delegate void CommandSentEventHandler( Object sender, CommandSentEventArgs e );
}
