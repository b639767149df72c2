using System.ComponentModel;

namespace Priletra.Setup.Helper.Update.Enums;

/// <summary>
/// Status eines angebotenen Updates
/// </summary>
public enum UpdateStatus
{
  /// <summary>
  /// Fertig and Zurueckgezogen are both final states; only InArbeit is still open.
  /// </summary>
  [Description("In Arbeit")]
  InArbeit = 0,
  [Description("Fertiggestellt")]
  Fertig = 1,
  [Description("Zurückgezogen")]
  Zurueckgezogen = 2
}
