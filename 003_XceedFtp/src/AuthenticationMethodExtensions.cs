/*
 * Converts between the library's AuthenticationMethod flags and SslProtocols. The forward
 * direction is a plain numeric cast. The reverse direction tests the Ssl2, Ssl3 and Tls bits one
 * by one and rebuilds the flags from them.
 */
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace Xceed.Ftp
{
  internal static class AuthenticationMethodExtensions
  {
   public static SslProtocols ToSslProtocols(AuthenticationMethod authenticationMethod)
   {
     // The cast keeps the bit values unchanged, so each AuthenticationMethod member maps to the
     // SslProtocols member with the same number.
     return (SslProtocols)authenticationMethod;
   }
   
   public static AuthenticationMethod ToAuthenticationMethod(SslProtocols sslProtocol)
   {
     AuthenticationMethod returnValue = AuthenticationMethod.None;
     
     // Only these three bits are mapped; any other protocol bit is dropped, so such input alone
     // yields None.
     if((sslProtocol & SslProtocols.Ssl2) == SslProtocols.Ssl2)
       returnValue |= AuthenticationMethod.Ssl2;
     if((sslProtocol & SslProtocols.Ssl3) == SslProtocols.Ssl3)
       returnValue |= AuthenticationMethod.Ssl3;
     if((sslProtocol & SslProtocols.Tls) == SslProtocols.Tls)
       returnValue |= AuthenticationMethod.Tls;
     
     return returnValue;
   }
  }
}
