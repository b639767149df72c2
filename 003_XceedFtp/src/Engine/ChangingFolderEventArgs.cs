/*
 * Declares the internal handler delegate for events carrying ChangingFolderEventArgs.
 */
namespace Xceed.Ftp.Engine
{
  internal delegate void ChangingFolderEventHandler( object sender, ChangingFolderEventArgs e );
}
