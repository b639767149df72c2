/*
 * Wraps X509Certificate2 in the library's own Certificate type so that events and settings can
 * carry it. Each constructor passes its arguments unchanged to the matching base constructor. A
 * certificate can come from an existing X509Certificate, a file or raw bytes, with a plain or
 * SecureString password and optional key storage flags.
 */
using System.Security.Cryptography.X509Certificates;
using System.Security;

namespace Xceed.Ftp {
  public class Certificate : X509Certificate2 {
    public Certificate( X509Certificate certificate )
      : base( certificate ) {
    }

    public Certificate( string filename, SecureString password )
      : base( filename, password ) {
    }

    public Certificate( string filename, string password )
      : base( filename, password ) {
    }

    /// <summary>
    /// The storage flags decide how and where the loaded private key is kept, such as in the user
    /// or machine key set or as exportable.
    /// </summary>
    public Certificate( string filename, SecureString password, X509KeyStorageFlags flags )
      : base( filename, password, flags ) {
    }

    public Certificate( string filename, string password, X509KeyStorageFlags flags )
      : base( filename, password, flags ) {
    }

    public Certificate( byte[] rawData, SecureString password )
      : base( rawData, password ) {
    }

    public Certificate( byte[] rawData, string password )
      : base( rawData, password ) {
    }

    public Certificate( byte[] rawData, SecureString password, X509KeyStorageFlags flags  )
      : base( rawData, password, flags ) {
    }

    public Certificate( byte[] rawData, string password, X509KeyStorageFlags flags )
      : base( rawData, password, flags ) {
    }
  }
}
