/*
 * License type for the gzip component: the factory creates and initializes it from a key and a
 * licenser type, and the overrides list the products and version pairs it accepts and the licensee
 * type it checks.
 */
using System;
using Xceed.Utils.Licensing;

namespace Xceed.GZip
{
	internal class GZipLicense : XceedLicense 
	{
    /// <summary>
    /// Returns null instead of a license when initialization leaves LicenseKey null or empty, so
    /// callers must handle a null result.
    /// </summary>
    public static XceedLicense CreateLicense( string licenseKey, Type licenserType )
    {
      XceedLicense license = new GZipLicense( );
      license.Initialize( licenseKey, licenserType );

      if( ( license.LicenseKey == null ) || ( license.LicenseKey.Length == 0 ) )
        return null;

      return license;
    }

    private GZipLicense( )
		{
		}

    /// <summary>
    /// A new array is built on each read; each of the three entries pairs a product with two
    /// version numbers, the second taken from _XceedVersionInfo.DMSMinVersion.
    /// </summary>
    protected override XceedLicense.ProductVersion[] AllowedVersions
    {
      get
      {
        return new XceedLicense.ProductVersion[]
        {
          new XceedLicense.ProductVersion( LicenseProduct.XceedZipNET, new XceedLicense.VersionNumber( "6.3" ), new XceedLicense.VersionNumber( _XceedVersionInfo.DMSMinVersion ) ),
          new XceedLicense.ProductVersion( LicenseProduct.XceedFtpNET, new XceedLicense.VersionNumber( "6.3" ), new XceedLicense.VersionNumber( _XceedVersionInfo.DMSMinVersion ) ),
          new XceedLicense.ProductVersion( LicenseProduct.XceedZipNETSfx, new XceedLicense.VersionNumber( "6.3" ), new XceedLicense.VersionNumber( _XceedVersionInfo.DMSMinVersion ) )
        };
      }
    }

    protected override Type LicenseeType
    {
      get
      {
        return typeof( Licenser );
      }
    }
  }
}
