/*
 * Declares the handler signature for progress events raised while tar items are read.
 */
using Xceed.FileSystem;

namespace Xceed.Tar
{
  public delegate void ReadingTarItemProgressionEventHandler( object sender, ItemProgressionEventArgs e );
}
