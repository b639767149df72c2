/*
 * Declares the handler signature for events carrying MultipleFileTransferErrorEventArgs.
 */
using System;

using Xceed.FileSystem;

namespace Xceed.Ftp
{
  public delegate void MultipleFileTransferErrorEventHandler( Object sender,
    MultipleFileTransferErrorEventArgs e );
}
