/// <summary>
/// Holds constant version strings and three static byte pairs giving minimum and latest version
/// numbers; the constructor does nothing.
/// </summary>
internal class _XceedVersionInfo
{
  public const string BaseVersion = "6.3";
  public const string Version = "6.3.17281.13580";

  public _XceedVersionInfo()
  {
  }

  public static readonly byte[] DMSMinVersion = new byte[] { 6, 3 };
  public static readonly byte[] UploadLatestVersion = new byte[] { 3, 1 };
  public static readonly byte[] UploadMinVersion = new byte[] { 3, 1 };
}
