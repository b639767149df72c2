/*
 * Internal interface exposing a listing method and factories for type and data commands.
 */
namespace Xceed.Ftp.Engine
{
  interface IProvideFtpCommands
  {
    ListingMethod ListingMethod
    {
      get;
    }

    TypeFtpCommand GetTypeCommand( bool forceAscii );
    DataFtpCommand GetDataCommand();
  }
}
