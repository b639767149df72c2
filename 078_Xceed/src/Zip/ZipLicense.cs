/*
 * Builds license objects for the zip component. The private constructor forces creation through
 * CreateLicense, which initializes a license from a key and licenser type and returns null when no
 * key results. The allowed versions list three products, each with the same lower bound and an
 * upper bound taken from version info.
 */
using System;
using System.Resources;
using Xceed.Utils.Licensing;


namespace Xceed.Zip
{
  internal class ZipLicense : XceedLicense
  {
    private ZipLicense()
    {
    }

    protected override XceedLicense.ProductVersion[] AllowedVersions
    {
      get
      {
        return new XceedLicense.ProductVersion[]
        {
          new XceedLicense.ProductVersion( LicenseProduct.XceedZipNETSfx, new XceedLicense.VersionNumber( "6.3" ), new XceedLicense.VersionNumber( _XceedVersionInfo.DMSMinVersion ) ),
          new XceedLicense.ProductVersion( LicenseProduct.XceedZipNET, new XceedLicense.VersionNumber( "6.3" ), new XceedLicense.VersionNumber( _XceedVersionInfo.DMSMinVersion ) ),
          new XceedLicense.ProductVersion( LicenseProduct.XceedFtpNET, new XceedLicense.VersionNumber( "6.3" ), new XceedLicense.VersionNumber( _XceedVersionInfo.DMSMinVersion ) )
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

    public static XceedLicense CreateLicense( string licenseKey, Type licenserType )
    {
      XceedLicense license = new ZipLicense();

      license.Initialize( licenseKey, licenserType );

      // A null or empty LicenseKey after Initialize both count as no license, so callers get null
      // rather than an unusable object.
      if( ( license.LicenseKey == null ) || ( license.LicenseKey.Length == 0 ) )
      {
        return null;
      }
      else
      {
        return license;
      }
    }
  }
}
