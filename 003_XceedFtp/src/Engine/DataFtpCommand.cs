/*
 * Base class for commands that move data over a data channel. Each subclass supplies its own
 * channel. This class keeps the local endpoint for that channel, which can be replaced after
 * construction and is carried over to copies.
 */
namespace Xceed.Ftp.Engine
{
  internal abstract class DataFtpCommand : FtpCommand
  {
    #region Constructors

    protected DataFtpCommand( System.Net.IPEndPoint localAddress )
    {
      m_localAddress = localAddress;
    }
    protected DataFtpCommand( DataFtpCommand template )
      : base( template )
    {
      m_localAddress = template.m_localAddress;
    }

    #endregion

    #region Properties

    public abstract FtpDataChannel DataChannel { get; }

    /// <summary>
    /// Settable so the local binding can be changed after construction; copies take the value held
    /// when they are made.
    /// </summary>
    public System.Net.IPEndPoint LocalAddress
    {
      get
      {
        return m_localAddress;
      }
      set
      {
        m_localAddress = value;
      }
    }
    #endregion

    private System.Net.IPEndPoint m_localAddress;
  }
}
