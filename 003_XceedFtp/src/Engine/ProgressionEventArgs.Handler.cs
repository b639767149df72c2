/*
 * Declares the internal handler delegate for events carrying ProgressionEventArgs.
 */
namespace Xceed.Ftp.Engine
{
  internal delegate void ProgressionEventHandler( object sender, ProgressionEventArgs e );
}
