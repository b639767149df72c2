/*
 * Carries the details of one item that failed during a multiple-file transfer to event handlers
 * and lets a handler choose an Action. The constructor rejects null names, a null exception and an
 * undefined item type.
 */
namespace Xceed.Ftp
{
  public class MultipleFileTransferErrorEventArgs : System.EventArgs
  {

    internal MultipleFileTransferErrorEventArgs(
      string localItemName,
      string remoteItemName,
      FtpItemType remoteItemType,
      System.Exception except )
    {
      if( localItemName == null )
        throw new System.ArgumentNullException( "localItemName" );

      if( remoteItemName == null )
        throw new System.ArgumentNullException( "remoteItemName" );

      if( except == null )
        throw new System.ArgumentNullException( "except" );

      // Enum.IsDefined rejects numeric values that have no named member, e.g. a cast from 99.
      if( !System.Enum.IsDefined( typeof( FtpItemType ), remoteItemType ) )
        throw new System.ArgumentException( "Invalid remote item type.", "remoteItemType" );

      m_localItemName = localItemName;
      m_remoteItemName = remoteItemName;
      m_remoteItemType = remoteItemType;
      m_exception = except;
    }

    public MultipleFileTransferErrorAction Action
    {
      get
      {
        return m_action;
      }
      set
      {
        // Only named MultipleFileTransferErrorAction values are accepted; any other value throws,
        // and the previous Action is kept.
        if( !System.Enum.IsDefined( typeof( MultipleFileTransferErrorAction ), value ) )
          throw new System.ArgumentException( "Unknown MutlipleFileTransferErrorAction value.", "Action" );

        m_action = value;
      }
    }

    public string LocalItemName
    {
      get
      {
        return m_localItemName;
      }
    }

    public string RemoteItemName
    {
      get
      {
        return m_remoteItemName;
      }
    }

    public FtpItemType RemoteItemType
    {
      get
      {
        return m_remoteItemType;
      }
    }

    public System.Exception Exception
    {
      get
      {
        return m_exception;
      }
    }

    /// <summary>
    /// Starts at the enum's zero value until a handler sets Action.
    /// </summary>
    private MultipleFileTransferErrorAction m_action;
    private string m_localItemName = string.Empty;
    private string m_remoteItemName = string.Empty;
    private FtpItemType m_remoteItemType;
    private System.Exception m_exception;
  } //MultipleFileTransferErrrorEventArgs
} // Xceed.Ftp namespace
