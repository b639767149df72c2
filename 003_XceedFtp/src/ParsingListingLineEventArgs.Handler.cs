/*
 * Declares the handler signature for events carrying ParsingListingLineEventArgs.
 */
namespace Xceed.Ftp
{
  public delegate void ParsingListingLineEventHandler( object sender, ParsingListingLineEventArgs e );
}
