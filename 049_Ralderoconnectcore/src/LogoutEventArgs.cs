/*
 * Carries a logout notification: whether an automatic login should follow, the exception that
 * caused it if any, and a Cancel flag that handlers can set.
 */
using System;

namespace Raldero.connect.core
{
    public class LogoutEventArgs : EventArgs
    {
        public Exception Exception;
        public bool AutoLogin { get; set; }
        public bool Cancel { get; set; }

        public LogoutEventArgs(bool AutoLogin, Exception exception) : this(AutoLogin)
        {
            Exception = exception;
        }
        public LogoutEventArgs(bool AutoLogin)
        {
            this.AutoLogin = AutoLogin;
        }
    }
}
