/*
 * Declares the handler signature for events carrying CertificateRequiredEventArgs.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Xceed.Ftp
{
  public delegate void CertificateRequiredEventHandler( Object sender,
    CertificateRequiredEventArgs e );
}
