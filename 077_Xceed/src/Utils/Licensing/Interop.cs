/*
 * Error codes, notification kinds and trial states used by licensing; the error codes are
 * consecutive, one apart.
 */
namespace Xceed.Utils.Licensing
{
  /// <summary>
  /// Backed by uint because every code exceeds the maximum of int.
  /// </summary>
  internal enum LicenseErrorCode : uint
  {
    InvalidProductCode = 2147746560,
    InvalidOriginCode = 2147746561,
    InvalidVersion = 2147746562,
    BufferTooSmall = 2147746563,
    UnsupportedKey = 2147746564,
    InvalidKeyLength = 2147746565,
    ChecksumFailed = 2147746566,
    ProductMismatch = 2147746567,
    VersionMismatch = 2147746568,
    WriteRegistry = 2147746569,
    ReadRegistry = 2147746570,
  }

  internal enum LicenseInformationType
  {
    NoNotification = 0,
    TrialWelcome = 1,
    FirstTrial = 2,
    Trial = 3,
    TrialExpired = 4,
    RegisteredOlderVersion = 5,
    FeatureRequireUpgrade = 6,
    AdvancedFeature = 7
  }

  internal enum TrialState
  {
    Welcome = 0,
    FirstTrial = 1,
    Trial = 2
  }
}
