using System;
using System.Collections.Generic;

namespace Xceed.Ftp.Engine
{
    /// <summary>
    /// Acts as its own reply arbiter, because an ABOR can be answered both for the interrupted
    /// transfer and for the abort itself.
    /// </summary>
    internal class AbortFtpCommand : FtpCommand, FtpCommandChannel.IReceiveReplyArbiter
    {
        private bool m_sendTelnetInterruptSignal;

        public AbortFtpCommand( bool sendTelnetInterruptSignal )
        {
            m_sendTelnetInterruptSignal = sendTelnetInterruptSignal;
        }

        protected AbortFtpCommand( AbortFtpCommand template )
            : base( template )
        {
            m_sendTelnetInterruptSignal = template.SendTelnetInterruptSignal;
        }

        public bool SendTelnetInterruptSignal
        {
            get
            {
                return m_sendTelnetInterruptSignal;
            }

            set
            {
                m_sendTelnetInterruptSignal = value;
            }
        }

        /// <summary>
        /// Left empty, so aborting commands from the channel does not cancel the abort request
        /// itself.
        /// </summary>
        public override void Abort()
        {
            // Because the ABORT command is used internally by other commands to abort their connections
            // when an internal error occurs, it should not interrupt itself if its abort request.
        }

        public override BaseFtpCommand GetCopy()
        {
            return new AbortFtpCommand( this );
        }

        public override string ToString()
        {
            return "ABOR";
        }

        /// <summary>
        /// The Telnet signals must be sent before the ABOR text so the server interrupts the
        /// ongoing transfer first.
        /// </summary>
        protected override void SendCommand( FtpCommandChannel commandChannel )
        {
            if( commandChannel == null )
                throw new ArgumentNullException( "commandChannel" );

            if( m_sendTelnetInterruptSignal )
            {
                // Send IAC IP.
                commandChannel.SendBytes( new byte[] { 255, 244 } );
                // Send IAC DM.
                commandChannel.SendBytes( new byte[] { 255, 242 } );
            }

            // Other pending commands are aborted only after ABOR has been sent.
            base.SendCommand( commandChannel );

            // This command was validated, so we can abort the other commands.
            commandChannel.AbortFtpCommands();
        }

        protected override FtpCommandChannel.IReceiveReplyArbiter GetReceiveReplyArbiter()
        {
            return this;
        }

        int FtpCommandChannel.IReceiveReplyArbiter.ClaimReply( IList<FtpReply> replies, int clientIndex, int clientCount, FtpCommandChannel commandChannel )
        {
            // The purpose of the following algorithm is to claim the two replies to the ABOR command:
            // the 426 to an unterminated transfer command and the 226 to the ABOR command's acknowledgement.
            // If there are two replies or more, we claim the second to last one; the last one should be the 226.
            // If there's only one reply, we can only claim the 426 if this is the first handler to claim a reply.

            int claimableReplyIndex = -1;

            // For example, if clientCount is 2 and two replies are queued, index 1 is claimed.
            if( replies.Count >= clientCount )
            {
                claimableReplyIndex = clientCount - 1;
            }
            else
            {
                // With fewer replies than clients, only the first client may take reply 0, so two
                // handlers never claim the same reply.
                if( clientIndex == 0 )
                {
                    claimableReplyIndex = 0;
                }
            }

            return claimableReplyIndex;
        }
    }
}
