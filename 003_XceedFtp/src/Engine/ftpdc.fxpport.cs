/*
 * Sends PORT followed by an endpoint string exactly as given, without validation, such as the text
 * FxpPassiveFtpCommand takes from another server's reply; a null string leaves only "PORT ".
 */
namespace Xceed.Ftp.Engine
{
  internal class FxpPortFtpCommand : FtpCommand
  {
    public FxpPortFtpCommand( string serverEndpointString )
    {
      m_serverEndpointString = serverEndpointString;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    protected FxpPortFtpCommand( FxpPortFtpCommand template )
      : base( template )
    {
      m_serverEndpointString = template.m_serverEndpointString;
    }

    public override BaseFtpCommand GetCopy( )
    {
      return new FxpPortFtpCommand( this );
    }

    public override string ToString( )
    {
      return "PORT " + m_serverEndpointString;
    }

    private string m_serverEndpointString;
  }
}
