/*
 * Describes the negotiated security of a connection: the authentication method, plus the cipher,
 * hash and key-exchange algorithms with their strengths. The internal constructor takes the
 * platform's enum values and converts each one into the library's own enum type through a mapping
 * function, so callers never see the platform types. The properties have private setters and are
 * assigned only in the constructor, so each value is fixed once built. None holds the no-security
 * case, with every algorithm set to none and every strength 0.
 */
using System.Security.Authentication;

namespace Xceed.Ftp {
  // Describes the algorithms and strengths of a security session.
  public struct SecurityOptions {
    public int CipherStrength { get; private set; }
    public int HashStrength { get; private set; }
    public int KeyExchangeStrength { get; private set; }

    /// <summary>
    /// These unqualified enum names are the library's own types, not the
    /// System.Security.Authentication ones; the code spells the platform types out in full to keep
    /// the two apart.
    /// </summary>
    public CipherAlgorithmType CipherAlgorithm { get; private set; }
    public HashAlgorithmType HashAlgorithm { get; private set; }
    public ExchangeAlgorithmType KeyExchangeAlgorithm { get; private set; }

    public AuthenticationMethod AuthenticationMethod { get; private set; }

    /// <summary>
    /// Built through the same constructor, so its algorithm properties come out as the library's
    /// None members after mapping.
    /// </summary>
    public static SecurityOptions None = new SecurityOptions(AuthenticationMethod.None, System.Security.Authentication.CipherAlgorithmType.None, 0,
System.Security.Authentication.HashAlgorithmType.None, 0, System.Security.Authentication.ExchangeAlgorithmType.None, 0);

    /// <summary>
    /// Chaining to this() zero-initializes the struct, which lets the constructor call the
    /// auto-property setters before every field has been assigned.
    /// </summary>
    internal SecurityOptions( AuthenticationMethod authenticationMethod, System.Security.Authentication.CipherAlgorithmType cipherAlgorithm, int cipherStrength, System.Security.Authentication.HashAlgorithmType hashAlgorithm, int hashStrength, System.Security.Authentication.ExchangeAlgorithmType keyExchangeAlgorithm, int keyExchangeStrength ) : this() {
      AuthenticationMethod = authenticationMethod;
      CipherAlgorithm = CipherAlgorithmTypeToXceed( cipherAlgorithm );
      CipherStrength = cipherStrength;
      HashAlgorithm = HashAlgorithmTypeToXceed( hashAlgorithm );
      HashStrength = hashStrength;
      KeyExchangeAlgorithm = ExchangeAlgorithmTypeToXceed( keyExchangeAlgorithm );
      KeyExchangeStrength = keyExchangeStrength;
    }

    static HashAlgorithmType HashAlgorithmTypeToXceed( System.Security.Authentication.HashAlgorithmType hashAlgorithm ) {
#pragma warning disable 618
      // Named platform members map to like-named library members. Numbers cast to the platform
      // type catch values the platform enum does not name, and anything else becomes Unknown
      // rather than throwing. Warning 618, for use of an obsolete member, is suppressed around the
      // switch.
      switch( hashAlgorithm ) {
      case System.Security.Authentication.HashAlgorithmType.None:
        return HashAlgorithmType.None;
      case ( System.Security.Authentication.HashAlgorithmType )32769:
        return HashAlgorithmType.Md2;
      case ( System.Security.Authentication.HashAlgorithmType )32770:
        return HashAlgorithmType.Md4;
      case System.Security.Authentication.HashAlgorithmType.Md5:
        return HashAlgorithmType.Md5;
      case System.Security.Authentication.HashAlgorithmType.Sha1:
        return HashAlgorithmType.Sha1;
      case System.Security.Authentication.HashAlgorithmType.Sha256:
        return HashAlgorithmType.Sha256;
      case System.Security.Authentication.HashAlgorithmType.Sha384:
        return HashAlgorithmType.Sha384;
      case System.Security.Authentication.HashAlgorithmType.Sha512:
        return HashAlgorithmType.Sha512;
      case ( System.Security.Authentication.HashAlgorithmType )32773:
        return HashAlgorithmType.Mac;
      case ( System.Security.Authentication.HashAlgorithmType )32777:
        return HashAlgorithmType.Hmac;
      case ( System.Security.Authentication.HashAlgorithmType )32779:
        return HashAlgorithmType.ReplaceOneWay;
      default:
        return HashAlgorithmType.Unknown;
      }
#pragma warning restore 618
    }

    static ExchangeAlgorithmType ExchangeAlgorithmTypeToXceed( System.Security.Authentication.ExchangeAlgorithmType keyExchangeAlgorithm ) {
#pragma warning disable 618
      // DiffieHellman maps to DhEphemeral, the only named member whose library name differs. The
      // rest match by name or by a cast number, and unmatched values become Unknown.
      switch( keyExchangeAlgorithm ) {
      case System.Security.Authentication.ExchangeAlgorithmType.None:
        return ExchangeAlgorithmType.None;
      case System.Security.Authentication.ExchangeAlgorithmType.RsaSign:
        return ExchangeAlgorithmType.RsaSign;
      case System.Security.Authentication.ExchangeAlgorithmType.RsaKeyX:
        return ExchangeAlgorithmType.RsaKeyX;
      case ( System.Security.Authentication.ExchangeAlgorithmType )43521:
        return ExchangeAlgorithmType.DhStoreForward;
      case System.Security.Authentication.ExchangeAlgorithmType.DiffieHellman:
        return ExchangeAlgorithmType.DhEphemeral;
      case ( System.Security.Authentication.ExchangeAlgorithmType )43523:
        return ExchangeAlgorithmType.DhAgreedkey;
      case ( System.Security.Authentication.ExchangeAlgorithmType )43525:
        return ExchangeAlgorithmType.Dhec;
      case ( System.Security.Authentication.ExchangeAlgorithmType )44550:
        return ExchangeAlgorithmType.DhecEphemeral;
      case ( System.Security.Authentication.ExchangeAlgorithmType )40961:
        return ExchangeAlgorithmType.Ecmqv;
      case ( System.Security.Authentication.ExchangeAlgorithmType )43524:
        return ExchangeAlgorithmType.Kea;
      default:
        return ExchangeAlgorithmType.Unknown;
      }
#pragma warning restore 618
    }

    static CipherAlgorithmType CipherAlgorithmTypeToXceed( System.Security.Authentication.CipherAlgorithmType cipherAlgorithm ) {
#pragma warning disable 618
      // None and Null both collapse to the library's None. For example, Aes256 maps to Aes256, and
      // an unlisted value maps to Unknown.
      switch( cipherAlgorithm ) {
      case System.Security.Authentication.CipherAlgorithmType.None:
      case System.Security.Authentication.CipherAlgorithmType.Null:
        return CipherAlgorithmType.None;
      case System.Security.Authentication.CipherAlgorithmType.Rc2:
        return CipherAlgorithmType.Rc2;
      case System.Security.Authentication.CipherAlgorithmType.Rc4:
        return CipherAlgorithmType.Rc4;
      case ( System.Security.Authentication.CipherAlgorithmType )26125:
        return CipherAlgorithmType.Rc5;
      case System.Security.Authentication.CipherAlgorithmType.Des:
        return CipherAlgorithmType.Des;
      case System.Security.Authentication.CipherAlgorithmType.TripleDes:
        return CipherAlgorithmType.TripleDes;
      case ( System.Security.Authentication.CipherAlgorithmType )26116:
        return CipherAlgorithmType.DesX;
      case ( System.Security.Authentication.CipherAlgorithmType )26121:
        return CipherAlgorithmType.TripleDes112;
      case ( System.Security.Authentication.CipherAlgorithmType )26122:
        return CipherAlgorithmType.Skipjack;
      case ( System.Security.Authentication.CipherAlgorithmType )26123:
        return CipherAlgorithmType.Tek;
      case ( System.Security.Authentication.CipherAlgorithmType )26124:
        return CipherAlgorithmType.CylinkMek;
      case System.Security.Authentication.CipherAlgorithmType.Aes:
        return CipherAlgorithmType.Aes;
      case System.Security.Authentication.CipherAlgorithmType.Aes128:
        return CipherAlgorithmType.Aes128;
      case System.Security.Authentication.CipherAlgorithmType.Aes192:
        return CipherAlgorithmType.Aes192;
      case System.Security.Authentication.CipherAlgorithmType.Aes256:
        return CipherAlgorithmType.Aes256;
      case ( System.Security.Authentication.CipherAlgorithmType )26626:
        return CipherAlgorithmType.Seal;
      default:
        return CipherAlgorithmType.Unknown;
      }
#pragma warning restore 618
    }
  }
}
