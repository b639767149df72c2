/*
 * Builds the ACCT command that sends an account name to the server. The name is checked once at
 * construction and is then only read, copied into duplicates and appended to the command text.
 */
using System;

namespace Xceed.Ftp.Engine
{
    internal class AccountFtpCommand : FtpCommand
    {
        private string m_accountName = string.Empty;

        /// <summary>
        /// Null and empty names are both rejected, so every instance built here has a non-empty
        /// argument after "ACCT ".
        /// </summary>
        public AccountFtpCommand( string accountName )
        {
            if( accountName == null )
                throw new ArgumentNullException( "accountName" );
            if( accountName.Length == 0 )
                throw new ArgumentException( "The account name cannot be empty.", "accountName" );

            m_accountName = accountName;
        }

        public AccountFtpCommand()
            : this( string.Empty )
        {
        }

        protected AccountFtpCommand( AccountFtpCommand template )
            : base( template )
        {
            m_accountName = template.m_accountName;
        }

        public string AccountName
        {
            get
            {
                return m_accountName;
            }
        }

        public override BaseFtpCommand GetCopy()
        {
            return new AccountFtpCommand( this );
        }

        public override string ToString()
        {
            return "ACCT " + m_accountName;
        }
    }
}
