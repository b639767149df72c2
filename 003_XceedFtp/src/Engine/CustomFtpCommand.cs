/*
 * Sends any command text the caller supplies and collects the text of every reply it receives.
 * Replies of the positive completion or positive intermediate types count as success, and any
 * other type throws.
 */
using System;

namespace Xceed.Ftp.Engine
{
  internal class CustomFtpCommand : FtpCommand
  {
    public CustomFtpCommand( string command )
    {
      if( command == null )
        throw new ArgumentNullException( "command" );

      if( command.Length == 0 )
        throw new ArgumentException( "The command cannot be empty.", "command" );

      m_command = command;
    }
    protected CustomFtpCommand( CustomFtpCommand template )
      : base( template )
    {
      m_command = template.m_command;
    }

    public string Command
    {
      get
      {
        return ( m_command );
      }
    }

    public string ReplyMessage
    {
      get
      {
        return ( m_replyMessage );
      }
    }

    public override BaseFtpCommand GetCopy()
    {
      return ( new CustomFtpCommand( this ) );
    }

    public override string ToString()
    {
      return ( m_command );
    }

    /// <summary>
    /// Each reply's text is appended before base processing, so the message is kept even when that
    /// processing throws; replies are joined with no separator.
    /// </summary>
    protected override bool ProcessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      if( reply == null )
        throw new ArgumentNullException( "reply" );

      m_replyMessage += reply.ToString();
      return base.ProcessReply( commandChannel, reply );
    }

    /// <summary>
    /// Replaces the base success handling without calling it: only the two positive reply types are
    /// accepted, and any other type throws FtpReplyException.
    /// </summary>
    protected override void ProcessSuccessReply( FtpCommandChannel commandChannel, FtpReply reply )
    {
      if( ( reply.Type != FtpReplyType.PositiveCompletion ) && ( reply.Type != FtpReplyType.PositiveIntermediate ) )
        throw new FtpReplyException( reply );
    }

    private string m_command = string.Empty;
    private string m_replyMessage = string.Empty;
  }
}
