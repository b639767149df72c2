using System;
using System.Security.Cryptography;
using System.Collections;
using System.ComponentModel;
using Xceed.GZip;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Licensing;

namespace Xceed.Tar
{
	/// <summary>
	/// Allows you to register a license key with the library.
	/// </summary>
	public static class Licenser
	{
		#region PUBLIC PROPERTIES
		/// <summary>
		/// Registers or gets a license for the library.
		/// </summary>
		/// <value>A license key string.</value>
		/// <remarks>
		/// This property registers a license key for the library.
		/// If the property is not set, the library runs in trial mode.
		/// </remarks>
		static public string LicenseKey
		{
			get
			{
				return _licenseKey;
			}
			set
			{
				// Null is rejected, but an empty string still goes on to CreateLicense.
				if ( value == null )
					throw new ArgumentNullException( "LicenseKey" );

				// Apply to this library
				CreateLicense( value );

				// Remember this key
				_licenseKey = value;

				// Inherit from the base GZip library
				Xceed.GZip.Licenser.LicenseKey = _licenseKey;
			}
		}
		#endregion

		#region INTERNAL METHODS

		// If there is no license key, the library is running in trial mode.
		static internal void VerifyLicense()
		{
			// With no license registered, an empty key is registered as the default at run time.
			// This is skipped in design mode.
			if ( LicenseList.Count == 0 && LicenseManager.UsageMode != LicenseUsageMode.Designtime )
				CreateLicense( string.Empty );
		}

		/// <summary>
		/// Check the licensing for a specific feature.
		/// </summary>
		/// <param name="featureId">the featureId referenced.</param>
		static internal void VerifyLicense( FeatureID featureId )
		{
			// start by verifying the normal license between this assembely and this and lower levels.
			Licenser.VerifyLicense();

			string featureName = null;
			if ( featureId == FeatureID.QuickTar )
			{
				if ( !Licenser.AllowQuickTar )
					featureName = "QuickTar feature available in Xceed Zip for .NET v3.3 or higher";
			}

			// The most recently added license is used in the message.
			if ( featureName != null )
			{
				// the lowest level of license used is the one controling the feature
				XceedLicense license	= Licenser.LicenseList[ Licenser.LicenseList.Count-1 ] as XceedLicense;

				ThrowException.ThrowLicenseException( null, null, "You are using a v" + license.VersionMajor + "."
					+ license.VersionMinor + " registered license key but are accessing the " + featureName + "." );
			}
		}


		/// <summary>
		/// True only if every registered license is a trial. An empty list counts as trial.
		/// </summary>
		static internal bool IsTrial
		{
			get
			{
				foreach ( TarLicense license in Licenser.LicenseList )
				{
					if ( !license.IsTrial )
						return false;
				}

				return true;
			}
		}

		/// <summary>
		/// QuickTar is allowed for Zip, FTP and SFX licenses at 3.3 or later, or for Workflow
		/// Activities at 1.0 or later. Any one matching license is enough.
		/// </summary>
		internal static bool AllowQuickTar
		{
			get
			{
				foreach ( TarLicense license in Licenser.LicenseList )
				{
					switch ( license.Product )
					{
						case LicenseProduct.XceedZipNET:
						case LicenseProduct.XceedFtpNET:
						case LicenseProduct.XceedZipNETSfx:
							// For example, 3.2 is refused while 3.3 and 4.0 are allowed.
							if ( license.VersionMajor > 3 ||
								( license.VersionMajor == 3 && license.VersionMinor >= 3 ) )
								return true;
							else
								continue;

						case LicenseProduct.XceedWorkflowActivitiesNET:
							if ( license.VersionMajor >= 1 )
								return true;
							else
								continue;
					}
				}

				return false;
			}
		}
		#endregion

		#region PRIVATE METHODS
		private static void CreateLicense( string licenseKey )
		{
			// TarLicense.CreateLicense returns null when the key comes out empty.
			XceedLicense candidateLicense = TarLicense.CreateLicense( licenseKey, typeof( Licenser ) );

			// Locking SyncRoot keeps the remove and add together for threads that take the same
			// lock.
			lock ( Licenser.LicenseList.SyncRoot )
			{
				foreach ( TarLicense license in Licenser.LicenseList )
				{
					// replace any previous version of the same product/version
					if ( license.Product == candidateLicense.Product
						&& license.VersionMajor == candidateLicense.VersionMajor
						&& license.VersionMinor == candidateLicense.VersionMinor )
					{
						// Breaking right after Remove avoids changing the list while enumerating
						// it. At most one matching entry is replaced.
						Licenser.LicenseList.Remove( license );
						break;
					}
				}

				// New licenses go at the end, which is the entry VerifyLicense reads.
				Licenser.LicenseList.Add( candidateLicense );
			}
		}
		#endregion

		#region PRIVATE FIELDS
		static private ArrayList	LicenseList = new ArrayList();

		static private string _licenseKey = string.Empty;
		#endregion
	}

	// This class is the 'licensee' used to create XceedLicense objects that define this library's licensing
	// capabilities. See XceedLicense.AllowedVersions for the list of products 
	// and versions accepted by this library.
	internal class TarLicense : XceedLicense
	{
		/// <summary>
		/// Returns null when Initialize leaves LicenseKey empty.
		/// </summary>
		static public XceedLicense CreateLicense( string licenseKey, Type licenserType )
		{
			XceedLicense candidateLicense = new TarLicense();

			// Initialize() decrypts the license key if there is one, and calls ValidateLicense to test the
			// various fields of the license
			candidateLicense.Initialize( licenseKey, licenserType );

			if ( candidateLicense.LicenseKey == null || candidateLicense.LicenseKey.Length == 0 )
				return null;

			return candidateLicense;
		}


		// We want to be created only by the friend method TarLicense.CreateLicense()
		private TarLicense()
		{
		}
	   
		// The list of products and versions that this library can operate with.
		// The first version number is the earliest:major.minor version we can be used with.
		// The second version number is the earliest:Major.Minor:Revision.Build version we expect to see. If
		// we see an older Major.Minor:Revision.Build version there is a very high chance that our code won't 
		// find crucial dependancies or otherwise work correctly with that older version so we reject the
		// license in this situation.
		protected override XceedLicense.ProductVersion [] AllowedVersions
		{
			get
			{
				// Each entry gives the earliest product version accepted and the lowest build
				// version expected.
				return new XceedLicense.ProductVersion []
				{
					new ProductVersion( LicenseProduct.XceedZipNET,
						new VersionNumber( "6.3" ),
						new VersionNumber( _XceedVersionInfo.DMSMinVersion  ) ),
					new ProductVersion( LicenseProduct.XceedFtpNET,
						new VersionNumber( "6.3" ),
						new VersionNumber( _XceedVersionInfo.DMSMinVersion  ) ),
					new ProductVersion( LicenseProduct.XceedZipNETSfx,
						new VersionNumber( "6.3" ),
						new VersionNumber( _XceedVersionInfo.DMSMinVersion  ) )
				};
			}
		}

		// Returns the type of by this library's Licenser class
		protected override Type LicenseeType 
		{
			get
			{
				return typeof( Licenser );
			}
		}
	}
}
