/*
 * Lets handlers supply the client certificate when one is required. They read the one passed in,
 * which may be null, and may set a replacement.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Xceed.Ftp
{
  public class CertificateRequiredEventArgs : EventArgs
  {
    internal CertificateRequiredEventArgs( Certificate certificate )
    {
      m_certificate = certificate;
    }

    public Certificate Certificate
    {
      get
      {
        return m_certificate;
      }
      set
      {
        m_certificate = value;
      }
    }

    private Certificate m_certificate;
  }
}
