/*
 * Declares the handler signature for events carrying TransferringFileEventArgs.
 */
using System;

using Xceed.FileSystem;

namespace Xceed.Ftp
{
  public delegate void TransferringFileEventHandler( Object sender, TransferringFileEventArgs e );
}
