/*
 * Declares the handler signature for events carrying FileTransferStatusEventArgs.
 */
using System;

using Xceed.FileSystem;

namespace Xceed.Ftp
{
  public delegate void FileTransferStatusEventHandler( Object sender,
    FileTransferStatusEventArgs e );
}
