namespace Priletra.Setup.Helper.Installer.Enums
{
  /// <summary>
  /// Who executes the installation?
  /// </summary>
  public enum ExecutionKind
  {
    /// <summary>
    /// Execute msiexec in current process
    /// </summary>
    Local,
    /// <summary>
    /// Execute driven through our background service
    /// </summary>
    Delegated
  }
}
