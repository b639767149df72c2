/*
 * Keeps two types marked obsolete with the error flag set, so any code that references them fails
 * to compile and is pointed to X509Store. CertificateStore can hold an inner X509Store set through
 * its private constructor. CertificateStoreName exposes fixed store name strings through static
 * properties.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Xceed.Ftp
{
  [Obsolete( "The CertificateStore class is obsolete. Use the X509Store class from the .NET Framework instead.", true )]
  public class CertificateStore
  {
    public CertificateStore()
    {
    }

    /// <summary>
    /// Reachable only from inside the class; a null store is rejected.
    /// </summary>
    private CertificateStore( X509Store innerStore )
    {
      if( innerStore == null )
        throw new ArgumentNullException( "innerStore" );

      m_innerStore = innerStore;
    }

    private X509Store m_innerStore;
  }

  [Obsolete( "The CertificateStore class is obsolete. Use the X509Store class from the .NET Framework instead.", true )]
  public sealed class CertificateStoreName
  {
    /// <summary>
    /// The private constructor leaves only the static properties usable.
    /// </summary>
    private CertificateStoreName()
    {
    }

    public static string CAStore
    {
      get
      {
        return "CA";
      }
    }

    public static string MyStore
    {
      get
      {
        return "My";
      }
    }

    public static string RootStore
    {
      get
      {
        return "Root";
      }
    }

    public static string TrustStore
    {
      get
      {
        return "Trust";
      }
    }
  }
}
