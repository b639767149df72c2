/*
 * Keeps a process-wide list of license objects built from license keys and answers, feature by
 * feature, whether any registered license unlocks it. Setting LicenseKey registers a license and
 * passes the same key on to the file system and compression licensers. VerifyLicense registers a
 * license from an empty key when nothing has been registered outside design time.
 * VerifyLicense(FeatureID) raises a license exception naming the version of the most recently
 * registered license when the feature is not granted. The Allow properties scan the list and
 * return true as soon as one entry's product and version qualify.
 */
namespace Xceed.Ftp
{
  using System.Collections;
  using Xceed.Compression;
  using Xceed.Compression.Formats;
  using Xceed.FileSystem;
  using Xceed.Utils.Exceptions;
  using Xceed.Utils.Licensing;


  // <summary>
  // Represents the Licenser class used by the product to
  // perform license validation.
  // </summary>
  public static class Licenser
  {
    // <summary>
    // The product License Key belonging to the end user. Setting
    // it registers the license and applies the same key to the
    // file system and compression components.
    // </summary>
    public static string LicenseKey
    {
      get
      {
        return _licenseKey;
      }

      set
      {
        // A null key is rejected before anything is registered.
        if( value == null )
          throw new System.ArgumentNullException( "LicenseKey" );

        // CreateNewLicense runs before the key is stored, so if it throws, LicenseKey keeps its
        // previous value and no other licenser is touched.
        CreateNewLicense( value );
        _licenseKey = value;

        // Setup the same license on System
        Xceed.FileSystem.Licenser.LicenseKey = _licenseKey;
        // The file system licenser is set outside this try, so its exception propagates even
        // though _licenseKey has already changed. The two compression licensers are set inside it,
        // and any exception from them is discarded.
        try
        {
          Xceed.Compression.Licenser.LicenseKey = _licenseKey;
          Xceed.Compression.Formats.Licenser.LicenseKey = _licenseKey;
        }
        catch( System.Exception )
        {
        }
      }
    }


    internal static void VerifyLicense()
    {
      // Only an empty list triggers registration, so once any key has been set this does nothing;
      // at design time the list is left empty.
      if( LicenseList.Count == 0 )
      {
        // Outside design time, register a license for an empty key
        if( System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime )
        {
          CreateNewLicense( string.Empty );
        }
      }
    }

    internal static void VerifyLicense( FeatureID featureId )
    {
      // Makes sure a license is registered before the Allow properties read LicenseList.
      VerifyLicense();

      string exceptionMessage = null;

      // Each case sets a message only when its Allow property is false; a FeatureID with no case
      // here passes unchecked.
      switch( featureId )
      {
        case FeatureID.SSL:
          if( !AllowSSL )
            exceptionMessage = "SSL feature available in Xceed Ftp for .NET v2.0 or higher";
          break;

        case FeatureID.FileSystem:
          if( !AllowFileSystem )
            exceptionMessage = "FileSystem feature available in Xceed Ftp for .NET v2.1 or higher";
          break;

        case FeatureID.Async:
          if( !AllowAsync )
            exceptionMessage = "Asynchroneous features available in Xceed Ftp for .NET v2.0 or higher";
          break;

        case FeatureID.Proxies:
          if( !AllowProxies )
            exceptionMessage = "Proxy support available in Xceed Ftp for .NET v3.2 or higher";
          break;

        case FeatureID.QuickFtp:
          if( !AllowQuickFtp )
            exceptionMessage = "QuickFtp support available in Xceed Ftp for .NET v3.3 or higher";
          break;

        case FeatureID.ModeZ:
          if( !AllowModeZ )
            exceptionMessage = "Ftp Mode Z support available in Xceed Ftp for .NET v3.5 or higher";
          break;
      }

      if( exceptionMessage != null )
      {
        // Throw an exception
        XceedLicense lastLicense = LicenseList[ LicenseList.Count - 1 ] as XceedLicense;
        // The version quoted comes from the last entry, which CreateNewLicense keeps as the most
        // recently registered license. E.g. a last license of major 2, minor 0 asking for Proxies
        // yields a message beginning "You are using a v2.0 registered license key".
        ThrowException.ThrowLicenseException( null, null, "You are using a v" + lastLicense.VersionMajor + "." + lastLicense.VersionMinor + " registered license key but are accessing the " + exceptionMessage + "." );
      }
    }

    // Product Access methods

    internal static bool AllowFileSystem
    {
      // True if any license grants it: the FTP products from 2.1, the compact-framework FTP
      // product from 3.3, the Zip products from major 3, and the workflow activities product from
      // major 1. A 2.0 FTP license fails the 2.1 test, and the loop moves on to the next entry.
      get
      {
        foreach( FtpLicense licenseReg in LicenseList )
        {
          switch( licenseReg.Product )
          {
            case LicenseProduct.XceedFtpNET:
            case LicenseProduct.XceedFtpXamarin:
              {
                if( ( licenseReg.VersionMajor > 2 ) ||
                  ( ( licenseReg.VersionMajor == 2 ) && ( licenseReg.VersionMinor >= 1 ) ) )
                {
                  return true;
                }
                break;
              }
            case LicenseProduct.XceedFtpNETCF:
              {
                if( ( licenseReg.VersionMajor > 3 ) ||
                  ( ( licenseReg.VersionMajor == 3 ) && ( licenseReg.VersionMinor >= 3 ) ) )
                {
                  return true;
                }
                break;
              }
            case LicenseProduct.XceedZipNET:
            case LicenseProduct.XceedZipNETSfx:
            case LicenseProduct.XceedZipXamarin:
              {
                if( licenseReg.VersionMajor >= 3 )
                {
                  return true;
                }
                break;
              }
            case LicenseProduct.XceedWorkflowActivitiesNET:
              {
                if( licenseReg.VersionMajor >= 1 )
                {
                  return true;
                }
                break;
              }
          }
        }

        return false;
      }
    }

    internal static bool AllowAsync
    {
      // Same rules as AllowFileSystem, except that the FTP products need only major 2, so a 2.0
      // FTP license qualifies here but not there.
      get
      {
        foreach( FtpLicense licenseReg in LicenseList )
        {
          switch( licenseReg.Product )
          {
            case LicenseProduct.XceedFtpNET:
            case LicenseProduct.XceedFtpXamarin:
              {
                if( licenseReg.VersionMajor >= 2 )
                  return true;
                break;
              }
            case LicenseProduct.XceedFtpNETCF:
              {
                if( ( licenseReg.VersionMajor > 3 ) ||
                  ( ( licenseReg.VersionMajor == 3 ) && ( licenseReg.VersionMinor >= 3 ) ) )
                {
                  return true;
                }
                break;
              }
            case LicenseProduct.XceedZipNET:
            case LicenseProduct.XceedZipNETSfx:
            case LicenseProduct.XceedZipXamarin:
              {
                if( licenseReg.VersionMajor >= 3 )
                {
                  return true;
                }
                break;
              }
            case LicenseProduct.XceedWorkflowActivitiesNET:
              {
                if( licenseReg.VersionMajor >= 1 )
                {
                  return true;
                }
                break;
              }
          }
        }

        return false;
      }
    }

    internal static bool AllowSSL
    {
      // The compact-framework FTP product has no case here, so such a license never grants SSL;
      // otherwise the FTP products need major 2, the Zip products major 3 and the workflow
      // activities product major 1.
      get
      {
        foreach( FtpLicense licenseReg in LicenseList )
        {
          switch( licenseReg.Product )
          {
            case LicenseProduct.XceedFtpNET:
            case LicenseProduct.XceedFtpXamarin:
              {
                if( licenseReg.VersionMajor >= 2 )
                  return true;
                break;
              }
            case LicenseProduct.XceedZipNET:
            case LicenseProduct.XceedZipNETSfx:
            case LicenseProduct.XceedZipXamarin:
              {
                if( licenseReg.VersionMajor >= 3 )
                {
                  return true;
                }
                break;
              }
            case LicenseProduct.XceedWorkflowActivitiesNET:
              {
                if( licenseReg.VersionMajor >= 1 )
                  return true;
                break;
              }
          }
        }

        return false;
      }
    }

    internal static bool AllowProxies
    {
      // The FTP and Zip products need 3.2 and the compact-framework product 3.3; a major above 3
      // passes whatever the minor, so 4.0 is true while 3.1 is false.
      get
      {
        foreach( FtpLicense licenseReg in LicenseList )
        {
          switch( licenseReg.Product )
          {
            case LicenseProduct.XceedZipNET:
            case LicenseProduct.XceedFtpNET:
            case LicenseProduct.XceedZipNETSfx:
            case LicenseProduct.XceedZipXamarin:
            case LicenseProduct.XceedFtpXamarin:
              {
                if( ( licenseReg.VersionMajor > 3 ) ||
                  ( ( licenseReg.VersionMajor == 3 ) && ( licenseReg.VersionMinor >= 2 ) ) )
                {
                  return true;
                }
                break;
              }
            case LicenseProduct.XceedFtpNETCF:
              {
                if( ( licenseReg.VersionMajor > 3 ) ||
                  ( ( licenseReg.VersionMajor == 3 ) && ( licenseReg.VersionMinor >= 3 ) ) )
                {
                  return true;
                }
                break;
              }
            case LicenseProduct.XceedWorkflowActivitiesNET:
              {
                if( licenseReg.VersionMajor >= 1 )
                {
                  return true;
                }
                break;
              }
          }
        }

        return false;
      }
    }

    internal static bool AllowQuickFtp
    {
      // Every FTP and Zip product, including the compact-framework one, needs 3.3 or later; the
      // workflow activities product needs major 1.
      get
      {
        foreach( FtpLicense licenseReg in LicenseList )
        {
          switch( licenseReg.Product )
          {
            case LicenseProduct.XceedZipNET:
            case LicenseProduct.XceedFtpNET:
            case LicenseProduct.XceedZipNETSfx:
            case LicenseProduct.XceedZipXamarin:
            case LicenseProduct.XceedFtpXamarin:
            case LicenseProduct.XceedFtpNETCF:
              {
                if( ( licenseReg.VersionMajor > 3 ) ||
                  ( ( licenseReg.VersionMajor == 3 ) && ( licenseReg.VersionMinor >= 3 ) ) )
                {
                  return true;
                }
                break;
              }
            case LicenseProduct.XceedWorkflowActivitiesNET:
              {
                if( licenseReg.VersionMajor >= 1 )
                {
                  return true;
                }
                break;
              }
          }
        }

        return false;
      }
    }

    internal static bool AllowModeZ
    {
      // The FTP and Zip products need 3.5 or later. This is the only check where the workflow
      // activities product also needs a minor, so its 1.0 fails and 1.1 passes.
      get
      {
        foreach( FtpLicense licenseReg in LicenseList )
        {
          switch( licenseReg.Product )
          {
            case LicenseProduct.XceedZipNET:
            case LicenseProduct.XceedFtpNET:
            case LicenseProduct.XceedZipNETSfx:
            case LicenseProduct.XceedZipXamarin:
            case LicenseProduct.XceedFtpXamarin:
            case LicenseProduct.XceedFtpNETCF:
              {
                if( ( licenseReg.VersionMajor > 3 ) ||
                  ( ( licenseReg.VersionMajor == 3 ) && ( licenseReg.VersionMinor >= 5 ) ) )
                {
                  return true;
                }
                break;
              }
            case LicenseProduct.XceedWorkflowActivitiesNET:
              {
                if( ( licenseReg.VersionMajor > 1 ) ||
                  ( ( licenseReg.VersionMajor == 1 ) && ( licenseReg.VersionMinor >= 1 ) ) )
                {
                  return true;
                }
                break;
              }
          }
        }

        return false;
      }
    }

    /// <summary>
    /// The license is built outside the lock; only the list update is serialized on SyncRoot.
    /// </summary>
    private static void CreateNewLicense( string licenseKey )
    {
      // Create a license
      XceedLicense license = FtpLicense.CreateLicense( licenseKey, typeof( Licenser ) );

      lock( LicenseList.SyncRoot )
      {
        // See if we have already such a license
        foreach( FtpLicense licensereg in LicenseList )
        {
          // An entry with the same product, major and minor is removed and the new one appended,
          // so re-registering moves it to the end, where VerifyLicense(FeatureID) reads it.
          if( licensereg.Product == license.Product &&
            licensereg.VersionMajor == license.VersionMajor &&
            licensereg.VersionMinor == license.VersionMinor )
          {
            // Remove it
            LicenseList.Remove( licensereg );
            // Leaving the foreach right after Remove keeps the ArrayList enumerator from advancing
            // over a modified list, which would throw.
            break;
          }
        }

        // Add the license at the end
        LicenseList.Add( license );
      }
    }

    // Member variables
    private static string _licenseKey = string.Empty;
    /// <summary>
    /// Holds the licenses in registration order, the last one being the newest; writes lock on its
    /// SyncRoot, and the Allow properties enumerate each entry as FtpLicense.
    /// </summary>
    private static ArrayList LicenseList = new ArrayList();
  }
}  // Xceed.Ftp namespace
