namespace Xceed.Ftp.Engine
{
  /// <summary>
  /// NOOP that claims no queued reply, so it can be sent as a keep-alive without taking another
  /// command's reply.
  /// </summary>
  internal class NoopFtpCommand : FtpCommand, FtpCommandChannel.IReceiveReplyArbiter
  {
    /// <summary>
    /// When 'silent' is true, the command will ignore the reply it receives,
    /// thus allowing the user to send this command without the worry
    /// of having an exception thrown.
    /// </summary>
    public NoopFtpCommand( bool silent )
    {
      m_silent = silent;
    }

    /// <summary>
    /// The default constructor sets 'silent' to false
    /// </summary>
    public NoopFtpCommand( )
      : this( false )
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    protected NoopFtpCommand( NoopFtpCommand template )
      : base( template )
    {
      m_silent = template.m_silent;
    }

    public override BaseFtpCommand GetCopy( )
    {
      return new NoopFtpCommand( this );
    }

    /// <summary>
    /// Converts the 'NOOP' FTP command to a string. 
    /// </summary>
    /// <returns>The string representation of the command.</returns>
    public override string ToString( )
    {
      return "NOOP";
    }

    protected override void ProcessSuccessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      if( !m_silent )
        base.ProcessSuccessReply( commandChannel, reply );
    }

    protected override void ProcessErrorReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      if( !m_silent )
        base.ProcessErrorReply( commandChannel, reply );
    }

    protected override FtpCommandChannel.IReceiveReplyArbiter GetReceiveReplyArbiter( )
    {
      return this;
    }

    int FtpCommandChannel.IReceiveReplyArbiter.ClaimReply( System.Collections.Generic.IList<FtpReply> replies, int clientIndex, int clientCount, FtpCommandChannel commandChannel )
    {
      // Returning 0 claims none of the pending replies for this command.
      return 0;
    }

    private bool m_silent;
  }
}
