/*
 * Flags for the secure protocols a connection may use. Each protocol takes two bits, so SslAuto
 * and All are unions of those bit pairs.
 */
using System;
using System.ComponentModel;

namespace Xceed.Ftp
{
  [Flags]
    public enum AuthenticationMethod
  {
    None = 0x00,
    Ssl2 = 0x0004 | 0x0008,
    Ssl3 = 0x0010 | 0x0020,
    /// <summary>
    /// Ssl has the same value as Ssl3, and using it only raises a warning.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    [Obsolete( "This value has been deprecated. Please use Ssl3 instead.", false )]
    Ssl = Ssl3,
    SslAuto = Ssl2 | Ssl3,
    Tls = 0x0040 | 0x0080,
    TlsAuto = Tls,
    [EditorBrowsable( EditorBrowsableState.Never )]
    SslAll = SslAuto,
    [EditorBrowsable( EditorBrowsableState.Never )]
    TlsAll = TlsAuto,
    [EditorBrowsable( EditorBrowsableState.Never )]
    All = Ssl2 | Ssl3 | Tls
  }
}
