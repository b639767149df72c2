/*
 * Declares the handler signature for events carrying CertificateReceivedEventArgs.
 */
using System;

using System.Security.Cryptography.X509Certificates;

namespace Xceed.Ftp
{
  public delegate void CertificateReceivedEventHandler( Object sender,
    CertificateReceivedEventArgs e );
}
