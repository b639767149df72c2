/*
 * Builds the AUTH command that asks the server to secure the command connection. Once the server
 * accepts it, the command channel is switched to SSL/TLS using the chosen protocols, host name,
 * verification flags and certificate. These settings are checked and stored at construction, and
 * copies reuse them unchanged.
 */
using System;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace Xceed.Ftp.Engine
{
    internal class AuthenticationFtpCommand : FtpCommand
    {
        private SslProtocols m_enabledSslProtocols;

        private VerificationFlags m_flags;
        private Certificate m_certificate;

        private string m_hostName = string.Empty;
        private string m_authentication = string.Empty;

        public AuthenticationFtpCommand( string hostName, AuthenticationMethod method, VerificationFlags flags, Certificate certificate )
        {
            // The license check runs before any argument check, so an unlicensed SSL feature fails
            // first.
            Licenser.VerifyLicense( FeatureID.SSL );

            if( hostName == null )
                throw new ArgumentNullException( "hostName" );

            // Exactly one of Tls and SslAuto must be set. Tls alone sends "AUTH TLS" and SslAuto
            // alone sends "AUTH SSL"; both or neither throw ArgumentException.
            if( ( ( method & AuthenticationMethod.Tls ) != 0 ) && ( ( method & AuthenticationMethod.SslAuto ) == 0 ) )
            {
                m_authentication = "TLS";
            }
            else if( ( ( method & AuthenticationMethod.SslAuto ) != 0 ) && ( ( method & AuthenticationMethod.Tls ) == 0 ) )
            {
                m_authentication = "SSL";
            }
            else
            {
                throw new ArgumentException( "Invalid authentication method.", "method" );
            }

            m_enabledSslProtocols = method.ToSslProtocols();
            m_hostName = hostName;
            m_flags = flags;
            m_certificate = certificate;
        }

        protected AuthenticationFtpCommand( AuthenticationFtpCommand template )
            : base( template )
        {
            m_authentication = template.m_authentication;
            m_certificate = template.m_certificate;
            m_flags = template.m_flags;
            m_hostName = template.m_hostName;
            m_enabledSslProtocols = template.m_enabledSslProtocols;
        }

        public override BaseFtpCommand GetCopy()
        {
            return new AuthenticationFtpCommand( this );
        }

        public override string ToString()
        {
            return "AUTH " + m_authentication;
        }

        protected override void ProcessSuccessReply( FtpCommandChannel commandChannel, FtpReply reply )
        {
            // The base reply handling runs first, and the channel is reconfigured only after it.
            // Any failure during the change surfaces as FtpSslException, with the cause kept as
            // the inner exception.
            base.ProcessSuccessReply( commandChannel, reply );

            // Prepare the connection for SSL.
            try
            {
                commandChannel.ChangeSecurityOptions( m_enabledSslProtocols, m_hostName,
                    m_flags, m_certificate );
            }
            catch( Exception ex )
            {
                throw new FtpSslException( "Could not prepare socket for SSL connection.", ex );
            }
        }
    }
}
