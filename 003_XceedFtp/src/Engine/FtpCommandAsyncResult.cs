/*
 * Ties an async result to its owning command, stored as UserState, and exposes the return value
 * typed as the final FtpReply.
 */
using System;
using Xceed.Ftp.Engine;

namespace Xceed.Ftp.Engine
{
  internal class FtpCommandAsyncResult : FtpAsyncResult
  {
    public FtpCommandAsyncResult( BaseFtpCommand command, AsyncCallback callback, object state )
      : base( command, callback, state )
    {
    }

    public BaseFtpCommand Command
    {
      get
      {
        return this.UserState as BaseFtpCommand;
      }
    }

    public FtpReply FinalReply
    {
      get
      {
        return this.ReturnValue as FtpReply;
      }
    }
  }
}
