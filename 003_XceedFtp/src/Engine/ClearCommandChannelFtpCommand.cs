/*
 * Builds the CCC command. After the server accepts it, the base reply handling runs first and then
 * the command channel's security protocol is set to none.
 */
using System.Security.Authentication;

namespace Xceed.Ftp.Engine
{
    internal class ClearCommandChannelFtpCommand : FtpCommand
    {
        public override BaseFtpCommand GetCopy()
        {
            return new ClearCommandChannelFtpCommand();
        }

        public override string ToString()
        {
            return "CCC";
        }

        protected override void ProcessSuccessReply( FtpCommandChannel commandChannel, FtpReply reply )
        {
            base.ProcessSuccessReply( commandChannel, reply );

            commandChannel.ChangeCommandChannelSecurityProtocol( SslProtocols.None );
        }
    }
}
