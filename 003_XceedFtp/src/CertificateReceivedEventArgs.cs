/*
 * Hands a received server certificate, with its verification flags and status, to event handlers
 * and lets them decide whether to accept it. The initial Action follows the status. A handler may
 * overwrite Action and Flags, and the result is read back through them.
 */
using System.Net.Sockets;
using System;

namespace Xceed.Ftp
{
  public class CertificateReceivedEventArgs : EventArgs
  {
    // Constructor
    internal CertificateReceivedEventArgs( Certificate certificate, VerificationFlags flags, VerificationStatus status )
    {
      // A certificate is required; without one a handler would have nothing to verify.
      if( certificate == null )
        throw new ArgumentNullException( "certificate" );
      
      m_certificate = certificate;
      m_flags = flags;
      m_status = status;

			// Only ValidCertificate starts as Accept; any other status starts as Reject, so a
			// handler must opt in to keep a flawed certificate.
			if ( m_status == VerificationStatus.ValidCertificate )
				m_action = VerificationAction.Accept;
			else
				m_action = VerificationAction.Reject;
		}

    public Certificate ServerCertificate
    {
      get
      {
        return m_certificate;
      }
    }

    public VerificationFlags Flags
    {
      get
      {
        return m_flags;
      }
      set
      {
        m_flags = value;
      }
    }

    public VerificationStatus Status
    {
      get
      {
        return m_status;
      }
    }

    public VerificationAction Action
    {
      get
      {
        return m_action;
      }
      set
      {
        // IsDefined rejects numbers cast to the enum that match no named member, such as
        // (VerificationAction)42.
        if( !Enum.IsDefined( typeof( VerificationAction ), value ) )
          throw new ArgumentException( "The verification action is invalid.", "Action" );

        m_action = value;
      }
    }	


    // Private members
		private Certificate m_certificate;
		private VerificationFlags m_flags;
    private VerificationStatus m_status;
    private VerificationAction m_action;
  }
}
