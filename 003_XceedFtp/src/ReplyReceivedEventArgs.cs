/*
 * Carries one server reply to handlers of a reply-received event. The reply is set internally and
 * exposed read-only.
 */
using System;

namespace Xceed.Ftp
{
    public class ReplyReceivedEventArgs : EventArgs
    {
        private FtpReply m_reply;

        internal ReplyReceivedEventArgs( FtpReply reply )
        {
            m_reply = reply;
        }

        public FtpReply Reply
        {
            get
            {
                return m_reply;
            }
        }
    }
}
